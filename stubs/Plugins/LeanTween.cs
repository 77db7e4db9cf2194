// Replaces LeanTween (tweening library): value, scale, moveLocal, moveY and rotateLocal tweens with
// ease, delay, onUpdate and onComplete, and cancel. As in the original, LeanTween is also the
// component of a hidden "~LeanTween" object (kept over scene loads, made again when it is gone)
// whose Update steps every tween by Time.deltaTime. Start values of scale/move/rotate are read
// when the tween starts (after its delay); the last step sets the end value exactly, then calls
// onComplete, which may add new tweens (they run from the next frame).
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
	linear,
	easeInQuad,
	easeInQuart,
	easeOutQuart,
	easeInSine,
	easeOutElastic,
	easeInOutElastic
}

public class LTDescr
{
	internal GameObject obj;
	internal float time;
	internal float delay;
	internal float passed;
	internal bool bStarted;
	internal bool bCancelled;
	internal LeanTweenType ease;
	internal Action init;
	internal Action<float> apply;
	internal Action<float> onUpdateFloat;
	internal Action<Color> onUpdateColor;
	internal Action<Vector2> onUpdateVector2;
	internal Action<Vector3> onUpdateVector3;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType easeType)
	{
		ease = easeType;
		return this;
	}

	public LTDescr setDelay(float delay)
	{
		this.delay = delay;
		return this;
	}

	public LTDescr setOnUpdate(Action<float> onUpdate)
	{
		onUpdateFloat = onUpdate;
		return this;
	}

	public LTDescr setOnUpdate(Action<Color> onUpdate)
	{
		onUpdateColor = onUpdate;
		return this;
	}

	public LTDescr setOnUpdateVector2(Action<Vector2> onUpdate)
	{
		onUpdateVector2 = onUpdate;
		return this;
	}

	public LTDescr setOnUpdateVector3(Action<Vector3> onUpdate)
	{
		onUpdateVector3 = onUpdate;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}
}

public class LeanTween : MonoBehaviour
{
	static LeanTween runner;
	static List<LTDescr> tweens = new List<LTDescr>();

	#region Tweens

	public static LTDescr value(GameObject gameObject, float from, float to, float time)
	{
		LTDescr d = Add(gameObject, time);
		d.apply = e => { if (d.onUpdateFloat != null) d.onUpdateFloat(Lerp(from, to, e)); };
		return d;
	}

	public static LTDescr value(GameObject gameObject, Color from, Color to, float time)
	{
		LTDescr d = Add(gameObject, time);
		d.apply = e =>
		{
			if (d.onUpdateColor != null)
				d.onUpdateColor(new Color(Lerp(from.r, to.r, e), Lerp(from.g, to.g, e), Lerp(from.b, to.b, e), Lerp(from.a, to.a, e)));
		};
		return d;
	}

	public static LTDescr value(GameObject gameObject, Vector2 from, Vector2 to, float time)
	{
		LTDescr d = Add(gameObject, time);
		d.apply = e => { if (d.onUpdateVector2 != null) d.onUpdateVector2(e == 1f ? to : from + (to - from) * e); };
		return d;
	}

	public static LTDescr value(GameObject gameObject, Vector3 from, Vector3 to, float time)
	{
		LTDescr d = Add(gameObject, time);
		d.apply = e => { if (d.onUpdateVector3 != null) d.onUpdateVector3(Lerp(from, to, e)); };
		return d;
	}

	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
	{
		return value(gameObject, from, to, time).setOnUpdate(callOnUpdate);
	}

	public static LTDescr value(GameObject gameObject, Action<Vector2> callOnUpdate, Vector2 from, Vector2 to, float time)
	{
		return value(gameObject, from, to, time).setOnUpdateVector2(callOnUpdate);
	}

	public static LTDescr value(GameObject gameObject, Action<Vector3> callOnUpdate, Vector3 from, Vector3 to, float time)
	{
		return value(gameObject, from, to, time).setOnUpdateVector3(callOnUpdate);
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		Vector3 from = Vector3.zero;
		LTDescr d = Add(gameObject, time);
		d.init = () => from = t.localScale;
		d.apply = e => t.localScale = Lerp(from, to, e);
		return d;
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		Vector3 from = Vector3.zero;
		LTDescr d = Add(gameObject, time);
		d.init = () => from = t.localPosition;
		d.apply = e => t.localPosition = Lerp(from, to, e);
		return d;
	}

