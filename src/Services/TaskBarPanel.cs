using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using eXPerience;
using OpenNETCF.Diagnostics;


namespace Shell
{
	internal partial class TaskBarPanel : IShellPanel, IShellHost, IPaintable
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private IShellHost host;
		private IColorSet colors;
		private FontSchemeStyles fontStyle = FontSchemeStyles.Default;
		private SolidBrush brush;
		private Rectangle drawBounds;
		private bool painted = false;
		private HostWindow hostWindow;
		private int offsetX = 0;
		private int offsetY = 0;
		private Color backColor;
		private Color textColor;
		private bool pressed = false;
		private bool selected = false;
		private Font font1;
		private Font font2;
		private Font font3;
		private Font font4;
		private Font font5;
		private Font font6;
		private Font font7;
		private Font font8;
		private Font font9;
		private Font font10;
		private Font font11;
		private Font font12;
		private Font font13;
		private Font font14;
		private Font font15;
		private Font font16;
	}

	public partial class StartMenuItem : IShellPanel, IShellHost, IPaintable
	{
		private Rectangle bounds;
		private Rectangle clientBounds;
		private IShellHost host;
		private INamedColorMap colors;
		private string key = null;
		private Rectangle drawBounds;
		private bool painted = false;
		private SolidBrush brush;
		private HostWindow hostWindow;
		private int offsetX = 0;
		private int offsetY = 0;
		private Color backColor;
		private Color textColor;
		private bool pressed = false;
		private bool selected = false;
		private Font font1;
		private Font font2;
		private Font font3;
		private Font font4;
		private Font font5;
		private Font font6;
		private Font font7;
		private Font font8;
		private Font font9;
		private Font font10;
		private Hashtable images;
	}

	
}
