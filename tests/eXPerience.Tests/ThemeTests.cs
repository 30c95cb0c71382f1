/*
 * Checks colour themes both as the running shell applies them and as standalone objects. The first
 * test selects a theme through the catalog's settings event handler and confirms it applies only
 * on OK. It then sends the refresh message, renders the taskbar to a bitmap and counts pixels of
 * each theme's body colour. The other tests read the colours each theme computes, including
 * overrides and copying, and how a ColorScheme parses its hex string, tracks changes, merges and
 * resets.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using eXPerience;
using Xunit;

namespace Shell.Tests
{
	/// <summary>
	/// Uses the shell collection fixture, so the theme applied here is shared with the other tests
	/// in that collection until it is put back.
	/// </summary>
	[Collection("shell")]
	public class ThemeChoiceTests
	{
		public ThemeChoiceTests(ShellFixture fixture)
		{
		}

		[Fact]
		public void ChoosingAThemeRepaintsTheTaskbarInIt()
		{
			try
			{
				Bitmap green = Choose(2);
				Assert.Equal("Green", AppSettings.Store.Settings.ColorThemes.AppliedColors.Title);
				// More green pixels than the bitmap is wide means at least a full row's worth of
				// the taskbar body took the new colour, not a stray pixel.
				Assert.True(Count(green, new GreenTheme()[ThemeColors.TaskBarBody]) > green.Width);
				// Not a single pixel of the blue body colour may remain after the switch.
				Assert.Equal(0, Count(green, new BlueTheme()[ThemeColors.TaskBarBody]));
			}
			finally
			{
				// Selecting index 0 again puts the first theme back even when an assertion fails,
				// since the shell is shared.
				Choose(0);
			}
		}

		// as the settings screen does: the theme chosen, OK, then the refresh message; returns what the taskbar paints
		private static Bitmap Choose(int index)
		{
			ThemeCatalog catalog = AppSettings.Store.Settings.ColorThemes;
			IColorSet applied = catalog.AppliedColors;
			// Only records the choice; the applied colour set changes on the OK close that
			// follows.
			catalog.HandleSettingsEvent(SettingsForm.Instance.comboBox5, EventType.SelectedIndexChanged, index);
			Assert.Same(applied, catalog.AppliedColors);
			catalog.HandleSettingsEvent(SettingsForm.Instance, EventType.OnDialogClose, DialogResult.OK);
			Assert.Equal(catalog.GetModuleKey(), catalog.AppliedColors.Title);
			Microsoft.WindowsCE.Forms.Message message = Microsoft.WindowsCE.Forms.Message.Create(AppSettings.Store.MessageHandle, 1025, IntPtr.Zero, IntPtr.Zero);
			Microsoft.WindowsCE.Forms.MessageWindow.SendMessage(ref message);
			// Pumps queued messages so the repaint caused by the refresh message happens before
			// the taskbar is drawn.
			Application.DoEvents();
			Control bar = AppSettings.Store.Desktop.Taskbar;
			Bitmap image = new Bitmap(bar.Width, bar.Height);
			bar.DrawToBitmap(image, new Rectangle(0, 0, bar.Width, bar.Height));
			return image;
		}

		private static int Count(Bitmap image, Color color)
		{
			int count = 0;
			for (int x = 0; x < image.Width; x++)
			{
				for (int y = 0; y < image.Height; y++)
				{
					// Compares full ARGB values, so a colour that differs only in alpha is not
					// counted; every pixel is checked once, Width × Height comparisons in all.
					if (image.GetPixel(x, y).ToArgb() == color.ToArgb())
					{
						count++;
					}
				}
			}
			return count;
		}
	}

	public class ThemeTests
	{
		[Fact]
		public void SchemesComputeEveryColorFromTheirLevelsAndOverridesWin()
		{
			ThemeBase blue = new BlueTheme();
			ThemeBase green = new GreenTheme();
			ThemeBase olive = new OliveTheme();
			// ComputeBlueStyle: the bar in the levels, the tray in the accent; ComputeDarkStyle: the tray between levels and accent; ComputeLightStyle: in the accent
			Assert.Equal(Color.FromArgb(37, 92, 219).ToArgb(), blue[ThemeColors.TaskBarBody].ToArgb());
			Assert.Equal(Color.FromArgb(14, 149, 231).ToArgb(), blue[ThemeColors.SystemBarBody].ToArgb());
			Assert.Equal(Color.FromArgb(89, 163, 70).ToArgb(), green[ThemeColors.SystemBarBody].ToArgb());
			Assert.Equal(Color.FromArgb(234, 226, 178).ToArgb(), olive[ThemeColors.SystemBarBody].ToArgb());
			// Every indexed colour from 0 through StartPopupBottom33 must have alpha 255.
			for (int i = 0; i <= (int)ThemeColors.StartPopupBottom33; i++)
			{
				Assert.Equal(255, olive[i].A);
			}
			Assert.Equal(Color.FromArgb(255, 134, 20), blue[ThemeColors.StartPopupTopLiner]);
			Assert.Equal(Color.Gray, olive[ThemeColors.DialogTitleText]);
			// Writing through the int indexer overrides the computed value.
			blue[(int)ThemeColors.TaskBarBody] = Color.Red;
			Assert.Equal(Color.Red, blue[ThemeColors.TaskBarBody]);
			// Setting the highlight also sets the matching selected text to white, as the two
			// checks after it show.
			blue.SetHighlightColor(Color.Lime);
			Assert.Equal(Color.Lime, blue[ThemeColors.StartPopupSelectedBackground2]);
			Assert.Equal(Color.White, blue[ThemeColors.StartPopupSelectedText2]);
			// Clone copies from blue into green, so blue's Red override reaches green.
			blue.Clone(green);
			Assert.Equal(Color.Red, green[ThemeColors.TaskBarBody]);
		}

		[Fact]
		public void ColorSchemeNamesItsTriplesAndResetsItsChanges()
		{
			// The string is hex pairs read in triples: FF,00,00 gives (255,0,0) for ScrollbarColor
			// and 00,80,ff gives (0,128,255) for BackgroundColor; the lone 10 is no full triple,
			// so ActiveTitleBarColor stays Color.Empty.
			ColorScheme scheme = new ColorScheme("Mine", "FF,00,00,00,80,ff,10");
			Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), scheme[SystemColorNames.ScrollbarColor].ToArgb());
			Assert.Equal(Color.FromArgb(0, 128, 255).ToArgb(), scheme[SystemColorNames.BackgroundColor].ToArgb());
			Assert.Equal(Color.Empty, scheme[SystemColorNames.ActiveTitleBarColor]);
			Assert.False(scheme.IsCustom());
			// A set through the indexer marks the scheme custom until Reset.
			scheme[SystemColorNames.BackgroundColor] = Color.Black;
			Assert.True(scheme.IsCustom());
			ColorScheme other = new ColorScheme("Other", "00,00,00");
			// Merge writes this scheme's current values into the other, replacing the other's own
			// first triple.
			scheme.Merge(other);
			Assert.Equal(Color.Black, other[SystemColorNames.BackgroundColor]);
			Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), other[SystemColorNames.ScrollbarColor].ToArgb());
			// Reset returns to the values parsed from the constructor string, dropping the Black
			// set above.
			scheme.Reset();
			Assert.False(scheme.IsCustom());
			Assert.Equal(Color.FromArgb(0, 128, 255).ToArgb(), scheme[SystemColorNames.BackgroundColor].ToArgb());
			// GG is not hex, so parsing throws.
			Assert.Throws<FormatException>(delegate { new ColorScheme("Bad", "FF,GG,00"); });
		}
	}
}
