/*
 * Keeps the save as an in-memory string dictionary that is filled from disk the first time Data is
 * read, so every getter and setter goes through that lazy load. Setters only change memory until
 * Save is called. Save writes the whole dictionary as two parallel lists, keys and values,
 * serialized by JsonUtility and encrypted by Crypt. Load accepts either encrypted or plain JSON
 * and falls back to an empty dictionary.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

// The game's save data: keys and values kept in a dictionary, written encrypted (Crypt) as JSON
// to persistentDataPath/save/ on Save(), read back on first use.
public class SaveData
{
	private SaveData() { }

	public static string _fileName = "savedata.json";
	private static Dictionary<string, string> _data;

	/// <summary>
	/// JsonUtility cannot serialize a Dictionary, so the data travels as two lists. Both lists come
	/// from the same dictionary, so Keys and Values line up by index.
	/// </summary>
	[Serializable]
	private class Serialization
	{
		public List<string> keys;
		public List<string> values;
	}

	public static string SavePath
	{
		get
		{
			return Application.persistentDataPath + "/save/";
		}
	}

	private static Dictionary<string, string> Data
	{
		get
		{
			if (_data == null)
			{
				Load();
			}
			return _data;
		}
	}

	public static bool ContainsKey(string key)
	{
		return Data.ContainsKey(key);
	}

	public static void SetString(string key, string value)
	{
		keyCheck(key);
		Data[key] = value;
	}

	public static string GetString(string key, string _default = null)
	{
		keyCheck(key);
		string value;
		if (Data.TryGetValue(key, out value))
		{
			return value;
		}
		return _default;
	}

	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString());
	}

	/// <summary>
	/// A missing key and a value that is not an integer both give _default.
	/// </summary>
	public static int GetInt(string key, int _default = 0)
	{
		int value;
		if (int.TryParse(GetString(key), out value))
		{
			return value;
		}
		return _default;
	}

	public static void Save()
	{
		if (!Directory.Exists(SavePath))
		{
			Directory.CreateDirectory(SavePath);
		}
		Serialization serialization = new Serialization();
		serialization.keys = new List<string>(Data.Keys);
		serialization.values = new List<string>(Data.Values);
		string json = JsonUtility.ToJson(serialization);
		File.WriteAllText(SavePath + _fileName, Crypt.Encrypt(json), Encoding.UTF8);
	}

	private static void Load()
	{
		// _data is set before any return, so a missing or unreadable file leaves an empty
		// dictionary, and Data does not call Load again.
		_data = new Dictionary<string, string>();
		string path = SavePath + _fileName;
		if (!File.Exists(path))
		{
			return;
		}
		string text = File.ReadAllText(path, Encoding.UTF8);
		Serialization serialization = null;
		try
		{
			serialization = JsonUtility.FromJson<Serialization>(Crypt.Decrypt(text));
		}
		catch (Exception)
		{
			try
			{
				// If decrypting or parsing fails, the file is read again as unencrypted JSON.
				serialization = JsonUtility.FromJson<Serialization>(text);//plain JSON
			}
			catch (Exception)
			{
				Debug.LogWarning("#SaveData: unreadable save data, starting empty: " + path);
			}
		}
		if (serialization == null || serialization.keys == null || serialization.values == null)
		{
			return;
		}
		// If the lists differ in length, only the pairs up to the shorter list load. A repeated
		// key keeps its last value.
		int count = Math.Min(serialization.keys.Count, serialization.values.Count);
		for (int i = 0; i < count; i++)
		{
			_data[serialization.keys[i]] = serialization.values[i];
		}
	}

	/// <summary>
	/// Getters and setters throw ArgumentException on a null or empty key; ContainsKey does not
	/// check.
	/// </summary>
	private static void keyCheck(string key)
	{
		if (string.IsNullOrEmpty(key))
		{
			throw new ArgumentException("invalid key!!");
		}
	}
}
