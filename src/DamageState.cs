[System.Serializable]
public class DamageState
{
	// medium lines up with CarDamageController.damage_types.partialDamage.
	public enum state { none = 0, medium, high }
}
