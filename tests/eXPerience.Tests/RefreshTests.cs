/*
 * Checks that message 1025 to the shell makes it reread the desktop icons and the DockX/DockY
 * margins from the registry, both when they are added and when they are removed. SetSetting and
 * SendRefresh are also used by other test classes.
 */
using System;
using System.Drawing;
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

		internal static void SendRefresh(ShellForm shell)
		{
			// SendMessage calls the WndProc of the window registered under the shell's
			// MessageHandle at once. DoEvents then runs whatever that handler left queued.
			Microsoft.WindowsCE.Forms.Message m = Microsoft.WindowsCE.Forms.Message.Create(shell.MessageHandle, 1025, IntPtr.Zero, IntPtr.Zero);
			MessageWindow.SendMessage(ref m);
			Application.DoEvents();
		}

		private static ExecutableInfo Icon(string name)
		{
			foreach (ExecutableInfo info in GlobalSettings.Items)
			{
				if (info.DisplayName == name)
				{
					return info;
				}
			}
			return null;
		}

		// another program writes a desktop icon and the icons' margins into the registry, then posts 1025
		[Fact]
		public void AfterMessage1025TheDesktopShowsTheIconsAndMarginsNowInTheRegistry()
		{
			RegistryKey key = AppSettings.OpenSettingsKey().CreateSubKey(@"Desktop\eXPTest");
			key.SetValue("Path", @"\Windows\notes.exe");
			key.SetValue("Name", "eXPTest Notes");
			key.Close();
			SetSetting("DockX", 10);
			SetSetting("DockY", 20);
			try
			{
				Assert.Null(Icon("eXPTest Notes"));
				SendRefresh(this.fixture.Shell);
				Assert.Equal(@"\Windows\notes.exe", Icon("eXPTest Notes").ToString());
				// The icon margins shift the first icon's place. For an area at 5,5 it moves by
				// DockX 10 and DockY 20, to 15,25.
				Assert.Equal(new Point(15, 25), GlobalSettings.GetBounds(0, new Rectangle(5, 5, 200, 300)).Location);
			}
			finally
			{
				// The false argument lets the delete pass quietly if the key is already gone.
				AppSettings.OpenSettingsKey().DeleteSubKeyTree(@"Desktop\eXPTest", false);
				SetSetting("DockX", null);
				SetSetting("DockY", null);
				SendRefresh(this.fixture.Shell);
			}
			// After the final refresh the icon and margins are gone again, so a refresh also drops
			// entries removed from the registry.
			Assert.Null(Icon("eXPTest Notes"));
			Assert.Equal(new Point(5, 5), GlobalSettings.GetBounds(0, new Rectangle(5, 5, 200, 300)).Location);
		}
	}
}
