using System;
using System.Collections;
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

        private MessageRouter _msgWindow1;

        private ArrayList _controlArrayList;
        private ArrayList _pendingArrayList;

        private int _count = 0;

        #endregion Fields

        #region Constructors

        private WindowMessageHook()
        {
            hs();
        }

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
                switch (msg.Msg)
                {
                    case 44:
                        this._parent.hr(ref msg);
                        break;
                    case 43:
                        this._parent.hx(ref msg);
                        break;
                }

                base.WndProc(ref msg);
            }
        }

        #endregion MessageRouter
    }
}
