using UnityEngine;

public class BulletsCleaner : MonoBehaviour {
	
	void OnTriggerEnter (Collider other) {
		
		// Deactivates any PBullet-tagged object entering this trigger.
		if(other.tag.Equals("PBullet")) {
			other.gameObject.SetActive(false); 
		}
	}
}
