// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs: its own in-memory string store, apart from PlayerPrefs, not encrypted.
using System.Collections.Generic;

namespace CodeStage.AntiCheat.ObscuredTypes {
	public static class ObscuredPrefs {
		static readonly Dictionary<string, string> _strings = new Dictionary<string, string>();

		public static string GetString(string key) {
			return _strings.TryGetValue(key, out string value) ? value : "";
		}

		public static void SetString(string key, string value) {
			_strings[key] = value;
		}

		// Host/test: forget every stored value.
		public static void DeleteAll() {
			_strings.Clear();
		}
	}
}
