/*
 * Change notification delegate whose event arguments carry no data.
 */
namespace Shell
{
	public delegate void ItemChangedHandler(object sender, ItemChangedEventArgs e);

	public class ItemChangedEventArgs : System.EventArgs
	{
	}
}
