/*
 * Static save store: three serializable objects (Car, Gun, UserData) are kept in memory and
 * written with BinaryFormatter to three files under Application.persistentDataPath. Each setter
 * changes data and calls Save, which rewrites all three files. Most getters call Load first, which
 * rereads all three files and replaces the in-memory objects. Load succeeds only when all three
 * files exist and deserialize. Otherwise the value getters fall back to defaults (Swift, Red,
 * Pistol, 0, None), while the list getters return whatever is already in memory.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System;

[Serializable]
public static class SaveLoadData
{
		/// <summary>
		/// Fresh objects let setters work before any Load. A successful Load replaces them.
		/// </summary>
		public static Car savedGame = new Car();
		public static Gun savedGun = new Gun();
		public static UserData savedData = new UserData();

		public static void Save()
		{
				SetEnvironmentVariables();
				BinaryFormatter bF = new BinaryFormatter();
				// File.Create truncates existing files, and all three are rewritten even when only
				// one field changed.
				using (FileStream fS = File.Create (Application.persistentDataPath + "/savedGame.gd"))
				using (FileStream gS = File.Create(Application.persistentDataPath + "/savedGun.gd"))
				using (FileStream dS = File.Create(Application.persistentDataPath + "/savedData.gd"))
				{
						bF.Serialize (fS, savedGame);
						bF.Serialize (gS, savedGun);
						bF.Serialize (dS, savedData);
				}

		}

		public static bool Load()
		{
				// Save and Load both set this environment variable before using BinaryFormatter.
				SetEnvironmentVariables();
				// If any file is missing, Load returns false and leaves the in-memory objects
				// untouched.
				if (File.Exists (Application.persistentDataPath + "/savedGame.gd") &&
						File.Exists (Application.persistentDataPath + "/savedGun.gd") &&
						File.Exists(Application.persistentDataPath + "/savedData.gd"))
				{
						BinaryFormatter bF = new BinaryFormatter ();
						using (FileStream fS = File.Open (Application.persistentDataPath + "/savedGame.gd", FileMode.Open))
						using (FileStream gS = File.Open (Application.persistentDataPath + "/savedGun.gd", FileMode.Open))
						using (FileStream dS = File.Open(Application.persistentDataPath + "/savedData.gd", FileMode.Open))
						{
								// Only SerializationException is caught. If a later file fails,
								// the earlier objects have already been replaced and the remaining
								// ones keep their old values.
								try
								{
										savedGame = (Car)bF.Deserialize (fS);
										savedGun = (Gun)bF.Deserialize (gS);
										savedData = (UserData)bF.Deserialize(dS);
								}
								catch (SerializationException)
								{
										return false;
								}
						}

						return true;
				}

				return false;
		}

		static void SetEnvironmentVariables()
		{
				Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "yes");
		}

		#region car methods

		/// <summary>
		/// Writes both fields, then saves once.
		/// </summary>
		public static void SetCarDetails(CarManager.CarType currType,
                                   CarManager.CarColors currColor)
		{
				savedGame.carType = currType;
				savedGame.carColor = currColor;
				Save();
		}

		public static void SetCarsList(List<int> carsList)
		{
				savedData.carsList = carsList;
				Save();
		}

		public static void SetPurchaseList(List<bool> purchaseList)
		{
			savedData.purchasedList = purchaseList;
			Save();
		}

		public static void SetSwiftColList(List<int> colList)
		{
			savedData.swiftColorsList = colList;
			Save();
		}

		public static void SetHondaColList(List<int> colList)
		{
			savedData.hondaColorsList = colList;
			Save();
		}

		public static void SetBmwColList(List<int> colList)
		{
			savedData.bmwColorsList = colList;
			Save();
		}

		public static void SetSportsSedanColList(List<int> colList)
		{
			savedData.sportsSedanColorsList = colList;
			Save();
		}
		
		public static void SetHummerColList(List<int> colList)
		{
			savedData.hummerColorsList = colList;
			Save();
		}
		#endregion

		public static void SetGunsList(List<int> gunsList)
		{
				savedData.gunsList = gunsList;
				Save();
		}
		/// <summary>
		/// Returns Swift whenever Load fails, for example before any file has been saved.
		/// </summary>
		public static CarManager.CarType GetCarType()
		{
		    if (Load())
		    		return savedGame.carType;

			return CarManager.CarType.Swift;
		}

		public static CarManager.CarColors GetCarColor()
		{
				if (Load())
						return savedGame.carColor;

				// Returns Red whenever Load fails.
				return CarManager.CarColors.Red;
		}

		public static void SetGun(GunManager.GunType type)
		{
				savedGun.gunType = type;
				Save();
		}

		public static GunManager.GunType GetGunType()
		{
				if (Load())
						return savedGun.gunType;

				return GunManager.GunType.Pistol;
		}

		#region userDataMethods

		
		/// <summary>
		/// AddCoins is passed through to UserData.SetCoins unchanged.
		/// </summary>
		public static void SetCoins(int value,bool AddCoins = false)
		{
		    savedData.SetCoins(value,AddCoins);
		    Save();
		}

		public static void SetMission1Count(int value)
		{
		    savedData.SetMission1Count(value);
		    Save();
		}

		public static void SetMission2Count(int value)
		{
		    savedData.SetMission2Count(value);
		    Save();
		}

		public static void SetMission3Count(int value)
		{
		    savedData.SetMission3Count(value);
		    Save();
		}

		public static void SaveMission1Counter(int value)
		{
		    savedData.SaveMission1Counter(value);
		    Save();
		}

		public static void SaveMission2Counter(int value)
		{
		    savedData.SaveMission2Counter(value);
		    Save();
		}

		public static void SaveMission3Counter(int value)
		{
		    savedData.SaveMission3Counter(value);
		    Save();
		}

		public static int GetCoins()
		{
		    // Each of these value getters rereads all three files and returns 0 when that fails.
		    if (Load())
		            return savedData.GetCoins();

		    return 0;
		}

		public static int GetMission1Count()
		{
		    if (Load())
		            return savedData.GetMission1Count();

		    return 0;
		}

		public static int GetMission2Count()
		{
		    if (Load())
		            return savedData.GetMission2Count();

		    return 0;
		}

		public static int GetMission3Count()
		{
		    if (Load())
		            return savedData.GetMission3Count();

		    return 0;
		}

		public static int LoadMission1Counter()
		{
		    if (Load())
		            return savedData.LoadMission1Counter();

		    return 0;
		}

		public static int LoadMission2Counter()
		{
		    if (Load())
		            return savedData.LoadMission2Counter();

		    return 0;
		}

		public static int LoadMission3Counter()
		{
		    if (Load())
		            return savedData.LoadMission3Counter();

		    return 0;
		}

		public static void SetScore(int score)
		{
				savedData.SetScore(score);
				Save ();
		}

		public static int GetHighScore()
		{
				if (Load())
					return savedData.GetScore();

				return 0;
		}

    
        /// <summary>
        /// Returns 1 when all three save files load and 0 otherwise.
        /// </summary>
        public static int GetUserStoreData()
        {
            if(Load())
                return 1;
            return 0;
        }

        /// <summary>
        /// Mission slots 1 to 3 select a mission type. Any other slot, or a failed load, gives
        /// None.
        /// </summary>
        public static MissionsType.type GetMissionType(int type)
        {
            if (Load() == true)
            {
                if (type == 1)
                    return savedData.curMission1Type;
                else if (type == 2)
                    return savedData.curMission2Type;
                else if(type == 3)
                    return savedData.curMission3Type;
                else
                    return MissionsType.type.None;
            }
            else
                return MissionsType.type.None;

        }

        /// <summary>
        /// A slot outside 1 to 3 changes nothing, but the files are still rewritten.
        /// </summary>
        public static void SetMissionType(MissionsType.type nextMission, int type)
        {
            if (type == 1)
                savedData.curMission1Type = nextMission;
            else if (type == 2)
                savedData.curMission2Type = nextMission;
            else if(type == 3)
                savedData.curMission3Type = nextMission;
            
            Save();
        }
		#endregion

		public static List<int> GetCarsList()
		{
				// Load's result is ignored, so on failure the list currently held in memory is
				// returned.
				Load();
				return savedData.carsList;
		}

	public static List<bool> GetPurchasedList()
	{
		Load();
		return savedData.purchasedList;
	}

	public static List<int> GetSwiftColList()
	{
		Load();
		return savedData.swiftColorsList;
	}

	public static List<int> GetHondaColList()
	{
		Load();
		return savedData.hondaColorsList;
	}

	public static List<int> GetBmwColList()
	{
		Load();
		return savedData.bmwColorsList;
	}

	public static List<int> GetSportsSedanList()
	{
		Load();
		return savedData.sportsSedanColorsList;
	}

	public static List<int> GetHummerList()
	{
		Load();
		return savedData.hummerColorsList;
	}
	public static List<int> GetGunsList()
		{
				Load();
				return savedData.gunsList;
		}
}
