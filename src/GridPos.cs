/// <summary>
/// A board cell with value equality: two positions are equal when row and column both match, so
/// List.Remove and hashing work by cell. The hash of (1, 2) is 1 * 31 + 2 = 33.
/// </summary>
public class GridPos
{
	public enum Direction
	{
		HorizontalRight,
		HorizontalLeft,
		VerticalUp,
		VerticalDown,
		DiagonalRightUp,
		DiagonalLeftUp,
		DiagonalRightDown,
		DiagonalLeftDown,
	}

	public int row;
	public int column;

	public GridPos ()
	{
	}

	public GridPos Clone ()
	{
		return (GridPos)MemberwiseClone ();
	}

	public override bool Equals (object obj)
	{
		var other = obj as GridPos;
		return other != null && row == other.row && column == other.column;
	}

	public override int GetHashCode ()
	{
		return row * 31 + column;
	}

	public override string ToString ()
	{
		return "(" + row + ", " + column + ")";
	}
}
