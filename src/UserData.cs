using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UserData {

	//Total coins
	private int totalCoins;

	//Highscore
	private int highScore;

	//List of cars
	public List<int> carsList;
	public List<bool> purchasedList;

	//Swift colors list
	public List <int> swiftColorsList;

	//Honda colors list
	public List <int> hondaColorsList;
	
	//BMW colors list
	public List <int> bmwColorsList;

	//Sports sedan colors list
	public List <int> sportsSedanColorsList;

	//Hummer colors list
	public List <int> hummerColorsList;


	public List <int> gunsList;

	//mission data
	public  MissionsType.type curMission1Type;
	public  MissionsType.type curMission2Type;
	public  MissionsType.type curMission3Type;
	private int mission1Count;
	private int mission2Count;
	private int mission3Count;
	private int counter1;
	private int counter2;
	private int counter3;

	public static UserData currData;

	//Constructor.
	public UserData()
	{
		carsList = new List<int>();
		swiftColorsList = new List<int>();
		hondaColorsList = new List<int>();
		bmwColorsList = new List<int>();
		sportsSedanColorsList = new List<int>();
		hummerColorsList = new List<int>();
		purchasedList = new List<bool>();
		gunsList = new List<int>();
	}
	public void SetMission1Count(int val)
	{
		mission1Count = val;
	}
	public void SetMission2Count(int val)
	{
		mission2Count = val;
	}
	public void SetMission3Count(int val)
	{
		mission3Count = val;
	}
	public int GetMission1Count()
	{
		return mission1Count;
	}
	public int GetMission2Count()
	{
		return mission2Count;
	}
	public int GetMission3Count()
	{
		return mission3Count;
	}

	public void SaveMission1Counter(int val)
	{
		counter1 = val;
	}
	public void SaveMission2Counter(int val)
	{
		counter2 = val;
	}
	public void SaveMission3Counter(int val)
	{
		counter3 = val;
	}
	public int LoadMission1Counter()
	{
		return counter1;
	}
	public int LoadMission2Counter()
	{
		return counter2;
	}
	public int LoadMission3Counter()
	{
		return counter3;
	}

	//Set total coins.
	public void SetCoins(int value, bool AddCoins = false)
	{
		if (AddCoins) {
			totalCoins += value;
		} else {
			totalCoins = value;
		}
	}

	//Get total coins.
	public int GetCoins()
	{
		return totalCoins;
	}

	//Set New score if its greater than previous highscore.
	public void SetScore(int score)
	{
		if (score > highScore)
		{
			highScore = score;
		}
	}

	//Getter for Highscore.
	public int GetScore()
	{
		return highScore;
	}

	//Getter for CarList.
	public List<int> GetCarsList()
	{
		return carsList;
	}

	//Getter for swiftColorsList
	public List<int> GetSwiftColList()
	{
		return swiftColorsList;
	}

	//Getter for hondaColorsList
	public List<int> GetHondaColList()
	{
		return hondaColorsList;
	}

	//Getter for bmwColorsList
	public List<int> GetBmwColList()
	{
		return bmwColorsList;
	}


	//Getter for sportsSedanColorsList
	public List<int> GetSportsSedanList()
	{
		return sportsSedanColorsList;
	}

	//Getter for hummerColorsList
	public List<int> GetHummerList()
	{
		return hummerColorsList;
	}

	public List<int> GetGunsList()
	{
		return gunsList;
	}
}
