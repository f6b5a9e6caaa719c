// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenPosition, TweenScale, TweenHeight) and EventDelegate.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>A method on a target component, called by name with bound parameters; copies keep it, pointed at the copied target.</summary>
[System.Serializable]
public class EventDelegate {
	/// <summary>A bound argument: obj's field or property named field, or obj itself when it has none.</summary>
	[System.Serializable]
	public class Parameter {
		public UnityEngine.Object obj;
		public string field;

		internal object value {
			get {
				if (obj == null || string.IsNullOrEmpty(this.field))
					return obj;
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				FieldInfo f = obj.GetType().GetField(this.field, flags);
				if (f != null)
					return f.GetValue(obj);
				PropertyInfo p = obj.GetType().GetProperty(this.field, flags);
				return p != null ? p.GetValue(obj) : obj;
			}
		}
	}

	[SerializeField]
	MonoBehaviour mTarget;
	[SerializeField]
	string mMethodName;
	[SerializeField]
	Parameter[] mParameters;

	public EventDelegate(MonoBehaviour target, string methodName) {
		mTarget = target;
		mMethodName = methodName;
		MethodInfo method = Method;
		mParameters = new Parameter[method == null ? 0 : method.GetParameters().Length];
	}

	MethodInfo Method {
		get { return mTarget == null ? null : mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic); }
	}

	/// <summary>One slot per parameter of the method.</summary>
	public Parameter[] parameters { get { return mParameters; } }

	internal void Execute() {
		MethodInfo method = Method;
		if (method == null)
			return;
		object[] args = new object[mParameters.Length];
		for (int i = 0; i < args.Length; i++)
			args[i] = mParameters[i] == null ? null : mParameters[i].value;
		method.Invoke(mTarget, args);
	}

	internal static void Execute(List<EventDelegate> list) {
		foreach (EventDelegate d in list.ToArray())
			d.Execute();
	}
}

/// <summary>Plays a value from 0 to 1 (or back) over duration seconds of engine time, shaped by animationCurve; when it ends it disables itself and calls onFinished.</summary>
public abstract class UITweener : MonoBehaviour {
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	bool mForward = true;

	public void Play() { Play(true); }
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	/// <summary>A stopped tween already at the end it is played towards stays as it is.</summary>
	void Play(bool forward) {
		mForward = forward;
		if (enabled || mFactor != (forward ? 1f : 0f))
			enabled = true;
	}

	/// <summary>Puts the tween back at its start for the current direction.</summary>
	public void ResetToBeginning() {
		mFactor = mForward ? 0f : 1f;
		Sample(mFactor);
	}

	protected void Update() {
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		mFactor += mForward ? step : -step;
		bool done = mFactor >= 1f || mFactor <= 0f;
		mFactor = Mathf.Clamp01(mFactor);
		Sample(mFactor);
		if (done) {
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	void Sample(float factor) {
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(factor) : factor);
	}

	protected abstract void OnUpdate(float factor);
}

/// <summary>Fades the widget's alpha.</summary>
public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor) {
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) {
			Color c = w.color;
			c.a = from + (to - from) * factor;
			w.color = c;
		}
	}
}

/// <summary>Moves the transform, in local or world space.</summary>
public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace;

	protected override void OnUpdate(float factor) {
		Vector3 p = from + (to - from) * factor;
		if (worldSpace)
			transform.position = p;
		else
			transform.localPosition = p;
	}
}

/// <summary>Scales the transform.</summary>
public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor) {
		transform.localScale = from + (to - from) * factor;
	}
}

/// <summary>Changes the widget's height.</summary>
public class TweenHeight : UITweener {
	public int from = 100;
	public int to = 100;

	protected override void OnUpdate(float factor) {
		UIWidget w = GetComponent<UIWidget>();
		if (w != null)
			w.height = Mathf.RoundToInt(from + (to - from) * factor);
	}
}
