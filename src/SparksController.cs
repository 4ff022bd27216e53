/*
 * Takes a sparks object from the main camera's ObjectPool, moves it to a given position and
 * activates it.
 */
using UnityEngine;

public class SparksController : MonoBehaviour {

	private ObjectPool objPool;
	// Use this for initialization
	void Start ()
	{
		objPool = Camera.main.GetComponent<ObjectPool>();
	}

	public void GenerateSparks(Vector3 position)
	{
		Transform sparksGo = objPool.GetSparksInstance();
		sparksGo.transform.position = position;
		sparksGo.gameObject.SetActive(true);
	}
}
