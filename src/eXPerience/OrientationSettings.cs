/*
 * Settings module for screen orientation. Initialize reads the display's current angle and maps it
 * back to a ScreenOrientations value through angles, which is indexed by that value. The page
 * shows ChoiceNames shifted by one. On OK, a choice made on this page is stored and applied if the
 * display differs. ChangeOrientation swaps the stored screen size and resizes the shell.
 */
using System;
using System.Drawing;
using eXPerience;
using Microsoft.Win32;
using System.Windows.Forms;
namespace Shell
{
	public class OrientationSettings : IShellItem
	{
		private ScreenOrientations orientation = ScreenOrientations.NoneSelected;
		private const string RegistryValue = "Orientation";
		private bool chosen;
		internal static readonly string[] ChoiceNames = new string[] { "Portrait", "Portrait 180", "Landscape Left", "Landscape Right" };
		/// <summary>
		/// Index is the ScreenOrientations value: 1 Portrait (0 degrees), 2 Portrait 180, 3
		/// Landscape Left (90), 4 Landscape Right (270). Index 0 also holds 0 degrees, and
		/// Initialize's LastIndexOf picks 1 for it.
		/// </summary>
		private static readonly DMD[] angles = new DMD[] { DMD.DMDO_0, DMD.DMDO_0, DMD.DMDO_180, DMD.DMDO_90, DMD.DMDO_270 };

		public string DisplayName
		{
			get { return ShellMenu.ScreenOrientationLabel; }
		}

		public string GetModuleKey()
		{
			return RegistryValue;
		}

		public void Reset()
		{
			this.Initialize();
		}

		public void HandleSettingsEvent(Control sender, EventType eventType, object eventObject)
		{
			SettingsForm form = SettingsForm.Instance;
			switch (eventType)
			{
			case EventType.AfterDialogInit:
				// The display is read only when no choice is pending, so leaving the page and
				// coming back keeps an unsaved choice.
				if (!this.chosen)
				{
					this.Initialize();
				}
				// Combo index i stands for value i + 1, so Portrait is index 0.
				form.ShowChoice(form.iconLabel, "Orientation", form.comboBox2, ChoiceNames, (int)this.orientation - 1);
				break;
			case EventType.SelectedIndexChanged:
				this.orientation = (ScreenOrientations)((int)eventObject + 1);
				this.chosen = true;
				break;
			case EventType.OnDialogClose:
				// OK on any page comes here: only a choice made on this page is saved and applied
				if ((DialogResult)eventObject == DialogResult.OK && this.chosen)
				{
					RegistryKey key = AppSettings.OpenSettingsKey();
					key.SetValue(RegistryValue, (int)this.orientation);
					key.Close();
					// The display is changed only when it is not already at the chosen angle.
					if (angles[(int)this.orientation] != DisplayInterop.GetOrientation())
					{
						ChangeOrientation(this.orientation);
					}
				}
				break;
			}
		}

		// the display's orientation now: the taskbar menu may have turned it
		public void Initialize()
		{
			this.orientation = (ScreenOrientations)Array.LastIndexOf(angles, DisplayInterop.GetOrientation());
			this.chosen = false;
		}

		public void Release()
		{
		}

		// the shell's new size lays it out again (ShellForm.FormResize)
		internal static void ChangeOrientation(ScreenOrientations orientation)
		{
			DMD angle = angles[(int)orientation];
			// When the display refuses the change, the stored sizes and the shell are left as they
			// were.
			if (DisplayInterop.SetOrientation(angle) != CDSRet.DISP_CHANGE_SUCCESSFUL)
			{
				return;
			}
			// The sides are swapped by the new angle: a 240x320 screen turned to 90 or 270 degrees
			// becomes 320x240.
			int shortSide = Math.Min(AppSettings.ScreenWidth, AppSettings.ScreenHeight);
			int longSide = Math.Max(AppSettings.ScreenWidth, AppSettings.ScreenHeight);
			bool landscape = angle == DMD.DMDO_90 || angle == DMD.DMDO_270;
			AppSettings.ScreenWidth = landscape ? longSide : shortSide;
			AppSettings.ScreenHeight = landscape ? shortSide : longSide;
			// Resizing the shell lays out everything again at the new size.
			AppSettings.Store.Size = new Size(AppSettings.ScreenWidth, AppSettings.ScreenHeight);
		}
	}
}
