using UnityEngine;

/// <summary>
/// Small helpers the screens share: localized terms, the logo, the language.
/// </summary>
public static class GameTools
{
	/// <summary>
	/// The term's text in the current language; null when the terms file lacks it.
	/// </summary>
	public static string GetTermTranslation(string _term)
	{
		return I2.Loc.LocalizationManager.GetTranslation(_term);
	}

	/// <summary>
	/// The game's logo, from Resources/Logo.
	/// </summary>
	public static Sprite GetLogoSprite()
	{
		return Resources.Load<Sprite>("Logo");
	}

	/// <summary>
	/// Whether the current language is Chinese (simplified or traditional).
	/// </summary>
	public static bool IsChinese()
	{
		string _code = I2.Loc.LocalizationManager.CurrentLanguageCode;
		return _code == "zh-CN" || _code == "zh-TW";
	}
}
