namespace Shell
{
  internal class ShellUtility
  {
    private ShellUtility()
    {
    }
  }
}
