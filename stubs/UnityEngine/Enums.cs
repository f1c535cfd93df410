// Stand-in for Unity's enums KeyCode, SystemLanguage, TextureFormat and FontStyle (the values the game uses; Unity's numbers).
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		H = 104
	}

	public enum SystemLanguage
	{
		Afrikaans,
		Arabic,
		Basque,
		Belarusian,
		Bulgarian,
		Catalan,
		Chinese,
		Czech,
		Danish,
		Dutch,
		English,
		Estonian,
		Faroese,
		Finnish,
		French,
		German,
		Greek,
		Hebrew,
		Hungarian,
		Icelandic,
		Indonesian,
		Italian,
		Japanese,
		Korean,
		Latvian,
		Lithuanian,
		Norwegian,
		Polish,
		Portuguese,
		Romanian,
		Russian,
		SerboCroatian,
		Slovak,
		Slovenian,
		Spanish,
		Swedish,
		Thai,
		Turkish,
		Ukrainian,
		Vietnamese,
		Unknown
	}

	public enum TextureFormat
	{
		ARGB32 = 5
	}

	public enum FontStyle
	{
		Normal,
		Bold
	}
}
