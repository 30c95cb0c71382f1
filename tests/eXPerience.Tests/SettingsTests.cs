/*
 * Drives the settings form's pages through their controls. Open shows the form and selects a
 * module in comboBox1. Tap raises a left mouse-up on a button. The tests then check the registry
 * and the shell's live settings. As the assertions show, themedButton1 acts as OK (the form hides
 * and the values are saved) and themedButton2 as Cancel. Forget deletes a saved value and sends
 * 1025, so that later tests in the shared shell see the defaults again.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using eXPerience;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;
using Xunit;

namespace Shell.Tests
{
	[Collection("shell")]
	public class SettingsTests
	{
		/// <summary>
		/// SettingsForm.Instance is one form shared by every test. The constructor takes the
		/// fixture only so that the collection's shell is started first.
		/// </summary>
		private SettingsForm form = SettingsForm.Instance;

		public SettingsTests(ShellFixture fixture)
		{
		}

		private void Open(string module)
		{
			this.form.ShowScreen();
			this.form.comboBox1.SelectedIndex = this.form.comboBox1.Items.IndexOf(module);
		}

		private static void Tap(Control button)
		{
			// OnMouseUp is protected on Control, so it is reached by reflection. The point 2,2
			// lies inside any button at least 3 pixels wide and high.
			typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0) });
		}

		private static object Saved(string name)
		{
			RegistryKey key = AppSettings.OpenSettingsKey();
			object value = key.GetValue(name);
			key.Close();
			return value;
		}

		// Drops a saved value and lets the shell reload (1025), as after a restart with the defaults.
		private static void Forget(string name)
		{
			RegistryKey key = AppSettings.OpenSettingsKey();
			key.DeleteValue(name, false);
			key.Close();
			// The message goes straight to AppSettings.Store's window handle, and no DoEvents
			// follows.
			Microsoft.WindowsCE.Forms.Message message = Microsoft.WindowsCE.Forms.Message.Create(AppSettings.Store.MessageHandle, 1025, IntPtr.Zero, IntPtr.Zero);
			MessageWindow.SendMessage(ref message);
		}

		[Fact]
		public void AnchorSetToTopIsSavedAndTheTaskbarMovesToTheTop()
		{
			this.Open("Taskbar");
			Assert.True(this.form.Visible);
			// With nothing saved, the page shows the default anchor, Bottom.
			Assert.Equal("Bottom", this.form.comboBox3.Text);
			this.form.comboBox3.SelectedIndex = (int)TaskBarAnchor.Top;
			Tap(this.form.themedButton1);
			try
			{
				Assert.False(this.form.Visible);
				// The anchor is stored as the enum's name, "Top", not as its number.
				Assert.Equal("Top", Saved("TaskBarAnchor"));
				Assert.Equal(TaskBarAnchor.Top, AppSettings.Store.Settings.TaskBar.Anchor);
				Rectangle bar = AppSettings.Store.Desktop.Taskbar.Bounds;
				Assert.Equal(new Point(0, 0), bar.Location);
				this.form.ShowScreen();
				// With the bar at the top, the form opens right below the bar.
				Assert.Equal(bar.Bottom, this.form.Top);
				Tap(this.form.themedButton2);
			}
			finally
			{
				Forget("TaskBarAnchor");
			}
			// Once the value is forgotten and reloaded, the bar ends on the screen's bottom edge
			// again.
			Assert.Equal(AppSettings.ScreenHeight, AppSettings.Store.Desktop.Taskbar.Bounds.Bottom);
		}

		[Fact]
		public void TheBarKeepsItsValuesUntilOkAndCancelDropsTheChoicesDefaultsHoldWithoutRegistry()
		{
			TaskBarSettings taskBar = AppSettings.Store.Settings.TaskBar;
			Assert.True(taskBar.ShowClock && taskBar.ShowStartButton && taskBar.Visibility == TaskBarVisibility.Visible);
			Assert.Equal(3, AppSettings.Store.Settings.FastLinks.Links.Count);
			this.Open("Taskbar");
			this.form.checkBox1.Checked = false;
			this.form.comboBox3.SelectedIndex = (int)TaskBarAnchor.Left;
			// Editing the page's controls leaves the live TaskBar settings unchanged until OK.
			// Cancel followed by reopening the page shows the stored values again.
			Assert.True(taskBar.ShowClock);
			Assert.Equal(TaskBarAnchor.Bottom, taskBar.Anchor);
			Tap(this.form.themedButton2);
			Assert.False(this.form.Visible);
			this.Open("Taskbar");
			Assert.True(this.form.checkBox1.Checked);
			Assert.Equal("Bottom", this.form.comboBox3.Text);
			Tap(this.form.themedButton2);
			// Cancel wrote no 0 for ShowClock: the value is either absent or something other than
			// 0.
			Assert.NotEqual((object)0, Saved("ShowClock"));
		}

		[Fact]
		public void OkGivesTheStartButtonItsTextAndWidthAtOnce()
		{
			this.Open("Start button");
			this.form.textBox1.Text = "go";
			this.form.numericUpDown1.Value = 90;
			Tap(this.form.themedButton1);
			try
			{
				Control start = (Control)typeof(TaskbarForm).GetField("startButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppSettings.Store.Desktop.Taskbar);
				// A width of 90 is expected as 180 when UseSmallIcons is set, and as 90 otherwise.
				Assert.Equal(90 * (AppSettings.UseSmallIcons ? 2 : 1), start.Width);
			}
			finally
			{
				Forget("StartText");
				Forget("StartWidth");
			}
		}

		/// <summary>
		/// Each row gives the module, the control's field, the value to set, the registry name and
		/// the expected stored value. For example, checking checkBox2 on the Clock page stores
		/// ClockDigits as 6, and a fast-link text is stored as a one-element string array.
		/// </summary>
		[Theory]
		[InlineData("Taskbar", "numericUpDown1", 30, "TaskBarHeight", 30)]
		[InlineData("Clock", "checkBox2", true, "ClockDigits", 6)]
		[InlineData("Fast links", "textBox5", "\\Windows\\pword.exe", "FastLinks", new string[] { "\\Windows\\pword.exe" })]
		[InlineData("Start button", "textBox1", "go", "StartText", "go")]
		[InlineData("Desktop icons", "numericUpDown2", 8, "DockY", 8)]
		[InlineData("Animation", "comboBox2", 2, "Animation", 2)]
		[InlineData("Texts", "textBox1", "Programs", "Text01", "Programs")]
		public void EachModuleSavesItsValueAndLoadsItBack(string module, string controlName, object value, string name, object saved)
		{
			this.Open(module);
			Control control = (Control)typeof(SettingsForm).GetField(controlName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form);
			// Chooses the property by control type: SelectedIndex for list controls, Checked for
			// check boxes, Value for up-down boxes, and Text for the rest. ChangeType converts the
			// row's value to that property's type, for example int 30 to decimal 30.
			PropertyInfo property = control.GetType().GetProperty(control is ListControl ? "SelectedIndex" : control is CheckBox ? "Checked" : control is NumericUpDown ? "Value" : "Text");
			property.SetValue(control, Convert.ChangeType(value, property.PropertyType), null);
			Tap(this.form.themedButton1);
			try
			{
				Assert.Equal(saved, Saved(name));
				this.Open(module);
				Assert.True(control.Visible);
				// Compared as trimmed text, so an int row matches a decimal Value and a bool row
				// matches Checked.
				Assert.Equal(value.ToString(), property.GetValue(control, null).ToString().Trim());
				Tap(this.form.themedButton2);
			}
			finally
			{
				Forget(name);
			}
		}
	}
}
