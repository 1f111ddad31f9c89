using System;

public class TimeTools
{
	/// <summary>
	/// Seconds from 1970-01-01 00:00 to the given time, both read as local time.
	/// </summary>
	public static int ConvertDateTimeInt (DateTime time)
	{
		return (int)(time - new DateTime (1970, 1, 1)).TotalSeconds;
	}
}
