/*
 * A BaseControl, with no frame or scroll bars, hosting one Today item's native window. Load brings
 * in the item's library and has it create its window as a child of the host. It then hooks the
 * item so the item's messages reach PluginMessageWindow, and takes the height the item reports.
 * The message window answers height queries with the host's height and fills the background region
 * in the host's back colour. GlobalState calls SetStyle on each tick, and it redraws only on a
 * change; Unload undoes Load.
 */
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
				case NativeMethods.TodayItemHeightMessage:
					// The answer to the height query is returned in the message result.
					msg.Result = new IntPtr(this.owner.ItemHeight);
					return;
				case NativeMethods.TodayItemBackgroundMessage:
				{
					// LParam points to a structure carrying the device context and the bounds to
					// fill; the region and brush are deleted straight after use.
					NativeMethods.WindowRegionInfo regionInfo = (NativeMethods.WindowRegionInfo)Marshal.PtrToStructure(msg.LParam, typeof(NativeMethods.WindowRegionInfo));
					IntPtr hdc = regionInfo.Hdc;
					IntPtr region = NativeMethods.CreateRectRgn(regionInfo.Bounds.Left, regionInfo.Bounds.Top, regionInfo.Bounds.Right, regionInfo.Bounds.Bottom);
					IntPtr brush = NativeMethods.CreateSolidBrush(AppSettings.ToColorRef(this.owner.BackColor));
					NativeMethods.FillRgn(hdc, region, brush);
					NativeMethods.DeleteObject(region);
					NativeMethods.DeleteObject(brush);
					return;
				}
				default:
					// Other messages get the default handling.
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
				// The colour goes to all three parts, and the brush UpdateLayout fills with is
				// replaced, so later layouts use it too.
				base.BackColor = value;
				this.leftControl.BackColor = value;
				this.rootControl.BackColor = value;
				this.rightControl.BackColor = value;
				// BaseControl's setup sets BackColor, which runs this setter, before it makes
				// backBrush, so the brush can still be null here.
				if (this.backBrush != null)
				{
					this.backBrush.Dispose();
				}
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
			// Both setters run UpdateLayout; with no frame, rootControl fills the whole host.
			base.ShowFrame = false;
			base.ShowScrollBars = false;
		}

		private int ItemHeight
		{
			get
			{
				return base.Height;
			}
		}

		// where the item's hook sends 1124 and 1125
		internal IntPtr MessageHandle
		{
			get
			{
				return this.messageWindow.Hwnd;
			}
		}

		internal void SetStyle(Color back, Color text, PluginBorderStyles border)
		{
			// Unchanged styles cause no redraw, so the one-second refresh does not repaint every
			// host.
			if (this.BackColor != back || this.textColor != text || this.borderStyle != border)
			{
				this.BackColor = back;
				this.textColor = text;
				this.borderStyle = border;
				this.rootControl.Invalidate();
			}
		}

		// the item's library gives its window on this host (InitializeCustomItem, ordinal 240) and its height
		internal void Load(TodayListItem todayItem)
		{
			this.item = todayItem;
			this.libraryHandle = NativeMethods.LoadLibrary(todayItem.LibraryPath);
			IntPtr initializeItem = NativeMethods.GetProcAddress(this.libraryHandle, 240);
			IntPtr itemInfo = NativeMethods.CreateTodayItem();
			NativeMethods.SetTodayItemValues(itemInfo, todayItem.ToString(), todayItem.Type, todayItem.IsEnabled, todayItem.LibraryPath, this.libraryHandle, todayItem.HasOptions);
			this.pluginWindow = NativeMethods.InitializeCustomItem(initializeItem, itemInfo, base.Handle);
			// The hook sends the item's messages to the message window rather than to the host.
			NativeMethods.HookTodayItem(base.Handle, this.messageWindow.Hwnd);
			this.rootControl.Paint += new System.Windows.Forms.PaintEventHandler(this.OnItemPaint);
			// The height the item reported sets the host's height, which GlobalState uses to stack
			// items.
			base.Height = (int)NativeMethods.GetTodayItemHeight(itemInfo);
			// isLoaded is true only when a window was made; isInitialized is set in any case, so
			// Unload still releases the library.
			this.isLoaded = this.pluginWindow != IntPtr.Zero;
			this.isInitialized = true;
		}

		internal void Unload()
		{
			// Unload does nothing unless Load ran, and resets both flags, so a second call is
			// harmless.
			if (this.isInitialized)
			{
				// The hook comes off first, then the item's window goes, and the library is freed
				// last.
				NativeMethods.StopTodaySubClassing(base.Handle);
				NativeMethods.DestroyWindow(this.pluginWindow);
				NativeMethods.FreeLibrary(this.libraryHandle);
				this.libraryHandle = IntPtr.Zero;
				this.isLoaded = false;
				this.isInitialized = false;
			}
		}

		// where the item's window leaves the host bare: its name, and its border (Normal: a frame, Thin: a line below)
		private void OnItemPaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			SolidBrush brush = new SolidBrush(this.textColor);
			// The item's name at (4, 2), in its text colour.
			g.DrawString(this.item.ToString(), AppSettings.MediumFont, brush, 4, 2);
			brush.Dispose();
			Pen pen = new Pen(this.textColor);
			if (this.borderStyle == PluginBorderStyles.Normal)
			{
				g.DrawRectangle(pen, 0, 0, base.Width - 1, base.Height - 1);
			}
			else if (this.borderStyle == PluginBorderStyles.Thin)
			{
				g.DrawLine(pen, 0, base.Height - 1, base.Width, base.Height - 1);
			}
			pen.Dispose();
		}
	}
}
