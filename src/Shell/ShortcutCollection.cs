namespace Shell
{
  using System.Collections;

  internal class ShortcutCollection : CollectionBase
  {
    /// <summary>
    /// Linear search by ID: the first tab with that ID wins, and null comes back when none matches.
    /// </summary>
    internal TabInfo this[eXPerience.TabID id]
    {
      get
      {
        foreach (TabInfo info in this.List)
        {
          if (info.ID == id)
          {
            return info;
          }
        }
        return null;
      }
    }

    internal void Add(TabInfo info)
    {
      this.List.Add(info);
    }
  }
}
