using eXPerience;
using Microsoft.WindowsCE.Forms;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
namespace Shell
{
	internal partial class GlobalState
	{
		internal enum GlobalBackColor
		{
			Individual,
			All
		}
		internal enum GlobalBorderStyles
		{
			Individual,
			All
		}
		internal enum GlobalTextColor
		{
			Individual,
			All
		}
		internal enum GlobalVisibilities
		{
			Hide,
			Show
		}
		private GlobalBorderStyles globalBorderStyle = GlobalBorderStyles.Individual;
		private PluginBorderStyles borderStyle = PluginBorderStyles.Normal;
		private GlobalVisibilities globalVisibility = GlobalVisibilities.Show;
		private GlobalBackColor globalBackColor = GlobalBackColor.Individual;
		private GlobalTextColor globalTextColor = GlobalTextColor.Individual;
		private Color backColor = Color.Black;
		private Color textColor = Color.Black;
		private static readonly GlobalState instance = new GlobalState();
		private Hashtable items;
		private Hashtable visibilities;
		private Hashtable borderStyles;
		private ArrayList order;
		private Timer refreshTimer = new Timer();
		private GlobalState()
		{
			this.items = new Hashtable();
			this.borderStyles = new Hashtable();
			this.visibilities = new Hashtable();
			this.order = new ArrayList();
			this.refreshTimer.Interval = 1000;
			this.refreshTimer.Tick += new EventHandler(this.OnRefreshTick);
		}
	}
}
