/*
 * Checks the taskbar form: its painted picture, one button per window, the desktop and start
 * buttons, auto-hide, the four anchors, and hidden parts. NewTaskbar writes one setting, reloads
 * the TaskBar settings and builds a new TaskbarForm from them. Tests using it dispose that form
 * and clear the setting in a finally block. The window list comes from the fixture's file, which
 * several tests rewrite and then set back to Notes and Calendar.
 */
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using eXPerience;
using Xunit;

namespace Shell.Tests
{
	[Collection("shell")]
	public class TaskbarTests
	{
		private ShellFixture fixture;

		public TaskbarTests(ShellFixture fixture)
		{
			this.fixture = fixture;
		}

		private TaskbarForm NewTaskbar(string name, object value)
		{
			RefreshTests.SetSetting(name, value);
			this.fixture.Shell.Settings.TaskBar.Initialize();
			return new TaskbarForm(this.fixture.Shell.Desktop);
		}

		[DllImport("libc")]
		private static extern int dup(int fd);

		[DllImport("libc")]
		private static extern int dup2(int fd, int fd2);

		internal delegate void Action();

		// what the stand-ins print (stderr) while action runs
		internal static string Printed(Action action)
		{
			string path = Path.GetTempFileName();
			// Keeps a copy of stderr, points descriptor 2 at a temporary file while action runs,
			// then restores it. The file is read only after the stream is closed, so everything
			// written is in it.
			int saved = dup(2);
			using (FileStream log = File.Create(path))
			{
				// On Unix this handle is the file's descriptor, which is why dup2 can use it.
				dup2((int)log.SafeFileHandle.DangerousGetHandle(), 2);
				action();
				dup2(saved, 2);
			}
			string printed = File.ReadAllText(path);
			File.Delete(path);
			return printed;
		}

