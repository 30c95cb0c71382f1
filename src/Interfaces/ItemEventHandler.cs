namespace Shell
{
	public delegate void ItemEventHandler(object sender, ed e);

	public class ed : System.EventArgs
	{
	}
}
