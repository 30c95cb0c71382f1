using eXPerience;
using Microsoft.WindowsCE.Forms;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
namespace Shell
{
	internal partial class PluginHost : BaseControl
	{
		private sealed class PluginMessageWindow : MessageWindow
		{
			private PluginHost owner;

			public PluginMessageWindow(PluginHost parent)
			{
				this.owner = parent;
			}

			protected override void WndProc(ref Message msg)
			{
				switch (msg.Msg)
				{
				case 1124:
					msg.Result = new IntPtr(this.owner.ItemHeight);
					return;
				case 1125:
				{
					NativeMethods.WindowRegionInfo regionInfo = (NativeMethods.WindowRegionInfo)Marshal.PtrToStructure(msg.LParam, typeof(NativeMethods.WindowRegionInfo));
					IntPtr hrgn = regionInfo.Owner;
					IntPtr hrgn2 = NativeMethods.CreateRectRgn(regionInfo.Bounds.Left, regionInfo.Bounds.Top, regionInfo.Bounds.Right, regionInfo.Bounds.Bottom);
					IntPtr brush = NativeMethods.CreateSolidBrush(AppSettings.ToColorRef(this.owner.BackColor));
					NativeMethods.FillRgn(hrgn, hrgn2, brush);
					return;
				}
				default:
					base.WndProc(ref msg);
					return;
				}
			}
		}

		private PluginHost.PluginMessageWindow messageWindow;

		private TodayListItem item = null;

		private IntPtr libraryHandle;

		private IntPtr pluginWindow;

		private IntPtr regionHandle;

		private PluginBorderStyles borderStyle = PluginBorderStyles.Normal;

		private PluginBorderStyles defaultBorderStyle = PluginBorderStyles.Normal;

		private Color backColor;

		private Color textColor;

		private bool showPlugin = true;

		private bool isLoaded = false;

		private bool isInitialized = false;

		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
				this.leftControl.BackColor = value;
				this.rootControl.BackColor = value;
				this.rightControl.BackColor = value;
				this.backBrush = new SolidBrush(value);
			}
		}

		public PluginHost()
		{
			this.messageWindow = new PluginHost.PluginMessageWindow(this);
			this.libraryHandle = IntPtr.Zero;
			this.regionHandle = IntPtr.Zero;
			this.backColor = base.BackColor;
			this.textColor = Color.Black;
			base.ShowFrame = false;
			base.ShowScrollBars = false;
		}
	}
}
