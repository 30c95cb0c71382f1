/*
 * A screen panel with bounds and a host; TryRaiseEvent returns false when the panel does not
 * handle the event.
 */
using System.Windows.Forms;
using System.Drawing;
using eXPerience;

namespace Shell
{
	internal interface IShellPanel
	{
		Rectangle Bounds { get; }
		IShellHost Host { get; set; }
		void Invalidate();
		void ApplyThemeColors();
		bool TryRaiseEvent(Control item, EventType eventType, object eventObject);
	}

}
