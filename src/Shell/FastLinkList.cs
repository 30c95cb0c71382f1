namespace Shell
{
  using System;
  using System.Collections;
  using System.Drawing;
  using eXPerience;

  internal class FastLinkList
  {
    // with more links, the last place opens the others
    internal const int VisibleCount = 3;

    private ArrayList fastLinks;

    public FastLinkList(ArrayList fastLinks)
    {
      this.fastLinks = fastLinks;
    }

    // the icons one after another from the first place (area) on the bar's colour (pen); returns the bounds of the places
    internal Rectangle Draw(Graphics graphics, Rectangle area, Pen pen, bool large)
    {
      IColorSet colors = AppSettings.Store.Settings.ColorThemes.AppliedColors;
      // Places are squares as big as the shorter side of area.
      int size = Math.Min(area.Width, area.Height);
      // There are 2 pixels between small places and 4 between large ones.
      int step = size + (large ? 4 : 2);
      int count = Math.Min(this.fastLinks.Count, VisibleCount);
      // When the first place is narrower than it is tall, the places run along x; otherwise they
      // run down along y.
      bool across = area.Width < area.Height;
      SolidBrush brush = new SolidBrush(pen.Color);
      Pen frame = new Pen(colors[ThemeColors.TaskBar1]);
      for (int i = 0; i < count; i++)
      {
        Rectangle place = across ? new Rectangle(area.X + i * step, area.Y + (area.Height - size) / 2, size, size) : new Rectangle(area.X + (area.Width - size) / 2, area.Y + i * step, size, size);
        graphics.FillRectangle(brush, place);
        // The frame lies one pixel outside the place on every side.
        graphics.DrawRectangle(frame, place.X - 1, place.Y - 1, size + 1, size + 1);
        // With more links than places, the last place shows » instead of a link, and nothing is
        // drawn after it.
        if (i == count - 1 && this.fastLinks.Count > count)
        {
          brush.Color = colors[ThemeColors.StartButtonText];
          graphics.DrawString("\u00bb", AppSettings.SmallBoldFont, brush, place.X + AppSettings.CenterTextX(graphics, size, "\u00bb", AppSettings.SmallBoldFont), place.Y + AppSettings.CenterTextY(graphics, size, "\u00bb", AppSettings.SmallBoldFont));
          break;
        }
        ExecutableInfo link = (ExecutableInfo)this.fastLinks[i];
        Image icon = large ? link.LargeIcon : link.SmallIcon;
        if (icon != null)
        {
          graphics.DrawImage(icon, place, 0, 0, icon.Width, icon.Height, GraphicsUnit.Pixel, AppSettings.ColorKeyAttributes);
        }
      }
      frame.Dispose();
      brush.Dispose();
      // The extent includes the gap after the last place: three small places of 16 give 3 * 18 =
      // 54.
      return across ? new Rectangle(area.X, area.Y, count * step, area.Height) : new Rectangle(area.X, area.Y, area.Width, count * step);
    }
  }
}
