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
  }
}
