namespace Shell
{
  using System.Collections;
  using System.Windows.Forms;

  internal class Toolbar : IShellItem
  {
    public const string SystemBarToolbarName = "System Bar Toolbar";
    private ArrayList items;
    private IconStrip iconStrip = null;
  }
}
