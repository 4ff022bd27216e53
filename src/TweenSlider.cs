using UnityEngine;

public class TweenSlider : UITweener {

	public float from;
	public float to;

	protected override void OnUpdate(float f, bool isFinished)
	{
		GetComponent<UISlider>().value = Mathf.Lerp(from, to, f);
	}
}
