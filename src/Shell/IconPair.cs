namespace Shell
{
  internal class IconPair
  {
    private string name = string.Empty;
    private string smallIconKey = string.Empty;
    private string largeIconKey = string.Empty;

    public IconPair(string smallIconkey, string largeIconKey)
    {
      this.smallIconKey = smallIconkey;
      this.largeIconKey = largeIconKey;
    }

    /// <summary>
    /// Each read asks ShellUtility again for the file under IconsPath, and nothing is kept here.
    /// Handle is taken from the large icon's file.
    /// </summary>
    internal System.IntPtr Handle
    {
      get { return ShellUtility.GetIconHandle(System.IO.Path.Combine(AppSettings.IconsPath, this.largeIconKey)); }
    }

    internal System.Drawing.Image SmallIcon
    {
      get { return ShellUtility.GetSmallIcon(System.IO.Path.Combine(AppSettings.IconsPath, this.smallIconKey)); }
    }

    internal System.Drawing.Image LargeIcon
    {
      get { return ShellUtility.GetLargeIcon(System.IO.Path.Combine(AppSettings.IconsPath, this.largeIconKey)); }
    }
  }
}
