/*
 * Keeps three mission slots, each with a type, a level (missionsNCount) that scales its goal and a
 * counter (countN) whose last digit picks the next type. Start seeds and saves defaults when slot
 * 1's saved type is None. Otherwise it reloads types, levels and counters from SaveLoadData.
 * ChangeMission advances one slot: it picks a type from the counter, writes the label, steps the
 * counter, then saves the type and all counters.
 */
using UnityEngine;

[System.Serializable]
public class MissionsType 
{
	public enum type { None=0 , DistanceCovered, CarBashed, FuelPowerUp, ShieldPowerUp, AmmoPowerUp, NitrosPowerUp, RegainHealthPowerUp, AvoidPotHoles, AvoidTraffic,AvoidBarricades};
}

public class MissionsManager : MonoBehaviour {


	private UILabel mission1Label;
	private UILabel mission2Label;
	private UILabel mission3Label;

	public MissionsType.type mission1Type;
	public MissionsType.type mission2Type;
	public MissionsType.type mission3Type;

	/// <summary>
	/// A goal is level × 10, or level × 1000 m for distance.
	/// </summary>
	public int missions1Count = 1;
	public int missions2Count = 1;
	public int missions3Count = 1;
	public bool missionAchieved = true;

	int count1 = 1;
	int count2 = 2;
	int count3 = 3;

	// Use this for initialization
	void Start () {

		mission1Label = GameObject.FindGameObjectWithTag("mission1").GetComponent<UILabel>();
		mission2Label = GameObject.FindGameObjectWithTag("mission2").GetComponent<UILabel>();
		mission3Label = GameObject.FindGameObjectWithTag("mission3").GetComponent<UILabel>();

		// None in slot 1 is read as no saved missions yet.
		if( SaveLoadData.GetMissionType(1) == MissionsType.type.None)
		{
			
			mission1Type = MissionsType.type.DistanceCovered;
			SetCurrentMission( mission1Type ,1, true);
			SaveLoadData.SetMissionType( mission1Type ,1);

			mission2Type = MissionsType.type.CarBashed;
			SetCurrentMission( mission2Type ,2, true);
			SaveLoadData.SetMissionType( mission2Type ,2);

			mission3Type = MissionsType.type.FuelPowerUp;
			SetCurrentMission( mission3Type ,3, true);
			SaveLoadData.SetMissionType( mission3Type ,3);

			// The counters are saved after SetCurrentMission has stepped them, so the stored
			// values are 4, 5 and 6.
			SaveLoadData.SetMission1Count( count1 );
			SaveLoadData.SetMission2Count( count2 );
			SaveLoadData.SetMission3Count( count3 );
			
			SaveLoadData.SaveMission1Counter( missions1Count );
			SaveLoadData.SaveMission2Counter( missions2Count );
			SaveLoadData.SaveMission3Counter( missions3Count );
			missionAchieved = false;
		}
		else
		{
			count1 = SaveLoadData.GetMission1Count();
			count2 = SaveLoadData.GetMission2Count();
			count3 = SaveLoadData.GetMission3Count();

			missions1Count = SaveLoadData.LoadMission1Counter();
			missions2Count = SaveLoadData.LoadMission2Counter();
			missions3Count = SaveLoadData.LoadMission3Counter();
			missionAchieved = false;
			
			LoadMissions();
		}


	}


	/// <summary>
	/// shouldCount is false, so restoring the labels does not step the counters again.
	/// </summary>
	private void LoadMissions()
	{
		mission1Type = SaveLoadData.GetMissionType(1);
		SetCurrentMission( mission1Type ,1, false);
		
		mission2Type = SaveLoadData.GetMissionType(2);
		SetCurrentMission( mission2Type ,2, false);
		
		mission3Type = SaveLoadData.GetMissionType(3);
		SetCurrentMission( mission3Type ,3, false);
	}

