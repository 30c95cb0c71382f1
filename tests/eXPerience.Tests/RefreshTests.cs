using System;
using System.Windows.Forms;
using eXPerience;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;
using Xunit;

namespace Shell.Tests
{
	[Collection("shell")]
	public class RefreshTests
	{
		private ShellFixture fixture;

		public RefreshTests(ShellFixture fixture)
		{
			this.fixture = fixture;
		}

		// null removes the setting
		internal static void SetSetting(string name, object value)
		{
			RegistryKey key = AppSettings.OpenSettingsKey();
			if (value == null)
			{
				key.DeleteValue(name, false);
			}
			else
			{
				key.SetValue(name, value);
			}
			key.Close();
		}

		private void SendRefresh()
		{
			Microsoft.WindowsCE.Forms.Message m = Microsoft.WindowsCE.Forms.Message.Create(this.fixture.Shell.MessageHandle, 1025, IntPtr.Zero, IntPtr.Zero);
			MessageWindow.SendMessage(ref m);
			Application.DoEvents();
		}

		[Fact]
		public void TheTaskbarFollowsASavedAnchorAndThemeAfterMessage1025()
		{
			ShellForm shell = this.fixture.Shell;
			try
			{
				SetSetting("TaskBarAnchor", "Top");
				SetSetting("Theme", "Silver");

				this.SendRefresh();
				Control taskbar = shell.Forms.Taskbar;
				Assert.Equal(TaskBarAnchor.Top, shell.Settings.TaskBar.Anchor);
				Assert.Equal("Silver", AppSettings.ThemeName);
				Assert.EndsWith("Silver.xml", AppSettings.ThemeFile);
				Assert.Equal("Silver", shell.dvz.dmf.dmu.Title);
				Assert.Same(shell, taskbar.Parent);
				Assert.Equal(0, taskbar.Top);
				Assert.Equal(AppSettings.ScreenWidth, taskbar.Width);
			}
			finally
			{
				SetSetting("TaskBarAnchor", null);
				SetSetting("Theme", null);
				this.SendRefresh();
			}
			Assert.Equal(TaskBarAnchor.Bottom, shell.Settings.TaskBar.Anchor);
			Assert.Equal("Blue (default)", AppSettings.ThemeName);
			Assert.Equal(AppSettings.ScreenHeight, shell.Forms.Taskbar.Bottom);
		}
	}
}
