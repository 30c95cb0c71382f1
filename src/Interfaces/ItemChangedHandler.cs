namespace Shell
{
	public delegate void ItemChangedHandler(object sender, ee e);

	public class ee : System.EventArgs
	{
	}
}
