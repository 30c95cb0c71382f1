/*
 * Tests how Today items are hosted, using the registry. The constructor writes three item entries
 * under HKLM plus global and per-item colour and border values under the shell's settings key, and
 * Dispose removes them again. The first test runs a refresh tick and reads the private host array.
 * It checks order, bounds, colours, borders and visibility, then the global overrides, a region
 * message and unloading, by matching the printed native calls. The second test writes a script and
 * a shortcut to it, adds the shortcut as a desktop icon, taps the icon's cell and waits for the
 * script's output.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using eXPerience;
using Xunit;

namespace Shell.Tests
{
	[Collection("shell")]
	public class TodayTests : IDisposable
	{
		/// <summary>
		/// Each item is a subkey here named after it, holding its DLL path, order and enabled flag.
		/// </summary>
		private const string List = @"Software\Microsoft\Today\Items";
		private ShellFixture fixture;

		public TodayTests(ShellFixture fixture)
		{
			this.fixture = fixture;
			// Top gets order 1 and Below order 2, so the hosts come out Top first even though
			// Below is written first; Off is disabled and should get no host.
			Item("eXPTestBelow", 2, 1);
			Item("eXPTestTop", 1, 1);
			Item("eXPTestOff", 0, 0);
			// Clears earlier Today settings so only the values written below are read.
			AppSettings.OpenSettingsKey().DeleteSubKeyTree("Today", false);
			// An empty item name writes shared values on the Today key itself; a named item gets
			// its own subkey.
			Today("", "BackColor", Color.Blue.ToArgb());
			Today("", "TextColor", Color.White.ToArgb());
			Today("", "BorderStyle", (int)PluginBorderStyles.None);
			Today("eXPTestTop", "BackColor", Color.Red.ToArgb());
			Today("eXPTestTop", "BorderStyle", (int)PluginBorderStyles.Thin);
			Today("eXPTestBelow", "TextColor", Color.Yellow.ToArgb());
		}

		public void Dispose()
		{
			GlobalState.Instance.Clear();
			foreach (string name in new string[] { "eXPTestBelow", "eXPTestTop", "eXPTestOff" })
			{
				Registry.LocalMachine.DeleteSubKeyTree(List + "\\" + name, false);
			}
			// and the keys above them that are left empty
			foreach (string name in new string[] { List, @"Software\Microsoft\Today", @"Software\Microsoft", "Software" })
			{
				RegistryKey key = Registry.LocalMachine.OpenSubKey(name);
				// Stops at the first key that is missing or still holds anything, so keys with
				// other content are kept; going innermost first lets each parent become empty in
				// turn.
				if (key == null || key.SubKeyCount + key.ValueCount > 0)
				{
					break;
				}
				key.Close();
				Registry.LocalMachine.DeleteSubKey(name);
			}
			AppSettings.OpenSettingsKey().DeleteSubKeyTree("Today", false);
		}

		private static object Field(object owner, string name)
		{
			// GetField returns null for an unknown name, which ends in a NullReferenceException
			// here, so a renamed field fails the test at once.
			return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		private static void Item(string name, int order, int enabled)
		{
			RegistryKey key = Registry.LocalMachine.CreateSubKey(List + "\\" + name);
			key.SetValue("DLL", @"\Windows\" + name + ".dll");
			key.SetValue("Order", order);
			key.SetValue("Enabled", enabled);
			key.SetValue("Type", 4);
			key.Close();
		}

		private static void Today(string item, string name, int value)
		{
			RegistryKey key = AppSettings.OpenSettingsKey().CreateSubKey(item.Length == 0 ? "Today" : "Today\\" + item);
			key.SetValue(name, value);
			key.Close();
		}

		[Fact]
		public void TheEnabledItemsAreHostedInOrderWithTheirHeightsAndColoursOrTheGlobalOnes()
		{
			// The refresh tick loads and lays out the items, so the host array is read only after
			// it.
			TaskbarHost today = new TaskbarHost();
			GlobalState.Instance.OnRefreshTick(null, EventArgs.Empty);
			PluginHost[] hosts = (PluginHost[])Field(today, "_plugins");
			Rectangle area = GlobalState.GetWorkArea();

			Assert.Equal(2, hosts.Length);
			Assert.Same(this.fixture.Shell.Desktop, hosts[0].Parent);
			// Hosts stack from the work area's top at full width, the second starting at the
			// first's bottom.
			Assert.Equal(new Rectangle(area.Left, area.Top, area.Width, hosts[0].Height), hosts[0].Bounds);
			Assert.Equal(new Rectangle(area.Left, hosts[0].Bottom, area.Width, hosts[1].Height), hosts[1].Bounds);
			// Top keeps its own red and Below falls back to the global blue; text works the other
			// way round, and borders do not fall back: Below gets Normal though the global style
			// is None.
			Assert.Equal(Color.Red.ToArgb(), hosts[0].BackColor.ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), hosts[1].BackColor.ToArgb());
			Assert.Equal(Color.White.ToArgb(), ((Color)Field(hosts[0], "textColor")).ToArgb());
			Assert.Equal(Color.Yellow.ToArgb(), ((Color)Field(hosts[1], "textColor")).ToArgb());
			Assert.Equal(PluginBorderStyles.Thin, Field(hosts[0], "borderStyle"));
			Assert.Equal(PluginBorderStyles.Normal, Field(hosts[1], "borderStyle"));

			// With each Global flag set to All, the global value wins even over an item's own, as
			// the asserts after the tick show for Top's back colour and Below's text and border.
			Today("", "GlobalBackColor", (int)GlobalState.GlobalBackColor.All);
			Today("", "GlobalTextColor", (int)GlobalState.GlobalTextColor.All);
			Today("", "GlobalBorderStyle", (int)GlobalState.GlobalBorderStyles.All);
			Today("eXPTestTop", "Visible", 0);
			GlobalState.Instance.OnRefreshTick(null, EventArgs.Empty);

			Assert.Equal(Color.Blue.ToArgb(), hosts[0].BackColor.ToArgb());
			Assert.Equal(Color.White.ToArgb(), ((Color)Field(hosts[1], "textColor")).ToArgb());
			Assert.Equal(PluginBorderStyles.None, Field(hosts[1], "borderStyle"));
			Assert.False(hosts[0].Visible);
			// Once Top is hidden, Below moves up to the work area's top.
			Assert.Equal(GlobalState.GetWorkArea().Top, hosts[1].Top);

			Today("", "GlobalVisibility", (int)GlobalState.GlobalVisibilities.Hide);
			GlobalState.Instance.OnRefreshTick(null, EventArgs.Empty);
			Assert.False(hosts[1].Visible);

			// the background (1125) deletes the region and brush it made; unloading ends the item's window and hook before its library
			IntPtr info = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NativeMethods.WindowRegionInfo)));
			// Writes a zeroed struct so the handler reads defined memory; the block is freed only
			// after the synchronous send returns.
			Marshal.StructureToPtr(new NativeMethods.WindowRegionInfo(), info, false);
			Microsoft.WindowsCE.Forms.Message message = Microsoft.WindowsCE.Forms.Message.Create(hosts[1].MessageHandle, 1125, IntPtr.Zero, info);
			string printed = TaskbarTests.Printed(delegate { Microsoft.WindowsCE.Forms.MessageWindow.SendMessage(ref message); });
			Marshal.FreeHGlobal(info);
			// The backreferences require that the same two handles printed at creation are the
			// ones deleted, region first.
			Assert.Matches(@"region (\S+) brush (\S+)\n\[ce\] DeleteObject \1\n\[ce\] DeleteObject \2\n", printed);
			printed = TaskbarTests.Printed(GlobalState.Instance.Clear);
			Assert.Matches(@"StopTodaySubClassing \S+\n\[ce\] DestroyWindow 0x9\w+\n\[ce\] FreeLibrary ", printed);
		}

		[Fact]
		public void ATapOnADesktopIconLaunchesItsShortcutsTarget()
		{
			string dir = Path.Combine(Path.GetTempPath(), "today-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string program = Path.Combine(dir, "notes");
			// The script writes its arguments to a file named ran beside itself, which proves both
			// the launch and the argument passing.
			File.WriteAllText(program, "#!/bin/sh\necho \"$@\" > \"$(dirname \"$0\")/ran\"\n");
			Process.Start("chmod", "+x \"" + program + "\"").WaitForExit();
			string target = "\"" + program + "\" -new";
			// The shortcut body is the target's character count, '#', then the target; the
			// launcher must pass -new as the argument.
			File.WriteAllText(Path.Combine(dir, "notes.lnk"), target.Length + "#" + target + "\r\n");
			SplashHost desktop = this.fixture.Shell.Desktop;
			GlobalSettings.Items.Add(new ExecutableInfo(Path.Combine(dir, "notes.lnk"), "", ExecutableTypes.File));
			try
			{
				// The new item is last, so its cell comes from the last index.
				Rectangle cell = GlobalSettings.GetBounds(GlobalSettings.Items.Count - 1, GlobalState.GetWorkArea());
				MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
				desktop.Refresh();
				// The protected handlers are called by reflection; a down then an up at the cell's
				// centre makes a tap.
				typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(desktop, new object[] { e });
				typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(desktop, new object[] { e });
			}
			finally
			{
				// Removes the icon even when the tap throws, so later tests see the list
				// unchanged.
				GlobalSettings.Items.RemoveAt(GlobalSettings.Items.Count - 1);
			}
			string ran = Path.Combine(dir, "ran");
			// Waits up to 50 × 100 ms, five seconds, for the launched process.
			for (int i = 0; i < 50 && !File.Exists(ran); i++)
			{
				Thread.Sleep(100);
			}
			// The redirect creates ran before echo writes to it, so a short extra wait lets the
			// text arrive.
			Thread.Sleep(100);
			// Trim drops echo's trailing newline.
			Assert.Equal("-new", File.ReadAllText(ran).Trim());
			Directory.Delete(dir, true);
		}
	}
}
