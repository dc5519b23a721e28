/*
 * Loads the one instance from its JSON file on the first Instance read, or makes a blank one when
 * the file is missing; Save writes it back to the same path.
 */
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// One instance of T, saved as JSON in Application.persistentDataPath/(type name).json.
/// </summary>
public class SavableSingleton<T> where T : SavableSingleton<T>, new()
{
	/// <summary>
	/// Static fields are per closed generic type, so each subclass keeps its own instance.
	/// </summary>
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null) {
				string path = GetPath ();
				instance = File.Exists (path) ? JsonMapper.ToObject<T> (File.ReadAllText (path)) : new T ();
			}
			return instance;
		}
	}

	public void Save ()
	{
		File.WriteAllText (GetPath (), JsonMapper.ToJson (this));
	}

	private static string GetPath ()
	{
		return Application.persistentDataPath + "/" + typeof(T).Name + ".json";
	}
}
