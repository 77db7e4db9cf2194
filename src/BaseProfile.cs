/*
 * Static helpers that read and write single values and whole arrays in PlayerPrefs, using
 * PlayerPrefsX for arrays and bools. Every setter calls PlayerPrefs.Save straight after writing,
 * so each change is flushed at once. Per-index setters read the stored array, change one slot and
 * write the whole array back, so the index must lie inside the stored length. Getters return 0,
 * false or an empty string for a missing key, and the per-index array getters also create and save
 * a new array under that key.
 */
using UnityEngine;

public class BaseProfile : MonoBehaviour {

	public BaseProfile()
    {
       

    }


    /// <summary>
    /// Adds val to the slot rather than replacing it. A slot holding 3 with val 2 becomes 5. An
    /// index past the end throws before anything is written.
    /// </summary>
    public static void SetIntArrayValueWithIndex(string key, int index, int val)
    {
        int[] tempArray = PlayerPrefsX.GetIntArray(key);
        tempArray[index] += val;
        PlayerPrefsX.SetIntArray(key, tempArray);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// -1 acts as a reset and zeroes the slot instead of subtracting one. Other values, other
    /// negatives included, are added, so a slot of 4 becomes 0 with val -1 but 2 with val -2.
    /// </summary>
    public static void AddToIntArrayValueWithIndex(string key, int index, int val)
    {
        int[] tempArray = PlayerPrefsX.GetIntArray(key);
        if (val == -1)
            tempArray[index] = 0;
        else
            tempArray[index] += val;
        PlayerPrefsX.SetIntArray(key, tempArray);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Overwrites the slot with val cast to float. Because -1 maps to 0, a value of -1 can never be
    /// stored through this method.
    /// </summary>
    public static void SetFloatArrayValueWithIndex(string key, int index, int val)
    {
        float[] tempArray = PlayerPrefsX.GetFloatArray (key);
        if (val == -1)
            tempArray [index] = 0;
        else
            tempArray[index] = (float) val;
        PlayerPrefsX.SetFloatArray(key, tempArray);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// Same -1 reset rule as the int version, but on the float array. A slot of 1.5 with val 2
    /// becomes 3.5.
    /// </summary>
    public static void AddToFloatArrayValueWithIndex(string key, int index, int val)
    {
        float[] tempArray = PlayerPrefsX.GetFloatArray(key);
        if(val == -1)
            tempArray[index] = 0;
        else
        tempArray[index] += val;
        PlayerPrefsX.SetFloatArray(key, tempArray);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Replaces one slot of the stored string array with val.
    /// </summary>
    public static void SetStringArrayValueWithIndex(string key, int index, string val)
    {
        string[] tempArray = PlayerPrefsX.GetStringArray(key);
        if (val == string.Empty)
            tempArray[index] = string.Empty;
        else
            tempArray[index] = val;
        PlayerPrefsX.SetStringArray(key, tempArray);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// The whole-array setters replace anything stored under key.
    /// </summary>
    public static void SetStringArrayValue(string key, string[] values)
    {
        PlayerPrefsX.SetStringArray(key, values);
        PlayerPrefs.Save();
    }

    public static void SetIntArrayValue(string key, int[] values)
    {
        PlayerPrefsX.SetIntArray(key, values);
        PlayerPrefs.Save();
    }

    public static void SetFloatArrayValue(string key, float[] values)
    {
        PlayerPrefsX.SetFloatArray(key, values);
        PlayerPrefs.Save();
    }

    public static void SetBoolArrayValue(string key, bool[] values)
    {
        PlayerPrefsX.SetBoolArray(key, values);
        PlayerPrefs.Save();
    }


    public static void SetStringValue(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }


    public static void SetIntValue(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public static void SetFloatValue(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
        PlayerPrefs.Save();
    }

    public static void SetBoolValue(string key, bool value)
    {
        PlayerPrefsX.SetBool(key, value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Read-modify-write. A missing key reads as PlayerPrefs' default 0, so the first add stores
    /// value itself.
    /// </summary>
    public static void AddIntValue(string key, int value)
    {
        int tempVal = PlayerPrefs.GetInt(key);
        tempVal += value;
        PlayerPrefs.SetInt(key, tempVal);
        PlayerPrefs.Save();
    }

    public static void AddFloatValue(string key, float value)
    {
        float tempVal = PlayerPrefs.GetFloat(key);
        tempVal += value;
        PlayerPrefs.SetFloat(key, tempVal);
        PlayerPrefs.Save();
    }

    public static string GetStringValue(string key)
    {
        if (PlayerPrefs.HasKey(key))
            return PlayerPrefs.GetString(key);
        else
            return string.Empty;
    }

    public static float GetFloatValue(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetFloat(key);
        }
        else
        {
            return  0.0f;
        }
    }

    /// <summary>
    /// For a missing key, this writes a new 10-element array and returns an empty string without
    /// indexing. Later calls read that array, so the index must be below 10 or it throws.
    /// </summary>
    public static string GetStringArrayIndex(string key,int index)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return (PlayerPrefsX.GetStringArray(key)[index]);
            
        }
        else
        {
            string[] s = new string[10];
            SetStringArrayValue(key, s);
            Debug.LogWarning("String array not existed and creating one now");
            return string.Empty;
        }
    }

    /// <summary>
    /// For a missing key, this creates a 50-element zeroed array. The first call returns 0 for any
    /// index, but later calls throw for an index of 50 or more.
    /// </summary>
    public static int GetIntArrayIndex(string key, int index)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return (PlayerPrefsX.GetIntArray(key)[index]);

        }
        else
        {
            int[] s = new int[50];
            SetIntArrayValue(key, s);
            Debug.LogWarning("Integer array not existed and creating one now");
            return 0;
        }
    }
    public static float GetFloatArrayIndex(string key, int index)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return (PlayerPrefsX.GetFloatArray(key)[index]);

        }
        else
        {
            float[] s = new float[50];
            SetFloatArrayValue(key, s);
            Debug.LogWarning("Float array not existed and creating one now");
            return 0.0f;
        }
    }

    /// <summary>
    /// Follows the same create-on-missing pattern with a 50-element array, but logs no warning.
    /// </summary>
    public static bool GetBoolArrayIndex(string key, int index)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return (PlayerPrefsX.GetBoolArray(key)[index]);

        }
        else
        {
            bool[] s = new bool[50];
            SetBoolArrayValue(key, s);
            return false;
        }
    }

    public static int GetIntValue(string key)
    {
        if (PlayerPrefs.HasKey(key))
            return PlayerPrefs.GetInt(key);
        else
            return 0;
    }

    public static bool GetBoolValue(string key)
    {
        if (PlayerPrefs.HasKey(key))
            return PlayerPrefsX.GetBool(key);
        else
            return false;
    }
    
}
