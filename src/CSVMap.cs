using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

/// <summary>
/// Reads a CSV table (header line, then one row per line) into new row objects: each column goes to
/// the public field of the same name, converted to that field's type. An empty cell gives the default.
/// </summary>
public class CSVMap
{
	private Type rowType;
	private Dictionary<string, FieldInfo> fields;

	/// <summary>Fixes the row type that the next loads fill.</summary>
	public void defineColumns(Type type)
	{
		rowType = type;
		fields = new Dictionary<string, FieldInfo>();
		foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			fields[f.Name] = f;
		}
	}

	/// <summary>A relative path is a file under the shipped Resources folder.</summary>
	public List<T> loadCsvFromFile<T>(string path)
	{
		if (!Path.IsPathRooted(path)) {
			path = Path.Combine(AppContext.BaseDirectory, "Resources", path);
		}
		return loadCsvFromString<T>(File.ReadAllText(path, Encoding.UTF8));
	}

	public List<T> loadCsvFromString<T>(string content)
	{
		if (rowType != typeof(T)) {
			defineColumns(typeof(T));
		}
		List<T> rows = new List<T>();
		List<List<string>> lines = Split(content.TrimStart('\uFEFF'));
		if (lines.Count == 0) {
			return rows;
		}
		List<string> header = lines[0];
		FieldInfo[] cols = new FieldInfo[header.Count];
		for (int i = 0; i < header.Count; i++) {
			fields.TryGetValue(header[i].Trim(), out cols[i]);
		}
		for (int r = 1; r < lines.Count; r++) {
			T row = (T)Activator.CreateInstance(typeof(T));
			List<string> cells = lines[r];
			for (int i = 0; i < cols.Length && i < cells.Count; i++) {
				object v = cols[i] == null ? null : ToValue(cells[i], cols[i].FieldType);
				if (v != null) {
					cols[i].SetValue(row, v);
				}
			}
			rows.Add(row);
		}
		return rows;
	}

	private static object ToValue(string s, Type t)
	{
		if (t == typeof(string)) {
			return s.Length > 0 ? s : null;
		}
		s = s.Trim();
		if (s.Length == 0) {
			return null;
		}
		if (t == typeof(int)) {
			return int.Parse(s, CultureInfo.InvariantCulture);
		}
		if (t == typeof(long)) {
			return long.Parse(s, CultureInfo.InvariantCulture);
		}
		if (t == typeof(float)) {
			return float.Parse(s, CultureInfo.InvariantCulture);
		}
		if (t == typeof(double)) {
			return double.Parse(s, CultureInfo.InvariantCulture);
		}
		if (t == typeof(bool)) {
			return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
		}
		return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Splits into lines of cells. A quoted cell may hold commas, line breaks and "" for a quote;
	/// CRLF and LF both end a line, and blank lines are skipped.
	/// </summary>
	private static List<List<string>> Split(string text)
	{
		List<List<string>> lines = new List<List<string>>();
		List<string> cells = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool quoted = false, any = false;
		for (int i = 0; i <= text.Length; i++) {
			char c = i < text.Length ? text[i] : '\n';
			if (quoted) {
				if (c == '"' && i + 1 < text.Length && text[i + 1] == '"') {
					cell.Append('"');
					i++;
				} else if (c == '"') {
					quoted = false;
				} else {
					cell.Append(c);
				}
			} else if (c == '"') {
				quoted = any = true;
			} else if (c == ',') {
				cells.Add(cell.ToString());
				cell.Clear();
				any = true;
			} else if (c == '\r' || c == '\n') {
				if (any || cell.ToString().Trim().Length > 0) {
					cells.Add(cell.ToString());
					lines.Add(cells);
					cells = new List<string>();
				}
				cell.Clear();
				any = false;
			} else {
				cell.Append(c);
			}
		}
		return lines;
	}
}
