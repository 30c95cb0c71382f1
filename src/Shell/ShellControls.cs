/*
 * Provides the shell's owner-drawn controls, its start menu and the desktop that hosts them.
 * OwnerDrawnControl subclasses paint into an offscreen bitmap and copy only the clip rectangle to
 * the screen. IShellPanel items paint into a host's Graphics through TryRaiseEvent, claim taps
 * inside their bounds and request repaints through HandleUpdate. TaskbarControl is a single start
 * menu: it is laid out from the screen size and the registry, caches one full rendering, marks an
 * entry on mouse-down and acts on mouse-up, and TabManager drives it from the keyboard through
 * CurrentTab and Activate. SplashHost paints desktop icons and rebuilds the taskbar form on each
 * update, and TaskbarHost loads the enabled Today items into plugin hosts.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace Shell
{
    #region Form classes

    public class OwnerDrawnControl : Control
    {
        public OwnerDrawnControl()
            : base()
        {
        }

        /// <summary>
        /// Left empty, so the system never erases the area before painting. Each subclass's OnPaint
        /// must therefore cover its whole clip rectangle, or old pixels stay visible.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e) { }
    }

    /// <summary>
    /// A push button drawn in the applied theme's button colours. Pressing it swaps the background
    /// and text colours. A disabled button draws its text and border in gray and ignores the mouse.
    /// </summary>
    public class ThemedButton : OwnerDrawnControl
    {
        #region Fields

        /// <summary>
        /// True between a mouse-down and a mouse-up on an enabled button; OnPaint swaps the colours
        /// while it is set.
        /// </summary>
        private Boolean _mouseDown = false;
        /// <summary>
        /// The button's own enabled flag, read by painting and by both mouse handlers.
        /// </summary>
        private Boolean _enabled = true;

        /// <summary>
        /// A fixed gray that does not depend on the theme.
        /// </summary>
        internal static readonly Color _textColorWhenDisabled = Color.Gray;

        #endregion Fields

        #region Constructors

        public ThemedButton()
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Setting it invalidates, so the gray or themed look appears at the next paint.
        /// </summary>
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
            // Everything is drawn into an offscreen bitmap of the client size, and only the clip
            // rectangle is copied to the screen at the end, so the screen never shows a half-drawn
            // button.
            Bitmap bitmap = new Bitmap(base.ClientSize.Width, base.ClientSize.Height);
            Graphics graphics = Graphics.FromImage(bitmap);

            // BackColor
            SolidBrush brush = new SolidBrush(Color.Empty);
            // While pressed, the fill uses the theme's button text colour, the inverse of the
            // released look.
            if (_mouseDown)
            {
                brush.Color = AppSettings.Store.Settings.ColorThemes.AppliedColors[eXPerience.ThemeColors.ButtonText];
                graphics.FillRectangle(brush, 0, 0, base.ClientSize.Width, base.ClientSize.Height);
            }
            else
            {
                brush.Color = AppSettings.Store.Settings.ColorThemes.AppliedColors[eXPerience.ThemeColors.ButtonBackground];
                graphics.FillRectangle(brush, 0, 0, base.ClientSize.Width, base.ClientSize.Height);
            }

            // Text
            if (base.Text.Length > 0)
            {
                // CenterTextX and CenterTextY return the offsets that centre the text in the given
                // width and height; the text is then lifted one pixel.
                Int32 textX = AppSettings.CenterTextX(graphics, base.ClientSize.Width, base.Text, this.Font);
                Int32 textY = AppSettings.CenterTextY(graphics, base.ClientSize.Height, base.Text, this.Font);

                textY--;

                // The text colour is chosen in order: pressed takes the button background colour,
                // otherwise enabled takes the button text colour, otherwise gray. The mouse
                // handlers set pressed only while the button is enabled.
                if (_mouseDown)
                {
                    brush.Color = AppSettings.Store.Settings.ColorThemes.AppliedColors[eXPerience.ThemeColors.ButtonBackground];
                    graphics.DrawString(base.Text, this.Font, brush, textX, textY);
                }
                else if (_enabled)
                {
                    brush.Color = AppSettings.Store.Settings.ColorThemes.AppliedColors[eXPerience.ThemeColors.ButtonText];
                    graphics.DrawString(base.Text, this.Font, brush, textX, textY);
                }
                else
                {
                    brush.Color = _textColorWhenDisabled;
                    graphics.DrawString(base.Text, this.Font, brush, textX, textY);
                }
            }

            // border
            Pen pen;
            // The border follows the same three-way colour choice as the text.
            if (_mouseDown)
            {
                pen = new Pen(AppSettings.Store.Settings.ColorThemes.AppliedColors[eXPerience.ThemeColors.ButtonBackground]);
            }
            else if (_enabled)
            {
                pen = new Pen(AppSettings.Store.Settings.ColorThemes.AppliedColors[eXPerience.ThemeColors.ButtonText]);
            }
            else
            {
                pen = new Pen(_textColorWhenDisabled);
            }

            // Width and height minus one keep the one-pixel frame inside the bitmap, because
            // DrawRectangle covers x through x + width.
            graphics.DrawRectangle(pen, 0, 0, base.ClientSize.Width - 1, base.ClientSize.Height - 1);

            if (AppSettings.UseSmallIcons)
            {
                // With small icons, a second rectangle one pixel further in doubles the border to
                // two pixels.
                graphics.DrawRectangle(pen, 1, 1, base.ClientSize.Width - 3, base.ClientSize.Height - 3);
            }

            // Source and destination are the same clip rectangle, so only the area asked for is
            // copied.
            e.Graphics.DrawImage(bitmap, e.ClipRectangle, e.ClipRectangle, System.Drawing.GraphicsUnit.Pixel);

            graphics.Dispose();
            bitmap.Dispose();
            brush.Dispose();
            pen.Dispose();

            // Raised last, so Paint subscribers draw over the finished button.
            base.OnPaint(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // The text is part of the bitmap, so a new text needs a full repaint.
            base.Invalidate();
            base.OnTextChanged(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A disabled button neither shows the press nor raises MouseDown to subscribers.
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
                // Refresh paints synchronously, so the released look is on screen before the
                // MouseUp subscribers run.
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

        /// <summary>
        /// The outer frame of the grid of cells, from the first cell's corner to the far corner of
        /// the last cell.
        /// </summary>
        private Rectangle _bounds;
        private Rectangle _textBounds;

        /// <summary>
        /// The top edges of six cell rows, 22 pixels apart. With the 14-pixel cell height, each row
        /// leaves an 8-pixel gap.
        /// </summary>
        private int _rowTop1 = 131;
        private int _rowTop2 = 153;
        private int _rowTop3 = 175;
        private int _rowTop4 = 197;
        private int _rowTop5 = 219;
        private int _rowTop6 = 241;

        /// <summary>
        /// The left edges of eight columns, 30 pixels apart after a first step of 28. A 20-pixel
        /// cell leaves a 10-pixel gap.
        /// </summary>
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
            // The text strip is placed relative to _bounds, so LayoutBounds must run first.
            this.LayoutBounds();
            this.LayoutTextBounds();
        }

        #endregion Constructors

        #region Methods

        private void LayoutBounds()
        {
            // The frame spans from the first row and column to the far edge of the last cell.
            // Width is 211 + 20 - 3 = 228 and height is 241 + 14 - 131 = 124, giving (3, 131, 228,
            // 124).
            this._bounds = new Rectangle(this._columnLeft1, this._rowTop1, this._columnLeft8 + this._cellWidth - this._columnLeft1, this._rowTop6 + this._cellHeight - this._rowTop1);
        }

        private void LayoutTextBounds()
        {
            // A 16-pixel strip that ends 4 pixels above the grid: (3, 111, 228, 16).
            this._textBounds = new Rectangle(this._bounds.Left, this._bounds.Top - 20, this._bounds.Width, 16);
        }

        #endregion Methods

        #region IShellPanel Members

        public Rectangle Bounds
        {
            get
            {
                return this._bounds;
            }
        }

        public IShellHost Host
        {
            get
            {
                return this._host;
            }
            set
            {
                this._host = value;
            }
        }

        public void Invalidate()
        {
            // Without a host the request is dropped; a host repaints by receiving this panel
            // through HandleUpdate.
            if (this._host != null)
            {
                this._host.HandleUpdate(this);
            }
        }

        public void ApplyThemeColors()
        {
            // Theme colours are copied into fields here, so painting keeps the old colours until
            // this runs again.
            this._textColor = AppSettings.Store.Settings.ColorThemes.AppliedColors[eXPerience.ThemeColors.DialogBodyText];
            this._backgroundBrush.Color = AppSettings.Store.Settings.ColorThemes.AppliedColors[eXPerience.ThemeColors.DialogBackground];
            this.Invalidate();
        }

        // Paints its area, framed thick while pressed; a tap inside presses it.
        public bool TryRaiseEvent(Control item, eXPerience.EventType eventType, object eventObject)
        {
            switch (eventType)
            {
                case eXPerience.EventType.ClientPanelAfterPaint:
                    // For a paint event the object is the host's Graphics, and for the mouse
                    // events it is MouseEventArgs. An object of any other type throws
                    // InvalidCastException.
                    Graphics graphics = (Graphics)eventObject;
                    // The pen is 3 pixels wide while pressed and 1 otherwise. It is created for
                    // each paint and disposed before returning.
                    Pen pen = new Pen(this._textColor, this._active ? 3 : 1);
                    graphics.FillRectangle(this._backgroundBrush, this._bounds);
                    graphics.DrawRectangle(pen, this._bounds);
                    pen.Dispose();
                    return true;
                case eXPerience.EventType.ClientPanelMouseDown:
                case eXPerience.EventType.MouseUp:
                    MouseEventArgs e = (MouseEventArgs)eventObject;
                    // A point outside the frame leaves the state alone and returns false,
                    // reporting the event unhandled.
                    if (!this._bounds.Contains(e.X, e.Y))
                    {
                        return false;
                    }
                    // A mouse-down inside sets the pressed look and a MouseUp inside clears it. A
                    // release outside the frame leaves the control pressed.
                    this._active = eventType == eXPerience.EventType.ClientPanelMouseDown;
                    this.Invalidate();
                    return true;
            }
            return false;
        }

        #endregion IShellPanel Members
    }

    #endregion TrackBarControl class

    #region ComboBoxPanel class

    internal partial class ComboBoxPanel : Panel
    {
        #region Fields

        private ComboBox _comboBox;
        private TextBox _textBox;
        private ItemChangedHandler _itemChanged;
        /// <summary>
        /// Editable shows the text box over the combo box; List hides the text box and reads the
        /// selection directly.
        /// </summary>
        private ComboStyle _style = ComboStyle.Editable;

        #endregion Fields

        #region Constructors

        public ComboBoxPanel()
        {
            // ArrangeChildren sizes everything against the combo box's height, so both children
            // must exist first.
            this.CreateChildren();
            this.ArrangeChildren();
        }

        #endregion Constructors

        #region Properties

        public string Text
        {
            get
            {
                // Editable style returns whatever is typed. List style returns the selected item's
                // text, or an empty string when nothing is selected.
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
                // In List style assignments are ignored, because the text there comes only from
                // the selection.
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
                // Only the text box's font is read and changed; the combo box keeps its own font.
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

        #region Methods

        private void CreateChildren()
        {
            this._comboBox = new ComboBox();
            this._textBox = new TextBox();
            this._textBox.Font = AppSettings.MediumFont;
            // Parenting the combo box first and then bringing the text box to the front puts the
            // text box on top.
            this._comboBox.Parent = this;
            this._textBox.Parent = this;
            this._textBox.BringToFront();
        }

        // The text box lies over the combo box but for its arrow (editable style); a chosen item goes into it.
        private void ArrangeChildren()
        {
            // The panel takes the combo box's natural height, so nothing shows below it.
            base.Height = this._comboBox.Height;
            this._comboBox.Dock = DockStyle.Top;
            // For example, a 120-wide panel with a 22-high combo box gives a 98 × 22 text box at
            // the origin.
            this._textBox.Bounds = new Rectangle(0, 0, base.Width - this._comboBox.Height, this._comboBox.Height);
            // Anchored left and right, the box grows and shrinks with the panel and keeps the
            // strip at the right uncovered.
            this._textBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            this._textBox.Visible = this._style == ComboStyle.Editable;
            this._comboBox.SelectedIndexChanged += new EventHandler(this.OnItemSelected);
        }

        private void OnItemSelected(object sender, EventArgs e)
        {
            // A cleared selection (null) leaves the typed text unchanged.
            if (this._comboBox.SelectedItem != null)
            {
                this._textBox.Text = this._comboBox.SelectedItem.ToString();
            }
        }

        #endregion Methods
    }

    #endregion ComboBoxPanel class

    #region ThemedItem class

    internal partial class ThemedItem : IShellPanel
    {
        #region Fields

        private Rectangle _bounds;
        private Rectangle _textBounds;

        /// <summary>
        /// Whether the text line under the title is drawn; each tap inside flips it.
        /// </summary>
        private Boolean _shown;
        private IShellHost _host = null;

        private string _title = string.Empty;
        private string _text = string.Empty;

        #endregion Fields

        #region Constructors

        public ThemedItem()
        {
            this.Initialize();
        }

        private static readonly ThemedItem _instance = new ThemedItem();

        #endregion Constructors

        #region Layout

        private void Initialize()
        {
            // A 36-pixel row across the screen: a 16-pixel title band, then the text at y 18,
            // inset 4 pixels on each side.
            this._bounds = new Rectangle(0, 0, AppSettings.ScreenWidth, 36);
            this._textBounds = new Rectangle(4, 18, this._bounds.Width - 8, 16);
            this._title = "Theme";
            this._shown = true;
        }

        #endregion Layout

        #region IShellPanel

        public Rectangle Bounds
        {
            get { return this._bounds; }
        }

        public IShellHost Host
        {
            get { return this._host; }
            set { this._host = value; }
        }

        public void Invalidate()
        {
            if (this._host != null)
            {
                this._host.HandleUpdate(this);
            }
        }

        // shows the name of the new theme
        public void ApplyThemeColors()
        {
            // The shown text is the applied theme's Title, so it changes only when a theme is
            // applied.
            this._text = AppSettings.Store.Settings.ColorThemes.AppliedColors.Title;
            Invalidate();
        }

        // the title on the theme's title color, the text under it while shown; a tap shows or hides the text
        public bool TryRaiseEvent(Control item, eXPerience.EventType eventType, object eventObject)
        {
            // Colours are read from the applied theme on every event, so a theme change shows at
            // the next paint.
            IColorSet colors = AppSettings.Store.Settings.ColorThemes.AppliedColors;
            switch (eventType)
            {
                case eXPerience.EventType.ClientPanelAfterPaint:
                    Graphics graphics = (Graphics)eventObject;
                    SolidBrush brush = new SolidBrush(colors[eXPerience.ThemeColors.DialogSelectedTitle1]);
                    // Only the top 16 pixels are filled; the rest of the row keeps whatever the
                    // host painted.
                    graphics.FillRectangle(brush, this._bounds.X, this._bounds.Y, this._bounds.Width, 16);
                    brush.Color = colors[eXPerience.ThemeColors.DialogSelectedTitleText];
                    graphics.DrawString(this._title, AppSettings.SmallBoldFont, brush, this._bounds.X + 4, this._bounds.Y + 2);
                    if (this._shown)
                    {
                        // The body text uses a fixed black brush, not a theme colour.
                        graphics.DrawString(this._text, AppSettings.SmallFont, AppSettings.BlackBrush, this._textBounds.X, this._textBounds.Y);
                    }
                    brush.Dispose();
                    return true;
                case eXPerience.EventType.ClientPanelMouseDown:
                    MouseEventArgs down = (MouseEventArgs)eventObject;
                    if (!this._bounds.Contains(down.X, down.Y))
                    {
                        return false;
                    }
                    this._shown = !this._shown;
                    Invalidate();
                    return true;
            }
            return false;
        }

        #endregion IShellPanel
    }

    #endregion ThemedItem class

    #region FileNameComparer class

    /// <summary>
    /// Orders FileSystemInfo objects by name, ignoring case; Array.Sort uses it for the files and
    /// folders of the All Programs menu.
    /// </summary>
    internal class FileNameComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            // CaseInsensitiveComparer compares with the current culture. Any object that is not a
            // FileSystemInfo throws InvalidCastException.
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
        /// <summary>
        /// While false, the label paints nothing and claims no event.
        /// </summary>
        private Boolean _visible = true;

        #endregion Fields

        #region Constructors

        public ThemedLabel()
        {
            this.Initialize();
        }

        #endregion Constructors

        #region Layout

        private void Initialize()
        {
            // A 20-pixel row across the screen; the text is inset 6 pixels left and right and 3
            // from the top.
            this._bounds = new Rectangle(0, 0, AppSettings.ScreenWidth, 20);
            this._textBounds = new Rectangle(6, 3, this._bounds.Width - 12, 14);
            this._font = AppSettings.SmallBoldFont;
        }

        #endregion Layout

        #region IShellPanel

        public Rectangle Bounds
        {
            get { return this._bounds; }
        }

        public IShellHost Host
        {
            get { return this._host; }
            set { this._host = value; }
        }

        public void Invalidate()
        {
            if (this._host != null)
            {
                this._host.HandleUpdate(this);
            }
        }

        public void ApplyThemeColors()
        {
            // Colours are read at paint time, so a repaint is all that a theme change needs.
            Invalidate();
        }

        // the theme's name on the start menu's top color; a label leaves taps to others
        public bool TryRaiseEvent(Control item, eXPerience.EventType eventType, object eventObject)
        {
            // Every event except a paint returns false, so taps pass through the label unhandled.
            if (!this._visible || eventType != eXPerience.EventType.ClientPanelAfterPaint)
            {
                return false;
            }
            IColorSet colors = AppSettings.Store.Settings.ColorThemes.AppliedColors;
            Graphics graphics = (Graphics)eventObject;
            SolidBrush brush = new SolidBrush(colors[eXPerience.ThemeColors.StartPopupTop1]);
            graphics.FillRectangle(brush, this._bounds);
            brush.Color = colors[eXPerience.ThemeColors.StartPopupTextGroup1];
            graphics.DrawString(colors.Title, this._font, brush, this._textBounds.X, this._textBounds.Y);
            brush.Dispose();
            return true;
        }

        #endregion IShellPanel
    }

    #endregion ThemedLabel class

    #region ShellItem class

    internal partial class ShellItem
    {
        #region Fields

        /// <summary>
        /// Loaded on the first SmallIcon access together with _largeIcon; the finalizer releases
        /// both.
        /// </summary>
        private Image _smallIcon = null;
        /// <summary>
        /// A native icon handle. It stays IntPtr.Zero until loaded and is freed with DestroyIcon.
        /// </summary>
        private IntPtr _largeIcon = IntPtr.Zero;
        private String _arguments;
        private String _text;
        private Rectangle _rectangle = Rectangle.Empty;
        private String _exec;
        private eXPerience.ExecutableTypes _type;

        #endregion Fields

        #region Finalizer

        ~ShellItem()
        {
            ReleaseIcons();
        }

        #endregion Finalizer

        #region Constructors

        public ShellItem()
        {
        }

        public ShellItem(String exec, String arguments, eXPerience.ExecutableTypes type, Rectangle rectangle)
        {
            this._exec = exec;
            this._arguments = arguments;
            this._type = type;
            this._rectangle = rectangle;
            // The display text is taken from the target when the item is built, not when it is
            // drawn.
            this._text = AppSettings.GetDisplayName(exec);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The hit and draw rectangle in the menu's coordinates. Rectangle.Empty marks an item with
        /// no target, which the menu neither draws nor lets become highlighted.
        /// </summary>
        internal Rectangle Bounds
        {
            get
            {
                return this._rectangle;
            }
        }

        internal String Target
        {
            get
            {
                // The raw target string; AddRecentLink writes it back to the registry.
                return this._exec;
            }
        }

        internal String Text
        {
            get
            {
                return this._text;
            }
        }

        internal Image SmallIcon
        {
            get
            {
                // The first access loads both icons from the target and later accesses reuse them.
                // An item that is never drawn never loads its icons.
                if (this._smallIcon == null)
                {
                    this._smallIcon = ShellUtility.GetSmallIcon(this._exec);
                    this._largeIcon = ShellUtility.GetIconHandle(this._exec);
                }
                return this._smallIcon;
            }
        }

        #endregion Properties

        #region Methods

        internal void Launch()
        {
            // The start menu is hidden before the program starts.
            TaskbarControl.Instance.Visible = false;
            new ExecutableInfo(this._exec, this._arguments, this._type).Execute();
        }

        private void ReleaseIcons()
        {
            // Each resource is released only if it was loaded.
            if (this._smallIcon != null)
            {
                this._smallIcon.Dispose();
            }
            if (this._largeIcon != IntPtr.Zero)
            {
                NativeMethods.DestroyIcon(this._largeIcon);
            }
        }

        #endregion Methods
    }

    #endregion ShellItem class

    #region ThemedMenuItem class

    internal partial class ThemedMenuItem : IShellPanel
    {
        #region Fields

        private Rectangle _bounds;
        private Rectangle _textBounds;

        private string _text;
        private string _target;

        private IShellHost _host = null;

        #endregion Fields

        #region Constructors

        public ThemedMenuItem(object[] parameters)
            : base()
        {
            // parameters[0] is the text and parameters[1] the target. Fewer than two entries
            // throws IndexOutOfRangeException, and a null entry throws NullReferenceException.
            this._text = parameters[0].ToString();
            this._target = parameters[1].ToString();

            this.InitializeLayout();
        }

        #endregion Constructors

        #region Layout

        private void InitializeLayout()
        {
            // An 18-pixel row across the screen, with the text inset 8 pixels on each side and 2
            // from the top.
            this._bounds = new Rectangle(0, 0, AppSettings.ScreenWidth, 18);
            this._textBounds = new Rectangle(8, 2, this._bounds.Width - 16, 14);
        }

        #endregion Layout

        #region IShellPanel

        public Rectangle Bounds
        {
            get { return this._bounds; }
        }

        public IShellHost Host
        {
            get { return this._host; }
            set { this._host = value; }
        }

        public void Invalidate()
        {
            if (this._host != null)
            {
                this._host.HandleUpdate(this);
            }
        }

        public void ApplyThemeColors()
        {
            Invalidate();
        }

        // the text in the start menu's right column colors; a tap on it opens its target
        public bool TryRaiseEvent(Control item, eXPerience.EventType eventType, object eventObject)
        {
            IColorSet colors = AppSettings.Store.Settings.ColorThemes.AppliedColors;
            switch (eventType)
            {
                case eXPerience.EventType.ClientPanelAfterPaint:
                    Graphics graphics = (Graphics)eventObject;
                    SolidBrush brush = new SolidBrush(colors[eXPerience.ThemeColors.StartPopupRight]);
                    graphics.FillRectangle(brush, this._bounds);
                    brush.Color = colors[eXPerience.ThemeColors.StartPopupTextGroup3];
                    graphics.DrawString(this._text, AppSettings.SmallFont, brush, this._textBounds.X, this._textBounds.Y);
                    brush.Dispose();
                    return true;
                // It acts on release rather than press. Only a release inside the row opens the
                // target, as a file with no arguments.
                case eXPerience.EventType.MouseUp:
                    MouseEventArgs up = (MouseEventArgs)eventObject;
                    if (!this._bounds.Contains(up.X, up.Y))
                    {
                        return false;
                    }
                    new ExecutableInfo(this._target, "", eXPerience.ExecutableTypes.File).Execute();
                    return true;
            }
            return false;
        }

        #endregion IShellPanel
    }

    #endregion ThemedMenuItem class

    #region LabelHost class

    internal partial class LabelHost : Panel
    {
        #region Fields

        private HostLabel _textLabel;
        /// <summary>
        /// A gray panel behind the label; it shows only as the one-pixel line left above the label.
        /// </summary>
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
            // The label sits inside the liner panel, so its 1-pixel offset exposes the liner's
            // gray along the top.
            this._textLabel.Parent = this._topLiner;

            // Registered before ApplyStyle, which changes the height and then calls HandleResize
            // directly to lay out both panels.
            this.Resize += new EventHandler(HandleResize);

            this._textLabel.Text = "";

            this.ApplyStyle();
        }

        #endregion Constructors

        #region Methods

        private void HandleResize(object sender, EventArgs e)
        {
            // For example, a 200 × 18 host gives a 200 × 18 liner and a label at (0, 1) sized 200
            // × 17.
            this._topLiner.Bounds = new Rectangle(0, 0, base.Width, base.Height);
            this._textLabel.Bounds = new Rectangle(0, 1, base.Width, base.Height - 1);
        }

        // A section title: its text under a line, grey while not active.
        private void ApplyStyle()
        {
            this._topLiner.BackColor = Color.Gray;
            this._textLabel.BackColor = this.BackColor;
            // Active text is black and inactive text gray; _active starts true.
            this._textLabel.ForeColor = this._active ? Color.Black : Color.Gray;
            base.Height = 18;
            this.HandleResize(this, EventArgs.Empty);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // The host's own text is never drawn; it is copied into the inner label.
            this._textLabel.Text = this.Text;
            base.OnTextChanged(e);
        }

        #endregion Methods
    }

    internal class HostLabel : Label
    {
        public HostLabel()
        {
        }
    }

    #endregion LabelHost class

    #region ImageButton class

    internal partial class ImageButton : OwnerDrawnControl
    {
        #region Fields

        /// <summary>
        /// Drawn while released, and also while pressed when no down image is set.
        /// </summary>
        private Image _upImage;
        private Image _downImage;
        private int _textX;
        private int _textY;
        private object _tag;
        /// <summary>
        /// Decides how DrawButtonImage places the image. Normal draws it at its own size in the
        /// top-left corner.
        /// </summary>
        private eXPerience.ImageMode _mode = eXPerience.ImageMode.Normal;
        private Boolean _mouseDown = false;
        private Color _borderColor = Color.Black;
        private Boolean _showBorder = false;
        private int _iconX = 0;
        private int _iconY = 0;
        private Boolean _mouseButtonAction = false;
        /// <summary>
        /// The path of a sound file played on mouse-down; an empty string plays nothing.
        /// </summary>
        private String _soundMouseDown = "";
        /// <summary>
        /// True plays the sound without waiting; false blocks the mouse-down until the sound ends.
        /// </summary>
        private Boolean _asynchronousSound = true;
        /// <summary>
        /// When false, a release keeps the button pressed, so only code that sets IsPressed
        /// releases it.
        /// </summary>
        private Boolean _mouseUpChangesToUpImage = true;
        /// <summary>
        /// A native icon handle drawn straight onto the window after the bitmap; zero draws no
        /// icon.
        /// </summary>
        private IntPtr _icon = IntPtr.Zero;
        /// <summary>
        /// True draws the icon through AppSettings.DrawIcon at 16 pixels; false draws it through
        /// DrawIconEx at _iconWidth × _iconHeight.
        /// </summary>
        private Boolean _iconIsTransparent = false;
        private int _iconHeight = 0;
        private int _iconWidth = 0;
        /// <summary>
        /// When false, Paint subscribers are not raised.
        /// </summary>
        private Boolean _raisePaintEvent = true;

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
            // Refresh paints the pressed image at once, before a synchronous sound or the
            // MouseDown handlers can delay it.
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

            SolidBrush brush = new SolidBrush(this.BackColor);
            // Color.Empty leaves the bitmap unfilled.
            if (this.BackColor != Color.Empty)
            {
                graphics.FillRectangle(brush, 0, 0, base.ClientSize.Width, base.ClientSize.Height);
            }

            // The down image is used only while pressed and set. Otherwise the up image is used,
            // and with neither image set none is drawn.
            if (this._mouseDown && this._downImage != null)
            {
                this.DrawButtonImage(graphics, this._downImage);
            }
            else if (this._upImage != null)
            {
                this.DrawButtonImage(graphics, this._upImage);
            }
            if (base.Text.Length > 0)
            {
                brush.Color = this.ForeColor;
                graphics.DrawString(base.Text, this.Font, brush, this._textX, this._textY);
            }

            // The border needs both the flag and a colour other than Empty.
            if (this._showBorder && this._borderColor != Color.Empty)
            {
                Pen pen = new Pen(this._borderColor);
                graphics.DrawRectangle(pen, 0, 0, base.ClientSize.Width - 1, base.ClientSize.Height - 1);
                pen.Dispose();
            }

            // The bitmap reaches the screen here. The icon below is drawn afterwards onto the
            // window's device context, so it lies over everything else.
            e.Graphics.DrawImage(bitmap, e.ClipRectangle, e.ClipRectangle, System.Drawing.GraphicsUnit.Pixel);

            // draw icon

            if (this._icon != IntPtr.Zero)
            {
                // A device context is taken from the window handle and released after drawing.
                IntPtr handle = AppSettings.GetHandle(this);
                IntPtr hDC = NativeMethods.GetDC(handle);

                if (this._iconIsTransparent)
                {
                    AppSettings.DrawIcon(this._icon, hDC, 0, 0, 16);
                }
                else
                {
                    // DI_NORMAL
                    NativeMethods.DrawIconEx(hDC, 0, 0, this._icon, _iconWidth, _iconHeight, 0, (IntPtr)0, 3);
                }
                NativeMethods.ReleaseDC(handle, hDC);
            }

            graphics.Dispose();
            bitmap.Dispose();
            brush.Dispose();

            if (this._raisePaintEvent)
            {
                base.OnPaint(e);
            }
        }
        #endregion Events

        #region Properties

        internal bool IsPressed
        {
            // Lets the owner press or release the button from code; the look changes at the next
            // paint.
            get { return this._mouseDown; }
            set { this._mouseDown = value; }
        }

        #endregion Properties

        #region Methods

        private void DrawButtonImage(Graphics graphics, Image image)
        {
            // Starts at the image's own size at the origin; the mode then moves or resizes it.
            Rectangle area = new Rectangle(0, 0, image.Width, image.Height);
            switch (this._mode)
            {
                case eXPerience.ImageMode.Stretch:
                    area.Size = base.ClientSize;
                    break;
                // For example, a 16 × 16 image in a 40 × 30 client lands at (12, 7). A larger
                // image gets negative offsets and is clipped on both sides.
                case eXPerience.ImageMode.Center:
                    area.X = (base.ClientSize.Width - image.Width) / 2;
                    area.Y = (base.ClientSize.Height - image.Height) / 2;
                    break;
                case eXPerience.ImageMode.CenterHorizontal:
                    area.X = (base.ClientSize.Width - image.Width) / 2;
                    break;
                case eXPerience.ImageMode.CenterVertical:
                    area.Y = (base.ClientSize.Height - image.Height) / 2;
                    break;
            }
            // The whole source image is mapped onto area through AppSettings.ColorKeyAttributes.
            graphics.DrawImage(image, area, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, AppSettings.ColorKeyAttributes);
        }

        #endregion Methods
    }

    #endregion ImageButton class

    #region ThemedEntry class

    internal partial class ThemedEntry : IShellPanel, IShellHost
    {
        #region Fields

        private Rectangle _bounds;
        private Rectangle _textBounds;

        private string _text;
        private string _arguments;
        private string _info;
        private string _command;

        private IShellHost _host = null;
        private Boolean _selected = false;

        #endregion Fields

        #region Constructors

        public ThemedEntry(object[] parameters)
        {
            // parameters holds, in order, the title, the arguments, the info line and the command.
            // Fewer than four entries throws IndexOutOfRangeException.
            this._text = parameters[0].ToString();
            this._arguments = parameters[1].ToString();
            this._info = parameters[2].ToString();
            this._command = parameters[3].ToString();

            this.InitializeLayout();
        }

        #endregion Constructors

        #region Layout

        private void InitializeLayout()
        {
            // A 32-pixel row. The 28-pixel text area holds the title at its top and the info line
            // from its midpoint.
            this._bounds = new Rectangle(0, 0, AppSettings.ScreenWidth, 32);
            this._textBounds = new Rectangle(6, 2, this._bounds.Width - 12, 28);
        }

        #endregion Layout

        #region IShellPanel

        public Rectangle Bounds
        {
            get { return this._bounds; }
        }

        public IShellHost Host
        {
            get { return this._host; }
            set { this._host = value; }
        }

        public void Invalidate()
        {
            if (this._host != null)
            {
                this._host.HandleUpdate(this);
            }
        }

        public void ApplyThemeColors()
        {
            Invalidate();
        }

        // the text over its info line in the start menu's left colors; a tap runs its command with its arguments
        public bool TryRaiseEvent(Control item, eXPerience.EventType eventType, object eventObject)
        {
            switch (eventType)
            {
                case eXPerience.EventType.ClientPanelAfterPaint:
                    Graphics graphics = (Graphics)eventObject;
                    SolidBrush brush = new SolidBrush(AppSettings.Store.Settings.ColorThemes.AppliedColors[eXPerience.ThemeColors.StartPopupLeft]);
                    graphics.FillRectangle(brush, this._bounds);
                    brush.Color = AppSettings.Store.Settings.ColorThemes.AppliedColors[eXPerience.ThemeColors.StartPopupTextGroup2];
                    graphics.DrawString(this._text, AppSettings.SmallBoldFont, brush, this._textBounds.X, this._textBounds.Y);
                    // The info line starts half the text height down: 2 + 28 / 2 = 16.
                    graphics.DrawString(this._info, AppSettings.SmallFont, brush, this._textBounds.X, this._textBounds.Y + this._textBounds.Height / 2);
                    brush.Dispose();
                    return true;
                case eXPerience.EventType.MouseUp:
                    MouseEventArgs up = (MouseEventArgs)eventObject;
                    if (!this._bounds.Contains(up.X, up.Y))
                    {
                        return false;
                    }
                    new ExecutableInfo(this._command, this._arguments, eXPerience.ExecutableTypes.File).Execute();
                    return true;
            }
            return false;
        }

        #endregion IShellPanel

        #region IShellHost

        public void Repaint(object sender)
        {
            // As a host for other panels it passes every update on to its own host, with itself as
            // the sender, so requests travel up the chain.
            Invalidate();
        }

        public void HandleUpdate(object sender)
        {
            Invalidate();
        }

        #endregion IShellHost
    }

    #endregion ThemedEntry class

    #region ProgressIndicator class

    internal partial class ProgressIndicator : OwnerDrawnControl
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
        /// <summary>
        /// The eight frame corners in drawing order, traced by DrawPolygon.
        /// </summary>
        private Point[] _framePoints;

        /// <summary>
        /// Fixed at 100, so Value acts as a percentage.
        /// </summary>
        private Int32 _maxValue = 100;
        private Int32 _currentValue = 0;
        /// <summary>
        /// The bar's thickness: the client height minus 4, never below 0, kept by LayoutBar.
        /// </summary>
        private Int32 _barHeight = 0;

        #endregion Fields

        #region Constructors

        public ProgressIndicator()
        {
            // Empty picks the defaults in the setters. Both setters must run before the first
            // paint, because OnPaint uses the pen and brush without checks.
            this.FrameColor = Color.Empty;
            this.BarColor = Color.Empty;
            // Laid out with the size the control has at construction; later sizes arrive through
            // HandleResize.
            this.LayoutFrame();
            this.LayoutBar();
            this.Resize += new EventHandler(HandleResize);
        }

        #endregion Constructors

        #region Overridden methods

        protected override void OnPaint(PaintEventArgs e)
        {
            // A fraction of the client width, less 3 for the frame. Width 100 and value 50 give 50
            // - 3 = 47 pixels. Values above the maximum are capped at width - 3, the inside of the
            // frame.
            Single progressWidth = ((Single)this._currentValue / (Single)this._maxValue * base.ClientSize.Width) - 3;
            if (progressWidth > base.ClientSize.Width - 3)
            {
                progressWidth = base.ClientSize.Width - 3;
            }

            // This bitmap uses the full control size rather than the client size.
            Bitmap bitmap = new Bitmap(base.Width, base.Height);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.DrawPolygon(this._thinLinePen, this._framePoints); // draw triangle with thin pen
            // The bar starts at x 1 and is centred vertically: with height 20 and a 16-pixel bar,
            // y = (20 - 16) / 2 = 2.
            graphics.FillRectangle(this._fillBrush, 1, (base.ClientSize.Height - this._barHeight) / 2, (int)progressWidth, this._barHeight);

            // base.OnPaint is not called, so Paint subscribers are not raised.
            e.Graphics.DrawImage(bitmap, e.ClipRectangle, e.ClipRectangle, System.Drawing.GraphicsUnit.Pixel);

            graphics.Dispose();
            bitmap.Dispose();
        }

        #endregion Overridden methods

        #region Properties

        internal Int32 Value
        {
            set
            {
                // Write-only. Refresh repaints at once, so each step shows before the caller
                // continues.
                this._currentValue = value;
                base.Refresh();
            }
        }

        // the frame colour (Empty: gray)
        private Color FrameColor
        {
            set
            {
                Color color = value.IsEmpty ? Color.Gray : value;
                // The thin pen draws the frame; the 2-pixel pen is built from the same colour.
                this._thinLinePen = new Pen(color);
                this._thickLinePen = new Pen(color, 2);
            }
        }

        // the bar colour (Empty: the XP blue)
        private Color BarColor
        {
            set
            {
                this._fillBrush = new SolidBrush(value.IsEmpty ? Color.FromArgb(0x31, 0x6a, 0xc5) : value);
            }
        }

        #endregion Properties

        #region Layout

        // the frame: a rectangle with cut corners around the client area
        private void LayoutFrame()
        {
            // The right and bottom edges are kept at least 2, so the cut corners stay in order on
            // tiny controls. At 100 × 20: right 99, bottom 19, giving the points (0,18), (0,1),
            // (1,0), (98,0), (99,1), (99,18), (98,19), (1,19).
            Int32 right = Math.Max(base.ClientSize.Width - 1, 2);
            Int32 bottom = Math.Max(base.ClientSize.Height - 1, 2);
            this._firstSideCornerLow = new Point(0, bottom - 1);
            this._firstSideCornerHigh = new Point(0, 1);
            this._secondSideBegin = new Point(1, 0);
            this._secondSideEndHigh = new Point(right - 1, 0);
            this._secondSideEndLow = new Point(right, 1);
            this._thirdSideBegin = new Point(right, bottom - 1);
            this._thirdSideEndHigh = new Point(right - 1, bottom);
            this._thirdSideEndLow = new Point(1, bottom);
            this._framePoints = new Point[] { this._firstSideCornerLow, this._firstSideCornerHigh, this._secondSideBegin, this._secondSideEndHigh, this._secondSideEndLow, this._thirdSideBegin, this._thirdSideEndHigh, this._thirdSideEndLow };
        }

        // the bar: two pixels inside the frame
        private void LayoutBar()
        {
            // A 20-pixel control gets a 16-pixel bar; at 4 pixels or less the bar has no height.
            this._barHeight = Math.Max(base.ClientSize.Height - 4, 0);
        }

        private void HandleResize(object sender, EventArgs e)
        {
            // The frame and bar are recomputed from the new size before the repaint.
            this.LayoutFrame();
            this.LayoutBar();
            base.Invalidate();
        }

        #endregion Layout
    }

    #endregion ProgressIndicator class

    #region ThemeInfo class

    /// <summary>
    /// Shown in lists through ToString, which returns text.
    /// </summary>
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

        /// <summary>
        /// A message-only window whose handle receives the owner-draw messages.
        /// </summary>
        private NotifierWindow _notifierWindow;
        /// <summary>
        /// Window handles to forward to. Each entry is unboxed as IntPtr, so an entry of any other
        /// type throws.
        /// </summary>
        private ArrayList _listeners;
        private NotificationSource _source;
        private IntPtr _handle = IntPtr.Zero;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The single instance is created by the static field below when the class is first used.
        /// </summary>
        private ShellNotifier()
        {
            this.CreateNotifierWindow();
            this.CreateListeners();
        }

        private static readonly ShellNotifier _instance = new ShellNotifier();

        #endregion Constructors

        #region Finalizer

        ~ShellNotifier()
        {
            // Empties the listener list and forgets the window handle.
            this.Release();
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
                // Only measure and draw messages are forwarded; every message, forwarded or not,
                // still reaches the base window procedure.
                switch (msg.Msg)
                {
                    case NativeMethods.MeasureItemMessage:
                        this._parent.ForwardToListeners(ref msg);
                        break;
                    case NativeMethods.DrawItemMessage:
                        this._parent.ForwardDrawItem(ref msg);
                        break;
                }

                base.WndProc(ref msg);
            }
        }

        #endregion NotifierWindow class

        #region Methods

        // the window the notifications come to
        private void CreateNotifierWindow()
        {
            this._notifierWindow = new NotifierWindow(this);
            // The window's handle is cached in _handle.
            this._handle = this._notifierWindow.Hwnd;
        }

        // the windows it passes them on to
        private void CreateListeners()
        {
            this._listeners = new ArrayList();
        }

        private void Release()
        {
            this._listeners.Clear();
            this._handle = IntPtr.Zero;
        }

        // WM_MEASUREITEM and WM_DRAWITEM go on to each listening window
        private void ForwardToListeners(ref Microsoft.WindowsCE.Forms.Message msg)
        {
            // Each listener gets a copy of the message with the same wParam and lParam, sent
            // synchronously. Result ends as the last listener's answer; with no listeners it is
            // left as it was.
            foreach (IntPtr listener in this._listeners)
            {
                Microsoft.WindowsCE.Forms.Message message = Microsoft.WindowsCE.Forms.Message.Create(listener, msg.Msg, msg.WParam, msg.LParam);
                Microsoft.WindowsCE.Forms.MessageWindow.SendMessage(ref message);
                msg.Result = message.Result;
            }
        }

        private void ForwardDrawItem(ref Microsoft.WindowsCE.Forms.Message msg)
        {
            // Draw messages take the same path as measure messages.
            this.ForwardToListeners(ref msg);
        }

        #endregion Methods
    }

    #endregion ShellNotifier class

    #region SplashHost class

    internal partial class SplashHost : OwnerDrawnControl, IShellHost
    {
        #region Fields

        /// <summary>
        /// The shell form that this control fills and to which the taskbar form is added.
        /// </summary>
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
        /// <summary>
        /// The icon under the last mouse-down, or null. Together with _isPressed it drives both the
        /// highlight and the launch.
        /// </summary>
        private ExecutableInfo _selectedExecutable = null;
        private Point _lastMousePoint = Point.Empty;
        /// <summary>
        /// The desktop icons as ExecutableInfo, taken from GlobalSettings.Items by the first paint
        /// that finds this list empty.
        /// </summary>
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
            // _parent must be set before Initialize, which sizes the control against it and
            // attaches to it.
            this._parent = parent;
            this.Initialize(splashScreen);
        }

        #endregion Constructors

        #region Finalizer

        ~SplashHost()
        {
            // Every image that was created is disposed; null images are skipped.
            this.DisposeBackground();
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
            // With no icons yet, PaintDesktop tries to load them and paints the icons if any
            // arrive.
            if (this._items.Count == 0)
            {
                this.PaintDesktop(e);
                return;
            }
            this.PaintIcons(e);
        }

        #endregion Events

        #region Properties

        internal TaskbarForm Taskbar
        {
            get { return this._taskbarForm; }
        }

        internal StartupController Settings
        {
            get { return this._startupController; }
        }

        #endregion Properties

        #region Methods

        private void Initialize(SplashForm splashScreen)
        {
            // Fills the parent's client area and joins its controls. The StartupController gets
            // the splash screen, and building TaskbarHost loads the Today items.
            this.Bounds = this._parent.ClientRectangle;
            this._parent.Controls.Add(this);
            this._startupController = new StartupController(splashScreen);
            this._taskbarHost = new TaskbarHost();
        }

        private void DisposeBackground()
        {
            if (this._backgroundImage != null)
            {
                this._backgroundImage.Dispose();
            }
        }

        #endregion Methods

        #region IShellHost members

        // a new taskbar takes the theme's colours
        public void Repaint(object sender)
        {
            this.HandleUpdate(sender);
        }

        // the desktop fills the shell again and a new taskbar is laid out at its anchor
        public void HandleUpdate(object sender)
        {
            if (this._taskbarForm != null)
            {
                // The old taskbar form is removed and disposed first, so only one taskbar form
                // exists after each update.
                this._parent.Controls.Remove(this._taskbarForm);
                this._taskbarForm.Dispose();
            }
            // Resized to the parent's current client area before the new taskbar is built.
            this.Bounds = this._parent.ClientRectangle;
            this._taskbarForm = new TaskbarForm(this);
            this._parent.Controls.Add(this._taskbarForm);
            this._taskbarForm.BringToFront();
            base.Invalidate();
        }

        #endregion IShellHost members

        #region Desktop icons

        // the plain desktop; the icons are drawn once GlobalSettings lists any
        private void PaintDesktop(PaintEventArgs e)
        {
            // The load runs only while the list is empty. When PaintIcons calls back in, the list
            // is filled, so this call only clears the background. If GlobalSettings has no items
            // either, the list stays empty and the next paint tries again.
            if (this._items.Count == 0)
            {
                this._items = GlobalSettings.Items;
                if (this._items.Count > 0)
                {
                    this.PaintIcons(e);
                    return;
                }
            }
            // Clearing the whole surface with BackColor gives the background that every icon paint
            // starts from.
            e.Graphics.Clear(this.BackColor);
        }

        private void PaintIcons(PaintEventArgs e)
        {
            // The background goes first and the icons are drawn over it.
            this.PaintDesktop(e);
            Rectangle area = this.IconArea();
            for (int i = 0; i < this._items.Count; i++)
            {
                ExecutableInfo info = (ExecutableInfo)this._items[i];
                // GlobalSettings.GetBounds gives cell i inside the area. IconAt hit-tests with the
                // same call, so drawn cells and tappable cells match.
                Rectangle cell = GlobalSettings.GetBounds(i, area);
                // Only the pressed icon gets the highlight fill, drawn under the icon.
                if (this._isPressed && info == this._selectedExecutable)
                {
                    e.Graphics.FillRectangle(AppSettings.HighlightBrush, cell);
                }
                GlobalSettings.Draw(e.Graphics, info, cell);
            }
        }

        // the work area under the Today items shown
        private Rectangle IconArea()
        {
            Rectangle area = GlobalState.GetWorkArea();
            // Each visible PluginHost child that reaches below the current top pushes the top down
            // to its bottom, so the area starts under the lowest one. For example, a work area
            // starting at 26 with items ending at 80 and 120 starts at 120.
            foreach (Control control in this.Controls)
            {
                if (control is PluginHost && control.Visible && control.Bottom > area.Top)
                {
                    area = Rectangle.FromLTRB(area.Left, control.Bottom, area.Right, area.Bottom);
                }
            }
            return area;
        }

        private ExecutableInfo IconAt(int x, int y)
        {
            // Returns the first icon whose cell holds the point, or null for empty space.
            Rectangle area = this.IconArea();
            for (int i = 0; i < this._items.Count; i++)
            {
                if (GlobalSettings.GetBounds(i, area).Contains(x, y))
                {
                    return (ExecutableInfo)this._items[i];
                }
            }
            return null;
        }

        // a tap closes the menus and presses the icon under it; released there, the icon launches
        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.CloseMenus();
            // A tap on empty space stores null and clears the pressed state, so the following
            // release launches nothing.
            this._selectedExecutable = this.IconAt(e.X, e.Y);
            this._isPressed = this._selectedExecutable != null;
            base.Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (this._isPressed)
            {
                this._isPressed = false;
                base.Invalidate();
                // The highlight is cleared first. The launch happens only if the release is over
                // the same icon as the press; sliding off cancels it.
                if (this.IconAt(e.X, e.Y) == this._selectedExecutable)
                {
                    this._selectedExecutable.Execute();
                }
            }
            base.OnMouseUp(e);
        }

        #endregion Desktop icons

        #region Menus

        // the taskbar menu closes by itself (TrackPopupMenuEx returns once it is done)
        internal void CloseMenus()
        {
            TaskbarControl.Instance.Visible = false;
        }

        internal void ShowMenu(int x, int y)
        {
            ShellMenu.Show(x, y);
        }

        #endregion Menus
    }

    #endregion SplashHost class

    #region TaskbarHost class

    internal partial class TaskbarHost
    {
        #region Fields

        private TaskbarWindow _taskbarWindow;
        private ExecutableInfo[] _executables;
        /// <summary>
        /// The plugin hosts of the enabled Today items, in sorted order; an owner-draw message's
        /// itemID indexes this array.
        /// </summary>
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
            this.LoadItems();
        }

        #endregion Constructors

        #region Finalizer

        ~TaskbarHost()
        {
            // Unloads the plugins only if loading finished.
            this.UnloadItems();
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
                // Measure and draw messages are answered by the host; every message still reaches
                // the base window procedure.
                switch (msg.Msg)
                {
                    case NativeMethods.MeasureItemMessage:
                        this._parent.MeasureItem(ref msg);
                        break;
                    case NativeMethods.DrawItemMessage:
                        this._parent.DrawItem(ref msg);
                        break;
                }

                base.WndProc(ref msg);
            }
        }

        #endregion TaskbarWindow class

        #region Methods

        // each enabled item of the device's Today item list, in its order, in a PluginHost that GlobalState puts on the desktop
        private void LoadItems()
        {
            this._taskbarWindow = new TaskbarWindow(this);
            // The message window's handle is passed to native code before any item is loaded.
            NativeMethods.SetGlobalMessageHandler(this._taskbarWindow.Hwnd);
            // GlobalState's item list is emptied, so only the items loaded below remain in it.
            GlobalState.Instance.Clear();
            Microsoft.Win32.RegistryKey list = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Today\Items");
            ArrayList items = new ArrayList();
            // A missing Today key gives no names, so no items and an empty plugin array.
            foreach (String name in list == null ? new String[0] : list.GetSubKeyNames())
            {
                Microsoft.Win32.RegistryKey key = list.OpenSubKey(name);
                items.Add(new TodayListItem(key, name));
                // Each subkey is closed once TodayListItem has read it.
                key.Close();
            }
            if (list != null)
            {
                list.Close();
            }
            // ArrayList.Sort uses TodayListItem's own comparison. _todayItems holds every item,
            // enabled or not.
            items.Sort();
            this._todayItems = (TodayListItem[])items.ToArray(typeof(TodayListItem));
            ArrayList plugins = new ArrayList();
            foreach (TodayListItem item in this._todayItems)
            {
                // Disabled items get no host, so a plugin's index counts only enabled items. With
                // A enabled, B disabled and C enabled, C's host is at index 1.
                if (item.IsEnabled)
                {
                    PluginHost host = new PluginHost();
                    host.Load(item);
                    item.Host = host;
                    plugins.Add(host);
                    GlobalState.Instance.Add(item);
                }
            }
            this._plugins = (PluginHost[])plugins.ToArray(typeof(PluginHost));
            // Marks loading as complete, so UnloadItems runs its cleanup only once.
            this._started = true;
        }

        private void UnloadItems()
        {
            if (this._started)
            {
                // The native hook list is reset before the hosts unload.
                NativeMethods.ResetTodayHookList();
                foreach (PluginHost host in this._plugins)
                {
                    host.Unload();
                }
                this._started = false;
            }
        }

        // WM_MEASUREITEM: the item itemID gets its host's width and height
        private void MeasureItem(ref Microsoft.WindowsCE.Forms.Message msg)
        {
            // MEASUREITEMSTRUCT: itemID at byte 8 picks the plugin, and itemWidth at 12 and
            // itemHeight at 16 receive the host's size. An itemID outside the array throws
            // IndexOutOfRangeException.
            PluginHost host = this._plugins[System.Runtime.InteropServices.Marshal.ReadInt32(msg.LParam, 8)];
            System.Runtime.InteropServices.Marshal.WriteInt32(msg.LParam, 12, host.Width);
            System.Runtime.InteropServices.Marshal.WriteInt32(msg.LParam, 16, host.Height);
            // Returning 1 (TRUE) reports the message as handled.
            msg.Result = new IntPtr(1);
        }

        // WM_DRAWITEM: its host fills the item's background (1125; hDC, rcItem, itemData are a WindowRegionInfo)
        private void DrawItem(ref Microsoft.WindowsCE.Forms.Message msg)
        {
            PluginHost host = this._plugins[System.Runtime.InteropServices.Marshal.ReadInt32(msg.LParam, 8)];
            // In DRAWITEMSTRUCT, the five 4-byte fields from CtlType to itemState end at byte 20.
            // hwndItem follows, padded to 8 bytes on 64-bit, so 20 + padding + pointer size points
            // at hDC. On 32-bit that is 20 + 0 + 4 = 24.
            IntPtr region = new IntPtr(msg.LParam.ToInt64() + 20 + (IntPtr.Size == 8 ? 4 : 0) + IntPtr.Size);
            // The host's own window gets that pointer as lParam and does the filling.
            Microsoft.WindowsCE.Forms.Message fill = Microsoft.WindowsCE.Forms.Message.Create(host.MessageHandle, NativeMethods.TodayItemBackgroundMessage, IntPtr.Zero, region);
            Microsoft.WindowsCE.Forms.MessageWindow.SendMessage(ref fill);
            msg.Result = new IntPtr(1);
        }

        #endregion Methods
    }

    #endregion TaskbarHost class

    #region TaskbarControl class

    internal partial class TaskbarControl : OwnerDrawnControl, IPaintable
    {
        #region Fields

        /// <summary>
        /// Owns CachedImage, the full menu rendering that OnPaint builds once and copies from
        /// afterwards. RedrawMenu sets it to null to force a rebuild.
        /// </summary>
        private HostWindow _hostWindow;
        /// <summary>
        /// These ImageButtons hold text and bounds for the menu: Tag names the Texts key, Text is
        /// the shown label, and Bounds is the drawn and hit area.
        /// </summary>
        private ImageButton _exitButton;
        private ImageButton _turnOffButton;
        private ImageButton _myDocumentsButton;
        private ImageButton _myDeviceButton;
        private ImageButton _controlPanelButton;
        private ImageButton _helpButton;
        private ImageButton _findButton;
        private ImageButton _runButton;
        /// <summary>
        /// Holds the owner's name and the area whose tap opens the settings screen.
        /// </summary>
        private Label _titleLabel;
        private Rectangle _titleBounds;
        /// <summary>
        /// Items 1–4 are the fast links and items 5–7 the recent links.
        /// </summary>
        private ShellItem _item1;
        private ShellItem _item2;
        private ShellItem _item3;
        private ShellItem _item4;
        private ShellItem _item5;
        private ShellItem _item6;
        private ShellItem _item7;
        /// <summary>
        /// The All Programs entry.
        /// </summary>
        private ImageButton _extraButton;
        /// <summary>
        /// The colour set captured in LoadEntries. Painting uses it, so a theme change shows after
        /// the next load.
        /// </summary>
        private IColorSet _colors;
        /// <summary>
        /// The highlighted entry's TabID; StartButton highlights none.
        /// </summary>
        private eXPerience.TabID _currentTab;
        private TabManager _tabManager;
        /// <summary>
        /// Runs on every Visible change: LoadEntries first, then ShowStartButton.
        /// </summary>
        private RefreshHandler _visibleChanged;
        /// <summary>
        /// A shared brush and pen, recoloured before each drawing step and disposed by the
        /// finalizer.
        /// </summary>
        private SolidBrush _textBrush = new SolidBrush(Color.Black);
        private Pen _linePen = new Pen(Color.Black);
        /// <summary>
        /// Pressed flags set on mouse-down and consumed by the next mouse-up, which acts on the
        /// first flag that is set.
        /// </summary>
        private Boolean _allProgramsPressed = false;
        private Boolean _myDocumentsPressed = false;
        private Boolean _myDevicePressed = false;
        private Boolean _controlPanelPressed = false;
        private Boolean _helpPressed = false;
        private Boolean _findPressed = false;
        private Boolean _runPressed = false;
        private Boolean _exitPressed = false;
        private Boolean _turnOffPressed = false;
        private Boolean _userNamePressed = false;
        private Boolean _item1Pressed = false;
        private Boolean _item2Pressed = false;
        private Boolean _item3Pressed = false;
        private Boolean _item4Pressed = false;
        private Boolean _item5Pressed = false;
        private Boolean _item6Pressed = false;
        private Boolean _item7Pressed = false;
        /// <summary>
        /// The next paint draws only the pressed links over the screen, bypassing the cache.
        /// </summary>
        private Boolean _repaintPressed = false;
        /// <summary>
        /// The next paint rebuilds the cached rendering to show a changed highlight.
        /// </summary>
        private Boolean _repaintOverlay = false;

        /// <summary>
        /// The single start menu, built when the class is first used.
        /// </summary>
        private static readonly TaskbarControl _instance = new TaskbarControl();

        #endregion Fields

        #region Constructors

        private TaskbarControl()
        {
            // Order matters. LoadEntries uses the host window and the buttons made by
            // CreateButtons, and it leaves the menu laid out. From here on the tab manager
            // receives the store's key presses.
            this._hostWindow = new HostWindow(this, this);
            this._tabManager = new TabManager();
            AppSettings.Store.KeyDown += new KeyEventHandler(this._tabManager.HandleKeyDown);
            this.CreateButtons();
            this.LoadEntries();
        }

        #endregion Constructors

        #region Finalizer

        ~TaskbarControl()
        {
            this.DisposePenAndBrush();
        }

        #endregion Finalizer

        #region Properties

        /// <summary>
        /// Each set, showing or hiding, reloads the entries: registry links, layout, colours, and a
        /// highlight reset to StartButton. It also updates the taskbar's start button.
        /// </summary>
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
            // A pressed link is drawn straight over what is on screen. The next Invalidate
            // repaints from the unchanged cache and removes it.
            if (this._repaintPressed)
            {
                this._repaintPressed = false;
                this.DrawPressedLinks(e.Graphics);
                return;
            }
            // RedrawMenu clears the cache and calls OnPaint again, which then takes the full path
            // below.
            if (this._repaintOverlay)
            {
                this.RedrawMenu(e.Graphics);
                return;
            }

            Bitmap bitmap = null;
            Graphics graphics = null;

            // Built only when no cached rendering exists; after that, every paint copies the
            // cached bitmap.
            if (this._hostWindow.CachedImage == null)
            {
                bitmap = new Bitmap(base.ClientSize.Width, base.ClientSize.Height);
                graphics = Graphics.FromImage(bitmap);

                // Bands and columns go first; separators, the liner and the border go over them;
                // links and buttons go last.
                this.DrawTopBand(graphics);
                this.DrawUserName(graphics, false);
                this.DrawLeftColumn(graphics);
                this.DrawRightColumn(graphics);
                this.DrawLeftSeparators(graphics);
                this.DrawRightSeparators(graphics);
                this.DrawBottomBand(graphics);
                this.DrawTopLiner(graphics);
                this.DrawBorder(graphics);

                this.DrawLink(graphics, this._item1, false);
                this.DrawLink(graphics, this._item2, false);
                this.DrawLink(graphics, this._item3, false);
                this.DrawLink(graphics, this._item4, false);
                this.DrawLink(graphics, this._item5, false);
                this.DrawLink(graphics, this._item6, false);
                this.DrawLink(graphics, this._item7, false);

                this.DrawAllProgramsButton(graphics, false);
                this.DrawMyDocumentsButton(graphics, false);
                this.DrawMyDeviceButton(graphics, false);
                this.DrawControlPanelButton(graphics, false);
                this.DrawHelpButton(graphics, false);
                this.DrawFindButton(graphics, false);
                this.DrawRunButton(graphics, false);
                this.DrawExitButton(graphics, false);
                this.DrawTurnOffButton(graphics, false);

                // The bitmap now belongs to the host window and is not disposed here; only its
                // Graphics is.
                this._hostWindow.CachedImage = bitmap;
            }

            // Only the clip rectangle is copied from the cache.
            e.Graphics.DrawImage(this._hostWindow.CachedImage, e.ClipRectangle, e.ClipRectangle, System.Drawing.GraphicsUnit.Pixel);

            if (graphics != null)
            {
                graphics.Dispose();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // pressed shell items are painted on the next refresh
            if (AppSettings.HitTest(this._item1.Bounds, e.X, e.Y))
            {
                // Links are checked first, in order, and the first that contains the point wins.
                // The link launches on mouse-up.
                this._item1Pressed = true;
                this._repaintPressed = true;
                Refresh();
                return;
            }
            if (AppSettings.HitTest(this._item2.Bounds, e.X, e.Y))
            {
                this._item2Pressed = true;
                this._repaintPressed = true;
                Refresh();
                return;
            }
            if (AppSettings.HitTest(this._item3.Bounds, e.X, e.Y))
            {
                this._item3Pressed = true;
                this._repaintPressed = true;
                Refresh();
                return;
            }
            if (AppSettings.HitTest(this._item4.Bounds, e.X, e.Y))
            {
                this._item4Pressed = true;
                this._repaintPressed = true;
                Refresh();
                return;
            }
            if (AppSettings.HitTest(this._item5.Bounds, e.X, e.Y))
            {
                this._item5Pressed = true;
                this._repaintPressed = true;
                Refresh();
                return;
            }
            if (AppSettings.HitTest(this._item6.Bounds, e.X, e.Y))
            {
                this._item6Pressed = true;
                this._repaintPressed = true;
                Refresh();
                return;
            }
            if (AppSettings.HitTest(this._item7.Bounds, e.X, e.Y))
            {
                this._item7Pressed = true;
                this._repaintPressed = true;
                Refresh();
                return;
            }

            // buttons act right away
            if (AppSettings.HitTest(this._titleLabel.Bounds, e.X, e.Y))
            {
                // The owner name opens the settings on the press itself; no pressed look is drawn.
                this.ShowSettings();
                return;
            }
            if (AppSettings.HitTest(this._myDocumentsButton.Bounds, e.X, e.Y))
            {
                this.PressMyDocuments();
                return;
            }
            if (AppSettings.HitTest(this._myDeviceButton.Bounds, e.X, e.Y))
            {
                this.PressMyDevice();
                return;
            }
            if (AppSettings.HitTest(this._controlPanelButton.Bounds, e.X, e.Y))
            {
                this.PressControlPanel();
                return;
            }
            if (AppSettings.HitTest(this._helpButton.Bounds, e.X, e.Y))
            {
                this.PressHelp();
                return;
            }
            if (AppSettings.HitTest(this._findButton.Bounds, e.X, e.Y))
            {
                this.PressFind();
                return;
            }
            if (AppSettings.HitTest(this._runButton.Bounds, e.X, e.Y))
            {
                this.PressRun();
                return;
            }
            if (AppSettings.HitTest(this._extraButton.Bounds, e.X, e.Y))
            {
                // _extraButton is the All Programs entry.
                this.PressAllPrograms();
                return;
            }
            if (AppSettings.HitTest(this._exitButton.Bounds, e.X, e.Y))
            {
                this.PressExit();
                return;
            }
            if (AppSettings.HitTest(this._turnOffButton.Bounds, e.X, e.Y))
            {
                this.PressTurnOff();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Only the first flag that is set acts, and its branch clears it.
            if (this._item1Pressed)
            {
                this._item1Pressed = false;
                this._item1.Launch();
            }
            else if (this._item2Pressed)
            {
                this._item2Pressed = false;
                this._item2.Launch();
            }
            else if (this._item3Pressed)
            {
                this._item3Pressed = false;
                this._item3.Launch();
            }
            else if (this._item4Pressed)
            {
                this._item4Pressed = false;
                this._item4.Launch();
            }
            else if (this._item5Pressed)
            {
                this._item5Pressed = false;
                this._item5.Launch();
                // Recent links (items 5–7) move to the front of the recent list when opened; fast
                // links 1–4 keep their places.
                this.AddRecentLink(this._item5.Target);
            }
            else if (this._item6Pressed)
            {
                this._item6Pressed = false;
                this._item6.Launch();
                this.AddRecentLink(this._item6.Target);
            }
            else if (this._item7Pressed)
            {
                this._item7Pressed = false;
                this._item7.Launch();
                this.AddRecentLink(this._item7.Target);
            }
            else if (this._allProgramsPressed)
            {
                this._allProgramsPressed = false;
                this.ShowAllPrograms();
            }
            else if (this._myDocumentsPressed)
            {
                this._myDocumentsPressed = false;
                this.OpenMyDocuments();
            }
            else if (this._myDevicePressed)
            {
                this._myDevicePressed = false;
                this.OpenMyDevice();
            }
            else if (this._controlPanelPressed)
            {
                this.OpenControlPanel();
                this._controlPanelPressed = false;
            }
            else if (this._helpPressed)
            {
                this._helpPressed = false;
                this.OpenHelp();
            }
            else if (this._findPressed)
            {
                this._findPressed = false;
                this.OpenFind();
            }
            else if (this._runPressed)
            {
                this._runPressed = false;
                this.ShowRun();
            }
            else if (this._exitPressed)
            {
                this.CloseShell();
                this._exitPressed = false;
            }
            else if (this._turnOffPressed)
            {
                this._turnOffPressed = false;
                this.ShowTurnOffMenu();
            }
            else if (this._userNamePressed)
            {
                this._userNamePressed = false;
            }

            // Repaints from the cache, which removes any link drawn by the pressed-only paint.
            base.Invalidate();
        }

        #endregion Events

        #region Nested types

        private delegate void RefreshHandler();

        #endregion Nested types

        #region Properties

        // sizes at 240 dots; VGA doubles them
        private const int MenuWidth = 224, TopHeight = 28, BottomHeight = 33, RowHeight = 20, GapHeight = 5;

        internal static TaskbarControl Instance
        {
            get
            {
                return _instance;
            }
        }

        // the highlighted entry; entries the menu does not show are refused
        internal eXPerience.TabID CurrentTab
        {
            get
            {
                return this._currentTab;
            }
            set
            {
                // StartButton is always accepted. Any other id past PowerOff, or whose entry has
                // empty bounds (an unset link), is ignored. MoveSelection relies on this to skip
                // entries.
                if (value != eXPerience.TabID.StartButton && (value > eXPerience.TabID.PowerOff || this.Entries[(int)value].IsEmpty))
                {
                    return;
                }
                this._currentTab = value;
                // The highlight lives in the cached image, so the repaint must rebuild it.
                this._repaintOverlay = true;
                Refresh();
            }
        }

        // the entries' bounds by TabID, StartButton to PowerOff (empty: not shown)
        private Rectangle[] Entries
        {
            get
            {
                // Indexed by (int)TabID, so this order must follow the enum. The first and
                // seventeenth entries are always empty. The array is built anew from the current
                // bounds on every call.
                return new Rectangle[] { Rectangle.Empty, this._titleLabel.Bounds, this._item1.Bounds, this._item2.Bounds, this._item3.Bounds, this._item4.Bounds, this._item5.Bounds, this._item6.Bounds, this._item7.Bounds, this._extraButton.Bounds, this._myDocumentsButton.Bounds, this._myDeviceButton.Bounds, this._controlPanelButton.Bounds, this._helpButton.Bounds, this._findButton.Bounds, this._runButton.Bounds, Rectangle.Empty, this._exitButton.Bounds, this._turnOffButton.Bounds };
            }
        }

        #endregion Properties

        #region Methods

        // an entry acts as a tap on it; the power choices act at once
        internal void Activate(eXPerience.TabID tabID)
        {
            // Ids past PowerOff have no entry and get empty bounds.
            Rectangle bounds = tabID > eXPerience.TabID.PowerOff ? Rectangle.Empty : this.Entries[(int)tabID];
            // A synthetic left tap one pixel inside the entry's corner, so the hit tests in
            // OnMouseDown find the entry.
            MouseEventArgs tap = new MouseEventArgs(MouseButtons.Left, 1, bounds.X + 1, bounds.Y + 1, 0);
            switch (tabID)
            {
                // The power choices act at once, without a tap; HardReset asks for the password
                // first.
                case eXPerience.TabID.SafeExit: ShellUtility.SafeExit(); return;
                case eXPerience.TabID.SoftReset: ShellUtility.SoftReset(); return;
                case eXPerience.TabID.HardReset: this.AskText(tabID); return;
            }
            // An entry with no bounds just closes the menu. That covers StartButton, an unset link
            // and any id past PowerOff.
            if (bounds.IsEmpty)
            {
                this.Visible = false;
                return;
            }
            // Down, then up: the same path a real tap takes, showing the pressed look and then
            // running the action.
            this.OnMouseDown(tap);
            this.OnMouseUp(tap);
        }

        private void CreateButtons()
        {
            // Tag holds each button's Texts key; LoadEntries looks up the shown label from it.
            String[] texts = new String[] { ShellMenu.ExitLabel, "Turn Off", "My Documents", "My Device", "Control Panel", "Help", "Find", "Run", "All Programs" };
            ImageButton[] buttons = new ImageButton[texts.Length];
            for (int i = 0; i < texts.Length; i++)
            {
                buttons[i] = new ImageButton();
                buttons[i].Tag = texts[i];
            }
            this._exitButton = buttons[0];
            this._turnOffButton = buttons[1];
            this._myDocumentsButton = buttons[2];
            this._myDeviceButton = buttons[3];
            this._controlPanelButton = buttons[4];
            this._helpButton = buttons[5];
            this._findButton = buttons[6];
            this._runButton = buttons[7];
            this._extraButton = buttons[8];
            this._titleLabel = new Label();
            // Set through base, so the Visible handlers, which are not yet assigned, do not fire.
            base.Visible = false;
            // Every later Visible change reloads the entries and updates the start button.
            this._visibleChanged = new RefreshHandler(this.LoadEntries);
            this._visibleChanged += new RefreshHandler(this.ShowStartButton);
            // The menu lives among the store's controls, hidden until it is shown.
            AppSettings.Store.Controls.Add(this);
        }

        // the taskbar's start button shows pressed while the menu is open
        private void ShowStartButton()
        {
            // Mirrors the menu's visibility on the taskbar's start button.
            AppSettings.Store.Desktop.Taskbar.ShowPressed(base.Visible);
        }

        // owner name, links (fast links default to the taskbar's), the buttons' texts (Texts page), layout, theme colours
        private void LoadEntries()
        {
            // The scale factor is the smaller screen side divided by 240, at least 1. A 240 × 320
            // screen gives 1 and a 480 × 640 screen gives 2.
            int s = Math.Max(1, Math.Min(AppSettings.ScreenWidth, AppSettings.ScreenHeight) / 240);
            // At s = 1: width 224, row 20, gap 5, a left column 224 × 11 / 20 = 123 wide, and
            // links starting at y 30.
            int width = MenuWidth * s, row = RowHeight * s, gap = GapHeight * s, left = width * 11 / 20, top = (TopHeight + 2) * s;
            ArrayList fastLinks = AppSettings.Store.Settings.FastLinks.Links;
            ShellItem[] items = new ShellItem[7];
            ImageButton[] buttons = new ImageButton[] { this._myDocumentsButton, this._myDeviceButton, this._controlPanelButton, this._helpButton, this._findButton, this._runButton };
            // The owner name from the registry, or Owner when the value is missing.
            this._titleLabel.Text = (String)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\ControlPanel\Owner", "Name", null) ?? "Owner";
            Microsoft.Win32.RegistryKey key = AppSettings.OpenSettingsKey();
            for (int i = 0; i < 7; i++)
            {
                // Items 0–3 read StartFastLink1–4, defaulting to the matching FastLinks entry or
                // an empty string. Items 4–6 read StartRecentLink1–3, defaulting to empty.
                String target = (String)key.GetValue(i < 4 ? "StartFastLink" + (i + 1) : "StartRecentLink" + (i - 3), i < 4 && i < fastLinks.Count ? fastLinks[i].ToString() : "");
                // An empty target gets Rectangle.Empty, which hides the link. At s = 1 the fast
                // links sit at y 30, 50, 70 and 90, and the recent links one gap lower at 115, 135
                // and 155, each 123 × 20. A target that is an existing folder opens as Folder.
                items[i] = new ShellItem(target, "", Directory.Exists(target) ? eXPerience.ExecutableTypes.Folder : eXPerience.ExecutableTypes.File, target.Length == 0 ? Rectangle.Empty : new Rectangle(0, top + i * row + (i < 4 ? 0 : gap), left, row));
            }
            key.Close();
            this._item1 = items[0];
            this._item2 = items[1];
            this._item3 = items[2];
            this._item4 = items[3];
            this._item5 = items[4];
            this._item6 = items[5];
            this._item7 = items[6];
            foreach (ImageButton button in new ImageButton[] { this._exitButton, this._turnOffButton, this._myDocumentsButton, this._myDeviceButton, this._controlPanelButton, this._helpButton, this._findButton, this._runButton, this._extraButton })
            {
                // Each button's label is looked up in the Texts page by its Tag.
                button.Text = AppSettings.Store.Settings.Texts[(String)button.Tag];
            }
            for (int i = 0; i < buttons.Length; i++)
            {
                // The right column is at x 123 and 101 wide at s = 1. Gaps are added after the
                // second and third buttons, giving y 32, 52, 77, 102, 122 and 142.
                buttons[i].Bounds = new Rectangle(left, top + 2 * s + i * row + Math.Min(2, Math.Max(0, i - 1)) * gap, width - left, row);
            }
            // The height at s = 1 is 30 + 160 + 10 + 35 = 235.
            this.Size = new Size(width, top + 8 * row + 2 * gap + (2 + BottomHeight) * s);
            this._titleBounds = new Rectangle(0, 0, width, TopHeight * s);
            this._titleLabel.Bounds = new Rectangle(4 * s, 2 * s, width - 8 * s, (TopHeight - 4) * s);
            // All Programs sits below the recent links: y = 30 + 140 + 10 = 180.
            this._extraButton.Bounds = new Rectangle(0, top + 7 * row + 2 * gap, left, row);
            // Exit and Turn Off sit in the bottom band, aligned right. At s = 1 Exit is (112, 208,
            // 52, 22) and Turn Off is (166, 208, 54, 22).
            this._exitButton.Bounds = new Rectangle(width - 112 * s, this.Height - (BottomHeight - 6) * s, 52 * s, 22 * s);
            this._turnOffButton.Bounds = new Rectangle(width - 58 * s, this._exitButton.Top, 54 * s, 22 * s);
            this._colors = AppSettings.Store.Settings.ColorThemes.AppliedColors;
            // Each load resets the highlight to none.
            this._currentTab = eXPerience.TabID.StartButton;
            this._hostWindow.Invalidate();
        }

        private void DisposePenAndBrush()
        {
            this._textBrush.Dispose();
            this._linePen.Dispose();
        }

        #endregion Methods

        #region Painting

        private void DrawPressedLinks(Graphics g)
        {
            // Parallel arrays: pressed[i] belongs to items[i].
            Boolean[] pressed = new Boolean[] { this._item1Pressed, this._item2Pressed, this._item3Pressed, this._item4Pressed, this._item5Pressed, this._item6Pressed, this._item7Pressed };
            ShellItem[] items = new ShellItem[] { this._item1, this._item2, this._item3, this._item4, this._item5, this._item6, this._item7 };
            for (int i = 0; i < items.Length; i++)
            {
                if (pressed[i])
                {
                    this.DrawLink(g, items[i], true);
                }
            }
        }

        // the menu again, its highlighted entry changed (DrawEntry)
        private void RedrawMenu(Graphics g)
        {
            this._repaintOverlay = false;
            // The flag is reset first, so the nested OnPaint does not come back here. With the
            // cache cleared, it takes the full path.
            this._hostWindow.CachedImage = null;
            this.OnPaint(new PaintEventArgs(g, base.ClientRectangle));
        }

        // the top band's 27 lines; the bottom band's 33
        private void DrawTopBand(Graphics g)
        {
            // The scale is recovered from the width: 224 gives 1 and 448 gives 2.
            int s = this.Width / MenuWidth;
            // 27 stripes of s pixels each, coloured from StartPopupTop1 on. At s = 1 they cover y
            // 0–26, and the liner takes y 27.
            for (int i = 0; i < 27; i++)
            {
                this._textBrush.Color = this._colors[eXPerience.ThemeColors.StartPopupTop1 + i];
                g.FillRectangle(this._textBrush, 0, i * s, this.Width, s);
            }
        }

        private void DrawBottomBand(Graphics g)
        {
            int s = this.Width / MenuWidth;
            for (int i = 0; i < BottomHeight; i++)
            {
                this._textBrush.Color = this._colors[eXPerience.ThemeColors.StartPopupBottom1 + i];
                // Stripe i starts (33 - i) × s above the bottom, so stripe 0 is at Height - 33s
                // and the last at Height - s.
                g.FillRectangle(this._textBrush, 0, this.Height - (BottomHeight - i) * s, this.Width, s);
            }
        }

        private void DrawTopLiner(Graphics g)
        {
            this._linePen.Color = this._colors[eXPerience.ThemeColors.StartPopupTopLiner];
            // The line is the last pixel row of the title band.
            g.DrawLine(this._linePen, 0, this._titleBounds.Bottom - 1, this.Width, this._titleBounds.Bottom - 1);
        }

        private void DrawBorder(Graphics g)
        {
            this._linePen.Color = this._colors[eXPerience.ThemeColors.DialogBorder];
            // The border is drawn after the bands and columns, so it stays on top.
            g.DrawRectangle(this._linePen, 0, 0, this.Width - 1, this.Height - 1);
        }

        private void DrawLeftColumn(Graphics g)
        {
            this._textBrush.Color = this._colors[eXPerience.ThemeColors.StartPopupLeft];
            // The left column runs from under the title band to the right column's left edge; the
            // bitmap clips the oversized height.
            g.FillRectangle(this._textBrush, 0, this._titleBounds.Bottom, this._myDocumentsButton.Left, this.Height);
        }

        private void DrawRightColumn(Graphics g)
        {
            this._textBrush.Color = this._colors[eXPerience.ThemeColors.StartPopupRight];
            g.FillRectangle(this._textBrush, this._myDocumentsButton.Left, this._titleBounds.Bottom, this.Width, this.Height);
            this._linePen.Color = this._colors[eXPerience.ThemeColors.StartPopupRightBorder];
            // A vertical border line along the right column's left edge.
            g.DrawLine(this._linePen, this._myDocumentsButton.Left, this._titleBounds.Bottom, this._myDocumentsButton.Left, this.Height);
        }

        // separators: left column, right column
        private void DrawLeftSeparators(Graphics g)
        {
            // The first line is 1/8 of a row above All Programs and the second is 13/4 rows
            // higher, between the fast and recent links. At s = 1: 180 - 2 = 178, then 178 - 65 =
            // 113, inside the 110–115 gap.
            int y = this._extraButton.Top - this._extraButton.Height / 8;
            this._linePen.Color = this._colors[eXPerience.ThemeColors.StartPopupLeftSeparator];
            g.DrawLine(this._linePen, 4, y, this._extraButton.Right - 4, y);
            y -= this._extraButton.Height * 13 / 4;
            g.DrawLine(this._linePen, 4, y, this._extraButton.Right - 4, y);
        }

        private void DrawRightSeparators(Graphics g)
        {
            // The lines are 1/8 of a row below My Device and Control Panel, in the gaps before the
            // next button; at s = 1 they are at y 74 and 99.
            int y = this._myDeviceButton.Bottom + this._myDeviceButton.Height / 8;
            this._linePen.Color = this._colors[eXPerience.ThemeColors.StartPopupRightSeparator];
            g.DrawLine(this._linePen, this._myDeviceButton.Left + 4, y, this._myDeviceButton.Right - 4, y);
            y = this._controlPanelButton.Bottom + this._controlPanelButton.Height / 8;
            g.DrawLine(this._linePen, this._controlPanelButton.Left + 4, y, this._controlPanelButton.Right - 4, y);
        }

        private void DrawLink(Graphics g, ShellItem item, Boolean pressed)
        {
            // Links with no target, and so empty bounds, are skipped.
            if (!item.Bounds.IsEmpty)
            {
                this.DrawEntry(g, item.Bounds, item.Text, item.SmallIcon, 1, pressed, AppSettings.SmallFont);
            }
        }

        private void DrawAllProgramsButton(Graphics g, Boolean pressed)
        {
            Rectangle bounds = this._extraButton.Bounds;
            // A right-pointing triangle one row height from the right edge. At s = 1: x 103, y
            // 190, d 5, giving points (103,185), (103,195) and (108,190).
            int x = bounds.Right - bounds.Height, y = bounds.Top + bounds.Height / 2, d = bounds.Height / 4;
            this.DrawEntry(g, bounds, this._extraButton.Text, null, 1, pressed, AppSettings.SmallBoldFont);
            // Drawn after DrawEntry, so the brush still holds the entry's text colour.
            g.FillPolygon(this._textBrush, new Point[] { new Point(x, y - d), new Point(x, y + d), new Point(x + d, y) });
        }

        private void DrawMyDocumentsButton(Graphics g, Boolean pressed)
        {
            this.DrawButton(g, this._myDocumentsButton, 2, pressed);
        }

        private void DrawMyDeviceButton(Graphics g, Boolean pressed)
        {
            this.DrawButton(g, this._myDeviceButton, 2, pressed);
        }

        private void DrawControlPanelButton(Graphics g, Boolean pressed)
        {
            this.DrawButton(g, this._controlPanelButton, 2, pressed);
        }

        private void DrawHelpButton(Graphics g, Boolean pressed)
        {
            this.DrawButton(g, this._helpButton, 2, pressed);
        }

        private void DrawFindButton(Graphics g, Boolean pressed)
        {
            this.DrawButton(g, this._findButton, 2, pressed);
        }

        private void DrawRunButton(Graphics g, Boolean pressed)
        {
            this.DrawButton(g, this._runButton, 2, pressed);
        }

        private void DrawExitButton(Graphics g, Boolean pressed)
        {
            // Exit and Turn Off use group 0, the band colours.
            this.DrawButton(g, this._exitButton, 0, pressed);
        }

        private void DrawTurnOffButton(Graphics g, Boolean pressed)
        {
            this.DrawButton(g, this._turnOffButton, 0, pressed);
        }

        private void DrawButton(Graphics g, ImageButton button, int group, Boolean pressed)
        {
            this.DrawEntry(g, button.Bounds, button.Text, null, group, pressed, AppSettings.SmallFont);
        }

        private void DrawUserName(Graphics g, Boolean selected)
        {
            // Highlighted only through CurrentTab, because selected is passed false.
            this.DrawEntry(g, this._titleLabel.Bounds, this._titleLabel.Text, null, 0, selected, AppSettings.MediumBoldFont);
        }

        // group 0: the bands, 1: left column, 2: right column; pressed or highlighted (CurrentTab)
        private void DrawEntry(Graphics g, Rectangle bounds, String text, Image icon, int group, Boolean pressed, Font font)
        {
            // The icon side is 4/5 of the row height and the text starts 1/5 in, so a 20-pixel row
            // gives a 16-pixel icon at x + 4.
            int size = bounds.Height * 4 / 5, x = bounds.X + bounds.Height / 5;
            // An entry also draws as highlighted when its bounds equal the current tab's bounds.
            pressed |= bounds == this.Entries[(int)this._currentTab];
            // Selected colours alternate by group: the background is StartPopupSelectedBackground1
            // + 2 × group and its text colour follows it. Unselected text is StartPopupTextGroup1
            // + group.
            this._textBrush.Color = this._colors[eXPerience.ThemeColors.StartPopupSelectedBackground1 + 2 * group];
            if (pressed)
            {
                g.FillRectangle(this._textBrush, bounds);
            }
            if (icon != null)
            {
                g.DrawImage(icon, new Rectangle(x, bounds.Y + bounds.Height / 10, size, size), 0, 0, icon.Width, icon.Height, GraphicsUnit.Pixel, AppSettings.ColorKeyAttributes);
                // With an icon, the text moves one row height further right, which is 24 pixels
                // past the left edge at height 20.
                x += bounds.Height;
            }
            this._textBrush.Color = this._colors[pressed ? eXPerience.ThemeColors.StartPopupSelectedText1 + 2 * group : eXPerience.ThemeColors.StartPopupTextGroup1 + group];
            float height = g.MeasureString(text, font).Height;
            // The text is centred vertically from its measured height and clipped at the entry's
            // right edge.
            g.DrawString(text, font, this._textBrush, new RectangleF(x, bounds.Y + (bounds.Height - height) / 2, bounds.Right - x, height));
        }

        public void PaintContent(Graphics g, Rectangle RotatedArea)
        {
            // Lets the host window paint the menu into any Graphics and area it chooses.
            this.OnPaint(new PaintEventArgs(g, RotatedArea));
        }

        // the arrow keys reach TabManager.HandleKeyDown instead of moving the focus
        protected override Boolean IsInputKey(Keys keyData)
        {
            return true;
        }

        #endregion Painting

        #region Taps

        private void ShowSettings()
        {
            // The following mouse-up clears the flag and runs no other action.
            this._userNamePressed = true;
            this.Visible = false;
            SettingsForm.Instance.ShowScreen();
        }

        // buttons show pressed, then act in OnMouseUp
        private void PressMyDocuments()
        {
            this._myDocumentsPressed = true;
            // Setting CurrentTab repaints with the button highlighted.
            this.CurrentTab = eXPerience.TabID.MyDocuments;
        }

        private void PressMyDevice()
        {
            this._myDevicePressed = true;
            this.CurrentTab = eXPerience.TabID.MyDevice;
        }

        private void PressControlPanel()
        {
            this._controlPanelPressed = true;
            this.CurrentTab = eXPerience.TabID.ControlPanel;
        }

        private void PressHelp()
        {
            this._helpPressed = true;
            this.CurrentTab = eXPerience.TabID.Help;
        }

        private void PressFind()
        {
            this._findPressed = true;
            this.CurrentTab = eXPerience.TabID.Find;
        }

        private void PressRun()
        {
            this._runPressed = true;
            this.CurrentTab = eXPerience.TabID.Run;
        }

        private void PressAllPrograms()
        {
            this._allProgramsPressed = true;
            this.CurrentTab = eXPerience.TabID.AllPrograms;
        }

        private void PressExit()
        {
            this._exitPressed = true;
            this.CurrentTab = eXPerience.TabID.Exit;
        }

        private void PressTurnOff()
        {
            this._turnOffPressed = true;
            this.CurrentTab = eXPerience.TabID.PowerOff;
        }

        // the target first among the recent links
        private void AddRecentLink(String target)
        {
            // The target first, then the three current recent links.
            ArrayList links = new ArrayList(new String[] { target, this._item5.Target, this._item6.Target, this._item7.Target });
            int last = links.LastIndexOf(target);
            // A target already among the recent links loses its older copy; otherwise the fourth
            // entry is dropped. With recent A, B, C, opening B gives B, A, C and opening D gives
            // D, A, B.
            links.RemoveAt(last > 0 ? last : 3);
            Microsoft.Win32.RegistryKey key = AppSettings.OpenSettingsKey();
            for (int i = 0; i < 3; i++)
            {
                key.SetValue("StartRecentLink" + (i + 1), links[i]);
            }
            key.Close();
            // Reloading shows the new order at once.
            this.LoadEntries();
        }

        // All Programs: pick one of the start menu folder's programs
        private void ShowAllPrograms()
        {
            Microsoft.Win32.RegistryKey key = AppSettings.OpenSettingsKey();
            String folder = Path.Combine(AppSettings.WindowsPath, "Start Menu");
            // StartMenuSource, default 0, picks the folder. ProgramsPath uses the Programs
            // subfolder; CustomPath uses the StartMenuPath value, defaulting to the Start Menu
            // folder; any other value uses the Start Menu folder.
            switch ((eXPerience.StartMenuSource)(int)key.GetValue("StartMenuSource", 0))
            {
                case eXPerience.StartMenuSource.ProgramsPath: folder = Path.Combine(folder, "Programs"); break;
                case eXPerience.StartMenuSource.CustomPath: folder = (String)key.GetValue("StartMenuPath", folder); break;
            }
            key.Close();
            ArrayList programs = new ArrayList();
            IntPtr menu = NativeMethods.CreatePopupMenu();
            // programs is filled in menu-id order, so id n maps to programs[n - 1].
            this.AddPrograms(new DirectoryInfo(folder), programs, menu);
            int pick = this.TrackMenu(menu, this._extraButton);
            // 0 means the menu was dismissed.
            if (pick > 0)
            {
                this.Open((String)programs[pick - 1], "", eXPerience.ExecutableTypes.File);
                // The chosen program also joins the recent links.
                this.AddRecentLink((String)programs[pick - 1]);
            }
        }

        // subfolders as submenus, then the programs (id: index + 1)
        private void AddPrograms(DirectoryInfo folder, ArrayList programs, IntPtr menu)
        {
            // A missing folder adds nothing; at the top level that gives an empty menu.
            if (!folder.Exists)
            {
                return;
            }
            FileInfo[] files = folder.GetFiles();
            DirectoryInfo[] folders = folder.GetDirectories();
            // Files and folders are each sorted by name, ignoring case.
            Array.Sort(files, new FileNameComparer());
            Array.Sort(folders, new FileNameComparer());
            foreach (DirectoryInfo child in folders)
            {
                IntPtr submenu = NativeMethods.CreatePopupMenu();
                // Submenus are filled recursively before they are attached. The shared programs
                // list keeps ids unique across all levels.
                this.AddPrograms(child, programs, submenu);
                // Flag 0x10 (MF_POPUP) makes the third argument the submenu's handle.
                NativeMethods.AppendMenu(menu, 0x10, submenu, child.Name);
            }
            foreach (FileInfo file in files)
            {
                programs.Add(file.FullName);
                // Flag 0 (MF_STRING). The id is the new list count, so the first program gets 1
                // and 0 stays free for no choice. Extensions are dropped from the shown names.
                NativeMethods.AppendMenu(menu, 0, (IntPtr)programs.Count, Path.GetFileNameWithoutExtension(file.Name));
            }
        }

        // the chosen entry's id, 0 for none; the menu closes
        private int TrackMenu(IntPtr menu, Control button)
        {
            // The menu opens at the button's top-right corner, converted to screen coordinates.
            Point point = this.PointToScreen(new Point(button.Right, button.Top));
            int pick = NativeMethods.TrackPopupMenuEx(menu, 0x100, point.X, point.Y, this.Handle, IntPtr.Zero); // TPM_RETURNCMD
            // DestroyMenu also destroys the attached submenus, so the whole tree goes with one
            // call.
            NativeMethods.DestroyMenu(menu);
            // Hiding the menu runs the Visible handlers, which reload the entries.
            this.Visible = false;
            return pick;
        }

        private void Open(String target, String arguments, eXPerience.ExecutableTypes type)
        {
            // A temporary ShellItem, so every open also hides the menu before launching.
            new ShellItem(target, arguments, type, Rectangle.Empty).Launch();
        }

        private void OpenMyDocuments()
        {
            this.Open(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "", eXPerience.ExecutableTypes.Folder);
        }

        private void OpenMyDevice()
        {
            this.Open(Path.DirectorySeparatorChar.ToString(), "", eXPerience.ExecutableTypes.Folder);
        }

        private void OpenControlPanel()
        {
            this.Open(Path.Combine(AppSettings.WindowsPath, "ctlpnl.exe"), "", eXPerience.ExecutableTypes.File);
        }

        private void OpenHelp()
        {
            this.Open(Path.Combine(AppSettings.WindowsPath, "peghelp.exe"), "", eXPerience.ExecutableTypes.File);
        }

        private void OpenFind()
        {
            this.Open(Path.Combine(AppSettings.WindowsPath, "shfind.exe"), "", eXPerience.ExecutableTypes.File);
        }

        private void ShowRun()
        {
            this.AskText(eXPerience.TabID.Run);
        }

        private void CloseShell()
        {
            AppSettings.Store.Close();
        }

        // Turn Off
        private void ShowTurnOffMenu()
        {
            String[] texts = new String[] { ShellMenu.PowerOffLabel, ShellMenu.SafeExitLabel, ShellMenu.SoftResetLabel, "Hard Reset" };
            IntPtr menu = NativeMethods.CreatePopupMenu();
            for (int i = 0; i < texts.Length; i++)
            {
                // Ids start at PowerOff and count up by one; each label is looked up in the Texts
                // page.
                NativeMethods.AppendMenu(menu, 0, (IntPtr)(int)(eXPerience.TabID.PowerOff + i), AppSettings.Store.Settings.Texts[texts[i]]);
            }
            int pick = this.TrackMenu(menu, this._turnOffButton);
            // PowerOff acts here, and any other choice goes to Activate, whose switch runs it. 0
            // (dismissed) does nothing.
            if (pick == (int)eXPerience.TabID.PowerOff)
            {
                ShellUtility.PowerOff();
            }
            else if (pick > 0)
            {
                this.Activate((eXPerience.TabID)pick);
            }
        }

        // a line to type into where the menu was: a command line (Run) or the password (Hard Reset)
        private void AskText(eXPerience.TabID tabID)
        {
            TextBox box = new TextBox();
            this.Visible = false;
            // The box covers the menu's title band, at the place where the menu stood.
            box.Bounds = new Rectangle(this.Left, this.Top, this.Width, this._titleBounds.Height);
            // Run shows what is typed; any other use masks it with asterisks.
            box.PasswordChar = tabID == eXPerience.TabID.Run ? '\0' : '*';
            // Tag records which action Enter will run.
            box.Tag = tabID;
            box.KeyDown += new KeyEventHandler(this.OnPromptKeyDown);
            AppSettings.Store.Controls.Add(box);
            box.BringToFront();
            box.Focus();
        }

        // Enter acts, Escape drops the line
        private void OnPromptKeyDown(object sender, KeyEventArgs e)
        {
            TextBox box = (TextBox)sender;
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                AppSettings.Store.Controls.Remove(box);
                AppSettings.Store.BeginInvoke(new MethodInvoker(box.Dispose)); // released once this key is handled
            }
            // Escape stops here, and other keys fall through to normal typing.
            if (e.KeyCode != Keys.Enter)
            {
                return;
            }
            String arguments;
            if ((eXPerience.TabID)box.Tag == eXPerience.TabID.Run)
            {
                // SplitCommandLine returns the program and puts the rest in arguments.
                this.Open(ExecutableInfo.SplitCommandLine(box.Text, out arguments), arguments, eXPerience.ExecutableTypes.File);
            }
            else if (box.Text == (String)Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER" + AppSettings.RegistryKey, eXPerience.Password.HardReset + "Password", ""))
            {
                // A matching password sets the clean-reboot flag, then soft-resets.
                NativeMethods.SetCleanRebootFlag();
                ShellUtility.SoftReset();
            }
        }

        #endregion Taps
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
            this.CreateTabs();
            // Starts at StartButton, highlighting nothing.
            this._currentTab = this._shortcuts[eXPerience.TabID.StartButton];
        }

        #endregion Constructors

        #region Nested classes

        // going back to the start button closes the menu
        private class StartTab : IRefreshable
        {
            public StartTab()
            {
            }

            public void Refresh()
            {
                TaskbarControl.Instance.Visible = false;
            }
        }

        private class ProgramsTab : IRefreshable
        {
            public ProgramsTab()
            {
            }

            public void Refresh()
            {
                // Opening All Programs goes through the same tap path as a real tap.
                TaskbarControl.Instance.Activate(eXPerience.TabID.AllPrograms);
            }
        }

        private class SettingsTab : IVisualState
        {
            public SettingsTab()
            {
            }

            public void SetVisible(bool visibility)
            {
                // Shown selects UserName; hidden falls back to StartButton.
                TaskbarControl.Instance.CurrentTab = visibility ? eXPerience.TabID.UserName : eXPerience.TabID.StartButton;
            }

            public void Activate()
            {
                TaskbarControl.Instance.Activate(eXPerience.TabID.UserName);
            }
        }

        private class TabItem : IVisualState
        {
            private eXPerience.TabID _tabID;

            public TabItem(eXPerience.TabID tabID)
            {
                this._tabID = tabID;
            }

            public void SetVisible(bool visibility)
            {
                TaskbarControl.Instance.CurrentTab = visibility ? this._tabID : eXPerience.TabID.StartButton;
            }

            public void Activate()
            {
                TaskbarControl.Instance.Activate(this._tabID);
            }
        }

        #endregion Nested classes

        #region Methods

        // arrows move, Enter acts, Escape closes (Right on All Programs opens it)
        internal void HandleKeyDown(object sender, KeyEventArgs e)
        {
            TaskbarControl menu = TaskbarControl.Instance;
            // While the menu is hidden, keys are ignored and not marked as handled.
            if (!menu.Visible)
            {
                return;
            }
            // Resynced on every key, because taps and reloads change CurrentTab without going
            // through the manager.
            this._currentTab = this._shortcuts[menu.CurrentTab];
            switch (e.KeyCode)
            {
                case Keys.Up:
                case Keys.Left:
                    this.MoveSelection(-1);
                    break;
                case Keys.Right:
                    if (this._currentTab.ID == eXPerience.TabID.AllPrograms)
                    {
                        ((IRefreshable)this._currentTab.Page).Refresh();
                        break;
                    }
                    this.MoveSelection(1);
                    break;
                case Keys.Down:
                    this.MoveSelection(1);
                    break;
                case Keys.Enter:
                    // Enter runs the entry as a tap through TaskbarControl.Activate.
                    this._currentTab.VisualState.Activate();
                    break;
                case Keys.Escape:
                    ((IRefreshable)this._shortcuts[eXPerience.TabID.StartButton].Page).Refresh();
                    break;
                default:
                    // Other keys return without marking the event as handled.
                    return;
            }
            e.Handled = true;
        }

        // to the next entry the menu shows (the start button, highlighting none, is one)
        private void MoveSelection(int step)
        {
            // One step per TabID, from StartButton through Cancel.
            int count = (int)eXPerience.TabID.Cancel + 1;
            TabInfo next = this._currentTab;
            do
            {
                // Adding count keeps a negative step positive before the modulo, so -1 from
                // StartButton lands on Cancel.
                next = this._shortcuts[(eXPerience.TabID)(((int)next.ID + step + count) % count)];
                // Asks for the highlight, which CurrentTab refuses for entries the menu does not
                // show, so the loop goes on until one is accepted. StartButton is always accepted,
                // so the loop ends within one full cycle.
                next.VisualState.SetVisible(true);
            }
            while (TaskbarControl.Instance.CurrentTab != next.ID);
            this._currentTab = next;
        }

        private void CreateTabs()
        {
            // One TabInfo per TabID: UserName gets SettingsTab and every other id gets TabItem.
            for (eXPerience.TabID id = eXPerience.TabID.StartButton; id <= eXPerience.TabID.Cancel; id++)
            {
                TabInfo info = new TabInfo(id);
                info.VisualState = id == eXPerience.TabID.UserName ? (IVisualState)new SettingsTab() : new TabItem(id);
                this._shortcuts.Add(info);
            }
            // Only StartButton and AllPrograms get pages, and HandleKeyDown casts pages only for
            // those two.
            this._shortcuts[eXPerience.TabID.StartButton].Page = new StartTab();
            this._shortcuts[eXPerience.TabID.AllPrograms].Page = new ProgramsTab();
        }

        #endregion Methods
    }

    #endregion TabManager class

    #region NotificationSource class

    // the source of the shell's notifications
    internal class NotificationSource
    {
    }

    #endregion NotificationSource class
}
