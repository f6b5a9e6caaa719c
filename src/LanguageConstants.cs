/// <summary>
/// Language indices from zero; the platform caller's mapping turns them into native codes.
/// </summary>
public enum LanguageConstants
{
	en,
	fr,
	de,
	it,
	es,
	pt,
	ru,
	ko,
	ja,
	zh_cn,
	zh_tw,
	ar,
	fa
}
