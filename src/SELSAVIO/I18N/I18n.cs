using System.Collections.Generic;

namespace SELSAVIO.I18N
{
	/// <summary>The language table: key → text, with {name} placeholders filled from args.</summary>
	public static class I18n
	{
		private static Dictionary<string, string> table = new Dictionary<string, string>();

		public static void Init(Dictionary<string, string> pairs)
		{
			table = pairs ?? new Dictionary<string, string>();
		}

		public static bool Contain(string key)
		{
			return key != null && table.ContainsKey(key);
		}

		/// <summary>The text of key (the key itself if unknown), each {name} replaced by args[name]. Also "key".T().</summary>
		public static string T(this string key, Dictionary<string, object> args = null)
		{
			string text;
			if (key == null || !table.TryGetValue(key, out text)) text = key;
			if (text != null && args != null)
			{
				foreach (KeyValuePair<string, object> arg in args)
					text = text.Replace("{" + arg.Key + "}", arg.Value == null ? string.Empty : arg.Value.ToString());
			}
			return text;
		}
	}
}
