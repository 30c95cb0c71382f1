using eXPerience;
using System.Windows.Forms;
namespace Shell
{
	internal partial class TabNavigator
	{
		private sealed class TabPageItem : IVisualState
		{
			private MainTabs owner;

			private TabID tabId;

			public TabPageItem(MainTabs parent, TabID tabID)
			{
				this.owner = parent;
				this.tabId = tabID;
			}
		}

		private ShortcutCollection shortcuts;
		private TabInfo currentTab;
		private MainTabs owner;
		public TabNavigator(MainTabs parent)
		{
			this.owner = parent;
			this.shortcuts = new ShortcutCollection();
			this.LoadTabs();
		}
	}
}
