/*
 * Objects whose visibility can be set and that can be activated.
 */
namespace Shell
{
	internal interface IVisualState
	{
		void SetVisible(bool visibility);
		void Activate();
	}
}
