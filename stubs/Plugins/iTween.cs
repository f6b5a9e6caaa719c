// Stand-in for iTween: ValueTo (with onupdate/oncomplete by name), Hash, StopByName, EaseType.
using System;
using System.Collections;
using UnityEngine;

/// <summary>A tween living as a component on the target GameObject until it ends or is stopped.</summary>
public class iTween : MonoBehaviour {
	/// <summary>Only linear is provided: every value moves at a constant rate.</summary>
	public enum EaseType { linear }

	Hashtable args;
	float from, to, time, elapsed;
	string tweenName;

	/// <summary>Pairs up keys and values: Hash("time", 1f, "from", 0f).</summary>
	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>Moves a number from "from" to "to" over "time" seconds, sending it to "onupdate" on "onupdatetarget" (default target) each frame, then "oncomplete" on "oncompletetarget" (default target).</summary>
	public static void ValueTo(GameObject target, Hashtable args) {
		iTween t = target.AddComponent<iTween>();
		t.args = args;
		t.from = Convert.ToSingle(args["from"]);
		t.to = Convert.ToSingle(args["to"]);
		t.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.tweenName = args["name"] as string;
	}

	/// <summary>Stops and removes the tweens called name on target.</summary>
	public static void StopByName(GameObject target, string name) {
		foreach (iTween t in target.GetComponents<iTween>())
			if (t.tweenName == name)
				t.stop();
	}

	void stop() {
		enabled = false;
		Destroy(this);
	}

	void Update() {
		if (args == null)
			return;
		elapsed += Time.deltaTime;
		float f = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		send("onupdate", "onupdatetarget", from + (to - from) * f);
		if (f >= 1f && enabled) {
			send("oncomplete", "oncompletetarget", null);
			stop();
		}
	}

	void send(string methodKey, string targetKey, object value) {
		string method = args[methodKey] as string;
		if (string.IsNullOrEmpty(method))
			return;
		GameObject receiver = args[targetKey] as GameObject ?? gameObject;
		receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}
}
