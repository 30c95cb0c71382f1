/*
 * Drives the start menu, TaskbarControl.Instance, through taps, keys and Activate, and checks
 * which programs it launches. Each test instance gets its own temporary folder of shell scripts
 * made by Program. A launched script writes its name and arguments into a "ran" file in that
 * folder, and Ran waits for that file. The constructor saves the start-menu source, path, fast
 * links and recent links, and blanks the links. Dispose writes these settings back and restores
 * the owner name.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Shell.Tests
{
	// the CreateProcess stand-in runs the programs made here: scripts writing their name and arguments to "ran"
	[Collection("shell")]
	public class StartMenuTests : IDisposable
	{
		private ShellFixture fixture;
		private string dir;
		private TaskbarControl menu;
		/// <summary>
		/// Holds the saved values by setting name. Values that were absent are stored as null, and
		/// SetSetting deletes them again in Dispose.
		/// </summary>
		private Hashtable saved = new Hashtable();
		private object owner = Registry.GetValue(@"HKEY_CURRENT_USER\ControlPanel\Owner", "Name", null);

		public StartMenuTests(ShellFixture fixture)
		{
			this.fixture = fixture;
			// A GUID-named folder per test instance keeps the "ran" files apart. The name contains
			// a space, and the Run test quotes the path it types.
			this.dir = Path.Combine(Path.GetTempPath(), "startmenu " + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(this.dir);
			this.menu = TaskbarControl.Instance;
			// Every test starts with the menu closed.
			this.menu.Visible = false;
			foreach (string name in new string[] { "StartMenuSource", "StartMenuPath" })
			{
				this.saved[name] = AppSettings.OpenSettingsKey().GetValue(name);
			}
			for (int i = 1; i <= 4; i++)
			{
				this.saved["StartFastLink" + i] = AppSettings.OpenSettingsKey().GetValue("StartFastLink" + i);
				this.saved["StartRecentLink" + i] = AppSettings.OpenSettingsKey().GetValue("StartRecentLink" + i);
				// Blank link settings, so only the links a test sets are shown.
				Set("StartFastLink" + i, "");
				Set("StartRecentLink" + i, "");
			}
		}

		// the settings and the owner name as they were
		public void Dispose()
		{
			Directory.Delete(this.dir, true);
			foreach (DictionaryEntry entry in this.saved)
			{
				RefreshTests.SetSetting((string)entry.Key, entry.Value);
			}
			RegistryKey key = Registry.CurrentUser.CreateSubKey(@"ControlPanel\Owner");
			if (this.owner == null)
			{
				key.DeleteValue("Name", false);
			}
			else
			{
				key.SetValue("Name", this.owner);
			}
			key.Close();
		}

		private string Program(string name)
		{
			string path = Path.Combine(this.dir, name);
			File.WriteAllText(path, "#!/bin/sh\necho \"${0##*/} $@\" > \"$(dirname \"$0\")/ran\"\n");
			// chmod makes the script runnable. WaitForExit ensures this is done before the path is
			// used.
			Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
			return path;
		}

		private string Ran()
		{
			string path = Path.Combine(this.dir, "ran");
			// Polls up to 50 times at 100 ms, about 5 seconds, for the file to appear. It then
			// waits another 100 ms so the write can finish, and returns null if the file never
			// appears.
			for (int i = 0; i < 50 && !File.Exists(path); i++)
			{
				Thread.Sleep(100);
			}
			Thread.Sleep(100);
			return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
		}

		private static void Set(string name, object value)
		{
			AppSettings.OpenSettingsKey().SetValue(name, value);
		}

		private static object Get(object target, string field)
		{
			return target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
		}

		private static void Call(object target, string method, object e)
		{
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { e });
		}

		private void Key(Keys key)
		{
			// Keys go to the shell form's OnKeyDown, not to the menu.
			Call(this.fixture.Shell, "OnKeyDown", new KeyEventArgs(key));
		}

		private TextBox Prompt()
		{
			// The Run prompt is the TextBox among AppSettings.Store's controls. Once it closes,
			// none is found and null is returned.
			foreach (Control control in AppSettings.Store.Controls)
			{
				if (control is TextBox)
				{
					return (TextBox)control;
				}
			}
			return null;
		}

		[Fact]
		public void StartButtonShowsTheMenuAndALinkLaunches()
		{
			// The owner's name becomes the menu's title.
			Registry.CurrentUser.CreateSubKey(@"ControlPanel\Owner").SetValue("Name", "Alice");
			Set("StartFastLink1", this.Program("notes"));
			Control taskbar = this.fixture.Shell.Desktop.Taskbar;
			Rectangle start = ((Control)Get(taskbar, "startButton")).Bounds;
			MouseEventArgs tap = new MouseEventArgs(MouseButtons.Left, 1, start.X + 2, start.Y + 2, 0);
			Call(taskbar, "OnMouseDown", tap);
			Call(taskbar, "OnMouseUp", tap);

			Assert.True(this.menu.Visible);
			// The menu opens directly above the bar.
			Assert.Equal(taskbar.Top, this.menu.Bottom);
			Assert.Equal("Alice", ((Label)Get(this.menu, "_titleLabel")).Text);
			ShellItem link = (ShellItem)Get(this.menu, "_item1");
			Assert.Equal("notes", link.Text);
			Bitmap bitmap = new Bitmap(this.menu.Width, this.menu.Height);
			this.menu.PaintContent(Graphics.FromImage(bitmap), new Rectangle(0, 0, this.menu.Width, this.menu.Height));
			Assert.Equal(AppSettings.Store.Settings.ColorThemes.AppliedColors[eXPerience.ThemeColors.StartPopupLeft].ToArgb(), bitmap.GetPixel(link.Bounds.Right - 4, link.Bounds.Bottom + 4).ToArgb());

			tap = new MouseEventArgs(MouseButtons.Left, 1, link.Bounds.X + 2, link.Bounds.Y + 2, 0);
			Call(this.menu, "OnMouseDown", tap);
			Call(this.menu, "OnMouseUp", tap);
			Assert.False(this.menu.Visible);
			Assert.Equal("notes", this.Ran());
		}

		[Fact]
		public void AllProgramsLaunchesThePickAndMakesItTheFirstRecentLink()
		{
			this.Program("alpha");
			string beta = this.Program("beta");
			// With CustomPath set to this folder, the menu lists the scripts alpha and beta. Pick
			// 2 is expected to launch beta.
			Set("StartMenuSource", (int)eXPerience.StartMenuSource.CustomPath);
			Set("StartMenuPath", this.dir);
			Environment.SetEnvironmentVariable("CE_MENU_PICK", "2");
			this.menu.Activate(eXPerience.TabID.AllPrograms);
			Environment.SetEnvironmentVariable("CE_MENU_PICK", null);

			Assert.Equal("beta", this.Ran());
			// The launched program's full path becomes the first recent link.
			Assert.Equal(beta, AppSettings.OpenSettingsKey().GetValue("StartRecentLink1"));
		}

		[Fact]
		public void RunLaunchesTheTypedCommandLineAndEscapeDropsIt()
		{
			string program = this.Program("tool");
			this.menu.Activate(eXPerience.TabID.Run);
			// A quoted path followed by two arguments, which the script writes out as "tool one
			// two".
			this.Prompt().Text = "\"" + program + "\" one two";
			Call(this.Prompt(), "OnKeyDown", new KeyEventArgs(Keys.Enter));
			// Enter runs the line and removes the prompt.
			Assert.Null(this.Prompt());
			Assert.Equal("tool one two", this.Ran());

			this.menu.Activate(eXPerience.TabID.Run);
			Call(this.Prompt(), "OnKeyDown", new KeyEventArgs(Keys.Escape));
			Assert.Null(this.Prompt());
		}

		[Fact]
		public void ArrowsMoveOverTheShownEntriesEnterActsEscapeCloses()
		{
			Set("StartFastLink2", this.Program("calc"));
			this.menu.Visible = true;

			// Up from the start goes to PowerOff, and three Downs from there reach FastLink2. Only
			// entries that are shown are visited, and of the link slots only FastLink2 is set.
			this.Key(Keys.Up);
			Assert.Equal(eXPerience.TabID.PowerOff, this.menu.CurrentTab);
			this.Key(Keys.Down);
			this.Key(Keys.Down);
			this.Key(Keys.Down);
			Assert.Equal(eXPerience.TabID.FastLink2, this.menu.CurrentTab);
			this.Key(Keys.Enter);
			Assert.False(this.menu.Visible);
			Assert.Equal("calc", this.Ran());

			this.menu.Visible = true;
			this.Key(Keys.Escape);
			Assert.False(this.menu.Visible);
		}
	}
}
