using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps which crosshairs and fall faces the grid shows. Drawing them is the engine's part: each
/// change is a log line.
/// </summary>
public class GridSystem : MonoBehaviour
{
	private List<GridPos> crosshairs = new List<GridPos> ();
	private List<GridPos> fallFaces = new List<GridPos> ();

	public void ShowCrosshairs (GridPos[] targets, Color color)
	{
		crosshairs = new List<GridPos> (targets);
		Debug.Log ("Crosshairs " + string.Join (" ", crosshairs) + " in " + color);
	}

	public void HideCrosshair (GridPos pos)
	{
		crosshairs.Remove (pos);
		Debug.Log ("Crosshair " + pos + " hidden, " + crosshairs.Count + " left");
	}

	public void ShowFallFaces (GridPos[] positions)
	{
		fallFaces = new List<GridPos> (positions);
		Debug.Log ("Fall faces " + string.Join (" ", fallFaces));
	}

	public void GoUpInitAllFallFaces ()
	{
		Debug.Log (fallFaces.Count + " fall faces go up");
	}
}
