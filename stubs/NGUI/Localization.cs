// Stand-in for NGUI's Localization: the selected language, and Get(key), which gives back the key itself
// when there is no entry for it (no localization data is loaded here), as NGUI does.
using UnityEngine;

public static class Localization
{
	private static string mLanguage;

	public static string language
	{
		get
		{
			if (string.IsNullOrEmpty(mLanguage))
			{
				mLanguage = PlayerPrefs.GetString("Language", "English");
			}
			return mLanguage;
		}
		set
		{
			if (mLanguage != value)
			{
				// Not saved to PlayerPrefs here, unlike NGUI, which stores the chosen language.
				mLanguage = value;
				foreach (UILocalize loc in Object.FindObjectsOfType<UILocalize>())
				{
					loc.OnLocalize();
				}
			}
		}
	}

	public static string Get(string key)
	{
		return key;
	}
}
