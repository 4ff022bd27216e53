/*
 * Swaps the car body's mesh and texture and drives smoke and explosion particles for four damage
 * states, as CarController calls ChangeMesh while health drops. Arrays are indexed 0 normal, 1
 * partial and 2 full, so each needs at least three entries.
 */
using UnityEngine;
public class CarDamageController : MonoBehaviour {

	public enum damage_types {noDamage,partialDamage,fullDamage,blast};

	public damage_types curDamageState;

	[SerializeField]
	private Mesh[] type_damage;

	[SerializeField]
	private Texture[] type_damage_tex;

	[SerializeField]
	private MeshFilter carFilter;

	[SerializeField]
	private MeshRenderer carRenderer;

	[SerializeField]
	private Transform car_smoke_Fx1;
	[SerializeField]
	private Transform car_smoke_Fx2;

	[SerializeField]
	private ParticleEmitter carExplosion;

	/// <summary>
	/// The smoke objects are checked for null in the noDamage and partial cases only. Blast reuses
	/// the full-damage look, starts the explosion and stops it after maxEnergy seconds.
	/// </summary>
	public void ChangeMesh(damage_types damage)
	{
		switch(damage)
		{
		case damage_types.noDamage:
				//stop the smoke
			if(car_smoke_Fx1 != null && car_smoke_Fx2!=null)
			{
				car_smoke_Fx1.GetComponent<ParticleEmitter>().emit = false;
				car_smoke_Fx2.GetComponent<ParticleEmitter>().emit = false;
			}

			// An object tagged ExplosionSuryaCar must exist for this line.
			GameObject.FindGameObjectWithTag("ExplosionSuryaCar").GetComponent<ParticleEmitter>().emit = false;

			carFilter.mesh = type_damage[0];
			carRenderer.material.mainTexture = type_damage_tex[0];

			break;
		case damage_types.partialDamage:
			if(car_smoke_Fx1 != null){
				car_smoke_Fx1.GetComponent<ParticleEmitter>().emit = true;
			}
			carFilter.mesh = type_damage[1];
			carRenderer.material.mainTexture = type_damage_tex[1];
			
			break;
		case damage_types.fullDamage:
			car_smoke_Fx2.GetComponent<ParticleEmitter>().emit = true;
			
			carFilter.mesh = type_damage[2];
			carRenderer.material.mainTexture = type_damage_tex[2];
			
			break;
		default:
			carFilter.mesh = type_damage[2];
			carRenderer.material.mainTexture = type_damage_tex[2];

			carExplosion.emit = true;
			Invoke("StopEmit",carExplosion.maxEnergy);
			break;
		}

		curDamageState = damage;
	}

	/// <summary>
	/// Replaces the three state textures in place; meshes stay as they are.
	/// </summary>
	public void SetDamageTextures(Texture normal, Texture partialDamage, Texture fullDamage)
	{
		type_damage_tex[0] = normal;
		type_damage_tex[1] = partialDamage;
		type_damage_tex[2] = fullDamage;
	}

	private void StopEmit()
	{
		carExplosion.emit = false;
	}
}
