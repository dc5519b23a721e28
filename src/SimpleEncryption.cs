using System;

/// <summary>
/// A placeholder. The stages that the game keeps in Resources are encrypted to hide them from a
/// reader; by the owner's rule this project holds no working decoder and no plain stage data in
/// their place. Stages load from the stage server (StageManager.Init with loadFromRemote true).
/// </summary>
public class SimpleEncryption
{
	public static string DecryptString (string text)
	{
		throw new NotSupportedException ("The local stages are encrypted and no decoder ships here: load the stages from the stage server.");
	}
}
