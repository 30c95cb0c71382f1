/*
 * A settings page module with a display name, a key, load and revert steps, dialog event handling
 * and release.
 */
using System.Windows.Forms;
using eXPerience;

namespace Shell
{
	internal interface IShellItem
	{
		string DisplayName {get;}
		string GetModuleKey();
		void Reset();
		void HandleSettingsEvent(System.Windows.Forms.Control sender, EventType eventType, object eventObject);
		void Initialize();
		void Release();
	}

}
