/// <summary>Text formats for numbers shown in the UI.</summary>
public static class Formatter
{
	/// <summary>Seconds as "hh:mm:ss"; with showDays, a day or more is written "Nd hh:mm:ss".</summary>
	public static string FormatTime(int seconds, bool showDays)
	{
		if (seconds < 0) seconds = 0;
		int days = showDays ? seconds / 86400 : 0;
		int rest = seconds - days * 86400;
		string time = string.Format("{0:00}:{1:00}:{2:00}", rest / 3600, rest / 60 % 60, rest % 60);
		return days > 0 ? days + "d " + time : time;
	}
}
