/*
 * Item event delegate whose event arguments carry no data.
 */
namespace Shell
{
	public delegate void ItemEventHandler(object sender, ItemEventArgs e);

	public class ItemEventArgs : System.EventArgs
	{
	}
}
