/*
 * Panel drawing the text of the control passed with the paint event, wrapped inside a fixed box in
 * the theme's dialog body colour. ApplyThemeColors, which Repaint also runs, reloads that colour
 * before redrawing.
 */
using eXPerience;
using Microsoft.WindowsCE.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
namespace Shell
{
	internal partial class LabelPanel : IShellPanel, IShellHost
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private int textX;
		private int textY;
		private int textWidth;
		private Color textColor;
		private Font font;
		private int lineHeight;
		private int lineCount;
		private IShellHost host = null;
		public LabelPanel()
		{
			this.InitializeLabel();
			this.InitializeFont();
		}
		private void InitializeLabel()
		{
			this.bounds = new Rectangle(0, 0, AppSettings.ScreenWidth, 46);
			this.clientBounds = new Rectangle(4, 2, this.bounds.Width - 8, 42);
			this.textX = this.clientBounds.X;
			this.textY = this.clientBounds.Y;
			this.textWidth = this.clientBounds.Width;
			this.textColor = Color.Black;
		}
		private void InitializeFont()
		{
			this.font = AppSettings.SmallFont;
			this.lineHeight = 14;
			// The box holds whole 14-pixel lines only: 42/14 = 3, so text past the third line is
			// cut off.
			this.lineCount = this.clientBounds.Height / this.lineHeight;
		}
		public Rectangle Bounds
		{
			get { return this.bounds; }
		}
		public IShellHost Host
		{
			get { return this.host; }
			set { this.host = value; }
		}
		public void Invalidate()
		{
			if (this.host != null)
			{
				this.host.HandleUpdate(this);
			}
		}
		public void ApplyThemeColors()
		{
			this.textColor = AppSettings.Store.Settings.ColorThemes.AppliedColors[ThemeColors.DialogBodyText];
			this.Invalidate();
		}
		public bool TryRaiseEvent(Control item, EventType eventType, object eventObject)
		{
			if (eventType != EventType.ClientPanelAfterPaint)
			{
				// Only painting is handled; taps fall through to others.
				return false;
			}
			// A brush is made for each paint and disposed straight after.
			SolidBrush brush = new SolidBrush(this.textColor);
			((Graphics)eventObject).DrawString(item.Text, this.font, brush, new RectangleF(this.textX, this.textY, this.textWidth, this.lineHeight * this.lineCount));
			brush.Dispose();
			return true;
		}
		public void Repaint(object sender)
		{
			this.ApplyThemeColors();
		}
		public void HandleUpdate(object sender)
		{
			this.Invalidate();
		}
	}
}
