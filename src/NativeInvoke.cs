using System;

/// <summary>Names and checks of the native side.</summary>
public static class NativeInvoke
{
	/// <summary>The Java class whose static currentActivity the native calls take.</summary>
	public static string unityPlayerClassName = "com.unity3d.player.UnityPlayer";

	/// <summary>True when the process is at the system's high memory load.</summary>
	public static bool isLowMemory()
	{
		GCMemoryInfo info = GC.GetGCMemoryInfo();
		return info.HighMemoryLoadThresholdBytes > 0 && info.MemoryLoadBytes >= info.HighMemoryLoadThresholdBytes;
	}
}
