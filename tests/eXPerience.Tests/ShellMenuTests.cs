/*
 * Checks the taskbar's ShellMenu: the entries it lists and what a pick does, how owner-drawn
 * entries are measured and painted in the theme colours, and that saved texts reach the menus.
 * CE_MENU_PICK chooses an entry by its 1-based position. Field reads private state of
 * ShellMenu.SpecialItems. The measure and draw structures are passed to the menu's messageHook
 * window through SendMessage, which runs its WndProc directly.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using eXPerience;
using Microsoft.WindowsCE.Forms;
using Xunit;

namespace Shell.Tests
{
	[Collection("shell")]
	public class ShellMenuTests
	{
		private ShellFixture fixture;

		public ShellMenuTests(ShellFixture fixture)
		{
			this.fixture = fixture;
		}

		private static object Field(string name)
		{
			return typeof(ShellMenu).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ShellMenu.SpecialItems);
		}

		[Fact]
		public void TheMenuListsItsEntriesAndDoesTheOneChosen()
		{
			WindowInfo[] windows = WindowInfo.GetTopLevelWindows();
			windows[0].Activate();
			// With a 1-based pick, windows.Length selects the last window entry. That window
			// should then come to the front.
			Environment.SetEnvironmentVariable("CE_MENU_PICK", windows.Length.ToString());
			try
			{
				this.fixture.Shell.Desktop.ShowMenu(20, 300);
			}
			finally
			{
				Environment.SetEnvironmentVariable("CE_MENU_PICK", null);
			}

			ArrayList texts = new ArrayList();
			foreach (ShellMenu.MenuEntry entry in (ArrayList)Field("menuItems"))
			{
				texts.Add(entry.Text);
			}
			// The list opens with one entry per top-level window, followed by the three fixed
			// commands starting at index windows.Length.
			Assert.Equal(windows[0].ToString(), texts[0]);
			Assert.Equal(new string[] { "Task Manager", "Running Programs", "Go Today" }, texts.GetRange(windows.Length, 3).ToArray());
			// Time, battery and memory change from run to run, so only their prefixes are checked.
			Assert.StartsWith("Time: ", (string)texts[windows.Length + 3]);
			Assert.Equal("Date: " + DateTime.Now.ToShortDateString(), texts[windows.Length + 4]);
			Assert.StartsWith("Main Battery: ", (string)texts[windows.Length + 6]);
			Assert.StartsWith("Free Memory: ", (string)texts[windows.Length + 8]);
			Assert.Contains("Landscape Right", (string[])texts.ToArray(typeof(string)));
			Assert.Equal(new string[] { "Soft Reset", "Power Off", "Exit", "Safe Exit" }, texts.GetRange(texts.Count - 4, 4).ToArray());
			Assert.Equal(windows[windows.Length - 1].Handle, NativeMethods.GetForegroundWindow());
			// After the pick, menuHandle is back to zero.
			Assert.Equal(IntPtr.Zero, Field("menuHandle"));
		}

		private static object Send(int msg, object info)
		{
			IntPtr buffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ShellMenu.DrawItemInfo)));
			// The structure is copied into unmanaged memory and passed as LParam. It is read back
			// after the call, so any fields the handler filled in reach the caller.
			Marshal.StructureToPtr(info, buffer, false);
			Message message = Message.Create(((MessageWindow)Field("messageHook")).Hwnd, msg, IntPtr.Zero, buffer);
			MessageWindow.SendMessage(ref message);
			info = Marshal.PtrToStructure(buffer, info.GetType());
			Marshal.FreeHGlobal(buffer);
			return info;
		}

		[Fact]
		public void EntriesAreMeasuredAndDrawnInTheThemeColours()
		{
			IntPtr text = Marshal.StringToHGlobalUni("Free Memory: 12.5 MB");
			ShellMenu.MeasureItemInfo measure = new ShellMenu.MeasureItemInfo();
			measure.ItemData = text;
			// Sent as 0x2c with the measure structure. The handler reads the entry's text through
			// ItemData.
			measure = (ShellMenu.MeasureItemInfo)Send(0x2c, measure);
			// the text and its margins: the taskbar menu draws no icons
			SizeF size = Graphics.FromImage(new Bitmap(1, 1)).MeasureString("Free Memory: 12.5 MB", AppSettings.MediumFont);
			// The expected size is the measured text plus 8 wide and 4 high, truncated. A measure
			// of 100.6 x 13.2 gives 108 x 17.
			Assert.Equal((int)size.Width + 8, measure.ItemWidth);
			Assert.Equal((int)size.Height + 4, measure.ItemHeight);

			int width = measure.ItemWidth, height = measure.ItemHeight;
			// Two rows of one entry height each: state 0 is drawn in the top row and state 1 in
			// the bottom row.
			Bitmap bitmap = new Bitmap(width, height * 2);
			Graphics graphics = Graphics.FromImage(bitmap);
			IntPtr hdc = graphics.GetHdc();
			for (int state = 0; state < 2; state++)
			{
				ShellMenu.DrawItemInfo draw = new ShellMenu.DrawItemInfo();
				draw.Hdc = hdc;
				draw.ItemData = text;
				draw.ItemState = state;
				draw.Bounds.Top = height * state;
				draw.Bounds.Right = width;
				draw.Bounds.Bottom = height * (state + 1);
				Send(0x2b, draw);
			}
			graphics.ReleaseHdc(hdc);
			graphics.Dispose();
			Marshal.FreeHGlobal(text);

			IColorSet colors = AppSettings.Store.Settings.ColorThemes.AppliedColors;
			// A pixel near each row's right edge is background: StartPopupLeft for state 0 and
			// StartPopupSelectedBackground1 for state 1.
			Assert.Equal(colors[ThemeColors.StartPopupLeft].ToArgb(), bitmap.GetPixel(width - 2, 1).ToArgb());
			Assert.Equal(colors[ThemeColors.StartPopupSelectedBackground1].ToArgb(), bitmap.GetPixel(width - 2, height + 1).ToArgb());
			bool drawn = false;
			for (int x = 0; x < width; x++)
			{
				// At least one pixel across the middle of the top row must differ from the
				// background, showing that the text was drawn.
				drawn |= bitmap.GetPixel(x, height / 2).ToArgb() != bitmap.GetPixel(width - 2, 1).ToArgb();
			}
			Assert.True(drawn);
		}

		// the Texts page's texts show in both menus, and the entries still act on their labels
		[Fact]
		public void TheMenusShowTheSavedTexts()
		{
			RefreshTests.SetSetting("Text01", "Programs");
			RefreshTests.SetSetting("Text13", "Tasks");
			// Reloads the texts after writing them. The finally block deletes them and reloads
			// again.
			this.fixture.Shell.Settings.Texts.Initialize();
			try
			{
				// The start menu is shown and hidden once before its extra button's text is read.
				TaskbarControl.Instance.Visible = true;
				TaskbarControl.Instance.Visible = false;
				Assert.Equal("Programs", new ThemeSettings()["All Programs"]);
				Assert.Equal("Programs", ((System.Windows.Forms.Control)typeof(TaskbarControl).GetField("_extraButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(TaskbarControl.Instance)).Text);
				// The 1-based pick Length + 1 is index Length, Task Manager, which opens the
				// settings form on the ListSwitcher panel. The entry after it, where "Running
				// Programs" sits by default, should read "Tasks".
				Environment.SetEnvironmentVariable("CE_MENU_PICK", (WindowInfo.GetTopLevelWindows().Length + 1).ToString());
				this.fixture.Shell.Desktop.ShowMenu(20, 300);
				Assert.Equal("Tasks", ((ShellMenu.MenuEntry)((ArrayList)Field("menuItems"))[WindowInfo.GetTopLevelWindows().Length + 1]).Text);
				Assert.IsType<ListSwitcher>(typeof(SettingsForm).GetField("currentPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SettingsForm.Instance));
			}
			finally
			{
				Environment.SetEnvironmentVariable("CE_MENU_PICK", null);
				// Hides the settings form that the Task Manager pick opened.
				SettingsForm.Instance.Visible = false;
				RefreshTests.SetSetting("Text01", null);
				RefreshTests.SetSetting("Text13", null);
				this.fixture.Shell.Settings.Texts.Initialize();
			}
		}
	}
}
