/*
 * On first launch only, switches the I2 localization language to Russian when the system language
 * is Belarusian or Ukrainian; the stored key marks that this check has run.
 */
using UnityEngine;

namespace Geo
{
	public static class Locale
	{
		private const string KeySetLanguage = "SetLanguage";

		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
		private static void Init()
		{
			if (PlayerPrefs.HasKey(KeySetLanguage)) return;
			PlayerPrefs.SetInt(KeySetLanguage, 1);
			PlayerPrefs.Save();
			if (Application.systemLanguage != SystemLanguage.Belarusian && Application.systemLanguage != SystemLanguage.Ukrainian) return;
			I2.Loc.LocalizationManager.CurrentLanguage = SystemLanguage.Russian.ToString();
		}
	}
}
