namespace Shell
{
  /// <summary>
  /// Consts are copied into callers at build time; changing a value needs callers rebuilt.
  /// </summary>
  internal class LayoutNames
  {
    public const string CustomLayout = "Custom";
    public const string PreShellLayout = "Pre-eXPerience";
  }
}
