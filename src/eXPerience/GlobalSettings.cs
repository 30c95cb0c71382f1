using eXPerience;
using Microsoft.WindowsCE.Forms;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
namespace Shell
{
	internal partial class GlobalSettings
	{
		internal enum GlobalNames
		{
			Individual,
			Hide,
			Show
		}
		internal enum GlobalSizes
		{
			Individual,
			Small,
			Large
		}
		internal enum GlobalVisibilities
		{
			Hide,
			Show
		}
		private sealed class GlobalItemState
		{
			public Rectangle bounds;

			public int column;

			public int row;
		}

		internal static int sizeSetting;
		internal static Rectangle defaultBounds;
		internal static Brush defaultBrush;
		private GlobalSettings.GlobalSizes globalSize = GlobalSettings.GlobalSizes.Individual;
		private GlobalSettings.GlobalNames globalNames = GlobalSettings.GlobalNames.Individual;
		private GlobalSettings.GlobalVisibilities globalVisibility = GlobalSettings.GlobalVisibilities.Show;
		private Color textColor = Color.Black;
		private Font font = AppSettings.MediumBoldFont;
		private bool isLoaded = false;
		private GlobalSettings.GlobalItemState state;
		private ArrayList items;
		private int itemWidth = 80;
		private int itemHeight = 68;
		private static readonly GlobalSettings instance;
		private GlobalSettings()
		{
			this.items = new ArrayList();
			this.state = new GlobalSettings.GlobalItemState();
		}
		static GlobalSettings()
		{
			GlobalSettings.defaultBrush = new SolidBrush(Color.Black);
			GlobalSettings.instance = new GlobalSettings();
			GlobalSettings.InitializeStatics();
		}
	}
}
