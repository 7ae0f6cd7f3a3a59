/*
 * Wraps Unity PlayerPrefs and saves after every write. Integers are stored as strings under a key
 * prefixed with the key's hash code, in the form hash$value. Reading splits on '$' and parses the
 * second part, returning 0 when the entry is missing, malformed or not a number.
 */
using UnityEngine;

public static class KTPlayerPrefs {

	public static void SetInt(string key, int val)
	{
		PlayerPrefs.SetString(GetKey(key), GetValue(val));
        PlayerPrefs.Save();
	}
	
	public static int GetInt(string key)
	{
        return GetActualValue(key);
	}

    public static void SetString(string key, string val)
    {
        PlayerPrefs.SetString(key, val);
        PlayerPrefs.Save();
    }

    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(key);
    }

    public static void Reset()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }

	static int GetActualValue(string key)
	{
		string value = PlayerPrefs.GetString(GetKey(key));
		if(value != null)
		{
			string[] keyValueSequence = value.Split('$');
			if(keyValueSequence.Length > 1)
			{
				string originalValue = keyValueSequence[1];
				int actualValue = 0;
				int.TryParse(originalValue, out actualValue);
				return actualValue;
			}
			return 0;
		}
		return 0;
	}
	
	static string GetKey(string key)
	{
		return string.Empty + key.GetHashCode() + key;
	}
	
	static string GetValue(int val)
	{
		// An int's hash code is the int itself, so 42 is stored as "42$42".
		return string.Empty + val.GetHashCode() + "$" + val;
	}
}
