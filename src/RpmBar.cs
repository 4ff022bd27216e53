using UnityEngine;

public class RpmBar : MonoBehaviour {
	private float rpm;

	/// <summary>
	/// The rpm that should be displayed
	/// Value between 0 to 15
	/// </summary>
	public float Value 
	{
		get
		{
			return this.rpm;
		}
		set
		{
			if(this.rpm != value)
			{
				this.rpm = value;
				this.UpdateRpm();
			}
		}
	}

	/// <summary>
	/// Updates the rotation of RPM bar based on rpm value
	/// </summary>
	void UpdateRpm () 
	{
		transform.eulerAngles = new Vector3(0.0f, 0.0f, 128.0f - 24.4f * (this.Value/15.0f));
	}
}
