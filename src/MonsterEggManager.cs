/*
 * Picks a random BookMonster for a given floor. The constructor copies every BookMonster from
 * BookMonsterManager and sorts the copy by min. GetEgg builds and caches, once per floor, the list
 * of monsters whose range min..max contains that floor. GetItemRandomly then shuffles that list
 * and returns the first entry whose ratio beats a single random roll, or null if none does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MonsterEggManager
{
	private static MonsterEggManager instance;


	/// <summary>
	/// This list is kept sorted by ascending min, which lets InitBookMonstersInFloor stop its scan
	/// early.
	/// </summary>
	private List<BookMonster> bookMonstersInOrder;
	private Dictionary<int /* floor */, List<BookMonster>> bookMonstersInFloor; 
	private MonsterEggManager ()
	{
		bookMonstersInFloor = new Dictionary<int, List<BookMonster>> ();
		bookMonstersInOrder = new List<BookMonster> ();

		var items = BookMonsterManager.GetInstance ().GetBookMonsters ();
		bookMonstersInOrder = new List<BookMonster>(items.Values);
		bookMonstersInOrder.Sort (CompareByMin);

	}

	public static MonsterEggManager GetInstance ()
	{
		if (instance == null) {
			instance = new MonsterEggManager ();
		}
		return instance;
	}

	public BookMonster GetEgg ( int floor )
	{
		if (!bookMonstersInFloor.ContainsKey (floor)) {
			var itemsInFloor = InitBookMonstersInFloor (floor);
			bookMonstersInFloor.Add (floor, itemsInFloor);
		}
		return GetItemRandomly ( floor );
	}

	private List<BookMonster> InitBookMonstersInFloor ( int floor )
	{
		var items = new List<BookMonster> ();

		var itemFound = false;
		foreach (var it in bookMonstersInOrder) {

			if (it.min <= floor && floor <= it.max) {
				itemFound = true;
				items.Add (it);
			} else if (itemFound && it.min > floor) {
				break;
			}
		}
		return items;
	}

	private BookMonster GetItemRandomly ( int floor )
	{
		var items = bookMonstersInFloor [floor];
		// The cached list is shuffled in place, so its order carries over to the next call.
		Shuffle (items);
		// The roll is an integer from 0 to 9999 and the test is ratio*100 > rand. For example,
		// ratio 25 passes for rolls 0 to 2499, a 25% chance. Every entry is tested against this
		// one roll, so the result is null when no ratio is high enough or the list is empty.
		var rand = UnityEngine.Random.Range(0, 10000 );
		foreach (var it in items) {
			if (it.ratio * 100 > rand) {
				return it;
			}
		}

		return null;
	}

	private static int CompareByMin( BookMonster a, BookMonster b)
	{
		return a.min - b.min;
	}

	private void Shuffle( List<BookMonster> list )
	{
		for (int i = 0; i < list.Count; ++i)
		{
			BookMonster temp = list[i];
			int randomIndex = UnityEngine.Random.Range(0, list.Count);
			list[i] = list[randomIndex];
			list[randomIndex] = temp;
		}
	}
}
