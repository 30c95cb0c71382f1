namespace Shell
{
  /// <summary>
  /// Each Custom theme name is its base name plus the word Custom.
  /// </summary>
  internal class ThemeNames
  {
    public const string WinXpTheme = "Win XP";
    public const string WinXpCustomTheme = "Win XP Custom";
    public const string WinMobileTheme = "Win Mobile";
    public const string WinMobileCustomTheme = "Win Mobile Custom";
  }
}
