using eXPerience;
using Microsoft.WindowsCE.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;
namespace Shell
{
	internal abstract partial class BaseControl : BaseControl2, IImageProvider
	{
		protected static int defaultWidth = 0;
		protected static int defaultHeight = 0;
		protected BaseControl2 leftControl;
		protected BaseControl2 rightControl;
		protected bool isHovered = false;
		protected bool isFocused = false;
		protected HScrollBar horizontalScroll;
		protected VScrollBar verticalScroll;
		protected Rectangle contentBounds;
		protected Brush backBrush;
		protected IShellHost renderer = null;
		protected bool isEnabled = false;
		protected bool isVisible = true;
		protected bool isSelectable = true;
		protected bool isInteractive = true;
		protected Image overlayImage = null;
		protected Image shadowImage = null;
		internal bool isLayoutPending = false;
		internal bool isReady = false;
		internal BaseControl2 rootControl;
		private Image cachedImage = null;
		private bool isDragging = false;
		private Point dragStart = Point.Empty;
		internal static Color backgroundColor = Color.FromArgb(236, 236, 236);
		internal static int instanceCounter = 0;
		private static int nextId = 0;
		private int scrollX = 0;
		private int scrollY = 0;
		private Image topImage;
		private Image middleImage;
		private Image bottomImage;
		private Rectangle dragBounds;
		private bool isScrolling = false;
		private Image scrollImage;
		private Rectangle scrollBounds;
		public BaseControl()
		{
			this.InitializeBase();
			this.InitializeImages();
			this.InitializeScrollBars();
		}
		~BaseControl()
		{
			this.ReleaseImages();
			if (this.cachedImage != null)
			{
				this.cachedImage.Dispose();
			}
			if (this.topImage != null)
			{
				this.topImage.Dispose();
			}
			if (this.middleImage != null)
			{
				this.middleImage.Dispose();
			}
			if (this.bottomImage != null)
			{
				this.bottomImage.Dispose();
			}
			if (this.scrollImage != null)
			{
				this.scrollImage.Dispose();
			}
		}
		protected override void OnResize(EventArgs e)
		{
			this.UpdateLayout();
			base.OnResize(e);
		}
		public new void BringToFront()
		{
			base.BringToFront();
			if (AppSettings.Store.Settings.TaskBar.AlwaysOnTop)
			{
				AppSettings.Store.Forms.Taskbar.BringToFront();
			}
		}
	}
}
