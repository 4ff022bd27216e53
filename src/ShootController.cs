using UnityEngine;

public class ShootController : MonoBehaviour {

	//Bullet Count
	public const int MAX_BULLET_COUNT = 10;

	//Transform for bullet position
	[SerializeField]
	private Transform shootPoint;

	//Object pool instance
	private ObjectPool objPool;

	//To use the bullet count
	[SerializeField]
	private int bulletCount;

	public int BulletCount{get{return bulletCount;}
		set{if (value>MAX_BULLET_COUNT)
			{
				return;
			}
			bulletCount=value;}
	}

	// Use this for initialization
	void Start ()
	{
		bulletCount = MAX_BULLET_COUNT;
		objPool = Camera.main.GetComponent<ObjectPool>();
	}

	public void Shoot(float carSpeed,bool isPlayer)
	{
		Transform bulletGo = null;
		if (isPlayer) 
		{
			if (bulletCount > 0) 
			{
				//store bullet gameobject
				SoundHandler._instance.Play ("Sounds/SFX/shortgun", false, 1, false);
				bulletGo = objPool.GetBulletInstance ("PBullet");
				bulletCount--;
			} 
			else
			{
				SoundHandler._instance.Play("Sounds/SFX/outOfAmmo", false , 1, false);
			}
		} 
		else 
		{
			bulletGo = objPool.GetBulletInstance ("EBullet");
		}

		if (bulletGo != null) {

			//Set the speed of the bullet
			bulletGo.GetComponent <Bullet>().carSpeed = carSpeed;

			//Position it to shootPoint
			bulletGo.transform.position = shootPoint.position;

			//Set active true
			bulletGo.gameObject.SetActive (true);
		}
	}

}
