namespace Shell
{
  using System.Collections;

  internal class FastLinkList
  {
    private ArrayList fastLinks;

    public FastLinkList(ArrayList fastLinks)
    {
      this.fastLinks = fastLinks;
    }
  }
}
