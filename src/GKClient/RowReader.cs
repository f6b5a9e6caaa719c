using System;
using System.Collections;
using System.Globalization;

namespace GKClient
{
	/// <summary>Reads numbers from the rows of untyped server lists (JSON objects).</summary>
	public static class RowReader
	{
		public static long Long(object row, string key)
		{
			IDictionary d = row as IDictionary;
			if (d == null || !d.Contains(key) || d[key] == null)
				return 0;
			return (long)Convert.ToDouble(d[key].ToString(), CultureInfo.InvariantCulture);
		}

		public static int Int(object row, string key)
		{
			return (int)Long(row, key);
		}
	}
}
