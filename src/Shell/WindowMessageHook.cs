/*
 * Reads the device's control panel applets through native calls into a list of IconHolder entries
 * and draws their icons into owner-drawn menus. A private message window routes measure and draw
 * messages to the singleton, which sizes each entry and paints the icon of the applet given by the
 * entry's item data. Reload re-reads the settings, theme and modules, then lets the store rebuild
 * its taskbar.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Shell
{
    internal partial class WindowMessageHook
    {
        #region Fields

        private IntPtr _eventHandle = IntPtr.Zero;
        private IntPtr _queueHandle = IntPtr.Zero;
        private IntPtr _notificationHandle = IntPtr.Zero;
        private IntPtr _cNotificationHandle = IntPtr.Zero;

        private MessageRouter _messageRouter;

        private ArrayList _applets;
        private ArrayList _pendingArrayList;

        private int _count = 0;

        #endregion Fields

        #region Constructors

        private WindowMessageHook()
        {
            ReadApplets();
        }

        /// <summary>
        /// Built when the class is first used; the constructor reads the applets at that point.
        /// </summary>
        private static readonly WindowMessageHook _instance = new WindowMessageHook();

        #endregion Constructors

        #region MessageRouter

        private class MessageRouter : Microsoft.WindowsCE.Forms.MessageWindow
        {
            private WindowMessageHook _parent;

            public MessageRouter(WindowMessageHook parent)
            {
                _parent = parent;
            }

            protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
            {
                // Measure and draw messages are answered here; every message then reaches the base
                // procedure.
                switch (msg.Msg)
                {
                    case NativeMethods.MeasureItemMessage:
                        this._parent.OnMeasureItem(ref msg);
                        break;
                    case NativeMethods.DrawItemMessage:
                        this._parent.OnDrawItem(ref msg);
                        break;
                }

                base.WndProc(ref msg);
            }
        }

        #endregion MessageRouter

        #region Properties

        internal static WindowMessageHook Instance
        {
            get { return _instance; }
        }

        // the control panel applets, by their command ("file.cpl,index")
        internal static WindowMessageHook Applets
        {
            // The same object as Instance.
            get { return _instance; }
        }

        internal IconHolder this[string command]
        {
            get
            {
                // A linear search for an exact command match; returns null when none matches.
                foreach (IconHolder applet in _applets)
                {
                    if (applet.Command == command)
                    {
                        return applet;
                    }
                }
                return null;
            }
        }

        #endregion Properties

        #region Methods

        // the message window, and the control panel applets read through eXPerience.dll
        private void ReadApplets()
        {
            _messageRouter = new MessageRouter(this);
            _applets = new ArrayList();
            // Loops while the native reader reports another applet; the getters then return that
            // applet's values.
            while (NativeMethods.ReadControlPanelApplets())
            {
                int index = NativeMethods.GetAppletIndex();
                // The command joins the .cpl file name and the index with a comma, the form the
                // indexer searches for.
                string command = Marshal.PtrToStringUni(NativeMethods.GetAppletCplFileName()) + "," + index;
                _applets.Add(new IconHolder(NativeMethods.GetAppletIcon(index), Marshal.PtrToStringUni(NativeMethods.GetAppletName()), command, index));
            }
        }

        // WM_MEASUREITEM: an applet entry is as high as its icon and a margin
        private void OnMeasureItem(ref Microsoft.WindowsCE.Forms.Message msg)
        {
            // 20 pixels: the 16-pixel icon drawn in OnDrawItem, with 2 pixels above and below.
            Marshal.WriteInt32(msg.LParam, 16, 20); // MEASUREITEMSTRUCT.itemHeight
            msg.Result = (IntPtr)1;
        }

        // WM_DRAWITEM: the icon of the applet whose index is the entry's item data
        private void OnDrawItem(ref Microsoft.WindowsCE.Forms.Message msg)
        {
            ShellMenu.DrawItemInfo item = (ShellMenu.DrawItemInfo)Marshal.PtrToStructure(msg.LParam, typeof(ShellMenu.DrawItemInfo));
            // ItemData is used as an index into _applets, so menu entries must carry the applet's
            // list position. The icon goes 2 pixels inside the item's top-left corner.
            AppSettings.DrawIcon(((IconHolder)_applets[(int)item.ItemData]).Handle, item.Hdc, item.Bounds.Left + 2, item.Bounds.Top + 2, 16);
            msg.Result = (IntPtr)1;
        }

        // message 1025: settings, theme, every module and the desktop icons reloaded; the new taskbar takes the new colours too
        internal void Reload()
        {
            // Settings load before the theme, and both load before the modules initialize.
            AppSettings.LoadSettings();
            AppSettings.LoadTheme();
            foreach (IShellItem module in AppSettings.Store.Settings.Modules)
            {
                module.Initialize();
            }
            GlobalSettings.InitializeStatics();
            // The store updates last, with this hook as the sender.
            AppSettings.Store.HandleUpdate(this);
        }

        #endregion Methods
    }
}
