using System;
using System.Collections.Generic;

/// <summary>Words a player may not use (GDS_filter_char), matched case-insensitively anywhere in a text.</summary>
public class WordFilterSystem
{
	private static WordFilterSystem ins;
	private readonly HashSet<string> words = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

	public static WordFilterSystem Ins {
		get {
			if (ins == null) {
				ins = new WordFilterSystem();
			}
			return ins;
		}
	}

	public void AddWord(string word)
	{
		if (!string.IsNullOrEmpty(word) && word.Trim().Length > 0) {
			words.Add(word.Trim());
		}
	}

	/// <summary>True when the text holds any filtered word.</summary>
	public bool HasWord(string text)
	{
		if (string.IsNullOrEmpty(text)) {
			return false;
		}
		foreach (string w in words) {
			if (text.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0) {
				return true;
			}
		}
		return false;
	}
}
