using System.Drawing;
using Microsoft.Win32;
using eXPerience;

namespace Shell
{
	internal partial class TaskBarSettings : IShellItem, IPaintable
	{
		private int barHeight;
		private TaskBarAnchor anchor;
		private TaskBarVisibility visibility;
		private bool showClock;
		private bool showStartButton;
		private bool alwaysOnTop = false;
		private bool locked = false;
		private SolidBrush brush;
		private Rectangle bounds;
		private HostWindow host;
	}

}
