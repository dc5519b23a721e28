/*
 * Loads each language's font and UI text from Resources the first time that language is needed,
 * then keeps it in a per-language cache. GetTextData and GetFont ask GameConstants for the current
 * system language key and go through GetLocalizedData. GetLocalizedData returns the cached
 * LocalizedData or builds one with InitLocalizedData, which reads the assets "Text/<lang>/Font"
 * and "Text/<lang>/Text" and parses the JSON into one TextData per TextKey. The cache belongs to
 * the instance, and GetInstance creates the shared instance on its first call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;

public class LocalizedTextManager
{
	/// <summary>
	/// Each member's name, via ToString, is the JSON property InitLocalizedData reads without
	/// checking it exists, so adding or renaming a member needs a matching entry in every
	/// language's Text asset.
	/// </summary>
	public enum TextKey
	{
		Title,
		Notification,
		DailyRewardPopup_Text1,
		DailyRewardPopup_Text2,
		MovieRewardPopup_Text1,
		MovieRewardPopup_Text2,
		MovieRewardPopup_Text3,
		NoLifePopup_Text1,
		NoLifePopup_Text2,
		NoLifePopup_Text3,
		NoLifePopup_Text4,
		MenuPopup_Text1,
		MenuPopup_Text2,
		MenuPopup_Text3,
		MenuBookPopup_Text1,
		QuitPopup_Text1,
	}

	public class TextData
	{
		public string text;
		public int size;
		public float lineSpace;
		/// <summary>
		/// InitLocalizedData only ever assigns Wrap or Overflow here.
		/// </summary>
		public HorizontalWrapMode horizontalWrapMode;
	}

	public class LocalizedData
	{
		public Font font;

		public Dictionary<TextKey, TextData> textDataDictionary = new Dictionary<TextKey, TextData>();

		/// <summary>
		/// The Dictionary indexer throws KeyNotFoundException for a key that was not loaded.
		/// </summary>
		public TextData GetTextData(TextKey key)
		{
			return textDataDictionary [key];
		}
	}


	private const string RESOURCES_TEXT_PATH = "Text";
	private const float DEFAULT_LINE_SPACE = 1.0f;
	private const HorizontalWrapMode DEFAULT_HORIZONTAL_WRAP_MODE = HorizontalWrapMode.Overflow;

	/// <summary>
	/// An entry is added only after a language's whole parse has finished, so a load that throws
	/// leaves no entry and the next call tries again.
	/// </summary>
	private Dictionary<string, LocalizedData> localizedTextDataDictionary = new Dictionary<string, LocalizedData>();

	private static LocalizedTextManager instance;

	public LocalizedTextManager()
	{
	}

	public static LocalizedTextManager GetInstance()
	{
		if (instance == null) {
			instance = new LocalizedTextManager ();
		}
		return instance;
	}


	public TextData GetTextData( TextKey key )
	{
		LocalizedData localizedData = GetLocalizedData ();
		return localizedData.textDataDictionary [key];
	}

	public Font GetFont(){
		LocalizedData localizedData = GetLocalizedData ();
		return localizedData.font;
	}

	public LocalizedData GetLocalizedData( string lang )
	{
		LocalizedData localizedData = null;

		if (localizedTextDataDictionary.ContainsKey (lang)) {
			localizedData = localizedTextDataDictionary [lang];
		} else {
			localizedData = InitLocalizedData (lang);
		}
		return localizedData;
	}

	public LocalizedData GetLocalizedData()
	{
		// The language is read again on every call, so a change of system language moves later
		// lookups to another cache entry.
		string lang = GameConstants.GetSystemLanguageKey();
		return GetLocalizedData (lang);
	}

	private LocalizedData InitLocalizedData( string lang )
	{
		// These converters are registered on JsonMapper for the whole process, not just this
		// parse, and they are registered again each time a new language is built.
		JsonMapper.RegisterExporter<float>((obj, writer) => writer.Write(Convert.ToDouble(obj)));
		JsonMapper.RegisterExporter<decimal>((obj, writer) => writer.Write(Convert.ToString(obj)));
		JsonMapper.RegisterImporter<double, float>(input => Convert.ToSingle(input));
		JsonMapper.RegisterImporter<int, long>(input => Convert.ToInt64(input));
		JsonMapper.RegisterImporter<string, decimal>(input => Convert.ToDecimal(input));

		LocalizedData localizedData = new LocalizedData ();
		// Resources.Load returns null for a missing asset, so a language without a Font asset
		// gives GetFont a null font.
		localizedData.font = (Font)Resources.Load (RESOURCES_TEXT_PATH + "/" + lang + "/Font");


		// If the Text asset is missing, reading .text throws and the language stays uncached.
		TextAsset resourceText = (TextAsset)Resources.Load (RESOURCES_TEXT_PATH + "/" + lang + "/Text");
		var jsonData = JsonMapper.ToObject ( resourceText.text );
		foreach (TextKey type in Enum.GetValues(typeof(TextKey))) {

			TextData textData = new TextData ();
			textData.text = (string)jsonData [type.ToString ()]["Text"];
			// The explicit int conversion needs "Size" to be a JSON integer. A value written as a
			// string or a decimal fails.
			textData.size = (int)jsonData [type.ToString ()]["Size"];

			if (jsonData [type.ToString ()].Keys.Contains ("LineSpace")) {
				// LineSpace is stored as a JSON string and parsed with the invariant culture, so
				// "1.5" reads as 1.5 even on a device whose locale uses a comma as the decimal
				// separator.
				textData.lineSpace = float.Parse ( (string)jsonData [type.ToString ()]["LineSpace"], CultureInfo.InvariantCulture.NumberFormat );
			} else {
				textData.lineSpace = DEFAULT_LINE_SPACE;
			}

			if (jsonData [type.ToString ()].Keys.Contains ("HorizontalWrap")) {
				string horizontalWrap = (string)jsonData [type.ToString ()]["HorizontalWrap"];
				// The match is exact and case-sensitive: "wrap" or any other value falls back to
				// Overflow.
				if ( horizontalWrap == "Wrap" ) {
					textData.horizontalWrapMode = HorizontalWrapMode.Wrap;
				} else {
					textData.horizontalWrapMode = HorizontalWrapMode.Overflow;
				}
			} else {
				textData.horizontalWrapMode = HorizontalWrapMode.Overflow;
			}
			localizedData.textDataDictionary.Add ( type, textData );
		}

		// This is reached only when GetLocalizedData found no entry for lang, so the Add does not
		// meet a duplicate key on that path.
		localizedTextDataDictionary.Add (lang, localizedData);

		return localizedData;
	}

}
