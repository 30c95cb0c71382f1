namespace Shell
{
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Windows.Forms;

  public partial class HomeScreen : IShellItem, IPaintable
  {
    private string caption;
    private bool isPressed = false;
    private string startText = "start";
    private int startWidth = 0x49;
    private HostWindow hostWindow;
    private Rectangle bounds;
    private Rectangle startBounds;

    public HomeScreen()
    {
      this.hostWindow = new HostWindow(SettingsForm.Instance.rootControl, this);
      this.Initialize();
    }
  }
}
