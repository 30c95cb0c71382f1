using eXPerience;
using Microsoft.WindowsCE.Forms;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
namespace Shell
{
	internal partial class SettingsForm : BaseControl
	{
		private static readonly SettingsForm instance = new SettingsForm();
		private bool isLoading = false;
		private ArrayList pages = new ArrayList();
		private bool isInitialized = false;
		private Image backgroundImage = null;
		private Hashtable controlTable;
		private IShellPanel currentPanel = null;
		private SolidBrush brush = new SolidBrush(Color.Black);
		private Pen pen = new Pen(Color.Black);
		internal Label titleLabel;
		internal Label nameLabel;
		internal Label pathLabel;
		internal Label sizeLabel;
		internal Label colorLabel;
		internal Label iconLabel;
		internal Label visibilityLabel;
		internal Label behaviourLabel;
		internal Label noteLabel;
		internal ThemedButton themedButton1;
		internal ThemedButton themedButton2;
		internal ThemedButton themedButton3;
		internal ThemedButton themedButton4;
		internal ThemedButton themedButton5;
		internal ThemedButton themedButton6;
		internal ThemedButton themedButton7;
		internal ThemedButton themedButton8;
		internal ThemedButton themedButton9;
		internal ComboBoxPanel previewControl;
		internal ComboBox comboBox1;
		internal ComboBox comboBox2;
		internal ComboBox comboBox3;
		internal ComboBox comboBox4;
		internal ComboBox comboBox5;
		internal ComboBox comboBox6;
		internal ComboBox comboBox7;
		internal TextBox textBox1;
		internal TextBox textBox2;
		internal TextBox textBox3;
		internal TextBox textBox4;
		internal TextBox textBox5;
		internal Panel panel1;
		internal Panel panel2;
		internal Panel panel3;
		internal TreeView treeView;
		internal ListBox itemList;
		internal LabelHost labelHost1;
		internal LabelHost labelHost2;
		internal LabelHost labelHost3;
		internal LabelHost labelHost4;
		internal LabelHost labelHost5;
		internal LabelHost labelHost6;
		internal LabelHost labelHost7;
		internal ListView itemListView;
		internal RadioButton radioButton1;
		internal RadioButton radioButton2;
		internal RadioButton radioButton3;
		internal RadioButton radioButton4;
		internal RadioButton radioButton5;
		internal LabelHost labelHost8;
		internal RadioButton radioButton6;
		internal RadioButton radioButton7;
		internal RadioButton radioButton8;
		internal LabelHost labelHost9;
		internal RadioButton radioButton9;
		internal RadioButton radioButton10;
		internal RadioButton radioButton11;
		internal LabelHost labelHost10;
		internal RadioButton radioButton12;
		internal RadioButton radioButton13;
		internal RadioButton radioButton14;
		internal LabelHost labelHost11;
		internal RadioButton radioButton15;
		internal RadioButton radioButton16;
		internal RadioButton radioButton17;
		internal CheckBox checkBox1;
		internal CheckBox checkBox2;
		internal CheckBox checkBox3;
		internal CheckBox checkBox4;
		internal CheckBox checkBox5;
		internal TrackBar trackBar1;
		internal TrackBar trackBar2;
		internal TrackBar trackBar3;
		internal ImageButton trackSettings;
		internal NumericUpDown numericUpDown1;
		internal NumericUpDown numericUpDown2;
		private SettingsForm()
		{
			this.InitializeComponent();
			base.ShowFrame = true;
			base.ShowScrollBars = true;
		}
		~SettingsForm()
		{
			this.ReleaseComponents();
		}
	}
}
