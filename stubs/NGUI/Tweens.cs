// Stand-in for NGUI's tweens: UITweener and TweenAlpha, TweenScale, TweenColor, linear over duration seconds.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public bool ignoreTimeScale = true;

	float factor;
	double lastRealTime;

	void OnEnable()
	{
		lastRealTime = Engine.realTime;
	}

	/// <summary>
	/// Runs while enabled, on real time unless ignoreTimeScale is off. A Once run ends at duration:
	/// it sends callWhenFinished to eventReceiver, then turns itself off unless the receiver called
	/// Reset.
	/// </summary>
	void Update()
	{
		float delta = ignoreTimeScale ? (float)(Engine.realTime - lastRealTime) : Time.deltaTime;
		lastRealTime = Engine.realTime;
		factor += delta / duration;
		if (style == Style.Once && factor >= 1f) {
			factor = 1f;
			Sample(1f);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) {
				eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
			}
			if (factor == 1f) {
				enabled = false;
			}
		}
		else {
			float f = factor % 2f;
			Sample(style == Style.PingPong && f > 1f ? 2f - f : f % 1f);
		}
	}

	/// <summary>
	/// Back to the start of a run, showing the from value.
	/// </summary>
	public void Reset()
	{
		factor = 0f;
		Sample(0f);
	}

	protected abstract void Sample(float f);
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void Sample(float f)
	{
		UIWidget w = GetComponentInChildren<UIWidget>();
		if (w != null) w.alpha = Mathf.Lerp(from, to, f);
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;

	protected override void Sample(float f)
	{
		UIWidget w = GetComponentInChildren<UIWidget>();
		if (w != null) w.color = Color.Lerp(from, to, f);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void Sample(float f)
	{
		transform.localScale = Vector3.Lerp(from, to, f);
	}
}
