// Replaces PlayerPrefsX (array and bool helpers over Unity's PlayerPrefs): each array is kept as
// one JSON string under its key, so HasKey is true after any Set and DeleteAll clears it; a bool
// is kept as the int 1 or 0. A missing key reads as an empty array; null strings are stored as "".
using System;
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetIntArray(string key, int[] intArray)
	{
		Set(key, intArray);
	}

	public static int[] GetIntArray(string key)
	{
		return Get<int>(key);
	}

	public static void SetFloatArray(string key, float[] floatArray)
	{
		Set(key, floatArray);
	}

	public static float[] GetFloatArray(string key)
	{
		return Get<float>(key);
	}

	public static void SetStringArray(string key, string[] stringArray)
	{
		Set(key, Array.ConvertAll(stringArray, s => s ?? ""));
	}

	public static string[] GetStringArray(string key)
	{
		return Get<string>(key);
	}

	public static void SetBoolArray(string key, bool[] boolArray)
	{
		Set(key, boolArray);
	}

	public static bool[] GetBoolArray(string key)
	{
		return Get<bool>(key);
	}

	public static void SetBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1 : 0);
	}

	public static bool GetBool(string name)
	{
		return PlayerPrefs.GetInt(name) == 1;
	}

	static void Set<T>(string key, T[] array)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(array));
	}

	static T[] Get<T>(string key)
	{
		if (!PlayerPrefs.HasKey(key))
			return new T[0];
		return JsonSerializer.Deserialize<T[]>(PlayerPrefs.GetString(key));
	}
}
