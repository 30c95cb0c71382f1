namespace Shell
{
  using System.Collections;
  using System.Windows.Forms;

  internal class Toolbar : IShellItem
  {
    public const string SystemBarToolbarName = "System Bar Toolbar";
    private ArrayList items;
    private IconStrip iconStrip = null;

    internal ArrayList Links
    {
      get { return this.items; }
    }

    public string DisplayName
    {
      get { return "Fast links"; }
    }

    public string GetModuleKey()
    {
      return SystemBarToolbarName;
    }

    public void Reset()
    {
      this.Initialize();
    }

    public void HandleSettingsEvent(Control sender, eXPerience.EventType eventType, object eventObject)
    {
      SettingsForm form = SettingsForm.Instance;
      switch (eventType)
      {
        case eXPerience.EventType.AfterDialogInit:
          string text = "";
          foreach (ExecutableInfo link in this.items)
          {
            text += link.ToString() + "\r\n";
          }
          form.textBox5.Text = text;
          form.ShowRow(form.pathLabel, "Programs", form.textBox5);
          return;
        case eXPerience.EventType.TextChanged:
          // The text is split on '\n' only. The '\r' left by "\r\n" goes with the Trim in
          // SetLinks, and blank lines are dropped.
          this.SetLinks(((string)eventObject).Split('\n'));
          return;
        case eXPerience.EventType.OnDialogClose:
          // The links are saved in list order, the same order they are shown.
          string[] paths = new string[this.items.Count];
          for (int i = 0; i < paths.Length; i++)
          {
            paths[i] = this.items[i].ToString();
          }
          SettingsForm.SaveValues(eventObject, "FastLinks", paths);
          return;
      }
    }

    // The fast links: a few programs of \Windows where the registry has none.
    public void Initialize()
    {
      // These three paths are used only when no stored value exists.
      this.SetLinks((string[])SettingsForm.LoadValue("FastLinks", new string[] { @"\Windows\iexplore.exe", @"\Windows\tmail.exe", @"\Windows\calendar.exe" }));
    }

    private void SetLinks(string[] paths)
    {
      // The list is replaced rather than cleared, so an ArrayList obtained earlier from Links
      // keeps the old links.
      this.items = new ArrayList();
      foreach (string path in paths)
      {
        if (path.Trim().Length > 0)
        {
          this.items.Add(new ExecutableInfo(path.Trim(), "", eXPerience.ExecutableTypes.File));
        }
      }
    }

    public void Release()
    {
      this.items.Clear();
    }
  }
}
