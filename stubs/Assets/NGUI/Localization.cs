// Stands in for NGUI's Localization and UILocalize: texts by key from Resources/Localization.txt (CSV "KEY,English,Korean,...").
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
	static string mLanguage = "English";
	static Dictionary<string, string[]> mTable;
	static int mColumn = -1, mEnglish = -1;

	public static string language
	{
		get { return mLanguage; }
		set
		{
			if (mLanguage == value) return;
			mLanguage = value;
			mTable = null;
			UILocalize.LocalizeAll();
		}
	}

	public static string Get(string key)
	{
		if (key == null) return null;
		if (mTable == null) Load();
		string[] row;
		if (!mTable.TryGetValue(key, out row)) return key;
		if (mColumn > 0 && mColumn < row.Length && !string.IsNullOrEmpty(row[mColumn])) return row[mColumn];
		if (mEnglish > 0 && mEnglish < row.Length && !string.IsNullOrEmpty(row[mEnglish])) return row[mEnglish];
		return key;
	}

	static void Load()
	{
		mTable = new Dictionary<string, string[]>();
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		if (asset == null) return;
		List<string[]> rows = CSVReader.ParseRows(asset.text);
		if (rows.Count == 0) return;
		mColumn = System.Array.IndexOf(rows[0], mLanguage);
		mEnglish = System.Array.IndexOf(rows[0], "English");
		for (int i = 1; i < rows.Count; i++)
		{
			string[] row = rows[i];
			for (int c = 1; c < row.Length; c++) row[c] = row[c].Replace("\\n", "\n");
			mTable[row[0]] = row;
		}
	}
}

[AddOnDemand]
public class UILocalize : MonoBehaviour
{
	static List<UILocalize> mLive = new List<UILocalize>();
	string mKey;

	public string key
	{
		get { return mKey; }
		set
		{
			mKey = value;
			OnLocalize();
		}
	}

	public static void LocalizeAll()
	{
		mLive.RemoveAll(l => !l);
		foreach (UILocalize l in mLive.ToArray()) l.OnLocalize();
	}

	void OnEnable()
	{
		if (!mLive.Contains(this)) mLive.Add(this);
		OnLocalize();
	}

	void OnDisable()
	{
		mLive.Remove(this);
	}

	void OnLocalize()
	{
		// Only a UILabel gets the text here, while NGUI's UILocalize also fills an input field or
		// a sprite name.
		if (!string.IsNullOrEmpty(mKey)) GetComponent<UILabel>().text = Localization.Get(mKey);
	}
}
