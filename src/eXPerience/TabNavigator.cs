/*
 * Builds one TabInfo for each TabID from Exit to HardReset, each carrying a TabPageItem bound to
 * the MainTabs owner, and starts at Exit. Activating an entry hides MainTabs and passes its TabID
 * to TaskbarControl.Instance.Activate.
 */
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
			public void SetVisible(bool visibility)
			{
				this.owner.Visible = visibility;
			}
			public void Activate()
			{
				this.owner.Visible = false;
				TaskbarControl.Instance.Activate(this.tabId);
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
		// the exit row: Exit to Hard Reset
		private void LoadTabs()
		{
			// The loop steps through every TabID value between the two, so the exit choices must
			// be consecutive.
			for (TabID id = TabID.Exit; id <= TabID.HardReset; id++)
			{
				TabInfo info = new TabInfo(id);
				info.VisualState = new TabNavigator.TabPageItem(this.owner, id);
				this.shortcuts.Add(info);
			}
			this.currentTab = this.shortcuts[TabID.Exit];
		}
	}
}
