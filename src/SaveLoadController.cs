/*
 * Singleton kept across scenes that caches the saved car type, car color and gun type in static
 * fields. It reads them through SaveLoadData in Awake. The first instance is kept with
 * DontDestroyOnLoad and later ones destroy their GameObject. The getters return the cached values
 * without rereading files.
 */
using UnityEngine;

public class SaveLoadController : MonoBehaviour {

    private static bool created = false;

   // // CAR
	[SerializeField]
    private static CarManager.CarType type;
    [SerializeField]
    private static CarManager.CarColors carColor;

    [SerializeField]
    private static GunManager.GunType gunType;

    public static SaveLoadController _instance;

    private static SaveLoadController instance = null;

    // manage single ton for persistent objects //

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
        // This runs for duplicates too, so each new instance rereads the save files into the
        // shared statics.
        SetLoadedData();
    }
    ////// SINGLETON END /////// 

    public static SaveLoadController GetInstance()
    {
        if (_instance == null)
        {
            _instance = new SaveLoadController();
            return _instance;
        }
        else
            return _instance;
    }

    void SetLoadedData()
    {
        type = SaveLoadData.GetCarType();
        carColor = SaveLoadData.GetCarColor();   

        gunType = SaveLoadData.GetGunType();
    }

    public void UpdateCoins()
    { 
    }
    public CarManager.CarType GetCarType()
    {
        return type;
    }

    public CarManager.CarColors GetCarColor()
    {
        return carColor;
    }
    public GunManager.GunType GetGunType()
    {
        return gunType;
    }
}
