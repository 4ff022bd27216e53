/*
 * Moves the vehicle along its own forward axis every frame and checks colliders leaving its
 * trigger for the near-miss tag.
 */
using UnityEngine;

public class TrafficVehicles : MonoBehaviour {


    [SerializeField]
    private float speed;
    // Use this for initialization
    void Start () {
        // Replaces any inspector value.
        speed = 25;
    }
	
	// Update is called once per frame
	void Update () {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }

    void OnTriggerExit(Collider other)
    {
        bool nearMiss = other.transform.tag.Equals(Tags.NEAR_MISS);
        if (nearMiss)
        {
        }
    }
}
