/*
 * Singleton settings screen, a BaseControl with frame and scroll bar. ShowScreen lists every
 * module in comboBox1. Picking one hides all page controls and sends AfterDialogInit, so the
 * module shows the rows it needs through ShowChoice, ShowNumber and ShowCheck. Each later change
 * to a page control is then sent back to it with the new value. OK sends OnDialogClose with OK to
 * every module, closes the screen and sends a refresh message to the shell; Cancel resets every
 * module. ShowPanel instead shows one IShellPanel that paints and takes taps itself.
 */
using eXPerience;
using Microsoft.WindowsCE.Forms;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.Reflection;
using System.Windows.Forms;
namespace Shell
{
	internal partial class SettingsForm : BaseControl, IShellHost
	{
		/// <summary>
		/// The screen is built when the class is first used, for example when a module reads
		/// Instance.
		/// </summary>
		private static readonly SettingsForm instance = new SettingsForm();
		/// <summary>
		/// Set while a page is being filled, so the module's own setup of its controls is not sent
		/// back to it as edits.
		/// </summary>
		private bool isLoading = false;
		private ArrayList pages = new ArrayList();
		private bool isInitialized = false;
		private Image backgroundImage = null;
		/// <summary>
		/// Maps each page control to the name of the property whose change it reports:
		/// SelectedIndex, Checked, Value or Text.
		/// </summary>
		private Hashtable controlTable;
		/// <summary>
		/// Not null while a panel is shown instead of the module pages.
		/// </summary>
		private IShellPanel currentPanel = null;
		private SolidBrush brush = new SolidBrush(Color.Black);
		private Pen pen = new Pen(Color.Black);
		/// <summary>
		/// The module whose page is shown; it alone gets change events and AfterDialogClose.
		/// </summary>
		private IShellItem currentItem = null;
		/// <summary>
		/// Height of the preview drawn below the page for modules that paint one.
		/// </summary>
		private const int PreviewHeight = 56;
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
			// Each of these setters runs UpdateLayout, so the frame and scroll bar are in place
			// once construction ends.
			base.ShowFrame = true;
			base.ShowScrollBars = true;
		}
		~SettingsForm()
		{
			this.ReleaseComponents();
		}
		internal static SettingsForm Instance
		{
			get { return SettingsForm.instance; }
		}
		internal bool IsModified
		{
			set
			{
				// OK is enabled only after a page control has changed.
				this.themedButton1.Enabled = value;
			}
		}
		internal void ShowScreen()
		{
			this.currentPanel = null;
			this.comboBox1.Items.Clear();
			// The pages are rebuilt from the modules each time, so page i matches combo entry i.
			this.pages.Clear();
			foreach (IShellItem module in AppSettings.Store.Settings.Modules)
			{
				this.pages.Add(module);
				this.comboBox1.Items.Add(module.DisplayName);
			}
			this.OpenScreen();
			// Selecting the first module fills its page through OnModuleSelected; OK is then
			// disabled again.
			this.comboBox1.SelectedIndex = 0;
			this.IsModified = false;
		}
		internal void ShowPanel(IShellPanel panel)
		{
			// The shown module gets AfterDialogClose before the panel replaces the pages.
			this.ClosePage(DialogResult.None);
			this.currentPanel = panel;
			panel.Host = this;
			this.OpenScreen();
		}
		internal void ShowRow(Label label, string text, Control control)
		{
			label.Text = text;
			label.Visible = true;
			control.Visible = true;
		}
		internal void ShowChoice(Label label, string text, ComboBox comboBox, object[] items, int selectedIndex)
		{
			comboBox.Items.Clear();
			comboBox.Items.AddRange(items);
			// The change this raises is not sent back, because the module calls this during
			// AfterDialogInit, while isLoading is set; -1 leaves nothing selected.
			comboBox.SelectedIndex = selectedIndex;
			this.ShowRow(label, text, comboBox);
		}
		internal void ShowNumber(Label label, string text, NumericUpDown numericUpDown, int minimum, int maximum, int value)
		{
			numericUpDown.Minimum = minimum;
			numericUpDown.Maximum = maximum;
			// Minimum and Maximum are set first, so Value is checked against the new range.
			numericUpDown.Value = value;
			this.ShowRow(label, text, numericUpDown);
		}
		internal void ShowCheck(CheckBox checkBox, string text, bool isChecked)
		{
			checkBox.Text = text;
			checkBox.Checked = isChecked;
			checkBox.Visible = true;
		}
		internal static object LoadValue(string name, object value)
		{
			RegistryKey key = AppSettings.OpenSettingsKey();
			// The given value comes back when the name is not in the settings key.
			value = key.GetValue(name, value);
			key.Close();
			return value;
		}
		internal static int LoadNumber(string name, int value)
		{
			// Convert.ToInt32 accepts a stored number or a numeric string. For example,
			// LoadNumber("ClockStep", 1) gives 1 when nothing is stored.
			return Convert.ToInt32(SettingsForm.LoadValue(name, value));
		}
		// OK only: saves each name's value (given in pairs; a bool as 1 or 0).
		internal static void SaveValues(object result, params object[] values)
		{
			if ((DialogResult)result != DialogResult.OK)
			{
				return;
			}
			RegistryKey key = AppSettings.OpenSettingsKey();
			// Names and values alternate: SaveValues(OK, "ClockStep", 5, "ClockRunning", true)
			// writes ClockStep 5 and ClockRunning 1.
			for (int i = 0; i < values.Length; i += 2)
			{
				object value = values[i + 1];
				if (value is bool)
				{
					value = (bool)value ? 1 : 0;
				}
				key.SetValue((string)values[i], value);
			}
			key.Close();
		}
		public void HandleUpdate(object sender)
		{
			this.rootControl.Invalidate();
		}
		public void Repaint(object sender)
		{
			this.rootControl.Invalidate();
		}
		// The page's controls are made in the order the page flows them (a label before its value control), the unused last.
		private void InitializeComponent()
		{
			base.Text = "Settings";
			this.controlTable = new Hashtable();
			this.comboBox1 = new ComboBox();
			this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox1.SelectedIndexChanged += new EventHandler(this.OnModuleSelected);
			this.panel1 = new Panel();
			this.themedButton1 = new ThemedButton();
			this.themedButton1.Text = "OK";
			this.themedButton1.MouseUp += new MouseEventHandler(this.OnButtonUp);
			this.themedButton2 = new ThemedButton();
			this.themedButton2.MouseUp += new MouseEventHandler(this.OnButtonUp);
			this.rootControl.Controls.Add(this.comboBox1);
			this.rootControl.Controls.Add(this.panel1);
			this.rootControl.Controls.Add(this.themedButton1);
			this.rootControl.Controls.Add(this.themedButton2);
			this.rootControl.Paint += new PaintEventHandler(this.OnRootPaint);
			this.rootControl.MouseDown += new MouseEventHandler(this.OnRootMouseDown);
			this.rootControl.MouseUp += new MouseEventHandler(this.OnRootMouseUp);
			ArrayList names = new ArrayList(("titleLabel iconLabel comboBox2 nameLabel textBox1 behaviourLabel comboBox3 visibilityLabel comboBox4 " +
				"sizeLabel numericUpDown1 pathLabel numericUpDown2 colorLabel comboBox5 textBox5 checkBox1 checkBox2 checkBox3 checkBox4 noteLabel").Split(' '));
			foreach (FieldInfo field in typeof(SettingsForm).GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				names.Add(field.Name);
			}
			foreach (string name in names)
			{
				FieldInfo field = typeof(SettingsForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
				if (field.GetValue(this) == null && field.FieldType.IsSubclassOf(typeof(Control)))
				{
					Control control = (Control)Activator.CreateInstance(field.FieldType);
					field.SetValue(this, control);
					this.AddPageControl(control);
				}
			}
			this.titleLabel.Font = AppSettings.MediumBoldFont;
			this.textBox5.Multiline = true;
			this.textBox5.ScrollBars = ScrollBars.Vertical;
			this.textBox5.Height = 80;
		}
		// Puts a control on the page, hidden; its change (the first of these events it has) goes to the module shown.
		private void AddPageControl(Control control)
		{
			// The first event found wins. A ComboBox has both SelectedIndexChanged and TextChanged
			// and reports SelectedIndex; check boxes and radio buttons report Checked, spin boxes
			// Value, and text boxes and labels Text.
			foreach (string name in new string[] { "SelectedIndex", "Checked", "Value", "Text" })
			{
				EventInfo changed = control.GetType().GetEvent(name + "Changed");
				if (changed != null)
				{
					changed.AddEventHandler(control, new EventHandler(this.OnControlChanged));
					// OnControlChanged reads this name back to fetch the value and to build the
					// event type.
					this.controlTable[control] = name;
					break;
				}
			}
			if (control is ComboBox)
			{
				((ComboBox)control).DropDownStyle = ComboBoxStyle.DropDownList;
			}
			// Hidden until a module shows it; panel1 keeps the controls in the order added, which
			// is the order LayoutPage flows them.
			control.Visible = false;
			this.panel1.Controls.Add(control);
		}
		private void ReleaseComponents()
		{
			this.brush.Dispose();
			this.pen.Dispose();
			if (this.backgroundImage != null)
			{
				this.backgroundImage.Dispose();
			}
		}
		// The screen goes over the desktop's work area (the screen less the taskbar), in front.
		private void OpenScreen()
		{
			Rectangle area = new Rectangle(0, 0, AppSettings.ScreenWidth, AppSettings.ScreenHeight);
			Rectangle bar = AppSettings.Store.Desktop.Taskbar.Bounds;
			// The screen covers the work area: with a 26-high bar at the bottom of 240x320, it is
			// (0, 0, 240, 294).
			if (bar.Width == area.Width)
			{
				area.Height -= bar.Height;
				area.Y = bar.Top == 0 ? bar.Bottom : 0;
			}
			else
			{
				area.Width -= bar.Width;
				area.X = bar.Left == 0 ? bar.Right : 0;
			}
			// In panel mode the module chooser, page and OK button are hidden and Cancel becomes
			// Close.
			bool modules = this.currentPanel == null;
			this.comboBox1.Visible = modules;
			this.panel1.Visible = modules;
			this.themedButton1.Visible = modules;
			this.themedButton2.Text = modules ? "Cancel" : "Close";
			base.Parent = AppSettings.Store;
			base.Bounds = area;
			base.Visible = true;
			// This is the override that also raises the taskbar when it is always on top.
			this.BringToFront();
			// Laid out after it has its bounds, because the layout measures rootControl.
			this.LayoutScreen();
		}
		private void CloseScreen(DialogResult result)
		{
			this.ClosePage(result);
			// Clearing the panel puts the next ShowScreen back in module mode.
			this.currentPanel = null;
			base.Visible = false;
		}
		private void ClosePage(DialogResult result)
		{
			// Only the shown module is told, once, and then forgotten.
			if (this.currentItem != null)
			{
				this.currentItem.HandleSettingsEvent(this, EventType.AfterDialogClose, result);
				this.currentItem = null;
			}
		}
		private void OnModuleSelected(object sender, EventArgs e)
		{
			// The page being left is closed first; for example, the animation page stops its
			// preview timer.
			this.ClosePage(DialogResult.None);
			// -1 arrives when the combo's items are cleared.
			if (this.comboBox1.SelectedIndex < 0)
			{
				return;
			}
			this.currentItem = (IShellItem)this.pages[this.comboBox1.SelectedIndex];
			// The flag is held while the module fills its page, so the changes it makes are not
			// counted as edits.
			this.isLoading = true;
			foreach (Control control in this.panel1.Controls)
			{
				control.Visible = false;
			}
			this.titleLabel.Text = this.currentItem.DisplayName;
			this.titleLabel.Visible = true;
			this.currentItem.HandleSettingsEvent(this, EventType.AfterDialogInit, null);
			this.isLoading = false;
			this.LayoutScreen();
		}
		private void OnControlChanged(object sender, EventArgs e)
		{
			if (this.isLoading || this.currentItem == null)
			{
				return;
			}
			string name = (string)this.controlTable[sender];
			// The value is read by reflection; a spin box gives a decimal, which is turned into
			// int because modules cast the value to int.
			object value = sender.GetType().GetProperty(name).GetValue(sender, null);
			if (value is decimal)
			{
				value = (int)(decimal)value;
			}
			// The event type is built from the name: Value becomes EventType.ValueChanged, so
			// EventType must have a member for each name.
			this.currentItem.HandleSettingsEvent((Control)sender, (EventType)Enum.Parse(typeof(EventType), name + "Changed"), value);
			this.IsModified = true;
		}
		private void OnButtonUp(object sender, MouseEventArgs e)
		{
			if (sender == this.themedButton1)
			{
				// Every module, not only the shown page, gets OnDialogClose with OK and saves its
				// own values.
				foreach (IShellItem module in this.pages)
				{
					module.HandleSettingsEvent(this, EventType.OnDialogClose, DialogResult.OK);
				}
				this.CloseScreen(DialogResult.OK);
				// SendMessage waits until the shell's message window has handled the refresh.
				Microsoft.WindowsCE.Forms.Message message = Microsoft.WindowsCE.Forms.Message.Create(AppSettings.Store.MessageHandle, NativeMethods.RefreshMessage, IntPtr.Zero, IntPtr.Zero);
				MessageWindow.SendMessage(ref message);
				return;
			}
			// Cancel in module mode resets every module to its saved values; Close in panel mode
			// resets nothing.
			if (this.currentPanel == null)
			{
				foreach (IShellItem module in this.pages)
				{
					module.Reset();
				}
			}
			this.CloseScreen(DialogResult.Cancel);
		}
		// The page's shown controls flow in rows: a label and its value control, two check boxes or radio buttons a row.
		private void LayoutScreen()
		{
			// Emptying contentBounds first hides the scroll bar, so the first pass measures the
			// full width.
			this.contentBounds = Rectangle.Empty;
			this.UpdateLayout();
			int width = this.rootControl.ClientSize.Width;
			int bottom = this.LayoutPage(width);
			// When the page is too tall, it is flowed again narrower by the scroll bar's width.
			if (bottom > this.rootControl.ClientSize.Height)
			{
				width -= this.verticalScroll.Width;
				bottom = this.LayoutPage(width);
			}
			this.contentBounds = new Rectangle(0, 0, width, bottom);
			// The second layout now knows the content height and shows the scroll bar when needed.
			this.UpdateLayout();
			this.rootControl.Invalidate();
		}
		private int LayoutPage(int width)
		{
			int bottom = 0;
			if (this.currentPanel != null)
			{
				// A panel gives its own height.
				bottom = this.currentPanel.Bounds.Bottom;
			}
			else
			{
				this.comboBox1.Bounds = new Rectangle(2, 2, width - 4, this.comboBox1.Height);
				int x = 0;
				int y = 0;
				int height = 0;
				foreach (Control control in this.panel1.Controls)
				{
					if (!control.Visible)
					{
						continue;
					}
					// A control takes the rest of the row, or the full width at the start of a
					// row.
					int controlWidth = x < width - 4 ? width - 4 - x : width - 4;
					if (control is Label && control != this.titleLabel && control != this.noteLabel)
					{
						// Labels other than the title and note take 3/8 of the width, so their
						// value control fits beside them: at 236 wide the label gets 88 and the
						// control 148.
						controlWidth = (width - 4) * 3 / 8;
					}
					else if (control is CheckBox || control is RadioButton)
					{
						// Check boxes and radio buttons take half the width, two a row: 118 each
						// at 236 wide.
						controlWidth = (width - 4) / 2;
					}
					// A control that does not fit starts a new row, 2 pixels below the tallest
					// control of the last one.
					if (x + controlWidth > width - 4)
					{
						x = 0;
						y += height + 2;
						height = 0;
					}
					control.Bounds = new Rectangle(x, y, controlWidth, control.Height);
					height = Math.Max(height, control.Height);
					x += controlWidth;
				}
				this.panel1.Bounds = new Rectangle(2, this.comboBox1.Bottom + 4, width - 4, y + height);
				bottom = this.panel1.Bottom;
				if (this.currentItem is IPaintable)
				{
					// Room for the preview, which OnRootPaint draws below panel1.
					bottom += SettingsForm.PreviewHeight + 8;
				}
			}
			// The buttons sit 4 pixels below the content, or on the bottom row of the visible area
			// when the content is shorter.
			int top = Math.Max(bottom + 4, this.rootControl.ClientSize.Height - 26);
			this.themedButton1.Bounds = new Rectangle(width - 124, top, 58, 22);
			this.themedButton2.Bounds = new Rectangle(width - 62, top, 58, 22);
			// Returns the full content height including the buttons, which LayoutScreen compares
			// with the visible height.
			return top + 26;
		}
		private void OnRootPaint(object sender, PaintEventArgs e)
		{
			if (this.currentPanel != null)
			{
				// A panel paints itself on rootControl.
				this.currentPanel.TryRaiseEvent(this.rootControl, EventType.ClientPanelAfterPaint, e.Graphics);
				return;
			}
			IPaintable preview = this.currentItem as IPaintable;
			if (preview == null)
			{
				return;
			}
			// The preview area is just below panel1, inset 2 pixels at the sides.
			Rectangle area = new Rectangle(this.panel1.Left + 2, this.panel1.Bottom + 6, this.panel1.Width - 4, SettingsForm.PreviewHeight);
			if (this.backgroundImage != null)
			{
				this.backgroundImage.Dispose();
			}
			// The preview is drawn into a fresh white bitmap in its own coordinates from 0, then
			// copied into place.
			this.backgroundImage = new Bitmap(area.Width, area.Height);
			Graphics graphics = Graphics.FromImage(this.backgroundImage);
			graphics.Clear(Color.White);
			preview.PaintContent(graphics, new Rectangle(0, 0, area.Width, area.Height));
			graphics.Dispose();
			e.Graphics.DrawImage(this.backgroundImage, area.X, area.Y);
		}
		private void OnRootMouseDown(object sender, MouseEventArgs e)
		{
			if (this.currentPanel != null)
			{
				// Taps go to the panel only; in module mode the page controls take their own
				// input.
				this.currentPanel.TryRaiseEvent(this.rootControl, EventType.ClientPanelMouseDown, e);
			}
		}
		private void OnRootMouseUp(object sender, MouseEventArgs e)
		{
			if (this.currentPanel != null)
			{
				this.currentPanel.TryRaiseEvent(this.rootControl, EventType.MouseUp, e);
			}
		}
	}
}
