using System.Drawing;

namespace Shell
{
	// an owner-drawn part (IPaintable) of a control, painted into an image kept (dua) until the part changes
	internal class HostWindow
	{
		private BaseControl2 owner;
		private IPaintable painter;
		private Image image = null;

		public HostWindow(BaseControl2 owner, IPaintable painter)
		{
			this.owner = owner;
			this.painter = painter;
		}

		internal Image dua
		{
			get { return this.image; }
			set
			{
				if (this.image != null && this.image != value)
				{
					this.image.Dispose();
				}
				this.image = value;
			}
		}

		internal void Draw(Graphics g, Rectangle area)
		{
			if (this.image == null || this.image.Width != area.Width || this.image.Height != area.Height)
			{
				Bitmap bitmap = new Bitmap(area.Width, area.Height);
				Graphics graphics = Graphics.FromImage(bitmap);
				this.painter.Paint_Dialog_Plugin_OwnerDraw(graphics, new Rectangle(0, 0, area.Width, area.Height));
				graphics.Dispose();
				this.dua = bitmap;
			}
			g.DrawImage(this.image, area.X, area.Y);
		}

		// the part has changed: drops the kept image and repaints the control
		internal void Invalidate()
		{
			this.dua = null;
			this.owner.Invalidate();
		}
	}
}
