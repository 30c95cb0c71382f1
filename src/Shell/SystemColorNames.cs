namespace Shell
{
  /// <summary>
  /// Consts are copied into calling code at build time, so renaming a value here takes effect
  /// elsewhere only after those callers are rebuilt. Values use spaced, title-case words.
  /// </summary>
  internal class SystemColorNames
  {
    public const string ScrollbarColor = "Scrollbar";
    public const string BackgroundColor = "Background";
    public const string ActiveTitleBarColor = "Active Title Bar";
    public const string InactiveTitleBarColor = "Inactive Title Bar";
    public const string MenuBackgroundColor = "Menu Background";
    public const string WindowBackgroundColor = "Window Background";
    public const string WindowFrameColor = "Window Frame";
    public const string MenuTextColor = "Menu Text";
    public const string WindowTextColor = "Window Text";
    public const string ActiveWindowTitleTextColor = "Active Window Title Text";
    public const string ActiveBorderColor = "Active Border";
    public const string InactiveBorderColor = "Inactive Border";
    public const string ApplicationWorkspaceColor = "Application Workspace";
    /// <summary>
    /// Unlike most entries, this value and HotTrackingColor end in the word Color.
    /// </summary>
    public const string HighlightColor = "Highlight Color";
    public const string HighlightTextColor = "Highlight Text";
    public const string ButtonFaceColor = "Button Face";
    public const string ButtonShadowColor = "Button Shadow";
    public const string GrayTextColor = "Gray Text";
    public const string ButtonTextColor = "Button Text";
    public const string InactiveTitleBarTextColor = "Inactive Title Bar Text";
    public const string ButtonHighlightColor = "Button Highlight";
    public const string ButtonDarkShadowColor = "Button Dark Shadow";
    public const string ButtonLightColor = "Button Light";
    public const string InfoTextColor = "Info Text";
    public const string InfoWindowColor = "Info Window";
    public const string ButtonAlternateFaceColor = "Button Alternate Face";
    public const string HotTrackingColor = "Hot Tracking Color";
    /// <summary>
    /// The two spare entries follow the same pattern, with a numeric suffix.
    /// </summary>
    public const string SpareColor1 = "Unknown1";
    public const string SpareColor2 = "Unknown2";
  }
}
