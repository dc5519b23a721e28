/*
 * Reads the book monster list from a JSON resource on the first GetInstance call and keys it by
 * id; every later call returns that same instance and dictionary.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class BookMonsterManager
{
	private static BookMonsterManager instance;

	private Dictionary<int, BookMonster> bookMonsters = new Dictionary<int, BookMonster> ();

	private BookMonsterManager ()
	{
		var resourceText = (TextAsset)Resources.Load (ResourcePaths.MASTER_DATA_BOOK_MONSTERS);
		foreach (var it in JsonMapper.ToObject<List<BookMonster>> (resourceText.text)) {
			// Add throws on a repeated id.
			bookMonsters.Add (it.id, it);
		}
	}

	public static BookMonsterManager GetInstance ()
	{
		if (instance == null) {
			instance = new BookMonsterManager ();
		}
		return instance;
	}

	public Dictionary<int, BookMonster> GetBookMonsters ()
	{
		return bookMonsters;
	}
}
