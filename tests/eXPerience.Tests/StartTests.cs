/*
 * Checks the state right after the fixture's start. The shell is AppSettings.Store, every settings
 * module is loaded, and no splash form is left open. The desktop fills the screen, and the taskbar
 * is a visible child of the shell at the default Bottom anchor, ending on the screen's bottom
 * edge.
 */
using System.Drawing;
using System.Windows.Forms;
using eXPerience;
using Xunit;

namespace Shell.Tests
{
	[Collection("shell")]
	public class StartTests
	{
		private ShellFixture fixture;

		public StartTests(ShellFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void StartEndsWithTheTaskbarAtItsAnchorInsideTheScreen()
		{
			ShellForm shell = this.fixture.Shell;
			Rectangle screen = new Rectangle(0, 0, AppSettings.ScreenWidth, AppSettings.ScreenHeight);
			Control taskbar = shell.Desktop.Taskbar;

			Assert.Same(shell, AppSettings.Store);
			Assert.DoesNotContain(null, shell.Settings.Modules);
			foreach (Form form in Application.OpenForms)
			{
				Assert.IsNotType<SplashForm>(form);
			}
			Assert.Equal(screen, shell.Desktop.Bounds);
			Assert.Same(shell, taskbar.Parent);
			Assert.True(taskbar.Visible);
			Assert.True(screen.Contains(taskbar.Bounds));
			Assert.Equal(TaskBarAnchor.Bottom, shell.Settings.TaskBar.Anchor);
			Assert.Equal(screen.Bottom, taskbar.Bottom);
		}
	}
}
