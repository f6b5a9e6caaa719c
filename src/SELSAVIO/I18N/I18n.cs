using System.Collections.Generic;

namespace SELSAVIO.I18N
{
	/// <summary>The language table: key → text, with {name} placeholders filled from args.</summary>
	public static class I18n
	{
		private static Dictionary<string, string> table;

		/// <summary>pairs become the table; null drops it, so the shipped table is read when next asked.</summary>
		public static void Init(Dictionary<string, string> pairs)
		{
			table = pairs;
		}

		/// <summary>The table Init gave, else the shipped language table, read when first asked.</summary>
		private static Dictionary<string, string> Table
		{
			get
			{
				if (table == null)
				{
					table = new Dictionary<string, string>();
					foreach (LocalizationGDS row in new CSVMap().loadCsvFromFile<LocalizationGDS>(FileSystem.sub_root_gds + "/" + GDS.GDS_language + ".csv"))
						table[row.S_KEY] = row.S_CONTENT;
				}
				return table;
			}
		}

		public static bool Contain(string key)
		{
			return key != null && Table.ContainsKey(key);
		}

		/// <summary>The text of key (the key itself if unknown), each {name} replaced by args[name]. Also "key".T().</summary>
		public static string T(this string key, Dictionary<string, object> args = null)
		{
			string text;
			if (key == null || !Table.TryGetValue(key, out text)) text = key;
			if (text != null && args != null)
			{
				foreach (KeyValuePair<string, object> arg in args)
					text = text.Replace("{" + arg.Key + "}", arg.Value == null ? string.Empty : arg.Value.ToString());
			}
			return text;
		}
	}
}
