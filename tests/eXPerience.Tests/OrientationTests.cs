/*
 * Changes the screen orientation through OrientationSettings and checks that the sizes in
 * AppSettings, the shell form and the taskbar follow each change. The first test turns through
 * every choice and expects width and height to swap. The second test compares a choice made from
 * the taskbar menu with the one saved by the settings page's OK. Each test notes whether the
 * screen started in landscape and puts it back in a finally block through Restore, because later
 * tests in the "shell" collection share the same shell.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using eXPerience;
using Microsoft.Win32;
using Xunit;

namespace Shell.Tests
{
	[Collection("shell")]
	public class OrientationTests
	{
		private ShellFixture fixture;

		public OrientationTests(ShellFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>
		/// Goes back to landscape or portrait, as the test started, and then sets the display to
		/// DMDO_0, so the next test starts from the same screen.
		/// </summary>
		private static void Restore(bool landscape)
		{
			OrientationSettings.ChangeOrientation(landscape ? ScreenOrientations.LandscapeLeft : ScreenOrientations.Portrait);
			DisplayInterop.SetOrientation(DMD.DMDO_0);
		}

		[Fact]
		public void EachChoiceTurnsTheDisplayAndTheShellLaysItselfOutAgain()
		{
			int shortSide = Math.Min(AppSettings.ScreenWidth, AppSettings.ScreenHeight);
			int longSide = Math.Max(AppSettings.ScreenWidth, AppSettings.ScreenHeight);
			bool landscape = AppSettings.ScreenWidth > AppSettings.ScreenHeight;
			try
			{
				// (i + 1) runs over the ScreenOrientations values 1 to 4. On a 240x320 screen, i =
				// 0 and 1 expect a width of 240, and i = 2 and 3 expect a width of 320.
				for (int i = 0; i < 4; i++)
				{
					OrientationSettings.ChangeOrientation((ScreenOrientations)(i + 1));
					// Lets queued events run before sizes are read.
					Application.DoEvents();
					Control taskbar = this.fixture.Shell.Desktop.Taskbar;

					Assert.Equal(i < 2 ? shortSide : longSide, AppSettings.ScreenWidth);
					Assert.Equal(i < 2 ? longSide : shortSide, AppSettings.ScreenHeight);
					Assert.Equal(new Size(AppSettings.ScreenWidth, AppSettings.ScreenHeight), this.fixture.Shell.Size);
					Assert.Equal(AppSettings.ScreenWidth, taskbar.Width);
					Assert.Equal(AppSettings.ScreenHeight, taskbar.Bottom);
				}
			}
			finally
			{
				Restore(landscape);
			}
		}

		/// <summary>
		/// Returns the value read before any delete, or null when the setting is absent. The false
		/// argument makes DeleteValue do nothing, instead of throwing, when the value is missing.
		/// </summary>
		private static object SavedValue(bool delete)
		{
			RegistryKey key = AppSettings.OpenSettingsKey();
			object value = key.GetValue("Orientation");
			if (delete)
			{
				key.DeleteValue("Orientation", false);
			}
			key.Close();
			return value;
		}

		[Fact]
		public void ThePageShowsTheOrientationTheMenuTurnedToAndTurnsBackToTheOneChosen()
		{
			OrientationSettings settings = new OrientationSettings();
			bool landscape = AppSettings.ScreenWidth > AppSettings.ScreenHeight;
			try
			{
				// Starts with no saved orientation, so the null check after the first OK shows
				// that OK on another page writes nothing.
				SavedValue(true);
				OrientationSettings.ChangeOrientation(ScreenOrientations.LandscapeRight);
				settings.HandleSettingsEvent(null, EventType.AfterDialogInit, null);
				Assert.Equal("Landscape Right", SettingsForm.Instance.comboBox2.Text);

				// OK on another page keeps the taskbar menu's choice
				settings.HandleSettingsEvent(null, EventType.OnDialogClose, DialogResult.OK);
				Assert.Null(SavedValue(false));
				Assert.True(AppSettings.ScreenWidth > AppSettings.ScreenHeight);
				// Choosing index 0 on the page and pressing OK saves 1 and turns the screen to
				// portrait.
				settings.HandleSettingsEvent(null, EventType.SelectedIndexChanged, 0);
				settings.HandleSettingsEvent(null, EventType.OnDialogClose, DialogResult.OK);
				Assert.Equal(1, SavedValue(false));
				Assert.True(AppSettings.ScreenWidth < AppSettings.ScreenHeight);
			}
			finally
			{
				SavedValue(true);
				Restore(landscape);
			}
		}
	}
}
