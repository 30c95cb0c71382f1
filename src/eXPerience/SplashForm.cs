/*
 * Full-screen black window shown while the shell starts, with centred title, version and status
 * lines and a progress bar. StartupController calls ShowStep for each module it loads. The title's
 * own font is made here and disposed with the form.
 */
using eXPerience;
using System.Drawing;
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
			if (disposing)
			{
				this.titleLabel.Font.Dispose();
			}
			base.Dispose(disposing);
		}

		internal void ShowStep(string text, int percent)
		{
			this.statusLabel.Text = text;
			// Refresh repaints the label at once, without waiting for a paint message.
			this.statusLabel.Refresh();
			this.progress.Value = percent;
		}

		private void InitializeComponent()
		{
			int width = AppSettings.ScreenWidth;
			int height = AppSettings.ScreenHeight;
			this.titleLabel = new Label();
			this.versionLabel = new Label();
			this.statusLabel = new Label();
			this.infoLabel = new Label();
			this.contentPanel = new Panel();
			this.titleLabel.Bounds = new Rectangle(0, height / 3, width, 30);
			this.versionLabel.Bounds = new Rectangle(0, height / 3 + 32, width, 16);
			this.progress.Bounds = new Rectangle(width / 4, height / 2 + 16, width / 2, 12);
			this.statusLabel.Bounds = new Rectangle(0, height / 2 + 32, width, 16);
			this.infoLabel.Bounds = new Rectangle(0, height - 24, width, 16);
			this.contentPanel.Dock = DockStyle.Fill;
			this.contentPanel.BackColor = Color.Black;
			foreach (Label label in new Label[] { this.titleLabel, this.versionLabel, this.statusLabel, this.infoLabel })
			{
				label.Font = AppSettings.SmallFont;
				label.ForeColor = Color.White;
				label.TextAlign = ContentAlignment.TopCenter;
				this.contentPanel.Controls.Add(label);
			}
			this.titleLabel.Font = new Font("Tahoma", 16f, FontStyle.Bold);
			this.contentPanel.Controls.Add(this.progress);
			this.Controls.Add(this.contentPanel);
			this.FormBorderStyle = FormBorderStyle.None;
			this.ControlBox = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Bounds = new Rectangle(0, 0, width, height);
		}

		private void LoadInfo()
		{
			this.Text = AppSettings.ProductName;
			this.titleLabel.Text = AppSettings.ProductName;
			this.versionLabel.Text = "Version " + AppSettings.Version;
			this.statusLabel.Text = "Starting...";
			this.infoLabel.Text = "QuaviMex";
		}
	}
}