	public static LTDescr moveY(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		float from = 0;
		LTDescr d = Add(gameObject, time);
		d.init = () => from = t.position.y;
		d.apply = e =>
		{
			Vector3 pos = t.position;
			pos.y = Lerp(from, to, e);
			t.position = pos;
		};
		return d;
	}

	// Each angle turns the short way round, as in the original; the last step sets `to` itself.
	public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		Vector3 from = Vector3.zero;
		Vector3 end = to;
		LTDescr d = Add(gameObject, time);
		d.init = () =>
		{
			from = t.localEulerAngles;
			end = new Vector3(ClosestAngle(from.x, to.x), ClosestAngle(from.y, to.y), ClosestAngle(from.z, to.z));
		};
		d.apply = e => t.localEulerAngles = e == 1f ? to : Lerp(from, end, e);
		return d;
	}

	public static void cancel(GameObject gameObject)
	{
		foreach (LTDescr d in tweens)
		{
			if (d.obj == gameObject)
				d.bCancelled = true;
		}
		tweens.RemoveAll(d => d.bCancelled);
	}

	#endregion

	static LTDescr Add(GameObject gameObject, float time)
	{
		// A missing runner means a new world (first use, or the old one was torn down), so tweens
		// left from the old one are dropped with it.
		if (!runner)
		{
			tweens.Clear();
			GameObject obj = new GameObject("~LeanTween");
			DontDestroyOnLoad(obj);
			runner = obj.AddComponent(typeof(LeanTween)) as LeanTween;
		}
		LTDescr d = new LTDescr { obj = gameObject, time = time };
		tweens.Add(d);
		return d;
	}

	void Update()
	{
		// A copy is walked, so tweens added by callbacks start next frame; cancelled ones are skipped.
		foreach (LTDescr d in tweens.ToArray())
		{
			if (d.bCancelled)
				continue;
			if (!d.obj)
			{
				tweens.Remove(d);
				continue;
			}
			d.passed += Time.deltaTime;
			if (d.passed < d.delay)
				continue;
			if (!d.bStarted)
			{
				d.bStarted = true;
				if (d.init != null)
					d.init();
			}
			float ratio = d.time > 0 ? Math.Min(1f, (d.passed - d.delay) / d.time) : 1f;
			d.apply(ratio == 1f ? 1f : Ease(d.ease, ratio));
			if (ratio == 1f)
			{
				tweens.Remove(d);
				if (d.onComplete != null)
					d.onComplete();
			}
		}
	}

	static float Ease(LeanTweenType type, float t)
	{
		switch (type)
		{
			case LeanTweenType.easeInQuad:
				return t * t;
			case LeanTweenType.easeInQuart:
				return t * t * t * t;
			case LeanTweenType.easeOutQuart:
				return 1f - (1f - t) * (1f - t) * (1f - t) * (1f - t);
			case LeanTweenType.easeInSine:
				return 1f - (float)Math.Cos(t * Math.PI / 2);
			case LeanTweenType.easeOutElastic:
				return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
			case LeanTweenType.easeInOutElastic:
				double s = Math.Sin((20 * t - 11.125) * (2 * Math.PI / 4.5));
				return (float)(t < 0.5f ? -Math.Pow(2, 20 * t - 10) * s / 2 : Math.Pow(2, -20 * t + 10) * s / 2 + 1);
			default:
				return t;
		}
	}

	static float Lerp(float from, float to, float e)
	{
		return e == 1f ? to : from + (to - from) * e;
	}

	static Vector3 Lerp(Vector3 from, Vector3 to, float e)
	{
		return e == 1f ? to : from + (to - from) * e;
	}

	static float ClosestAngle(float from, float to)
	{
		float delta = (to - from) % 360f;
		if (delta > 180f)
			delta -= 360f;
		else if (delta < -180f)
			delta += 360f;
		return from + delta;
	}
}
