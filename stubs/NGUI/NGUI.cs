// Stand-in for the NGUI widgets and tweens that the scripts use: widgets hold what is set on them,
// toggles run onChange at their start and when they switch their group, tweens advance on unscaled time and run onFinished.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }
	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) if (d.target) Engine.Call(d.target, d.methodName, null);
	}
}

public class UIDrawCall
{
	public Material dynamicMaterial = new Material();
}

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public UIDrawCall drawCall = new UIDrawCall();
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;
}

public class UIButton : MonoBehaviour
{
	public string normalSprite;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIToggle : MonoBehaviour
{
	public int group;
	public bool value;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	// As NGUI's toggle does, it runs onChange once at its start with the value it starts with.
	void Start() { EventDelegate.Execute(onChange); }

	void OnClick()
	{
		if (group != 0)
			foreach (UIToggle t in Engine.Instances<UIToggle>()) if (t != this && t.group == group) t.value = false;
		value = true;
		EventDelegate.Execute(onChange);
	}
}

// Scrolls the content that it drags: here the object it is on moves up as the delta goes down.
public class UIDragScrollView : MonoBehaviour
{
	public float scrollSpeed = 5f;
	public void OnScroll(float delta)
	{
		transform.localPosition += new Vector3(0f, -delta * scrollSpeed, 0f);
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float factor;
	bool forward = true;

	public float tweenFactor { get { return factor; } }

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }
	public void Play(bool forward) { this.forward = forward; enabled = true; }
	public void ResetToBeginning() { factor = forward ? 0f : 1f; OnUpdate(factor, false); }

	void Update()
	{
		factor = Mathf.Clamp01(factor + (forward ? 1f : -1f) * (duration > 0 ? Time.unscaledDeltaTime / duration : 1f));
		bool finished = forward ? factor >= 1f : factor <= 0f;
		OnUpdate(factor, finished);
		if (finished)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	protected override void OnUpdate(float f, bool isFinished)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = Color.Lerp(from, to, f);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f, bool isFinished)
	{
		transform.localPosition = from + (to - from) * f;
	}
}
