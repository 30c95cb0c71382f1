namespace Shell
{
  using Microsoft.WindowsCE.Forms;
  using System.Collections;
  using System.Drawing;
  using System.Drawing.Imaging;
  using System.Windows.Forms;

  internal partial class FastLinkBar
  {
    private ArrayList fastLinks;
    private Rectangle overFlow;
    private BarMessageHook messageHook;

    public FastLinkBar(ArrayList fastLinks, Rectangle overFlow)
    {
      this.fastLinks = fastLinks;
      this.overFlow = overFlow;
      this.messageHook = new BarMessageHook(this);
    }

    private class BarMessageHook : MessageWindow
    {
      private FastLinkBar parent;

      public BarMessageHook(FastLinkBar parent)
      {
        this.parent = parent;
      }

      protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
      {
        switch (msg.Msg)
        {
          case 0x2b:
            this.parent.OnDrawItem(ref msg);
            break;

          case 0x2c:
            this.parent.OnMeasureItem(ref msg);
            break;
        }
        base.WndProc(ref msg);
      }
    }
  }
}
