/*
 * Default or custom font scheme choice, plus numbered font slots for the shell's own elements and
 * for Windows Mobile system font settings.
 */
namespace eXPerience
{
	internal enum FontSchemeStyles
	{
		Default = 0,
		Custom
	}

	internal enum FontSchemeItem
	{
		WindowFont = 0,
		UserNameFont = 1,
		FastLinksFont = 2,
		StartPopupSpecialFont = 3,
		StartPopupRightFont = 4,
		StartPopupBottomFont = 5,
		StartButtonFont = 6,
		ClockFont = 7

	}

	internal enum WinMobileFontSchemeItem
	{
		SysFnt = 0,
		BarFnt = 1,
		PopFnt = 2,
		OOMFnt = 3,
		ButtonWeight = 4
	}

}
