// Stands in for the EncryptedPlayerPrefs plug-in script: PlayerPrefs values guarded by an MD5 checksum salted with one of the secret keys.
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	public static string[] keys;

	public static void SetInt(string key, int value) { Save(key, value.ToString(CultureInfo.InvariantCulture)); }
	public static void SetLong(string key, long value) { Save(key, value.ToString(CultureInfo.InvariantCulture)); }
	public static void SetFloat(string key, float value) { Save(key, value.ToString("R", CultureInfo.InvariantCulture)); }
	public static void SetString(string key, string value) { Save(key, value); }

	public static int GetInt(string key, int defaultValue = 0)
	{
		int v;
		return int.TryParse(Load(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
	}

	public static long GetLong(string key, long defaultValue = 0)
	{
		long v;
		return long.TryParse(Load(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
	}

	public static float GetFloat(string key, float defaultValue = 0f)
	{
		float v;
		return float.TryParse(Load(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
	}

	public static string GetString(string key, string defaultValue = "")
	{
		string v = Load(key);
		return v ?? defaultValue;
	}

	static void Save(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.SetString(key + "_cs", Checksum(key, value));
	}

	// the stored value, or null when it is missing or its checksum fails
	static string Load(string key)
	{
		if (!PlayerPrefs.HasKey(key) || !PlayerPrefs.HasKey(key + "_cs")) return null;
		string value = PlayerPrefs.GetString(key);
		return PlayerPrefs.GetString(key + "_cs") == Checksum(key, value) ? value : null;
	}

	static string Checksum(string key, string value)
	{
		string secret = "";
		if (keys != null && keys.Length > 0)
		{
			int sum = 0;
			foreach (char c in key) sum += c;
			secret = keys[sum % keys.Length];
		}
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(key + "_" + value + "_" + secret));
		StringBuilder sb = new StringBuilder();
		foreach (byte b in hash) sb.Append(b.ToString("x2"));
		return sb.ToString();
	}
}
