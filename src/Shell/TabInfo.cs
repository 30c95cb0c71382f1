namespace Shell
{
  using System.Windows.Forms;

  /// <summary>
  /// One tab's ID, fixed at construction; Page and VisualState stay null until they are assigned.
  /// </summary>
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

    internal eXPerience.TabID ID
    {
      get { return this.tabId; }
    }

    internal IVisualState VisualState
    {
      get { return this.visualState; }
      set { this.visualState = value; }
    }

    internal object Page
    {
      get { return this.tabPage; }
      set { this.tabPage = value; }
    }
  }
}
