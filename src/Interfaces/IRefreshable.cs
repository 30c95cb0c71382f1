/*
 * Objects that can be asked to refresh themselves, with no arguments.
 */
namespace Shell
{
	internal interface IRefreshable
	{
		void Refresh();
	}

}
