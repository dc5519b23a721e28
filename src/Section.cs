/*
 * Holds one section's background name and color strings, as loaded from master JSON, and turns
 * each color string into a Unity Color. Each string is read as RRGGBBAA hex. For example,
 * "FF800080" gives r = 1, g ≈ 0.502, b = 0, a ≈ 0.502.
 */
using UnityEngine;

public class Section
{
	public int id;
	public string bg;
	public string gridColor;
	public string crosshairColor;
	public string placeOkColor;
	public string placeNgColor;

	public Color GetGroundColor()
	{
		return GetColor (gridColor);
	}

	public Color GetCrosshairColor()
	{
		return GetColor (crosshairColor);
	}

	public Color GetPlaceOkColor()
	{
		return GetColor (placeOkColor);
	}

	public Color GetPlaceNgColor()
	{
		return GetColor (placeNgColor);
	}

	/// <summary>
	/// The string needs at least eight hex digits: a six-digit value such as "FF8000" makes
	/// Substring(6, 2) throw, and any characters after the eighth are ignored.
	/// </summary>
	private Color GetColor( string color )
	{
		Color c = new Color ( 0.0f, 0.0f, 0.0f,0.0f );

		c.r = (int.Parse(color.Substring (0, 2), System.Globalization.NumberStyles.HexNumber))/255.0f;
		c.g = (int.Parse(color.Substring (2, 2), System.Globalization.NumberStyles.HexNumber))/255.0f;
		c.b = (int.Parse(color.Substring (4, 2), System.Globalization.NumberStyles.HexNumber))/255.0f;
		c.a = (int.Parse(color.Substring (6, 2), System.Globalization.NumberStyles.HexNumber))/255.0f;


		return c;
	}
}
