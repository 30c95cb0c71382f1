namespace Shell
{
  using System.Collections;

  internal class ShortcutCollection : CollectionBase
  {
  }
}
