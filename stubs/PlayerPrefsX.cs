// Replacement for the PlayerPrefsX helper: a string array kept in PlayerPrefs, one line an element.
using UnityEngine;

public static class PlayerPrefsX {
	public static string[] GetStringArray(string key) {
		string saved = PlayerPrefs.GetString(key);
		return saved == "" ? new string[0] : saved.Split('\n');
	}

	public static void SetStringArray(string key, string[] array) {
		PlayerPrefs.SetString(key, string.Join("\n", array));
	}
}
