using System.Windows.Forms;
using eXPerience;

namespace Shell
{
	internal interface IShellItem
	{
		string DisplayName {get;}
		string GetColorSchemeControlKey();
		void Reset();
		void ExpDialogMod_EventHandler_OnSetFontSchemeStyle(System.Windows.Forms.Control sender, EventType eventType, object eventObject);
		void Initialize();
		void Release();
	}

}
