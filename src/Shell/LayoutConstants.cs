namespace Shell
{
  internal class LayoutConstants
  {
    /// <summary>
    /// Private, so only code inside LayoutConstants can read it.
    /// </summary>
    private const int ItemSpacing = 14;
  }
}
