namespace Shell
{
  using System.Windows.Forms;

  internal class TabInfo
  {
    private object tabPage = null;
    private object tabButton = null;
    private object tabIcon = null;
    private object tabTag = null;
    private IVisualState visualState = null;
    private eXPerience.TabID tabId;

    public TabInfo(eXPerience.TabID ID)
    {
      this.tabId = ID;
    }
  }
}
