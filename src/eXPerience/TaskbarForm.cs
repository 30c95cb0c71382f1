using eXPerience;
using Microsoft.WindowsCE.Forms;
using System.Drawing;
using System.Windows.Forms;
namespace Shell
{
	internal partial class TaskbarForm : BaseControl2, IImageProvider
	{
		private sealed class MessageHandler : MessageWindow
		{
			private TaskbarForm owner;

			public MessageHandler(TaskbarForm parent)
			{
				this.owner = parent;
			}

			protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
			{
				switch (msg.Msg)
				{
				case 43:
					this.owner.DrawSideBorders(ref msg);
					break;
				case 44:
					this.owner.DrawHorizontalBar(ref msg);
					break;
				}
				base.WndProc(ref msg);
			}
		}

		private SplashHost host;
		private ImageButton startButton;
		private Rectangle linksArea;
		private Rectangle barArea;
		private Rectangle desktopButtonArea;
		private Rectangle linksBounds;
		private TaskbarLayout layout;
		private bool repaintBackground = false;
		private bool isDesktopPressed = false;
		private bool pressPending = false;
		private bool acceptsInput = true;
		private Image cachedImage = null;
		private Bitmap startImage = null;
		private Bitmap startPressedImage = null;
		private Bitmap leftImage = null;
		private Bitmap rightImage = null;
		private TaskbarForm.MessageHandler messageHandler;
		private WindowInfo[] windows;
		private Bitmap trayImage = null;
		private Rectangle trayBounds;
		private SolidBrush brush = new SolidBrush(Color.Black);
		private Pen pen = new Pen(Color.Black);
		private IColorSet colors;
		private bool useCustomImage = false;
		private int hoverIndex;
		public TaskbarForm(SplashHost parent)
		{
			this.host = parent;
			this.InitializeLayout();
			this.InitializeComponents();
		}
		~TaskbarForm()
		{
			this.ReleaseResources();
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			if (this.repaintBackground)
			{
				this.repaintBackground = false;
				this.DrawBackground(e.Graphics);
				return;
			}
			if (this.useCustomImage)
			{
				this.DrawCustomImage(e.Graphics);
				return;
			}
			if (this.cachedImage != null)
			{
				e.Graphics.DrawImage(this.cachedImage, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
				return;
			}
			Bitmap bitmap = new Bitmap(base.ClientSize.Width, base.ClientSize.Height);
			Graphics graphics = Graphics.FromImage(bitmap);
			switch (AppSettings.Store.Settings.TaskBar.Anchor)
			{
			case TaskBarAnchor.Top:
				this.DrawHorizontalBar(graphics, base.ClientRectangle.Top, base.Bottom);
				this.DrawSideBorders(graphics, base.ClientRectangle.Top, base.ClientRectangle.Bottom);
				break;
			case TaskBarAnchor.Bottom:
				this.DrawHorizontalBar(graphics, this.barArea.Top, base.ClientRectangle.Bottom);
				this.DrawSideBorders(graphics, this.linksArea.Top, base.ClientRectangle.Bottom);
				break;
			case TaskBarAnchor.Left:
				this.DrawLeftEdge(graphics);
				this.DrawSideBorders(graphics, this.linksArea.Top, base.ClientRectangle.Bottom);
				break;
			case TaskBarAnchor.Right:
				this.InitializeLayout(graphics);
				this.DrawSideBorders(graphics, this.linksArea.Top, base.ClientRectangle.Bottom);
				break;
			}
			if (AppSettings.Store.Settings.TaskBar.ShowStartButton)
			{
				if (this.startButton.IsPressed)
				{
					graphics.DrawImage(this.startPressedImage, new Rectangle(this.startButton.Left, this.startButton.Top, this.startButton.Width, this.startButton.Height), 0, 0, this.startButton.Width, this.startButton.Height, GraphicsUnit.Pixel, AppSettings.ColorKeyAttributes);
				}
				else
				{
					graphics.DrawImage(this.startImage, new Rectangle(this.startButton.Left, this.startButton.Top, this.startButton.Width, this.startButton.Height), 0, 0, this.startButton.Width, this.startButton.Height, GraphicsUnit.Pixel, AppSettings.ColorKeyAttributes);
				}
			}
			this.layout.Draw(graphics);
			this.DrawItems(graphics, false);
			Rectangle rectangle = Rectangle.Empty;
			int height;
			int num;
			int num4;
			int size;
			int num2;
			int d2;
			int size2;
			int num3;
			switch (AppSettings.Store.Settings.TaskBar.Anchor)
			{
			case TaskBarAnchor.Top:
			case TaskBarAnchor.Bottom:
				height = this.barArea.Height;
				num = 2;
				num4 = 4;
				size = 16;
				num2 = 2;
				if (AppSettings.UseSmallIcons && AppSettings.VgaMode == VGAModes.Standard)
				{
					num *= 2;
					num4 *= 2;
					size *= 2;
					num2 *= 2;
				}
				rectangle = new Rectangle(this.linksArea.Left + num, this.linksArea.Top + num4, size, height - num2 - num2);
				break;
			case TaskBarAnchor.Left:
			case TaskBarAnchor.Right:
				d2 = 1;
				size2 = 16;
				num3 = 4;
				if (AppSettings.UseSmallIcons)
				{
					d2 *= 2;
					size2 *= 2;
					num3 *= 2;
				}
				rectangle = new Rectangle(this.linksArea.Left + d2, this.linksArea.Top + num3, this.linksArea.Width, size2);
				break;
			}
			FastLinkList fastLinkList = new FastLinkList(AppSettings.Store.Settings.FastLinks.Links);
			AppSettings.EmptyPen.Color = this.colors[ThemeColors.TaskBarBody];
			this.linksBounds = fastLinkList.Draw(graphics, rectangle, AppSettings.EmptyPen, AppSettings.UseSmallIcons && AppSettings.VgaMode == VGAModes.Standard);
			this.DrawOverlay(graphics, false);
			e.Graphics.DrawImage(bitmap, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
			this.cachedImage = bitmap;
			graphics.Dispose();
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (!this.acceptsInput)
			{
				return;
			}
			base.BringToFront();
			Application.DoEvents();
			if (AppSettings.HitTest(this.startButton.Bounds, e.X, e.Y))
			{
				this.ShowStartMenu();
				return;
			}
			if (AppSettings.HitTest(this.desktopButtonArea, e.X, e.Y))
			{
				this.repaintBackground = true;
				this.isDesktopPressed = true;
				Refresh();
				this.BeginPress();
				return;
			}
			if (AppSettings.HitTest(this.layout.Bounds, e.X, e.Y) && this.layout.HandleClick(e.X - this.layout.Bounds.Left, e.Y - this.layout.Bounds.Top))
			{
				return;
			}
			if (this.DrawSideBorders(e.X, e.Y))
			{
				return;
			}
			if (this.HandleTrayClick(e.X, e.Y))
			{
				return;
			}
			Point point = base.PointToScreen(new Point(e.X, e.Y));
			this.host.CloseMenus();
			this.host.ShowMenu(point.X, point.Y);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (this.pressPending)
			{
				this.pressPending = false;
				this.EndPress();
			}
			base.Invalidate();
		}
	}
}
