using System.Drawing;

namespace Shell
{
	// an owner-drawn part (IPaintable) of a control, painted into an image kept until the part changes
	internal class HostWindow
	{
		private OwnerDrawnControl owner;
		private IPaintable painter;
		private Image image = null;

		public HostWindow(OwnerDrawnControl owner, IPaintable painter)
		{
			this.owner = owner;
			this.painter = painter;
		}

		internal Image CachedImage
		{
			get { return this.image; }
			set
			{
				// Only a different image disposes the old one; setting the same image again keeps
				// it.
				if (this.image != null && this.image != value)
				{
					this.image.Dispose();
				}
				this.image = value;
			}
		}

		internal void Draw(Graphics g, Rectangle area)
		{
			// A new image is painted only when none is kept or area's size changed; a move alone
			// reuses it.
			if (this.image == null || this.image.Width != area.Width || this.image.Height != area.Height)
			{
				Bitmap bitmap = new Bitmap(area.Width, area.Height);
				Graphics graphics = Graphics.FromImage(bitmap);
				// The painter paints into the bitmap, so its area starts at 0, 0; the offset is
				// applied when drawing.
				this.painter.PaintContent(graphics, new Rectangle(0, 0, area.Width, area.Height));
				graphics.Dispose();
				this.CachedImage = bitmap;
			}
			g.DrawImage(this.image, area.X, area.Y);
		}

		// the part has changed: drops the kept image and repaints the control
		internal void Invalidate()
		{
			this.CachedImage = null;
			this.owner.Invalidate();
		}
	}
}
