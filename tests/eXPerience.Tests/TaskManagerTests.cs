/*
 * Checks the task manager page, ListSwitcher, against a list of three windows. Each test instance
 * writes Notes, Calendar and Inbox to its own file and points CE_WINDOWS at it; Dispose points the
 * variable back to the fixture's file. Taps go through TryRaiseEvent as a mouse-down inside one of
 * the switcher's private areas, and TryRaiseEvent must report the event as handled.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using eXPerience;
using Xunit;

namespace Shell.Tests
{
	[Collection("shell")]
	public class TaskManagerTests : IDisposable
	{
		private ShellFixture fixture;
		private string windowsFile = Path.GetTempFileName();

		public TaskManagerTests(ShellFixture fixture)
		{
			this.fixture = fixture;
			File.WriteAllText(this.windowsFile, "Notes|Notes\nCalendar|Calendar\nInbox|tmail\n");
			Environment.SetEnvironmentVariable("CE_WINDOWS", this.windowsFile);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("CE_WINDOWS", this.fixture.WindowsFile);
			File.Delete(this.windowsFile);
		}

		private static object Field(ListSwitcher switcher, string name)
		{
			return typeof(ListSwitcher).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(switcher);
		}

		// taps the area's middle (row -1) or that row of the list, at dx from its left
		private static void Tap(ListSwitcher switcher, string area, int row, int dx)
		{
			Rectangle r = (Rectangle)Field(switcher, area);
			// A row's y is 9 + row * 16 below the area's top. In a list starting at Y 40, row 1 is
			// tapped at y 65.
			int y = row < 0 ? r.Y + r.Height / 2 : r.Y + 9 + row * 16;
			Assert.True(switcher.TryRaiseEvent(null, EventType.ClientPanelMouseDown, new MouseEventArgs(MouseButtons.Left, 1, r.X + dx, y, 0)));
		}

		[Fact]
		public void ActivateBringsTheSelectedApplicationToTheFront()
		{
			ListSwitcher switcher = new ListSwitcher();
			WindowInfo[] windows = WindowInfo.GetTopLevelWindows();
			// Window 0 is brought to the front first, so that activating row 1 shows as a change.
			windows[0].Activate();
			Tap(switcher, "listBounds", 1, 10);
			Tap(switcher, "activateBounds", -1, 10);
			Assert.Equal(windows[1].Handle, NativeMethods.GetForegroundWindow());
		}

		[Fact]
		public void CloseClosesTheApplicationOrEndsTheProcess()
		{
			Process sleep = Process.Start("sleep", "60");
			ListSwitcher switcher = new ListSwitcher();
			// Close acts on the first window, Notes, and removes it from both the window file and
			// the switcher's list.
			Tap(switcher, "closeBounds", -1, 10);
			Assert.Equal("Calendar|Calendar\nInbox|tmail\n", File.ReadAllText(this.windowsFile));
			Assert.Equal(2, ((WindowInfo[])Field(switcher, "windows")).Length);
			// Switches to the process list. The sleep process is found by its private processId
			// and set as the selected index directly.
			Tap(switcher, "processesBounds", -1, 10);
			ProcessInfo[] before = (ProcessInfo[])Field(switcher, "processes");
			int index = Array.FindIndex(before, delegate(ProcessInfo p) { return (int)typeof(ProcessInfo).GetField("processId", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(p) == sleep.Id; });
			typeof(ListSwitcher).GetField("selectedIndex", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(switcher, index);
			Tap(switcher, "closeBounds", -1, 10);
			// Close on a process ends it, and the test waits up to 5 seconds for that.
			Assert.True(sleep.WaitForExit(5000));
			ProcessInfo[] after = (ProcessInfo[])Field(switcher, "processes");
			Assert.Equal(before.Length - 1, after.Length);
			Assert.DoesNotContain(before[index], after);
		}

		[Fact]
		public void ALongListScrollsAndSelectsInTheView()
		{
			ListSwitcher switcher = new ListSwitcher();
			// a view of one row for the three windows, whatever screen the other tests left
			typeof(ListSwitcher).GetField("visibleCount", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(switcher, 1);
			Rectangle list = (Rectangle)Field(switcher, "listBounds");
			// Taps 4 pixels inside the right edge, on the bottom row. The view is expected to
			// scroll to its end, offset 2 for three windows with one visible row. Row 0 of the
			// view is then item 2.
			Tap(switcher, "listBounds", (list.Height - 10) / 16, list.Width - 4);
			Assert.Equal(2, (int)Field(switcher, "scrollOffset"));
			Tap(switcher, "listBounds", 0, 10);
			Assert.Equal(2, (int)Field(switcher, "selectedIndex"));
		}
	}
}
