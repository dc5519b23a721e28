public class BookMonster
{
	public int id;
	/// <summary>
	/// The floors on which the egg can be drawn.
	/// </summary>
	public int min;
	public int max;
	/// <summary>
	/// The chance of the draw, as a percentage.
	/// </summary>
	public int ratio;
}
