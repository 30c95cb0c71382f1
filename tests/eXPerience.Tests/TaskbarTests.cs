using System.Drawing;
using System.IO;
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
			return new TaskbarForm(this.fixture.Shell.Forms);
		}

		private int Argb(ThemeColors color)
		{
			return this.fixture.Shell.dvz.dmf.dmu[color].ToArgb();
		}

		[Fact]
		public void TheBarIsPaintedAtTheBottomInTheThemesColours()
		{
			int scale = AppSettings.UseSmallIcons ? 2 : 1;
			File.WriteAllText(this.fixture.WindowsFile, "");
			TaskbarForm taskbar = this.NewTaskbar("TaskBarAnchor", "Bottom");
			try
			{
				Bitmap picture = (Bitmap)taskbar.Picture;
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
			TaskbarLayout layout = new TaskbarLayout((TaskbarForm)this.fixture.Shell.Forms.Taskbar);
			int length = TaskbarLayout.smallIconSize.Width * 6;
			layout.Bounds = new Rectangle(0, 0, length * 2, 30);
			Graphics graphics = Graphics.FromImage(new Bitmap(length * 2, 30));
			try
			{
				layout.Draw(graphics);
				Assert.True(layout.HandleClick(length * 3 / 2, 15));
				Assert.Equal(WindowInfo.GetTopLevelWindows()[1].Handle, NativeMethods.GetForegroundWindow());

				File.WriteAllText(this.fixture.WindowsFile, "Notes|Notes\nCalendar|Calendar\nTasks|Tasks\n");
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

		[Theory]
		[InlineData("Top")]
		[InlineData("Bottom")]
		[InlineData("Left")]
		[InlineData("Right")]
		public void EachAnchorPutsTheBarAlongItsEdge(string name)
		{
			TaskBarAnchor anchor = (TaskBarAnchor)System.Enum.Parse(typeof(TaskBarAnchor), name);
			Rectangle screen = new Rectangle(0, 0, AppSettings.ScreenWidth, AppSettings.ScreenHeight);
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
			RefreshTests.SetSetting("ShowStartButton", 0);
			TaskbarForm taskbar = this.NewTaskbar("ShowClock", 0);
			TaskbarForm hidden = this.NewTaskbar("TaskBarVisibility", "Hidden");
			try
			{
				Bitmap picture = (Bitmap)taskbar.Picture;
				int y = 5 * (AppSettings.UseSmallIcons ? 2 : 1);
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
				this.NewTaskbar("TaskBarVisibility", null).Dispose();
			}
		}
	}
}
