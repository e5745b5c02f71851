/*
 * IDataStorage backed by Unity PlayerPrefs. Getters pass straight through, so missing keys read as
 * PlayerPrefs defaults: 0, 0f or an empty string. Bools are stored as int 1 or 0.
 */
using UnityEngine;


namespace torverix.common
{
	public class PlayerPrefsStorage : IDataStorage
	{
		public float getFloat (string key)
		{
			return PlayerPrefs.GetFloat (key);
		}

		public int getInt (string key)
		{
			return PlayerPrefs.GetInt (key);
		}

		public bool getBool (string key, bool defaultIfNotExists = false)
		{
			// A missing key returns the default mapped to 1 or 0. Any stored int other than 1,
			// such as 2, reads as false.
			int i = defaultIfNotExists ? 1 : 0;
			return PlayerPrefs.GetInt (key, i) == 1 ? true : false;
		}

		public string getString (string key)
		{
			return PlayerPrefs.GetString (key);
		}

		public void set (string key, int value)
		{
			PlayerPrefs.SetInt (key, value);
		}

		public void set(string key, float value)
		{
			PlayerPrefs.SetFloat (key, value);
		}

		public void set(string key, string value)
		{
			PlayerPrefs.SetString (key, value);
		}

		public void set(string key, bool value)
		{
			PlayerPrefs.SetInt (key, value ? 1 : 0);
		}
	}
}
