// Stands in for JM_CodeConverter (Myanmar Unicode / Zawgyi / Win Myanmar text converter): text with
// Myanmar letters is reported as Zawgyi (so it keeps its text and only gets the Myanmar font), other
// text as None; the conversions return the text unchanged.
public static class JM_CodeConverter
{
	public enum MyanmarFontType
	{
		Unicode,
		Zawgyi,
		None
	}

	public static MyanmarFontType DetectEncoding(string text)
	{
		foreach (char c in text)
		{
			if (c >= '\u1000' && c <= '\u109F')
				return MyanmarFontType.Zawgyi;
		}
		return MyanmarFontType.None;
	}

	public static string ConvertUnicodeToZawgyi(string text)
	{
		return text;
	}

	public static string ConvertZawgyiToWinMyanmar(string text)
	{
		return text;
	}
}
