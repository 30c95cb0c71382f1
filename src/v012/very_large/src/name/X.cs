using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace Shell
{
    #region Form classes

    public class BaseControl2 : Control
    {
        public BaseControl2()
            : base()
        {
        }

        protected override void OnPaintBackground(PaintEventArgs e) { }
    }

    public class ThemedButton : BaseControl2
    {
        #region Fields

        private Boolean _mouseDown = false;
        private Boolean _enabled = true;

        internal static readonly Color _textColorWhenDisabled = Color.Gray;

        #endregion Fields

        #region Constructors

        public ThemedButton()
        {
        }

        #endregion Constructors

        #region Properties

        public Boolean Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                this._enabled = value;
                Invalidate();
            }
        }

        #endregion Properties

        #region Events

        protected override void OnPaint(PaintEventArgs e)
        {
            Bitmap bitmap = new Bitmap(base.ClientSize.Width, base.ClientSize.Height);
            Graphics graphics = Graphics.FromImage(bitmap);

            // BackColor
            Color backColor;
            if (_mouseDown)
            {
                backColor = AppSettings.Store.dvz.dmf.dmu[eXPerience.ThemeColors.ButtonText];
                graphics.FillRectangle(new SolidBrush(backColor), 0, 0, base.ClientSize.Width, base.ClientSize.Height);
            }
            else
            {
                backColor = AppSettings.Store.dvz.dmf.dmu[eXPerience.ThemeColors.ButtonBackground];
                graphics.FillRectangle(new SolidBrush(backColor), 0, 0, base.ClientSize.Width, base.ClientSize.Height);
            }

            // Text
            if (base.Text.Length > 0)
            {
                Int32 x1 = AppSettings.cef(graphics, base.ClientSize.Width, base.Text, this.Font);
                Int32 y1 = AppSettings.ceg(graphics, base.ClientSize.Height, base.Text, this.Font);

                y1--;

                if (_mouseDown)
                {
                    Color backColor2;
                    backColor2 = AppSettings.Store.dvz.dmf.dmu[eXPerience.ThemeColors.ButtonBackground];
                    graphics.DrawString(base.Text, this.Font, new SolidBrush(backColor2), x1, y1);
                }
                else if (_enabled)
                {
                    Color foreColor;
                    foreColor = AppSettings.Store.dvz.dmf.dmu[eXPerience.ThemeColors.ButtonText];
                    graphics.DrawString(base.Text, this.Font, new SolidBrush(foreColor), x1, y1);
                }
                else
                {
                    graphics.DrawString(base.Text, this.Font, new SolidBrush(_textColorWhenDisabled), x1, y1);
                }
            }

            // border
            Pen pen;
            if (_mouseDown)
            {
                pen = new Pen(AppSettings.Store.dvz.dmf.dmu[eXPerience.ThemeColors.ButtonBackground]);
            }
            else if (_enabled)
            {
                pen = new Pen(AppSettings.Store.dvz.dmf.dmu[eXPerience.ThemeColors.ButtonText]);
            }
            else
            {
                pen = new Pen(_textColorWhenDisabled);
            }

            graphics.DrawRectangle(pen, 0, 0, base.ClientSize.Width - 1, base.ClientSize.Height - 1);

            if (AppSettings.UseSmallIcons)
            {
                graphics.DrawRectangle(pen, 1, 1, base.ClientSize.Width - 3, base.ClientSize.Height - 3);
            }

            e.Graphics.DrawImage(bitmap, e.ClipRectangle, e.ClipRectangle, System.Drawing.GraphicsUnit.Pixel);

            graphics.Dispose();

            base.OnPaint(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.Invalidate();
            base.OnTextChanged(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (this._enabled)
            {
                this._mouseDown = true;
                base.Invalidate();
                base.OnMouseDown(e);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (this._enabled)
            {
                this._mouseDown = false;
                Refresh();
                base.OnMouseUp(e);
            }
        }
        #endregion Events
    }

    #endregion Form classes

    #region TrackBarControl class

    internal partial class TrackBarControl : IShellPanel
    {
        #region Fields

        private Rectangle _bounds;
        private Rectangle _textBounds;

        private int _rowTop1 = 131;
        private int _rowTop2 = 153;
        private int _rowTop3 = 175;
        private int _rowTop4 = 197;
        private int _rowTop5 = 219;
        private int _rowTop6 = 241;

        private int _columnLeft1 = 3;
        private int _columnLeft2 = 31;
        private int _columnLeft3 = 61;
        private int _columnLeft4 = 91;
        private int _columnLeft5 = 121;
        private int _columnLeft6 = 151;
        private int _columnLeft7 = 181;
        private int _columnLeft8 = 211;

        private int _cellWidth = 20;
        private int _cellHeight = 14;

        private Color _textColor = Color.Black;
        private SolidBrush _backgroundBrush = new SolidBrush(Color.White);

        private IShellHost _host = null;
        private Boolean _active = false;

        #endregion Fields

        #region Constructors

        public TrackBarControl()
        {
            this.je();
            this.jf();
        }

        #endregion Constructors
    }

    #endregion TrackBarControl class

    #region ComboBoxPanel class

    internal partial class ComboBoxPanel : Panel
    {
        #region Fields

        private ComboBox _comboBox;
        private TextBox _textBox;
        private ItemChangedHandler _itemChanged;
        private ComboStyle _style = ComboStyle.Editable;

        #endregion Fields

        #region Constructors

        public ComboBoxPanel()
        {
            this.jr();
            this.js();
        }

        #endregion Constructors

        #region Properties

        public string Text
        {
            get
            {
                if (this._style == ComboStyle.Editable)
                {
                    return this._textBox.Text;
                }
                if (this._comboBox.SelectedItem == null)
                {
                    return "";
                }
                return this._comboBox.SelectedItem.ToString();
            }
            set
            {
                if (this._style == ComboStyle.Editable)
                {
                    this._textBox.Text = value;
                }
            }
        }

        public override Font Font
        {
            get
            {
                return this._textBox.Font;
            }
            set
            {
                this._textBox.Font = value;
            }
        }

        #endregion Properties

        #region Nested types

        protected internal delegate void ItemChangedHandler();

        protected internal enum ComboStyle : int
        {
            Editable = 0,
            List = 1,
        }

        #endregion Nested types
    }

    #endregion ComboBoxPanel class

    #region ThemedItem class

    internal partial class ThemedItem : IShellPanel
    {
        #region Fields

        private Rectangle _bounds;
        private Rectangle _textBounds;

        private Boolean _shown;
        private IShellHost _host = null;

        private string _title = string.Empty;
        private string _text = string.Empty;

        #endregion Fields

        #region Constructors

        public ThemedItem()
        {
            this.kf();
        }

        private static readonly ThemedItem _instance = new ThemedItem();

        #endregion Constructors
    }

    #endregion ThemedItem class

    #region FileNameComparer class

    internal class FileNameComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            return new CaseInsensitiveComparer().Compare(((FileSystemInfo)x).Name, ((FileSystemInfo)y).Name);
        }

        public FileNameComparer()
        {
        }
    }

    #endregion FileNameComparer class

    #region ThemedLabel class

    public partial class ThemedLabel : IShellPanel
    {
        #region Fields

        private Rectangle _bounds;
        private Rectangle _textBounds;

        private Font _font;
        private IShellHost _host = null;
        private Boolean _visible = true;

        #endregion Fields

        #region Constructors

        public ThemedLabel()
        {
            this.kn();
        }

        #endregion Constructors
    }

    #endregion ThemedLabel class

    #region ShellItem class

    internal partial class ShellItem
    {
        #region Fields

        private Image _smallIcon = null;
        private IntPtr _largeIcon = IntPtr.Zero;
        private String _tag;
        private String _text;
        private Rectangle _rectangle = Rectangle.Empty;
        private String _exec;
        private eXPerience.ExecutableTypes _type;

        #endregion Fields

        #region Finalizer

        ~ShellItem()
        {
            lh();
        }

        #endregion Finalizer
    }

    #endregion ShellItem class

    #region ThemedMenuItem class

    internal partial class ThemedMenuItem : IShellPanel
    {
        #region Fields

        private Rectangle _bounds;
        private Rectangle _textBounds;

        private string _text;
        private string _tag;

        private IShellHost _host = null;

        #endregion Fields

        #region Constructors

        public ThemedMenuItem(object[] parameters)
            : base()
        {
            this._text = parameters[0].ToString();
            this._tag = parameters[1].ToString();

            this.lp();
        }

        #endregion Constructors
    }

    #endregion ThemedMenuItem class

    #region LabelHost class

    internal partial class LabelHost : Panel
    {
        #region Fields

        private HostLabel _textLabel;
        private Panel _topLiner;
        private Boolean _active = true;

        #endregion Fields

        #region Constructors

        public LabelHost()
            : base()
        {
            this._topLiner = new Panel();
            this._textLabel = new HostLabel();

            this._topLiner.Parent = this;
            this._textLabel.Parent = this._topLiner;

            this.Resize += new EventHandler(lw);

            this._textLabel.Text = "";

            this.lx();
        }

        #endregion Constructors
    }

    internal class HostLabel : Label
    {
        public HostLabel()
        {
        }
    }

    #endregion LabelHost class

    #region ImageButton class

    internal partial class ImageButton : BaseControl2
    {
        #region Fields

        private Image _upImage;
        private Image _downImage;
        private int _textX;
        private int _textY;
        private object _tag;
        private eXPerience.ImageMode _mode = eXPerience.ImageMode.Normal;
        private Boolean _mouseDown = false;
        private Color _borderColor = Color.Black;
        private Boolean _showBorder = false;
        private int _iconX = 0;
        private int _iconY = 0;
        private Boolean _mouseButtonAction = false;
        private String _soundMouseDown = "";
        private Boolean _asynchronousSound = true;
        private Boolean _mouseUpChangesToUpImage = true;
        private IntPtr _icon = IntPtr.Zero;
        private Boolean _iconIsTransparent = false;
        private int _iconXPosition = 0;
        private int _iconYPosition = 0;
        private Boolean _displayAndInvokeDefaultAppToolbar = true;

        #endregion Fields

        #region Constructors

        public ImageButton()
            : base()
        {
            this._textX = 0;
            this._textY = 0;
        }

        #endregion Constructors

        #region Events

        protected override void OnTextChanged(EventArgs e)
        {
            base.Invalidate();
            base.OnTextChanged(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            this._mouseDown = true;
            Refresh();
            if (!_soundMouseDown.Equals(""))
            {
                if (this._asynchronousSound)
                {
                    // SND_FILENAME | SND_NODEFAULT | SND_ASYNC
                    NativeMethods.PlaySound(this._soundMouseDown, 0, 0x20003);
                }
                else
                {
                    // SND_FILENAME | SND_NODEFAULT
                    NativeMethods.PlaySound(this._soundMouseDown, 0, 0x20002);
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (this._mouseUpChangesToUpImage)
            {
                this._mouseDown = false;
            }
            base.Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Bitmap bitmap = new Bitmap(base.ClientSize.Width, base.ClientSize.Height);
            Graphics graphics = Graphics.FromImage(bitmap);

            if (this.BackColor != Color.Empty)
            {
                graphics.FillRectangle(new SolidBrush(this.BackColor), 0, 0, base.ClientSize.Width, base.ClientSize.Height);
            }

            if (this._mouseDown && this._downImage != null)
            {
                this.mt(graphics, this._downImage);
            }
            else if (this._upImage != null)
            {
                this.mt(graphics, this._upImage);
            }
            if (base.Text.Length > 0)
            {
                graphics.DrawString(base.Text, this.Font, new SolidBrush(this.ForeColor), this._textX, this._textY);
            }

            if (this._showBorder && this._borderColor != Color.Empty)
            {
                graphics.DrawRectangle(new Pen(this._borderColor), 0, 0, base.ClientSize.Width - 1, base.ClientSize.Height - 1);
            }

            e.Graphics.DrawImage(bitmap, e.ClipRectangle, e.ClipRectangle, System.Drawing.GraphicsUnit.Pixel);

            // draw icon

            if (this._icon != IntPtr.Zero)
            {
                IntPtr handle = AppSettings.cef(this);
                IntPtr hDC = NativeMethods.GetDC(handle);

                if (this._iconIsTransparent)
                {
                    AppSettings.cef(this._icon, hDC, 0, 0, 16);
                }
                else
                {
                    // DI_NORMAL
                    NativeMethods.DrawIconEx(hDC, 0, 0, this._icon, _iconYPosition, _iconXPosition, 0, (IntPtr)0, 3);
                }
                NativeMethods.ReleaseDC(handle, hDC);
            }

            graphics.Dispose();

            if (this._displayAndInvokeDefaultAppToolbar)
            {
                base.OnPaint(e);
            }
        }
        #endregion Events
    }

    #endregion ImageButton class

    #region ThemedEntry class

    internal partial class ThemedEntry : IShellPanel, IShellHost
    {
        #region Fields

        private Rectangle _bounds;
        private Rectangle _textBounds;

        private string _text;
        private string _tag;
        private string _info;
        private string _command;

        private IShellHost _host = null;
        private Boolean _selected = false;

        #endregion Fields

        #region Constructors

        public ThemedEntry(object[] parameters)
        {
            this._text = parameters[0].ToString();
            this._tag = parameters[1].ToString();
            this._info = parameters[2].ToString();
            this._command = parameters[3].ToString();

            this.no();
        }

        #endregion Constructors
    }

    #endregion ThemedEntry class

    #region ProgressIndicator class

    internal partial class ProgressIndicator : BaseControl2
    {
        #region Fields

        private Pen _thinLinePen;
        private Pen _thickLinePen;
        private SolidBrush _fillBrush;

        private Point _firstSideCornerLow;
        private Point _firstSideCornerHigh;
        private Point _secondSideBegin;
        private Point _secondSideEndLow;
        private Point _secondSideEndHigh;
        private Point _thirdSideBegin;
        private Point _thirdSideEndLow;
        private Point _thirdSideEndHigh;
        private Point[] _theTriangle;

        private Int32 _maxValue = 100;
        private Int32 _currentValue = 0;
        private Int32 _height = 0;

        #endregion Fields

        #region Constructors

        public ProgressIndicator()
        {
            this.dgb = Color.Empty;
            this.dgc = Color.Empty;
            this.om();
            this.oo();
            this.Resize += new EventHandler(ol);
        }

        #endregion Constructors

        #region Overridden methods

        protected override void OnPaint(PaintEventArgs e)
        {
            Single progressWidth = ((Single)this._currentValue / (Single)this._maxValue * base.ClientSize.Width) - 3;
            if (progressWidth > base.ClientSize.Width - 3)
            {
                progressWidth = base.ClientSize.Width - 3;
            }

            Bitmap bitmap = new Bitmap(base.Width, base.Height);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.DrawPolygon(this._thinLinePen, this._theTriangle); // draw triangle with thin pen
            graphics.FillRectangle(this._fillBrush, 1, (base.ClientSize.Height - this._height) / 2, (int)progressWidth, this._height);

            e.Graphics.DrawImage(bitmap, e.ClipRectangle, e.ClipRectangle, System.Drawing.GraphicsUnit.Pixel);

            graphics.Dispose();
            bitmap.Dispose();
        }

        #endregion Overridden methods
    }

    #endregion ProgressIndicator class

    #region ThemeInfo class

    internal class ThemeInfo
    {
        #region Fields

        private String text = "";
        private String info = "";
        private Boolean isDirectory = false;

        #endregion Fields

        #region Constructors

        public ThemeInfo()
        {
        }

        #endregion Constructors

        #region ToString

        public override string ToString()
        {
            return this.text;
        }

        #endregion ToString
    }

    #endregion ThemeInfo class

    #region ShellNotifier class

    internal partial class ShellNotifier
    {
        #region Fields

        private NotifierWindow _notifierWindow;
        private ArrayList _listeners;
        private ef _source;
        private IntPtr _handle = IntPtr.Zero;

        #endregion Fields

        #region Constructors

        private ShellNotifier()
        {
            this.pp();
            this.pq();
        }

        private static readonly ShellNotifier _instance = new ShellNotifier();

        #endregion Constructors

        #region Finalizer

        ~ShellNotifier()
        {
            this.ps();
        }

        #endregion Finalizer

        #region NotifierWindow class

        private class NotifierWindow : Microsoft.WindowsCE.Forms.MessageWindow
        {
            private ShellNotifier _parent;

            public NotifierWindow(ShellNotifier parent)
            {
                _parent = parent;
            }

            protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
            {
                switch (msg.Msg)
                {
                    case 44:
                        this._parent.po(ref msg);
                        break;
                    case 43:
                        this._parent.pu(ref msg);
                        break;
                }

                base.WndProc(ref msg);
            }
        }

        #endregion NotifierWindow class
    }

    #endregion ShellNotifier class

    #region SplashHost class

    internal partial class SplashHost : BaseControl2, IShellHost
    {
        #region Fields

        private ShellForm _parent;
        private TaskbarForm _taskbarForm;
        private TaskbarHost _taskbarHost;
        private StartupController _startupController;
        private Form _activeForm;
        private EventHandler _clickHandler;
        private MouseEventHandler _mouseDownHandler;
        private MouseEventHandler _mouseUpHandler;
        private MouseEventHandler _mouseMoveHandler;
        private Panel _contentPanel;
        private Image _backgroundImage;
        private ExecutableInfo _selectedExecutable = null;
        private Point _lastMousePoint = Point.Empty;
        private ArrayList _items = new ArrayList();
        private BaseControl _activeControl = null;
        private eXPerience.ImageMode _imageMode = eXPerience.ImageMode.Normal;
        private Image _upImage = null;
        private Image _downImage = null;
        private Image _highlightImage = null;
        private Boolean _isPressed = false;
        private Control _focusedControl = null;
        private Image _bufferImage = null;
        private ArrayList _pendingItems = new ArrayList();
        private Boolean _initialized = false;

        #endregion Fields

        #region Constructors

        public SplashHost(ShellForm parent, SplashForm splashScreen)
        {
            this._parent = parent;
            this.qv(splashScreen);
        }

        #endregion Constructors

        #region Finalizer

        ~SplashHost()
        {
            this.rb();
            if (this._upImage != null)
            {
                this._upImage.Dispose();
            }
            if (this._downImage != null)
            {
                this._downImage.Dispose();
            }
            if (this._bufferImage != null)
            {
                this._bufferImage.Dispose();
            }
            if (this._highlightImage != null)
            {
                this._highlightImage.Dispose();
            }
        }

        #endregion Finalizer

        #region Events

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this._items.Count == 0)
            {
                this.qx(e);
                return;
            }
            this.ra(e);
        }

        #endregion Events
    }

    #endregion SplashHost class

    #region TaskbarHost class

    internal partial class TaskbarHost
    {
        #region Fields

        private TaskbarWindow _taskbarWindow;
        private ExecutableInfo[] _executables;
        private PluginHost[] _plugins;
        private TodayListItem[] _todayItems;
        private int _itemCount;
        private IntPtr _nativeHandle1 = IntPtr.Zero;
        private IntPtr _nativeHandle2 = IntPtr.Zero;
        private IntPtr _nativeHandle3 = IntPtr.Zero;
        private IntPtr _nativeHandle4 = IntPtr.Zero;
        private IntPtr _nativeHandle5 = IntPtr.Zero;
        private IntPtr _nativeHandle6 = IntPtr.Zero;
        private IntPtr _nativeHandle7 = IntPtr.Zero;
        private IntPtr _nativeHandle8 = IntPtr.Zero;
        private IntPtr _nativeHandle9 = IntPtr.Zero;
        private Boolean _started = false;

        #endregion Fields

        #region Constructors

        public TaskbarHost()
        {
            this._itemCount = 17;
            this._itemCount++;
            this.sq();
        }

        #endregion Constructors

        #region Finalizer

        ~TaskbarHost()
        {
            this.ss();
        }

        #endregion Finalizer

        #region TaskbarWindow class

        private class TaskbarWindow : Microsoft.WindowsCE.Forms.MessageWindow
        {
            private TaskbarHost _parent;

            public TaskbarWindow(TaskbarHost parent)
            {
                _parent = parent;
            }

            protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
            {
                switch (msg.Msg)
                {
                    case 44:
                        this._parent.su(ref msg);
                        break;
                    case 43:
                        this._parent.sw(ref msg);
                        break;
                }

                base.WndProc(ref msg);
            }
        }

        #endregion TaskbarWindow class
    }

    #endregion TaskbarHost class

    #region TaskbarControl class

    internal partial class TaskbarControl : BaseControl2, IPaintable
    {
        #region Fields

        private HostWindow _hostWindow;
        private ImageButton _button1;
        private ImageButton _button2;
        private ImageButton _button3;
        private ImageButton _button4;
        private ImageButton _button5;
        private ImageButton _button6;
        private ImageButton _button7;
        private ImageButton _button8;
        private Label _titleLabel;
        private Rectangle _titleBounds;
        private ShellItem _item1;
        private ShellItem _item2;
        private ShellItem _item3;
        private ShellItem _item4;
        private ShellItem _item5;
        private ShellItem _item6;
        private ShellItem _item7;
        private ImageButton _extraButton;
        private IColorSet _colors;
        private eXPerience.TabID _currentTab;
        private TabManager _tabManager;
        private RefreshHandler _visibleChanged;
        private SolidBrush _textBrush = new SolidBrush(Color.Black);
        private Pen _linePen = new Pen(Color.Black);
        private Boolean _pendingAction1 = false;
        private Boolean _pendingAction2 = false;
        private Boolean _pendingAction3 = false;
        private Boolean _pendingAction4 = false;
        private Boolean _pendingAction5 = false;
        private Boolean _pendingAction6 = false;
        private Boolean _pendingAction7 = false;
        private Boolean _pendingAction8 = false;
        private Boolean _pendingAction9 = false;
        private Boolean _pendingAction10 = false;
        private Boolean _item1Pressed = false;
        private Boolean _item2Pressed = false;
        private Boolean _item3Pressed = false;
        private Boolean _item4Pressed = false;
        private Boolean _item5Pressed = false;
        private Boolean _item6Pressed = false;
        private Boolean _item7Pressed = false;
        private Boolean _repaintPressed = false;
        private Boolean _repaintOverlay = false;

        private static readonly TaskbarControl _instance = new TaskbarControl();

        #endregion Fields

        #region Constructors

        private TaskbarControl()
        {
            this._hostWindow = new HostWindow(this, this);
            this._tabManager = new TabManager();
            AppSettings.Store.KeyDown += new KeyEventHandler(this._tabManager.wn);
            this.va();
            this.vr();
        }

        #endregion Constructors

        #region Finalizer

        ~TaskbarControl()
        {
            this.vg();
        }

        #endregion Finalizer

        #region Properties

        public Boolean Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
                if (this._visibleChanged != null)
                {
                    this._visibleChanged();
                }
            }
        }

        #endregion Properties

        #region Events

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this._repaintPressed)
            {
                this._repaintPressed = false;
                this.vj(e.Graphics);
                return;
            }
            if (this._repaintOverlay)
            {
                this.uw(e.Graphics);
                return;
            }

            Bitmap bitmap = null;
            Graphics graphics = null;

            if (this._hostWindow.dua == null)
            {
                bitmap = new Bitmap(base.ClientSize.Width, base.ClientSize.Height);
                graphics = Graphics.FromImage(bitmap);

                this.ux(graphics);
                this.vt(graphics, false);
                this.uy(graphics);
                this.uz(graphics);
                this.vv(graphics);
                this.vu(graphics);
                this.vt(graphics);
                this.vw(graphics);
                this.vx(graphics);

                this.ut(graphics, this._item1, false);
                this.ut(graphics, this._item2, false);
                this.ut(graphics, this._item3, false);
                this.ut(graphics, this._item4, false);
                this.ut(graphics, this._item5, false);
                this.ut(graphics, this._item6, false);
                this.ut(graphics, this._item7, false);

                this.ut(graphics, false);
                this.uu(graphics, false);
                this.uv(graphics, false);
                this.uw(graphics, false);
                this.ux(graphics, false);
                this.uy(graphics, false);
                this.uz(graphics, false);
                this.vu(graphics, false);
                this.vv(graphics, false);

                this._hostWindow.dua = bitmap;
            }

            e.Graphics.DrawImage(this._hostWindow.dua, e.ClipRectangle, e.ClipRectangle, System.Drawing.GraphicsUnit.Pixel);

            if (graphics != null)
            {
                graphics.Dispose();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // pressed shell items are painted on the next refresh
            if (AppSettings.cef(this._item1.dek, e.X, e.Y))
            {
                this._item1Pressed = true;
                this._repaintPressed = true;
                Refresh();
                return;
            }
            if (AppSettings.cef(this._item2.dek, e.X, e.Y))
            {
                this._item2Pressed = true;
                this._repaintPressed = true;
                Refresh();
                return;
            }
            if (AppSettings.cef(this._item3.dek, e.X, e.Y))
            {
                this._item3Pressed = true;
                this._repaintPressed = true;
                Refresh();
                return;
            }
            if (AppSettings.cef(this._item4.dek, e.X, e.Y))
            {
                this._item4Pressed = true;
                this._repaintPressed = true;
                Refresh();
                return;
            }
            if (AppSettings.cef(this._item5.dek, e.X, e.Y))
            {
                this._item5Pressed = true;
                this._repaintPressed = true;
                Refresh();
                return;
            }
            if (AppSettings.cef(this._item6.dek, e.X, e.Y))
            {
                this._item6Pressed = true;
                this._repaintPressed = true;
                Refresh();
                return;
            }
            if (AppSettings.cef(this._item7.dek, e.X, e.Y))
            {
                this._item7Pressed = true;
                this._repaintPressed = true;
                Refresh();
                return;
            }

            // buttons act right away
            if (AppSettings.cef(this._titleLabel.Bounds, e.X, e.Y))
            {
                this.vy();
                return;
            }
            if (AppSettings.cef(this._button3.Bounds, e.X, e.Y))
            {
                this.vz();
                return;
            }
            if (AppSettings.cef(this._button4.Bounds, e.X, e.Y))
            {
                this.wa();
                return;
            }
            if (AppSettings.cef(this._button5.Bounds, e.X, e.Y))
            {
                this.wb();
                return;
            }
            if (AppSettings.cef(this._button6.Bounds, e.X, e.Y))
            {
                this.wc();
                return;
            }
            if (AppSettings.cef(this._button7.Bounds, e.X, e.Y))
            {
                this.wd();
                return;
            }
            if (AppSettings.cef(this._button8.Bounds, e.X, e.Y))
            {
                this.we();
                return;
            }
            if (AppSettings.cef(this._extraButton.Bounds, e.X, e.Y))
            {
                this.wf();
                return;
            }
            if (AppSettings.cef(this._button1.Bounds, e.X, e.Y))
            {
                this.wg();
                return;
            }
            if (AppSettings.cef(this._button2.Bounds, e.X, e.Y))
            {
                this.wh();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (this._item1Pressed)
            {
                this._item1Pressed = false;
                this._item1.li();
            }
            else if (this._item2Pressed)
            {
                this._item2Pressed = false;
                this._item2.li();
            }
            else if (this._item3Pressed)
            {
                this._item3Pressed = false;
                this._item3.li();
            }
            else if (this._item4Pressed)
            {
                this._item4Pressed = false;
                this._item4.li();
            }
            else if (this._item5Pressed)
            {
                this._item5Pressed = false;
                this._item5.li();
                this.vt(this._item5.der);
            }
            else if (this._item6Pressed)
            {
                this._item6Pressed = false;
                this._item6.li();
                this.vt(this._item6.der);
            }
            else if (this._item7Pressed)
            {
                this._item7Pressed = false;
                this._item7.li();
                this.vt(this._item7.der);
            }
            else if (this._pendingAction1)
            {
                this._pendingAction1 = false;
                this.vn();
            }
            else if (this._pendingAction2)
            {
                this._pendingAction2 = false;
                this.vh();
            }
            else if (this._pendingAction3)
            {
                this._pendingAction3 = false;
                this.vi();
            }
            else if (this._pendingAction4)
            {
                this.vp();
                this._pendingAction4 = false;
            }
            else if (this._pendingAction5)
            {
                this._pendingAction5 = false;
                this.vk();
            }
            else if (this._pendingAction6)
            {
                this._pendingAction6 = false;
                this.vl();
            }
            else if (this._pendingAction7)
            {
                this._pendingAction7 = false;
                this.vo();
            }
            else if (this._pendingAction8)
            {
                this.vq();
                this._pendingAction8 = false;
            }
            else if (this._pendingAction9)
            {
                this._pendingAction9 = false;
                this.vm();
            }
            else if (this._pendingAction10)
            {
                this._pendingAction10 = false;
            }

            base.Invalidate();
        }

        #endregion Events

        #region Nested types

        private delegate void RefreshHandler();

        #endregion Nested types
    }

    #endregion TaskbarControl class

    #region TabManager class

    internal partial class TabManager
    {
        #region Fields

        private ShortcutCollection _shortcuts;
        private TabInfo _currentTab;

        #endregion Fields

        #region Constructors

        public TabManager()
        {
            this._shortcuts = new ShortcutCollection();
            this.wl();
            this._currentTab = this._shortcuts[eXPerience.TabID.StartButton];
        }

        #endregion Constructors

        #region Nested classes

        private class StartTab : IRefreshable
        {
            public StartTab()
            {
            }
        }

        private class ProgramsTab : IRefreshable
        {
            public ProgramsTab()
            {
            }
        }

        private class SettingsTab : IVisualState
        {
            public SettingsTab()
            {
            }
        }

        private class TabItem : IVisualState
        {
            private eXPerience.TabID _tabID;

            public TabItem(eXPerience.TabID tabID)
            {
                this._tabID = tabID;
            }
        }

        #endregion Nested classes
    }

    #endregion TabManager class
}
