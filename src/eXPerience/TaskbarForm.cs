/*
 * The taskbar: an owner-drawn strip along one screen edge. InitializeLayout splits it along its
 * length into start button, desktop button, fast links, program buttons and tray clock. OnPaint
 * renders all of it into a bitmap that is kept until the next invalidation. OnMouseDown sends a
 * tap to the part it hits, falling back to the shell's context menu. With AutoHide, Slide moves
 * the bar out past its edge after each action and back on a tap on the strip left showing. A
 * MessageWindow passes the tray menu's owner-draw messages to FastLinkBar.
 */
using eXPerience;
using Microsoft.WindowsCE.Forms;
using System.Drawing;
using System.Windows.Forms;
namespace Shell
{
	internal partial class TaskbarForm : OwnerDrawnControl, IImageProvider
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
				// Measure and draw messages are handled first, then still passed on to the default
				// handling.
				case NativeMethods.DrawItemMessage:
					this.owner.DrawMenuItem(ref msg);
					break;
				case NativeMethods.MeasureItemMessage:
					this.owner.MeasureMenuItem(ref msg);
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
		/// <summary>
		/// When set, the next paint draws only the sunk desktop button, for quick feedback.
		/// </summary>
		private bool repaintDesktopButton = false;
		private bool isDesktopPressed = false;
		/// <summary>
		/// A desktop button press waiting for its mouse up.
		/// </summary>
		private bool pressPending = false;
		/// <summary>
		/// False while the bar is slid out; the next tap only brings it back.
		/// </summary>
		private bool acceptsInput = true;
		/// <summary>
		/// The last full rendering; OnInvalidated disposes and clears it.
		/// </summary>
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
			// One paint draws only the sunk button; the flag is cleared so the next paint is a
			// full one.
			if (this.repaintDesktopButton)
			{
				this.repaintDesktopButton = false;
				this.DrawDesktopButtonPressed(e.Graphics);
				return;
			}
			// Custom mode stretches leftImage over the whole bar instead of drawing the parts.
			if (this.useCustomImage)
			{
				this.DrawCustomImage(e.Graphics);
				return;
			}
			if (this.cachedImage != null)
			{
				// From the cache only the part being repainted is copied.
				e.Graphics.DrawImage(this.cachedImage, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
				return;
			}
			// A full rendering goes into a new bitmap, which becomes the cache at the end.
			Bitmap bitmap = new Bitmap(base.ClientSize.Width, base.ClientSize.Height);
			Graphics graphics = Graphics.FromImage(bitmap);
			switch (AppSettings.Store.Settings.TaskBar.Anchor)
			{
			case TaskBarAnchor.Top:
				this.DrawHorizontalBar(graphics, base.ClientRectangle.Top, base.ClientRectangle.Bottom);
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
				this.DrawRightEdge(graphics);
				this.DrawSideBorders(graphics, this.linksArea.Top, base.ClientRectangle.Bottom);
				break;
			}
			if (AppSettings.Store.Settings.TaskBar.ShowStartButton)
			{
				// The source rectangle is the button's own size, so the image is drawn one to one
				// at the button's place.
				if (this.startButton.IsPressed)
				{
					graphics.DrawImage(this.startPressedImage, new Rectangle(this.startButton.Left, this.startButton.Top, this.startButton.Width, this.startButton.Height), 0, 0, this.startButton.Width, this.startButton.Height, GraphicsUnit.Pixel, AppSettings.ColorKeyAttributes);
				}
				else
				{
					graphics.DrawImage(this.startImage, new Rectangle(this.startButton.Left, this.startButton.Top, this.startButton.Width, this.startButton.Height), 0, 0, this.startButton.Width, this.startButton.Height, GraphicsUnit.Pixel, AppSettings.ColorKeyAttributes);
				}
			}
			// The program buttons, drawn through TaskbarLayout's own cache.
			this.layout.Draw(graphics);
			// Unpressed here, but isDesktopPressed still shows it sunk while a press is pending.
			this.DrawDesktopButton(graphics, false);
			Rectangle rectangle = Rectangle.Empty;
			int height;
			int left;
			int top;
			int size;
			int margin;
			int verticalLeft;
			int verticalSize;
			int verticalTop;
			switch (AppSettings.Store.Settings.TaskBar.Anchor)
			{
			case TaskBarAnchor.Top:
			case TaskBarAnchor.Bottom:
				height = this.barArea.Height;
				left = 2;
				top = 4;
				size = 16;
				margin = 2;
				// On horizontal bars the link metrics double only with small icons in standard VGA
				// mode: left 4, top 8, size 32, margin 4.
				if (AppSettings.UseSmallIcons && AppSettings.VgaMode == VGAModes.Standard)
				{
					left *= 2;
					top *= 2;
					size *= 2;
					margin *= 2;
				}
				// The first link's rectangle, inset in the links area, as high as the bar less a
				// margin at each end.
				rectangle = new Rectangle(this.linksArea.Left + left, this.linksArea.Top + top, size, height - margin - margin);
				break;
			case TaskBarAnchor.Left:
			case TaskBarAnchor.Right:
				verticalLeft = 1;
				verticalSize = 16;
				verticalTop = 4;
				// On vertical bars the metrics double with small icons in any VGA mode.
				if (AppSettings.UseSmallIcons)
				{
					verticalLeft *= 2;
					verticalSize *= 2;
					verticalTop *= 2;
				}
				rectangle = new Rectangle(this.linksArea.Left + verticalLeft, this.linksArea.Top + verticalTop, this.linksArea.Width, verticalSize);
				break;
			}
			FastLinkList fastLinkList = new FastLinkList(AppSettings.Store.Settings.FastLinks.Links);
			AppSettings.EmptyPen.Color = this.colors[ThemeColors.TaskBarBody];
			// FastLinkList returns the area its links took; HandleLinksClick hit-tests against it.
			this.linksBounds = fastLinkList.Draw(graphics, rectangle, AppSettings.EmptyPen, AppSettings.UseSmallIcons && AppSettings.VgaMode == VGAModes.Standard);
			this.DrawTray(graphics, false);
			// The painted part is copied to the screen and the whole bitmap is kept as the cache.
			e.Graphics.DrawImage(bitmap, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
			this.cachedImage = bitmap;
			graphics.Dispose();
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (!this.acceptsInput)
			{
				// While slid out, a tap only brings the bar back.
				this.Slide(true);
				return;
			}
			base.BringToFront();
			Application.DoEvents();
			// Taps are tested in order: start button, desktop button, program buttons, fast links,
			// clock; anything else opens the shell menu at the tap.
			if (AppSettings.HitTest(this.startButton.Bounds, e.X, e.Y))
			{
				this.ShowStartMenu();
				return;
			}
			if (AppSettings.HitTest(this.desktopButtonArea, e.X, e.Y))
			{
				// The button is drawn sunk at once; the windows are minimised on release.
				this.repaintDesktopButton = true;
				this.isDesktopPressed = true;
				Refresh();
				this.BeginPress();
				return;
			}
			// Program buttons get coordinates relative to their own segment.
			if (AppSettings.HitTest(this.layout.Bounds, e.X, e.Y) && this.layout.HandleClick(e.X - this.layout.Bounds.Left, e.Y - this.layout.Bounds.Top))
			{
				this.Slide(false);
				return;
			}
			if (this.HandleLinksClick(e.X, e.Y))
			{
				this.Slide(false);
				return;
			}
			if (this.HandleTrayClick(e.X, e.Y))
			{
				this.Slide(false);
				return;
			}
			// The menu needs screen coordinates; open menus are closed first.
			Point point = base.PointToScreen(new Point(e.X, e.Y));
			this.host.CloseMenus();
			this.host.ShowMenu(point.X, point.Y);
			this.Slide(false);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// The release of a desktop press minimises the windows captured at the press.
			if (this.pressPending)
			{
				this.pressPending = false;
				this.EndPress();
			}
			// Invalidated on every release so pressed states are drawn again.
			base.Invalidate();
		}
		// shows the start menu at the start button's corner of the work area, or hides it
		private void ShowStartMenu()
		{
			TaskbarControl menu = TaskbarControl.Instance;
			// Each tap on the start button toggles the menu, which is then placed at the bar's
			// edge.
			menu.Visible = !menu.Visible;
			switch (AppSettings.Store.Settings.TaskBar.Anchor)
			{
			case TaskBarAnchor.Top:
				menu.Location = new Point(base.Left, base.Bottom);
				break;
			case TaskBarAnchor.Bottom:
				// A bottom bar opens the menu above it, kept on screen: a 200-high menu over a bar
				// at y 294 goes to y 94.
				menu.Location = new Point(base.Left, System.Math.Max(0, base.Top - menu.Height));
				break;
			case TaskBarAnchor.Left:
				// A left bar opens the menu to its right, moved left if it would pass the screen's
				// right edge.
				menu.Location = new Point(System.Math.Min(base.Right, AppSettings.ScreenWidth - menu.Width), base.Top);
				break;
			case TaskBarAnchor.Right:
				menu.Location = new Point(System.Math.Max(0, base.Left - menu.Width), base.Top);
				break;
			}
			menu.BringToFront();
			if (menu.Visible)
			{
				// Only an opening is animated, with the animation style loaded at startup.
				AppSettings.Store.Settings.Animation.Open(menu);
			}
			menu.Focus();
		}
		// the start menu opened or closed: the start button shows it; with AutoHide the bar goes once it closed
		internal void ShowPressed(bool pressed)
		{
			this.startButton.IsPressed = pressed;
			base.Invalidate();
			// Slide checks the start button's state, so the bar stays while the menu is open and
			// goes once it closes.
			this.Slide(false);
		}
		// AutoHide: the bar slides out over its edge but for a thin strip that takes a tap only to bring it back (back)
		private void Slide(bool back)
		{
			TaskBarSettings settings = AppSettings.Store.Settings.TaskBar;
			// Nothing moves unless AutoHide is on, the bar is not already where asked, and the
			// start menu is closed.
			if (settings.Visibility != TaskBarVisibility.AutoHide || back == this.acceptsInput || this.startButton.IsPressed)
			{
				return;
			}
			this.acceptsInput = back;
			// The bar moves by its thickness less 3 pixels: a bottom bar 26 high moves 23 down,
			// leaving a 3-pixel strip, and moves 23 up to come back.
			int offset = (back ? -1 : 1) * (System.Math.Min(base.Width, base.Height) - 3);
			switch (settings.Anchor)
			{
			case TaskBarAnchor.Top:
				base.Top -= offset;
				break;
			case TaskBarAnchor.Bottom:
				base.Top += offset;
				break;
			case TaskBarAnchor.Left:
				base.Left -= offset;
				break;
			case TaskBarAnchor.Right:
				base.Left += offset;
				break;
			}
		}
		private void InitializeLayout()
		{
			TaskBarSettings settings = AppSettings.Store.Settings.TaskBar;
			int scale = AppSettings.UseSmallIcons ? 2 : 1;
			int size = settings.BarHeight * scale;
			Bitmap bitmap = new Bitmap(1, 1);
			Graphics graphics = Graphics.FromImage(bitmap);
			// A fixed sample time is measured in the clock's format, so the tray's width does not
			// change with the time shown; 12 pixels, times the scale, pad it.
			int tray = settings.ShowClock ? (int)graphics.MeasureString(AppSettings.Store.Settings.Clock.Format(new System.DateTime(2000, 1, 1, 22, 58, 58)), AppSettings.SmallFont).Width + 12 * scale : 0;
			graphics.Dispose();
			bitmap.Dispose();
			// A vertical bar is at least as wide as the tray.
			int width = System.Math.Max(size, tray);
			switch (settings.Anchor)
			{
			case TaskBarAnchor.Top:
				base.Bounds = new Rectangle(0, 0, AppSettings.ScreenWidth, size);
				break;
			case TaskBarAnchor.Bottom:
				base.Bounds = new Rectangle(0, AppSettings.ScreenHeight - size, AppSettings.ScreenWidth, size);
				break;
			case TaskBarAnchor.Left:
				base.Bounds = new Rectangle(0, 0, width, AppSettings.ScreenHeight);
				break;
			case TaskBarAnchor.Right:
				base.Bounds = new Rectangle(AppSettings.ScreenWidth - width, 0, width, AppSettings.ScreenHeight);
				break;
			}
			this.barArea = new Rectangle(0, 0, base.Width, base.Height);
			bool across = this.barArea.Width > this.barArea.Height;
			int length = across ? this.barArea.Width : this.barArea.Height;
			int links = System.Math.Min(AppSettings.Store.Settings.FastLinks.Links.Count, FastLinkList.VisibleCount);
			// On a horizontal bar the start button is as wide as the start button settings say; on
			// a vertical one it is a square of the bar's thickness.
			int start = settings.ShowStartButton ? (across ? AppSettings.Store.Settings.StartButton.Width * scale : size) : 0;
			int desktop = start + 20 * scale;
			// Links take 4 pixels plus 18 per link, times the scale: three links take 58 at scale
			// 1.
			int programs = desktop + (links == 0 ? 0 : (4 + links * 18) * scale);
			// On a horizontal bar the tray takes its measured width at the end; on a vertical bar
			// it takes a square of the bar's thickness.
			int end = length - (across || tray == 0 ? tray : size);
			this.startButton = new ImageButton();
			// Segments follow each other: a 240-wide bar with a 50-wide start button, three links
			// and a 40-wide tray gives start 0-50, desktop 50-70, links 70-128, programs 128-200,
			// tray 200-240.
			this.startButton.Bounds = this.Segment(0, start);
			this.desktopButtonArea = this.Segment(start, desktop);
			this.linksArea = this.Segment(desktop, programs);
			this.layout = new TaskbarLayout(this);
			this.layout.Bounds = this.Segment(programs, end);
			this.trayBounds = this.Segment(end, length);
		}
		private Rectangle Segment(int from, int to)
		{
			// Segments run along the bar's length and span its full thickness.
			if (this.barArea.Width > this.barArea.Height)
			{
				return new Rectangle(from, 0, to - from, this.barArea.Height);
			}
			return new Rectangle(0, from, this.barArea.Width, to - from);
		}
		private void InitializeComponents()
		{
			TaskBarSettings settings = AppSettings.Store.Settings.TaskBar;
			this.colors = AppSettings.Store.Settings.ColorThemes.AppliedColors;
			this.messageHandler = new TaskbarForm.MessageHandler(this);
			// A hidden bar is still built but not shown.
			base.Visible = settings.Visibility != TaskBarVisibility.Hidden;
			if (settings.ShowStartButton)
			{
				this.startImage = new Bitmap(this.startButton.Width, this.startButton.Height);
				this.startPressedImage = new Bitmap(this.startButton.Width, this.startButton.Height);
				Color color = this.colors[ThemeColors.StartButton];
				this.DrawStartButton(this.startImage, color);
				// The pressed image uses 3/4 of each channel: (0, 128, 0) becomes (0, 96, 0).
				this.DrawStartButton(this.startPressedImage, Color.FromArgb(color.R * 3 / 4, color.G * 3 / 4, color.B * 3 / 4));
			}
			if (settings.ShowClock)
			{
				this.trayImage = new Bitmap(this.trayBounds.Width, this.trayBounds.Height);
				Graphics graphics = Graphics.FromImage(this.trayImage);
				this.brush.Color = this.colors[ThemeColors.SystemBarBody];
				graphics.FillRectangle(this.brush, 0, 0, this.trayImage.Width, this.trayImage.Height);
				// The top six rows of the tray take the SystemBar1 to SystemBar1 + 5 shades.
				for (int i = 0; i < 6; i++)
				{
					this.pen.Color = this.colors[ThemeColors.SystemBar1 + i];
					graphics.DrawLine(this.pen, 0, i, this.trayImage.Width - 1, i);
				}
				this.pen.Color = this.colors[ThemeColors.SystemBarUnderline];
				graphics.DrawLine(this.pen, 0, 0, 0, this.trayImage.Height - 1);
				graphics.Dispose();
			}
			// With AutoHide the bar starts slid out.
			this.Slide(false);
		}
		// the colour key around the button lets the bar show through
		private void DrawStartButton(Bitmap image, Color color)
		{
			int height = image.Height;
			// The flag is four squares of a quarter of the height each, left of centre: at height
			// 24 they sit at x 6 and 12 and y 6 and 12, each 5 pixels.
			int flag = height / 4;
			Graphics graphics = Graphics.FromImage(image);
			graphics.Clear(Color.DarkSalmon);
			this.brush.Color = color;
			graphics.FillRectangle(this.brush, 0, 0, image.Width - height / 2, height);
			// A rectangle and a circle make the button's round right end.
			graphics.FillEllipse(this.brush, image.Width - height, 0, height - 1, height - 1);
			Color[] flagColors = new Color[] { Color.OrangeRed, Color.LimeGreen, Color.DodgerBlue, Color.Gold };
			for (int i = 0; i < 4; i++)
			{
				this.brush.Color = flagColors[i];
				graphics.FillRectangle(this.brush, flag + i % 2 * flag, height / 2 - flag + i / 2 * flag, flag - 1, flag - 1);
			}
			string text = AppSettings.Store.Settings.StartButton.Text;
			// The text is drawn only when it fits beside the flag.
			if (flag * 3 + 2 + graphics.MeasureString(text, AppSettings.SmallBoldFont).Width <= image.Width)
			{
				this.brush.Color = this.colors[ThemeColors.StartButtonText];
				graphics.DrawString(text, AppSettings.SmallBoldFont, this.brush, flag * 3 + 2, AppSettings.CenterTextY(graphics, height, text, AppSettings.SmallBoldFont));
			}
			graphics.Dispose();
		}
		private void ReleaseResources()
		{
			Image[] images = new Image[] { this.cachedImage, this.startImage, this.startPressedImage, this.leftImage, this.rightImage, this.trayImage };
			foreach (Image image in images)
			{
				if (image != null)
				{
					image.Dispose();
				}
			}
			this.brush.Dispose();
			this.pen.Dispose();
		}
		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			// Any invalidation drops the cache, so the next paint renders in full.
			if (this.cachedImage != null)
			{
				this.cachedImage.Dispose();
			}
			this.cachedImage = null;
			base.OnInvalidated(e);
		}
		public Image Picture
		{
			get
			{
				// With no cache, painting into a throwaway surface makes OnPaint build and keep
				// one; in the pressed-button and custom modes OnPaint keeps none, and this returns
				// null.
				if (this.cachedImage == null)
				{
					Bitmap bitmap = new Bitmap(base.Width, base.Height);
					Graphics graphics = Graphics.FromImage(bitmap);
					this.OnPaint(new PaintEventArgs(graphics, this.barArea));
					graphics.Dispose();
					bitmap.Dispose();
				}
				return this.cachedImage;
			}
		}
		// the desktop button pressed: only it is drawn again, sunk
		private void DrawDesktopButtonPressed(Graphics graphics)
		{
			this.DrawDesktopButton(graphics, true);
		}
		private void DrawCustomImage(Graphics graphics)
		{
			graphics.DrawImage(this.leftImage, this.barArea, 0, 0, this.leftImage.Width, this.leftImage.Height, GraphicsUnit.Pixel);
		}
		private void DrawHorizontalBar(Graphics graphics, int top, int bottom)
		{
			int scale = AppSettings.UseSmallIcons ? 2 : 1;
			this.brush.Color = this.colors[ThemeColors.TaskBarBody];
			graphics.FillRectangle(this.brush, 0, top, base.Width, bottom - top);
			// Five shades, each repeated for scale rows: at scale 2, rows 0-1 use TaskBar1, rows
			// 2-3 TaskBar2, and so on.
			for (int i = 0; i < 5 * scale; i++)
			{
				this.pen.Color = this.colors[ThemeColors.TaskBar1 + i / scale];
				graphics.DrawLine(this.pen, 0, top + i, base.Width - 1, top + i);
			}
			this.pen.Color = this.colors[ThemeColors.TaskBarUnderline];
			// The last row is the underline.
			graphics.DrawLine(this.pen, 0, bottom - 1, base.Width - 1, bottom - 1);
		}
		private void DrawLeftEdge(Graphics graphics)
		{
			this.DrawVerticalBar(graphics, base.Width - 1, -1);
		}
		// the bar at the right edge
		private void DrawRightEdge(Graphics graphics)
		{
			this.DrawVerticalBar(graphics, 0, 1);
		}
		// the body, and the light lines from x towards the desktop (step -1 or 1)
		private void DrawVerticalBar(Graphics graphics, int x, int step)
		{
			int scale = AppSettings.UseSmallIcons ? 2 : 1;
			this.brush.Color = this.colors[ThemeColors.TaskBarBody];
			graphics.FillRectangle(this.brush, this.barArea);
			for (int i = 0; i < 5 * scale; i++)
			{
				this.pen.Color = this.colors[ThemeColors.TaskBar1 + i / scale];
				graphics.DrawLine(this.pen, x + step * i, 0, x + step * i, base.Height - 1);
			}
		}
		// the borders at the two sides of the fast links
		private void DrawSideBorders(Graphics graphics, int top, int bottom)
		{
			// The borders stop short of the bar's ends by this inset.
			int inset = AppSettings.UseSmallIcons ? 6 : 3;
			this.pen.Color = this.colors[ThemeColors.TaskBarUnderline];
			if (this.barArea.Width > this.barArea.Height)
			{
				graphics.DrawLine(this.pen, this.linksArea.Left, top + inset, this.linksArea.Left, bottom - inset);
				graphics.DrawLine(this.pen, this.linksArea.Right - 1, top + inset, this.linksArea.Right - 1, bottom - inset);
				return;
			}
			graphics.DrawLine(this.pen, inset, this.linksArea.Top, base.Width - inset, this.linksArea.Top);
			graphics.DrawLine(this.pen, inset, this.linksArea.Bottom - 1, base.Width - inset, this.linksArea.Bottom - 1);
		}
		// the desktop button: a small screen, sunk while pressed
		private void DrawDesktopButton(Graphics graphics, bool pressed)
		{
			int scale = AppSettings.UseSmallIcons ? 2 : 1;
			Rectangle area = this.desktopButtonArea;
			if (pressed || this.isDesktopPressed)
			{
				this.brush.Color = this.colors[ThemeColors.TaskBarUnderline];
				// A sunk button gets a darker patch inset by the scale.
				graphics.FillRectangle(this.brush, Rectangle.Inflate(area, -scale, -3 * scale));
			}
			// A 14x12 screen sign, times the scale, centred: a white outline around a
			// StartButton-coloured face, thicker at the bottom.
			Rectangle screen = new Rectangle(area.X + (area.Width - 14 * scale) / 2, area.Y + (area.Height - 12 * scale) / 2, 14 * scale, 12 * scale);
			graphics.FillRectangle(AppSettings.WhiteBrush, screen);
			this.brush.Color = this.colors[ThemeColors.StartButton];
			graphics.FillRectangle(this.brush, screen.X + scale, screen.Y + scale, screen.Width - 2 * scale, screen.Height - 4 * scale);
		}
		private void DrawTray(Graphics graphics, bool selected)
		{
			if (this.trayImage == null)
			{
				return;
			}
			graphics.DrawImage(this.trayImage, this.trayBounds.X, this.trayBounds.Y);
			// The time comes from RefreshClock in the loaded clock format, centred in the tray.
			string time = AppSettings.Store.Settings.Clock.Format(RefreshClock.Time);
			Font font = AppSettings.SmallFont;
			this.brush.Color = this.colors[ThemeColors.SystemBarClock];
			if (selected)
			{
				// While selected, the tray gets a highlight inset 3 pixels and its own text
				// colour.
				this.brush.Color = this.colors[ThemeColors.SystemBarClockSelectedBackground];
				graphics.FillRectangle(this.brush, Rectangle.Inflate(this.trayBounds, -3, -3));
				this.brush.Color = this.colors[ThemeColors.SystemBarClockSelectedText];
			}
			graphics.DrawString(time, font, this.brush, this.trayBounds.X + AppSettings.CenterTextX(graphics, this.trayBounds.Width, time, font), this.trayBounds.Y + AppSettings.CenterTextY(graphics, this.trayBounds.Height, time, font));
		}
		private void BeginPress()
		{
			// The windows open at the press are the ones minimised on release.
			this.windows = WindowInfo.GetTopLevelWindows();
			this.pressPending = true;
			if (Control.MouseButtons == MouseButtons.None)
			{
				// a quick tap came up already, while OnMouseDown let the events through
				this.OnMouseUp(null);
			}
		}
		private void EndPress()
		{
			for (int i = 0; i < this.windows.Length; i++)
			{
				// Every captured window is minimised; the button is then drawn raised again.
				this.windows[i].Minimize();
			}
			this.isDesktopPressed = false;
			this.Slide(false);
		}
		// a tap on a fast link launches it; the overflow button opens the links that did not fit
		private bool HandleLinksClick(int x, int y)
		{
			if (!AppSettings.HitTest(this.linksBounds, x, y))
			{
				return false;
			}
			System.Collections.ArrayList links = AppSettings.Store.Settings.FastLinks.Links;
			int count = System.Math.Min(links.Count, FastLinkList.VisibleCount);
			// The tapped link follows from the position along the links: 40 pixels into 58 with
			// three links gives 40*3/58 = 2.
			int index = this.barArea.Width > this.barArea.Height ? (x - this.linksBounds.X) * count / this.linksBounds.Width : (y - this.linksBounds.Y) * count / this.linksBounds.Height;
			// When there are more links than fit, the last slot opens a bar with every link from
			// it on.
			if (index == count - 1 && links.Count > count)
			{
				new FastLinkBar(links.GetRange(index, links.Count - index), this.RectangleToScreen(this.linksBounds)).Show();
				return true;
			}
			((ExecutableInfo)links[index]).Execute();
			return true;
		}
		// a tap on the clock shows today's date beside the tray, the clock highlighted meanwhile
		private bool HandleTrayClick(int x, int y)
		{
			if (!AppSettings.HitTest(this.trayBounds, x, y))
			{
				return false;
			}
			// The highlight is drawn straight on the control, not in the cache, and lasts while
			// the menu is open.
			Graphics graphics = base.CreateGraphics();
			this.DrawTray(graphics, true);
			graphics.Dispose();
			// The menu's owner-draw messages go to messageHandler, which passes them to
			// FastLinkBar.
			FastLinkBar.TrackMenu(this.messageHandler.Hwnd, new string[] { RefreshClock.Time.ToLongDateString() }, base.RectangleToScreen(this.trayBounds));
			return true;
		}
		// WM_MEASUREITEM and WM_DRAWITEM of the tray's menu
		private void MeasureMenuItem(ref Microsoft.WindowsCE.Forms.Message msg)
		{
			FastLinkBar.MeasureItem(ref msg, null);
		}
		private void DrawMenuItem(ref Microsoft.WindowsCE.Forms.Message msg)
		{
			FastLinkBar.DrawItem(ref msg, null);
		}
	}
}
