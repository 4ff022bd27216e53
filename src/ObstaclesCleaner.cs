/*
 * Deactivates obstacles, traffic, power-ups and enemy bullets that enter this trigger, which
 * returns them to their pools. It also counts avoided traffic, potholes and barricades on the
 * player's ObstacleSpawner.
 */
using UnityEngine;

public class ObstaclesCleaner : MonoBehaviour {
	ObstacleSpawner obsSpawner;
	// Use this for initialization
	void Start () {
		obsSpawner=GameObject.FindGameObjectWithTag("Player").transform.GetComponent<ObstacleSpawner>();
	}

	/// <summary>
	/// Untagged objects and tags not listed here are ignored, so they stay active.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		switch(other.tag){
		case "Traffic":
			other.gameObject.SetActive(false);
			obsSpawner.trafficAvoided++;
			break;
		case "powerUp":
			other.gameObject.SetActive(false);
			break;
		case "EBullet":
			other.gameObject.SetActive(false);
			break;
		case "ObstacleP":
			other.gameObject.SetActive(false);
			obsSpawner.potholeObstaclesAvoided++;
			break;
		case "ObstacleB":
			other.gameObject.SetActive(false);
			obsSpawner.barricadeObstaclesAvoided++;
			break;
		}
	}
}
