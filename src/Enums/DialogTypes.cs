/*
 * Numbers the dialogs the shell can open, from 0 to 14. The values are explicit, so inserting a
 * member does not renumber the others.
 */
#region Using directives

using System.Windows.Forms;

#endregion

namespace eXPerience
{
	internal enum DialogTypes
	{
		Run = 0,
		Color = 1,
		TaskManager = 2,
		IconGlobal = 3,
		PluginGlobal = 4,
		PluginEditor = 5,
		IconEditor = 6,
		PropertiesAppearanceCustomNew = 7,
		PropertiesAppearanceCustomEdit = 8,
		PropertiesAppearanceCustomEditWinMobile = 9,
		FontPicker = 10,
		Password = 11,
		ChangePassword = 12,
		NameEditor = 13,
		StartMenuEditor = 14
	}
}
