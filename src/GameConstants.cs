/*
 * SYSTEM_LANGUAGE is fixed once, at type initialization: "ja" for a Japanese system, else "en".
 */
using UnityEngine;

public class GameConstants
{
	public static readonly string SYSTEM_LANGUAGE = GetSystemLanguageKey ();

	public static string GetSystemLanguageKey ()
	{
		return Application.systemLanguage == SystemLanguage.Japanese ? "ja" : "en";
	}
}
