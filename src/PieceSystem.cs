using System.Linq;
using UnityEngine;

/// <summary>
/// The pieces left in hand, by monster type.
/// </summary>
public class PieceSystem : MonoBehaviour
{
	private int[] pieces;

	public void Load (Stage stage)
	{
		pieces = (int[])stage.pieces.Clone ();
	}

	public int GetTotalCount ()
	{
		return pieces.Sum ();
	}
}
