using UnityEngine;

public class TweenSlider : UITweener {

	public float from;
	public float to;

	protected override void Sample(float f)
	{
		GetComponent<UISlider>().value = Mathf.Lerp(from, to, f);
	}
}
