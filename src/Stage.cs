/// <summary>
/// One stage's master data as filled by JsonMapper. StageManager later reorders types and sets
/// section.
/// </summary>
public class Stage
{
	public int id;
	public int sectionId;
	public int column;
	public int row;

	public int[] types;
	public int[] pieces;

	public bool[] enablePieces;
	public int a;
	public int b;
	public int c;
	public int max;

	public GridPos[] targets;
	public GridPos[] fallFaces;
	public GridPos hint;

	public bool tutorial;
	public string tutorialImageName;
	public string tutorialAnimationStateName;

    public Section section;
	public void Validate()
	{
	}
}
