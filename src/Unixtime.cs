/*
 * Gives whole seconds since the Unix epoch, dropping fractions; a local DateTime is converted to
 * UTC before subtracting.
 */
using System;

public class Unixtime
{
	private static readonly DateTime UNIX_EPOCH = new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public static long Now ()
	{
		return FromDateTime (DateTime.UtcNow);
	}

	public static long FromDateTime (DateTime dateTime)
	{
		return (long)(dateTime.ToUniversalTime () - UNIX_EPOCH).TotalSeconds;
	}
}
