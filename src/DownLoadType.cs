/// <summary>
/// Download content kinds numbered 1 to 7 in declared order.
/// </summary>
public enum DownLoadType
{
	IMAGE = 1,
	BINARY,
	TXT,
	BUNDLE,
	AUDIO,
	FONT,
	GZIP
}
