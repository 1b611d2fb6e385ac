/*
 * A global localisation table loaded from a JSON object of id-to-text pairs; Load replaces the
 * whole table.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace Zenmetor.Localization
{
	public static class Strings
	{
		private static Dictionary<string, string> _table = new Dictionary<string, string>();

		public static void Load(string json)
		{
			_table = JsonSerializer.Deserialize<Dictionary<string, string>>(json);
		}

		public static string GetString(string id)
		{
			string text;
			// A null or unknown id is returned unchanged, so a missing entry shows its id as the
			// text.
			return id != null && _table.TryGetValue(id, out text) ? text : id;
		}

		public static string GetStringFormat(string id, params object[] args)
		{
			return string.Format(GetString(id), args);
		}
	}
}