	/// <summary>
	/// Digits 1, 2 and 3 also raise the level of slots 1, 2 and 3. Digits 0, 1, 4 and 7 set slot
	/// 1's type, 2, 5 and 8 slot 2's, and 3, 6 and 9 slot 3's. For example, slot 1 goes
	/// 4→7→10→11→14: Shield, Health, Barricades, then Distance at level 2.
	/// </summary>
	private void AssignMissionOnCount(int countVal)
	{
		int unitsDigit = countVal % 10;

		if(unitsDigit == 1)
		{
			missions1Count = missions1Count + 1;
			SaveLoadData.SaveMission1Counter(missions1Count);
		}
		else if(unitsDigit == 2)
		{
			missions2Count = missions2Count + 1;
			SaveLoadData.SaveMission2Counter(missions2Count);
		}
		else if(unitsDigit == 3)
		{
			missions3Count = missions3Count + 1;
			SaveLoadData.SaveMission3Counter(missions3Count);
		}

		switch(unitsDigit)
		{
			//dtc
			case 0:
				mission1Type = MissionsType.type.AvoidBarricades;
				break;
			case 1:
				mission1Type = MissionsType.type.DistanceCovered;
				break;

				//bash
			case 2:
				mission2Type = MissionsType.type.CarBashed;
				break;

				//fuel
			case 3:
				mission3Type = MissionsType.type.FuelPowerUp;
				break;

				//shield
			case 4:
				mission1Type = MissionsType.type.ShieldPowerUp;
				break;

				//ammo
			case 5:
				mission2Type = MissionsType.type.AmmoPowerUp;
				break;

				//nitros
			case 6:
				mission3Type = MissionsType.type.NitrosPowerUp;
				break;

				//regain
			case 7:
				mission1Type = MissionsType.type.RegainHealthPowerUp;
				break;

			case 8:
				mission2Type = MissionsType.type.AvoidPotHoles;
				break;

			case 9:
				mission3Type = MissionsType.type.AvoidTraffic;
				break;

		}
	}

	/// <summary>
	/// The label written depends on the type, not on labelToAffect. With shouldCount the counter
	/// steps by 3, by 4 for potholes and traffic, and by 1 for barricades, landing on the next
	/// type's digit. For example, slot 2 goes 5→8→12→15: Ammo, PotHoles, then Bashing at level 2.
	/// </summary>
	public void SetCurrentMission(MissionsType.type type, int labelToAffect, bool shouldCount)
	{
		switch(type)
		{
			case MissionsType.type.DistanceCovered:
				mission1Label.text = "Travel "+(missions1Count*1000)+"m in one run";
				if(shouldCount)
				count1 += 3;
				break;

			case MissionsType.type.CarBashed:
				mission2Label.text = "Bash "+(missions2Count*10)+" Enemy Cars in one run";
				if(shouldCount)
				count2 += 3;
				break;

			case MissionsType.type.FuelPowerUp:
				mission3Label.text = "Collect "+(missions3Count*10)+" Fuel PowerUps in one run";
				if(shouldCount)
				count3 += 3;
				break;

			case MissionsType.type.ShieldPowerUp:
				mission1Label.text = "Collect "+(missions1Count*10)+" Shield PowerUps in one run";
				if(shouldCount)
				count1 += 3;
				break;

			case MissionsType.type.AmmoPowerUp:
				mission2Label.text = "Collect "+(missions2Count*10)+" Ammo PowerUps in one run";
				if(shouldCount)
				count2 += 3;
				break;

			case MissionsType.type.NitrosPowerUp:
				mission3Label.text = "Collect "+(missions3Count*10)+" Nitros PowerUps in one run";
				if(shouldCount)
				count3 += 3;
				break;

			case MissionsType.type.RegainHealthPowerUp:
				mission1Label.text = "Collect "+(missions1Count*10)+" Health PowerUps in one run";
				if(shouldCount)
				count1 += 3;
				break;

			case MissionsType.type.AvoidPotHoles:
				mission2Label.text = "Avoid "+(missions2Count*10)+" PotHoles in one run";
				if(shouldCount)
				count2 += 4;
				break;

			case MissionsType.type.AvoidTraffic:
				mission3Label.text = "Avoid "+(missions3Count*10)+" Traffic Vehicles in one run";
				if(shouldCount)
				count3 += 4;
				break;

			case MissionsType.type.AvoidBarricades:
				mission1Label.text = "Avoid "+(missions1Count*10)+" Barricades in one run";
				if(shouldCount)
				count1 ++;
				break;
		}
	}

	/// <summary>
	/// A slot outside 1–3 changes no mission but still clears missionAchieved and re-saves all
	/// counters.
	/// </summary>
	public void ChangeMission(int type)
	{
		if(type == 1)
		{
			AssignMissionOnCount(count1);
			SetCurrentMission(mission1Type, 1, true);
			SaveLoadData.SetMissionType(mission1Type, 1);
		}
		else if(type == 2)
		{
			AssignMissionOnCount(count2);
			SetCurrentMission(mission2Type, 2, true);
			SaveLoadData.SetMissionType(mission2Type, 2);
		}
		else if(type == 3)
		{
			AssignMissionOnCount(count3);
			SetCurrentMission(mission3Type, 3, true);
			SaveLoadData.SetMissionType(mission3Type, 3);
		}

		missionAchieved = false;
		
		SaveLoadData.SetMission1Count( count1 );
		SaveLoadData.SetMission2Count( count2 );
		SaveLoadData.SetMission3Count( count3 );
	}
}
