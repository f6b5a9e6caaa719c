// Stand-in for the hidden update objects that GoKit (Go) and BestHTTP (HTTPManager) create to run on the engine's frames.
using System;
using UnityEngine;

/// <summary>Made on first use; its Update ticks GoKit's tweens and BestHTTP's heartbeats once a frame.</summary>
internal sealed class PluginRunner : MonoBehaviour {
	static PluginRunner instance;
	internal static event Action<float> Tick;

	internal static void Ensure() {
		if (instance != null)
			return;
		GameObject go = new GameObject("[PluginRunner]");
		DontDestroyOnLoad(go);
		instance = go.AddComponent<PluginRunner>();
	}

	void Update() {
		if (Tick != null)
			Tick(Time.deltaTime);
	}
}
