using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Shell.Tests
{
	// the running shell, started once as Main starts it (ShellForm shown, its load done); CE_WINDOWS names two windows
	public class ShellFixture : IDisposable
	{
		internal ShellForm Shell;
		internal string WindowsFile;

		public ShellFixture()
		{
			// CE_WINDOWS points at this list before the shell is created. Tests rewrite the file
			// to change the windows and then put these two lines back.
			this.WindowsFile = Path.GetTempFileName();
			File.WriteAllText(this.WindowsFile, "Notes|Notes\nCalendar|Calendar\n");
			Environment.SetEnvironmentVariable("CE_WINDOWS", this.WindowsFile);
			this.Shell = new ShellForm();
			this.Shell.Show();
			Application.DoEvents();
		}

		public void Dispose()
		{
			this.Shell.Dispose();
			File.Delete(this.WindowsFile);
		}
	}

	/// <summary>
	/// Every class marked "shell" shares this one fixture. With parallelization off, those classes
	/// run one at a time.
	/// </summary>
	[CollectionDefinition("shell")]
	public class ShellCollection : ICollectionFixture<ShellFixture>
	{
	}
}
