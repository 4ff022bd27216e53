/*
 * Moves a bullet along its local forward axis every frame at a speed set on enable from carSpeed.
 * Player bullets get carSpeed + 70 and enemy bullets get -carSpeed - 20, so enemy bullets travel
 * backward. carSpeed must be set before activation.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public float BulletSpeed 
	{
		get {
			return speed; 
		}
		set {
			speed = value; 
		}
	}
	
	public float carSpeed; 
	
	[SerializeField] private BulletType type; 
	
	private TrailRenderer bulletTrail; 
	
	// Use this for initialization
	void OnEnable () {
		
		if(type == BulletType.Player) {
			
			BulletSpeed = carSpeed + 70f; 
		}
		else if(type == BulletType.Enemy) {
			
			BulletSpeed = -carSpeed - 20f; 
		}
	}
	
	void Awake() 
	{
	}
	
	void OnDisable() {
		BulletSpeed = 0f; 
	}
	
	private float speed = 100f; 
	private enum BulletType 
	{
		Player, 
		Enemy
	}; 

	void OnBecameInvisible () {
	}
	
	void Update () {
		transform.Translate(Vector3.forward * Time.deltaTime * BulletSpeed);
	}
}
