using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by key. The dictionary's rows hold a key, then a text for each language; its first row
/// names the languages.
/// </summary>
public class Localization {
	private static List<List<string>> _rows = new List<List<string>>();
	private static int _column = 1;

	public static void setDictionary(string assetName) {
		_rows = new CSVReader(assetName).data ?? new List<List<string>>();
	}

	/// <summary>
	/// The resource holds the language's name; an unknown one keeps the first language.
	/// </summary>
	public static void setLanguage(string assetName) {
		TextAsset asset = Resources.Load(assetName) as TextAsset;
		if (asset != null && _rows.Count > 0) {
			_column = Mathf.Max(1, _rows[0].IndexOf(asset.text.Trim()));
		}
	}

	/// <summary>
	/// A key with no text comes back as it is.
	/// </summary>
	public static string getText(string key) {
		foreach (List<string> row in _rows) {
			if (row[0] == key && row.Count > _column) return row[_column];
		}
		return key;
	}
}
