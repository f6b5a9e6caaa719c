using System.Collections.Generic;

/// <summary>
/// Keeps which sounds play: a looping sound plays until stopped; a named channel (e.g. "bgm")
/// holds one sound, so a new one replaces the old.
/// </summary>
public class SoundManager
{
	private static SoundManager _instance;
	public static SoundManager Instance {
		get { return _instance ?? (_instance = new SoundManager()); }
	}

	// name -> channel (null for none) of each looping sound now playing
	private readonly Dictionary<string, string> playing = new Dictionary<string, string>();

	public void PlaySound(string name, string channel, int priority, bool loop)
	{
		if (channel != null)
		{
			foreach (KeyValuePair<string, string> sound in new List<KeyValuePair<string, string>>(playing))
				if (sound.Value == channel) playing.Remove(sound.Key);
		}
		if (loop) playing[name] = channel;
	}

	public void StopSound(string name)
	{
		playing.Remove(name);
	}

	public void StopAllSound()
	{
		playing.Clear();
	}
}
