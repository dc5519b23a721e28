/// <summary>
/// Plays game sounds by short keys through the Sound class. The static initializer builds the
/// single instance when the class is first used. Its constructor registers three BGM and nine SE
/// clips, each key paired with a resource name, and each Play method passes one of those keys to
/// Sound.PlayBgm or Sound.PlaySe. A new sound needs its key registered in the constructor, spelled
/// exactly as its Play method uses it.
/// </summary>
public class SoundManager
{
	private static SoundManager instance = new SoundManager ();

	private SoundManager ()
	{
		Sound.LoadBgm ("map", "BGM_Map");
		Sound.LoadBgm ("title", "BGM_Title");
		Sound.LoadBgm ("stage", "BGM_Stage");



		Sound.LoadSe ("button_pressed", "SE_Button_Pressed");
		Sound.LoadSe ("dead", "SE_Dead");
		Sound.LoadSe ("drag", "SE_Drag");
		Sound.LoadSe ("eat", "SE_Eat");
		Sound.LoadSe ("other", "SE_Other");
		Sound.LoadSe ("put", "SE_Put");
		Sound.LoadSe ("win", "SE_Win");

		Sound.LoadSe ("fallface", "SE_Fall_Face");
		Sound.LoadSe ("getitem", "SE_Get_Item");
	}

	public static SoundManager GetInstance ()
	{
		return instance;
	}


	public void PlayTitle()
	{
		Sound.PlayBgm ("title");
	}

	public void PlayMap()
	{
		Sound.PlayBgm ("map");
	}

	public void PlayStage()
	{
		Sound.PlayBgm ("stage");
	}


	public void PlayButtonPressed()
	{
		Sound.PlaySe ("button_pressed");
	}

	public void PlayDead()
	{
		Sound.PlaySe ("dead");
	}

	public void PlayDrag()
	{
		Sound.PlaySe ("drag");
	}

	public void PlayEat()
	{
		Sound.PlaySe ("eat");
	}

	public void PlayOther()
	{
		Sound.PlaySe ("other");
	}

	public void PlayPut()
	{
		Sound.PlaySe ("put");
	}

	public void PlayWin()
	{
		Sound.PlaySe ("win");
	}

	public void PlayFallFace()
	{
		Sound.PlaySe ("fallface");
	}

	public void PlayGetItem()
	{
		Sound.PlaySe("getitem");
	}

}
