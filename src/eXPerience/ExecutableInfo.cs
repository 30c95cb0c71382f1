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
				this.iconHandle = ShellUtility.GetIconHandle(this.fullPath);
				return;
			case ExecutableTypes.ControlPanelApplet:
			{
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
	}
}
