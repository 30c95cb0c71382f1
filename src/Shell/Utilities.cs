namespace Shell
{
  using System.Windows.Forms;

  /// <summary>
  /// Sealed with no members; the empty public constructor only allows creating instances.
  /// </summary>
  public sealed class Utilities
  {
    public Utilities()
    {
    }
  }
}
