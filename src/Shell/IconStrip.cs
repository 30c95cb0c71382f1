namespace Shell
{
  using Microsoft.WindowsCE.Forms;
  using System.Collections;
  using System.Windows.Forms;

  internal class IconStrip
  {
    private ImageList imageList;
    private ArrayList icons;
    private int scrollOffset = 0;
    private int selectedIndex = -1;
    private IShellHost parent;
    private bool isDirty = false;

    /// <summary>
    /// The icon list starts null; only the image list is created here.
    /// </summary>
    public IconStrip(IShellHost parent)
    {
      this.parent = parent;
      this.imageList = new ImageList();
    }
  }
}
