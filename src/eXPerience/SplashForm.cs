using eXPerience;
using System.Windows.Forms;
namespace Shell
{
	internal partial class SplashForm : Form
	{
		private Label titleLabel;
		private Label versionLabel;
		private Label statusLabel;
		private Label infoLabel;
		private Panel contentPanel;
		private ProgressIndicator progress = new ProgressIndicator();
		public SplashForm()
		{
			this.InitializeComponent();
			base.WindowState = FormWindowState.Maximized;
			this.LoadInfo();
		}
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
