namespace Shell
{
  using System.Collections;

  internal class CaseInsensitiveSorter : IComparer
  {
    /// <summary>
    /// Both arguments must be non-null because ToString is called on each; items are ordered by
    /// their text.
    /// </summary>
    public int Compare(object x, object y)
    {
      return new CaseInsensitiveComparer().Compare(x.ToString(), y.ToString());
    }
  }
}