		private static void Tap(Control control, Rectangle area)
		{
			// Down followed by up at 2,2 inside the area, as a real tap gives.
			MouseEventArgs tap = new MouseEventArgs(MouseButtons.Left, 1, area.X + 2, area.Y + 2, 0);
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { tap });
			typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { tap });
		}

		private static object Field(TaskbarForm taskbar, string name)
		{
			return typeof(TaskbarForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(taskbar);
		}

		private int Argb(ThemeColors color)
		{
			return this.fixture.Shell.Settings.ColorThemes.AppliedColors[color].ToArgb();
		}

		[Fact]
		public void TheBarIsPaintedAtTheBottomInTheThemesColours()
		{
			// The bar's pixel rows double with UseSmallIcons, so row 5 becomes row 10.
			int scale = AppSettings.UseSmallIcons ? 2 : 1;
			// An empty window list means no window buttons cover the bar's body.
			File.WriteAllText(this.fixture.WindowsFile, "");
			TaskbarForm taskbar = this.NewTaskbar("TaskBarAnchor", "Bottom");
			try
			{
				Bitmap picture = (Bitmap)taskbar.Picture;
				// Row 0 is the bar's top edge. Row 5 × scale is the body, column 1 is the start
				// button, and the bottom-right corner is the system area.
				Assert.Equal(this.Argb(ThemeColors.TaskBar1), picture.GetPixel(picture.Width / 2, 0).ToArgb());
				Assert.Equal(this.Argb(ThemeColors.TaskBarBody), picture.GetPixel(picture.Width / 2, 5 * scale).ToArgb());
				Assert.Equal(this.Argb(ThemeColors.StartButton), picture.GetPixel(1, 5 * scale).ToArgb());
				Assert.Equal(this.Argb(ThemeColors.SystemBarBody), picture.GetPixel(picture.Width - 2, picture.Height - 3).ToArgb());
			}
			finally
			{
				taskbar.Dispose();
				File.WriteAllText(this.fixture.WindowsFile, "Notes|Notes\nCalendar|Calendar\n");
				RefreshTests.SetSetting("TaskBarAnchor", null);
				this.fixture.Shell.Settings.TaskBar.Initialize();
			}
		}

		[Fact]
		public void AButtonPerWindowFollowsTheListAndATapActivatesItsWindow()
		{
			TaskbarLayout layout = new TaskbarLayout(this.fixture.Shell.Desktop.Taskbar);
			// The layout is two × length wide. With two windows, a tap at 1.5 × length hits the
			// second button.
			int length = TaskbarLayout.smallIconSize.Width * 6;
			layout.Bounds = new Rectangle(0, 0, length * 2, 30);
			Graphics graphics = Graphics.FromImage(new Bitmap(length * 2, 30));
			try
			{
				layout.Draw(graphics);
				Assert.True(layout.HandleClick(length * 3 / 2, 15));
				Assert.Equal(WindowInfo.GetTopLevelWindows()[1].Handle, NativeMethods.GetForegroundWindow());

				File.WriteAllText(this.fixture.WindowsFile, "Notes|Notes\nCalendar|Calendar\nTasks|Tasks\n");
				// Draw rereads the window list. With three windows, 2 × length − 5 hits the last
				// one, Tasks. With one window, the 1.5 × length tap hits nothing and HandleClick
				// returns false.
				layout.Draw(graphics);
				Assert.True(layout.HandleClick(length * 2 - 5, 15));
				Assert.Equal("Tasks", WindowInfo.GetTopLevelWindows()[2].ToString());
				Assert.Equal(WindowInfo.GetTopLevelWindows()[2].Handle, NativeMethods.GetForegroundWindow());

				File.WriteAllText(this.fixture.WindowsFile, "Notes|Notes\n");
				layout.Draw(graphics);
				Assert.False(layout.HandleClick(length * 3 / 2, 15));
			}
			finally
			{
				graphics.Dispose();
				File.WriteAllText(this.fixture.WindowsFile, "Notes|Notes\nCalendar|Calendar\n");
			}
		}

		[Fact]
		public void TheDesktopButtonPressedAndReleasedMinimizesTheOtherWindows()
		{
			TaskbarForm taskbar = this.fixture.Shell.Desktop.Taskbar;
			string printed = Printed(delegate { Tap(taskbar, (Rectangle)Field(taskbar, "desktopButtonArea")); });
			// Expects one "ShowWindow <name> 6" line for each listed window.
			Assert.Contains("[ce] ShowWindow Notes 6", printed);
			Assert.Contains("[ce] ShowWindow Calendar 6", printed);
		}

		[Fact]
		public void TheStartButtonShowsPressedWhileTheMenuIsOpenAndAnAutoHiddenBarComesBackOnATapTillTheMenuCloses()
		{
			RefreshTests.SetSetting("TaskBarVisibility", "AutoHide");
			RefreshTests.SendRefresh(this.fixture.Shell);
			TaskbarForm taskbar = this.fixture.Shell.Desktop.Taskbar;
			try
			{
				// An auto-hidden bar leaves 3 pixels showing at the bottom edge.
				Assert.Equal(AppSettings.ScreenHeight - 3, taskbar.Top);
				// A tap on that strip brings the whole bar back without opening the menu.
				Tap(taskbar, new Rectangle(taskbar.Width / 2, 0, 1, 1));
				Assert.Equal(AppSettings.ScreenHeight, taskbar.Bottom);
				Assert.False(TaskbarControl.Instance.Visible);

				ImageButton start = (ImageButton)Field(taskbar, "startButton");
				// The colour at the start button's corner is read before the press, so it can be
				// compared while the menu is open and again after it closes.
				Color normal = ((Bitmap)taskbar.Picture).GetPixel(start.Left + 1, start.Top + 1);
				Tap(taskbar, start.Bounds);
				Assert.True(TaskbarControl.Instance.Visible && start.IsPressed);
				Assert.NotEqual(normal, ((Bitmap)taskbar.Picture).GetPixel(start.Left + 1, start.Top + 1));
				Assert.Equal(AppSettings.ScreenHeight, taskbar.Bottom);

				// Closing the menus releases the start button and lets the bar hide again.
				this.fixture.Shell.Desktop.CloseMenus();
				Assert.False(start.IsPressed);
				Assert.Equal(normal, ((Bitmap)taskbar.Picture).GetPixel(start.Left + 1, start.Top + 1));
				Assert.Equal(AppSettings.ScreenHeight - 3, taskbar.Top);
			}
			finally
			{
				RefreshTests.SetSetting("TaskBarVisibility", null);
				RefreshTests.SendRefresh(this.fixture.Shell);
			}
		}

		[Theory]
		[InlineData("Top")]
		[InlineData("Bottom")]
		[InlineData("Left")]
		[InlineData("Right")]
		public void EachAnchorPutsTheBarAlongItsEdge(string name)
		{
			TaskBarAnchor anchor = (TaskBarAnchor)System.Enum.Parse(typeof(TaskBarAnchor), name);
			Rectangle screen = new Rectangle(0, 0, AppSettings.ScreenWidth, AppSettings.ScreenHeight);
			// The bar's thickness is 26, or 52 with UseSmallIcons.
			int size = 26 * (AppSettings.UseSmallIcons ? 2 : 1);
			TaskbarForm taskbar = this.NewTaskbar("TaskBarAnchor", name);
			try
			{
				Rectangle bounds = taskbar.Bounds;
				Assert.True(screen.Contains(bounds));
				Assert.True(taskbar.Picture.Size == bounds.Size);
				switch (anchor)
				{
				case TaskBarAnchor.Top:
				case TaskBarAnchor.Bottom:
					// Top and bottom bars span the full width at that thickness. Side bars span
					// the full height, with a width of at least that thickness and under half the
					// screen.
					Assert.Equal(anchor == TaskBarAnchor.Top ? 0 : screen.Bottom, anchor == TaskBarAnchor.Top ? bounds.Top : bounds.Bottom);
					Assert.Equal(new Size(screen.Width, size), bounds.Size);
					break;
				default:
					Assert.Equal(anchor == TaskBarAnchor.Left ? 0 : screen.Right, anchor == TaskBarAnchor.Left ? bounds.Left : bounds.Right);
					Assert.Equal(screen.Height, bounds.Height);
					Assert.True(bounds.Width >= size && bounds.Width < screen.Width / 2);
					break;
				}
			}
			finally
			{
				taskbar.Dispose();
				RefreshTests.SetSetting("TaskBarAnchor", null);
				this.fixture.Shell.Settings.TaskBar.Initialize();
			}
		}

		[Fact]
		public void HiddenPartsLeaveTheBarsColourAndAHiddenBarIsNotShown()
		{
			File.WriteAllText(this.fixture.WindowsFile, "");
			// Written before NewTaskbar, so the Initialize it runs for ShowClock reads both
			// settings.
			RefreshTests.SetSetting("ShowStartButton", 0);
			TaskbarForm taskbar = this.NewTaskbar("ShowClock", 0);
			// The second form is built while ShowClock and ShowStartButton are still 0, and with
			// the bar set to Hidden.
			TaskbarForm hidden = this.NewTaskbar("TaskBarVisibility", "Hidden");
			try
			{
				Bitmap picture = (Bitmap)taskbar.Picture;
				int y = 5 * (AppSettings.UseSmallIcons ? 2 : 1);
				// With the start button and the clock hidden, both ends of the bar show the body
				// colour at that row.
				Assert.Equal(this.Argb(ThemeColors.TaskBarBody), picture.GetPixel(1, y).ToArgb());
				Assert.Equal(this.Argb(ThemeColors.TaskBarBody), picture.GetPixel(picture.Width - 2, y).ToArgb());
				Assert.True(taskbar.Visible);
				Assert.False(hidden.Visible);
			}
			finally
			{
				taskbar.Dispose();
				hidden.Dispose();
				File.WriteAllText(this.fixture.WindowsFile, "Notes|Notes\nCalendar|Calendar\n");
				RefreshTests.SetSetting("ShowStartButton", null);
				RefreshTests.SetSetting("ShowClock", null);
				// A null value deletes TaskBarVisibility and reloads the settings. The form built
				// on the way is disposed at once.
				this.NewTaskbar("TaskBarVisibility", null).Dispose();
			}
		}
	}
}
