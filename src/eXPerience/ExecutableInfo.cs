/*
 * Describes one launchable thing (a file, folder, control panel applet or special shell item) with
 * its icons and icon handle, and starts it with Execute. Both constructors reset every field, then
 * fill in the icons by type. The first keeps the images the caller passes and only looks up the
 * handle, while the second also fetches the images. Execute turns each type into a program and
 * command line for CreateProcess, except special items, which run actions in the shell itself.
 * Handles for applets and special items come from WindowMessageHook.Applets and
 * ShellMenu.SpecialItems and are never destroyed here.
 */
using eXPerience;
using Microsoft.WindowsCE.Forms;
using System;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
namespace Shell
{
	internal partial class ExecutableInfo
	{
		private IntPtr iconHandle;
		private Image largeIcon;
		private Image smallIcon;
		private string fullPath;
		private ExecutableTypes type;
		private string parameters;
		private IconSize iconSize;
		private string displayName;
		private int smallIconWidth;
		private int smallIconHeight;
		private int largeIconWidth;
		private int largeIconHeight;
		private int iconIndex;
		private int overlayIndex;
		public ExecutableInfo(string fullPath, string parameters, ExecutableTypes type, Image largeIconManaged, Image smallIconManaged)
		{
			this.iconHandle = IntPtr.Zero;
			this.largeIcon = null;
			this.smallIcon = null;
			this.fullPath = "";
			this.type = ExecutableTypes.File;
			this.parameters = "";
			this.iconSize = IconSize.Small;
			this.displayName = "";
			this.smallIconWidth = 16;
			this.smallIconHeight = 16;
			this.largeIconWidth = 32;
			this.largeIconHeight = 32;
			this.iconIndex = 0;
			this.overlayIndex = 0;
			this.Release();
			this.type = type;
			this.parameters = parameters;
			this.fullPath = fullPath;
			this.smallIcon = smallIconManaged;
			this.largeIcon = largeIconManaged;
			switch (type)
			{
			case ExecutableTypes.File:
			case ExecutableTypes.Folder:
				// Files and folders get their handle from the shell; the images stay the ones the
				// caller gave.
				this.iconHandle = ShellUtility.GetIconHandle(this.fullPath);
				return;
			case ExecutableTypes.ControlPanelApplet:
			{
				// Applets are looked up by parameters; with no entry the handle stays zero.
				IconHolder holder = WindowMessageHook.Applets[this.parameters];
				if (holder != null)
				{
					this.iconHandle = holder.Handle;
					return;
				}
				break;
			}
			case ExecutableTypes.SpecialItem:
			{
				// Special items are looked up by their label, held in fullPath; with no entry the
				// handle stays zero.
				IconPair pair = ShellMenu.SpecialItems[fullPath];
				if (pair != null)
				{
					this.iconHandle = pair.Handle;
					return;
				}
				break;
			}
			default:
				return;
			}
		}
		public ExecutableInfo(string fullPath, string parameters, ExecutableTypes type)
		{
			this.iconHandle = IntPtr.Zero;
			this.largeIcon = null;
			this.smallIcon = null;
			this.fullPath = "";
			this.type = ExecutableTypes.File;
			this.parameters = "";
			this.iconSize = IconSize.Small;
			this.displayName = "";
			this.smallIconWidth = 16;
			this.smallIconHeight = 16;
			this.largeIconWidth = 32;
			this.largeIconHeight = 32;
			this.iconIndex = 0;
			this.overlayIndex = 0;
			this.Release();
			this.type = type;
			this.parameters = parameters;
			this.fullPath = fullPath;
			switch (type)
			{
			case ExecutableTypes.File:
			case ExecutableTypes.Folder:
				this.smallIcon = ShellUtility.GetSmallIcon(this.fullPath);
				this.largeIcon = ShellUtility.GetLargeIcon(this.fullPath);
				this.iconHandle = ShellUtility.GetIconHandle(this.fullPath);
				return;
			case ExecutableTypes.ControlPanelApplet:
			{
				IconHolder holder = WindowMessageHook.Applets[this.parameters];
				if (holder != null)
				{
					this.iconHandle = holder.Handle;
					this.smallIcon = holder.SmallIcon;
					this.largeIcon = holder.LargeIcon;
					return;
				}
				break;
			}
			case ExecutableTypes.SpecialItem:
			{
				IconPair pair = ShellMenu.SpecialItems[fullPath];
				if (pair != null)
				{
					this.iconHandle = pair.Handle;
					this.smallIcon = pair.SmallIcon;
					this.largeIcon = pair.LargeIcon;
					return;
				}
				break;
			}
			default:
				return;
			}
		}
		~ExecutableInfo()
		{
			this.Release();
		}
		public override string ToString()
		{
			return this.fullPath;
		}
		internal string DisplayName
		{
			get
			{
				// An explicit name wins; an empty one falls back to a name derived from the path.
				if (this.displayName.Length > 0)
				{
					return this.displayName;
				}
				return AppSettings.GetDisplayName(this.fullPath);
			}
			set
			{
				this.displayName = value;
			}
		}
		internal IconSize IconSize
		{
			get
			{
				return this.iconSize;
			}
			set
			{
				this.iconSize = value;
			}
		}
		internal Image SmallIcon
		{
			get
			{
				return this.smallIcon;
			}
		}
		internal Image LargeIcon
		{
			get
			{
				return this.largeIcon;
			}
		}
		internal void Execute()
		{
			string image = this.fullPath;
			string arguments = this.parameters;
			switch (this.type)
			{
			case ExecutableTypes.File:
				// A shortcut is run as its target. The target's own arguments come first, then the
				// stored parameters. For example, target "app.exe -x" with parameters "-y" runs
				// app.exe with "-x -y".
				if (Path.GetExtension(this.fullPath).ToLower() == ".lnk")
				{
					image = ExecutableInfo.SplitCommandLine(ShellUtility.ReadShortcut(this.fullPath), out arguments);
					arguments = (arguments + " " + this.parameters).Trim();
				}
				break;
			case ExecutableTypes.Folder:
				image = "\\Windows\\fexplore.exe";
				// The folder is quoted so a path with spaces reaches the explorer as one argument.
				arguments = "\"" + this.fullPath + "\"";
				break;
			case ExecutableTypes.ControlPanelApplet:
				// The applet's parameters are passed unchanged to ctlpnl.exe as its arguments.
				image = "\\Windows\\ctlpnl.exe";
				break;
			case ExecutableTypes.SpecialItem:
				// Special items act inside the shell by label and start no process; a label not
				// listed does nothing.
				switch (this.fullPath)
				{
				case ShellMenu.RunningProgramsLabel:
					SettingsForm.Instance.ShowPanel(new ListSwitcher());
					break;
				case ShellMenu.GoTodayLabel:
					AppSettings.Store.Activate();
					break;
				case ShellMenu.SoftResetLabel:
					ShellUtility.SoftReset();
					break;
				case ShellMenu.PowerOffLabel:
					ShellUtility.PowerOff();
					break;
				case ShellMenu.SafeExitLabel:
					ShellUtility.SafeExit();
					break;
				case ShellMenu.ExitLabel:
					AppSettings.Store.Close();
					break;
				}
				return;
			}
			NativeMethods.ProcessInformation process = new NativeMethods.ProcessInformation();
			// Both handles are closed straight away; the started process is not waited for.
			NativeMethods.CreateProcess(image, arguments, IntPtr.Zero, IntPtr.Zero, 0, 0, IntPtr.Zero, IntPtr.Zero, null, process);
			NativeMethods.CloseHandle(process.ProcessHandle);
			NativeMethods.CloseHandle(process.ThreadHandle);
		}
		// the program (quoted when it has spaces), then the arguments
		internal static string SplitCommandLine(string line, out string arguments)
		{
			line = line.Trim();
			// A quoted program ends after its closing quote and an unquoted one at the first
			// space. For "\My Apps\a.exe" /p, end is 16, the program is \My Apps\a.exe and the
			// arguments are /p.
			int end = line.StartsWith("\"") ? line.IndexOf('"', 1) + 1 : line.IndexOf(' ');
			// With no space, or no closing quote, the whole line is the program and the arguments
			// are empty.
			end = end > 0 ? end : line.Length;
			arguments = line.Substring(end).Trim();
			return line.Substring(0, end).Trim('"');
		}
		private void Release()
		{
			// Only file and folder handles are destroyed; the handle is zeroed and the icon fields
			// cleared in every case.
			if (this.iconHandle != IntPtr.Zero && (this.type == ExecutableTypes.File || this.type == ExecutableTypes.Folder))
			{
				NativeMethods.DestroyIcon(this.iconHandle);
			}
			this.iconHandle = IntPtr.Zero;
			this.smallIcon = null;
			this.largeIcon = null;
		}
	}
}
