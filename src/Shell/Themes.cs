/*
 * Builds colour themes. ThemeBase derives every ThemeColors value from a body colour and an accent
 * colour through fixed mixing percentages, and each named theme sets those two colours, picks one
 * of three styles and then overrides a few entries. The indexer returns an override before the
 * computed colour, so Set*Color and Clone change colours without touching the computed table.
 * ColorScheme parses a comma-separated hex string into named system colours and can tell whether
 * they changed since. IconHolder keeps a native icon handle and renders it into new bitmaps on
 * request.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using eXPerience;

namespace Shell
{
    #region Custom Color Schemes

    #region ThemeBase class

    internal class ThemeBase : IColorSet, IColorSetBase
    {
        #region Fields

        private string _name = "New"; // name of the color scheme

        /// <summary>
        /// Body colour channels, 0–255, set by each theme before it computes its style.
        /// </summary>
        protected int RedLevel = 0;
        protected int GreenLevel = 0;
        protected int BlueLevel = 0;
        /// <summary>
        /// Accent colour channels, used for the highlight, tray and pale colours.
        /// </summary>
        protected int AccentRed = 0;
        protected int AccentGreen = 0;
        protected int AccentBlue = 0;

        protected Hashtable ColorOverrides = new Hashtable(); // for custom colors

        protected string Description = ""; // description for the color scheme

        #endregion Fields

        #region Constructor

        public ThemeBase() { }

        #endregion Constructor

        #region ToString

        public override string ToString()
        {
            return _name;
        }

        #endregion ToString

        #region Name

        /// <summary>
        /// Write-only; Title and InternalName read and write the same field.
        /// </summary>
        protected internal string Name
        {
            set { _name = value; }
        }

        public string Title
        {
            get { return _name; }
            set { _name = value; }
        }

        public string InternalName
        {
            get { return _name; }
            set { _name = value; }
        }

        #endregion Name

        #region Colors

        /// <summary>
        /// One slot for every ThemeColors value up to StartPopupBottom33; values after it have no
        /// slot.
        /// </summary>
        private const int ColorCount = (int)ThemeColors.StartPopupBottom33 + 1;

        private Color[] _colors = new Color[ColorCount]; // computed by ComputeBlueStyle, ComputeLightStyle or ComputeDarkStyle

        public Color this[ThemeColors clr]
        {
            // An override, when present, wins over the computed colour. Setting always writes an
            // override, so only Compute changes the computed table.
            get { return ColorOverrides.ContainsKey(clr) ? (Color)ColorOverrides[clr] : _colors[(int)clr]; }
            set { ColorOverrides[clr] = value; }
        }

        public Color this[int clrIndex]
        {
            // The int forms cast to ThemeColors. An index outside the table throws
            // IndexOutOfRangeException unless it has an override.
            get { return this[(ThemeColors)clrIndex]; }
            set { this[(ThemeColors)clrIndex] = value; }
        }

        public void Clone(IColorSet target)
        {
            for (int i = 0; i < ColorCount; i++)
            {
                // Copies each slot's effective colour, overrides included, into target.
                target[i] = this[i];
            }
        }

        public void Clone(Color color)
        {
            for (int i = 0; i < ColorCount; i++)
            {
                // Overrides every slot, so no computed colour shows afterwards.
                this[i] = color;
            }
        }

        public void SetBackColor(Color color)
        {
            SetColors("Back", color);
        }

        public void SetTextColor(Color color)
        {
            SetColors("Text", color);
        }

        public void SetBorderColor(Color color)
        {
            SetColors("Border", color);
        }

        public void SetHighlightColor(Color color)
        {
            SetColors("Highlight", color);
        }

        // the kind read from each color's name
        private void SetColors(string kind, Color color)
        {
            for (int i = 0; i < ColorCount; i++)
            {
                // Kinds are checked in order: a name with Selected and Background is Highlight;
                // Text, or ending in Clock, is Text; Border, Separator or line in any case is
                // Border; anything else is Back. So SystemBarClockSelectedBackground is Highlight,
                // SystemBarClock is Text, TaskBarUnderline and StartPopupTopLiner are Border, and
                // StartButton is Back.
                string name = ((ThemeColors)i).ToString();
                string nameKind = name.IndexOf("Selected") >= 0 && name.IndexOf("Background") >= 0 ? "Highlight"
                    : name.IndexOf("Text") >= 0 || name.EndsWith("Clock") ? "Text"
                    : name.IndexOf("Border") >= 0 || name.IndexOf("Separator") >= 0 || name.ToLower().IndexOf("line") >= 0 ? "Border" : "Back";
                if (nameKind == kind)
                {
                    this[i] = color;
                }
            }
        }

        #endregion Colors

        #region Styles

        // Blue's style
        protected internal void ComputeBlueStyle()
        {
            // Blue: the highlight goes 20% toward white, low 35% toward black, the tray is
            // entirely the accent, and pale comes from the body 85% toward white.
            Compute(20, 35, 100, 85, true);
        }

        // the light schemes
        protected internal void ComputeLightStyle()
        {
            // Light: the highlight goes 50% toward white, low 20% toward black, the tray is the
            // accent, and pale comes from the accent 70% toward white.
            Compute(50, 20, 100, 70, false);
        }

        // the dark schemes
        protected internal void ComputeDarkStyle()
        {
            // Dark: the highlight is the plain accent, low goes 45% toward black, the tray is half
            // body and half accent, and pale comes from the accent 75% toward white.
            Compute(0, 45, 50, 75, false);
        }

        // every ThemeColors value from the levels (body) and the accent, mixed by the percents given
        private void Compute(int highWhite, int lowBlack, int trayAccent, int paleWhite, bool paleFromBody)
        {
            // Compute writes the table directly, so overrides that a theme sets after this call
            // win.
            Color body = Color.FromArgb(RedLevel, GreenLevel, BlueLevel);
            Color accent = Color.FromArgb(AccentRed, AccentGreen, AccentBlue);
            // For Blue, the accent (14, 149, 231) moved 20% toward white gives (62, 170, 235).
            Color high = Mix(accent, Color.White, highWhite);
            Color low = Mix(body, Color.Black, lowBlack);
            Color tray = Mix(body, accent, trayAccent);
            Color pale = Mix(paleFromBody ? body : accent, Color.White, paleWhite);
            Color[] c = _colors;
            // The start button keeps the same green in every theme.
            c[(int)ThemeColors.StartButton] = Color.FromArgb(58, 152, 58);
            c[(int)ThemeColors.StartButtonText] = Color.White;
            c[(int)ThemeColors.ButtonBackground] = pale;
            c[(int)ThemeColors.ButtonText] = Mix(low, Color.Black, 30);

            c[(int)ThemeColors.TaskBar1] = low;
            // From TaskBar2 on: four stripes running from the highlight to 75% of the way to the
            // body.
            Ramp(ThemeColors.TaskBar2, 4, high, Mix(high, body, 75));
            c[(int)ThemeColors.TaskBarBody] = body;
            c[(int)ThemeColors.TaskBarUnderline] = low;

            c[(int)ThemeColors.SystemBar1] = low;
            Ramp(ThemeColors.SystemBar2, 5, Mix(tray, Color.White, 40), tray);
            c[(int)ThemeColors.SystemBarBody] = tray;
            c[(int)ThemeColors.SystemBarUnderline] = Mix(tray, Color.Black, 30);
            // The clock text is black on a bright tray (channel sum above 540) and white
            // otherwise. Blue's tray is the accent, 14 + 149 + 231 = 394, so its clock is white.
            c[(int)ThemeColors.SystemBarClock] = tray.R + tray.G + tray.B > 540 ? Color.Black : Color.White;
            c[(int)ThemeColors.SystemBarClockSelectedBackground] = Mix(tray, Color.Black, 30);
            c[(int)ThemeColors.SystemBarClockSelectedText] = Color.White;

            // For Blue, the body (37, 92, 219) halfway to white is (146, 173, 237).
            c[(int)ThemeColors.DialogBorder] = Mix(body, Color.White, 50);
            c[(int)ThemeColors.DialogSelectedBorder] = body;
            c[(int)ThemeColors.DialogBackground] = Mix(pale, Color.White, 60);
            c[(int)ThemeColors.DialogBodyText] = Color.Black;
            c[(int)ThemeColors.DialogTitleText] = pale;
            c[(int)ThemeColors.DialogSelectedTitleText] = Color.White;
            // The selected title runs 6 steps from the highlight to the body, then 17 from the
            // body to low: 23 colours, the count the loop below copies.
            Ramp(ThemeColors.DialogSelectedTitle1, 6, high, body);
            Ramp(ThemeColors.DialogSelectedTitle7, 17, body, low);
            for (int i = 0; i < 23; i++)
            {
                // Unselected title stripe i is selected stripe i moved 45% toward white.
                c[(int)ThemeColors.DialogTitle1 + i] = Mix(c[(int)ThemeColors.DialogSelectedTitle1 + i], Color.White, 45);
            }

            c[(int)ThemeColors.StartPopupTextGroup1] = Color.White;
            c[(int)ThemeColors.StartPopupTextGroup2] = Color.Black;
            c[(int)ThemeColors.StartPopupTextGroup3] = Mix(low, Color.Black, 50);
            // Selected backgrounds and texts alternate from StartPopupSelectedBackground1 through
            // StartPopupSelectedText3: the backgrounds are the body and the texts white.
            for (int i = (int)ThemeColors.StartPopupSelectedBackground1; i <= (int)ThemeColors.StartPopupSelectedText3; i += 2)
            {
                c[i] = body;
                c[i + 1] = Color.White;
            }
            // The top band has 8 + 19 = 27 stripes, the count TaskbarControl.DrawTopBand paints.
            Ramp(ThemeColors.StartPopupTop1, 8, high, body);
            Ramp(ThemeColors.StartPopupTop9, 19, body, Mix(body, Color.Black, 15));
            c[(int)ThemeColors.StartPopupTopLiner] = tray;
            c[(int)ThemeColors.StartPopupLeftBorder] = body;
            c[(int)ThemeColors.StartPopupLeft] = Color.White;
            c[(int)ThemeColors.StartPopupLeftSeparator] = Mix(body, Color.White, 70);
            c[(int)ThemeColors.StartPopupRightBorder] = Mix(body, Color.White, 40);
            c[(int)ThemeColors.StartPopupRight] = pale;
            c[(int)ThemeColors.StartPopupRightSeparator] = Mix(body, Color.White, 55);
            // The bottom band has 6 + 27 = 33 stripes, ending at StartPopupBottom33.
            Ramp(ThemeColors.StartPopupBottom1, 6, high, body);
            Ramp(ThemeColors.StartPopupBottom7, 27, body, low);
        }

        // count colors from first on, evenly from one color to the other
        private void Ramp(ThemeColors first, int count, Color from, Color to)
        {
            for (int i = 0; i < count; i++)
            {
                // The percent is i × 100 / (count - 1) in integer division, so count 4 gives 0,
                // 33, 66 and 100. count must be at least 2, and every call here passes 4 or more.
                _colors[(int)first + i] = Mix(from, to, i * 100 / (count - 1));
            }
        }

        // a mixed with percent of b
        private static Color Mix(Color a, Color b, int percent)
        {
            // Integer mixing per channel, truncated toward the first colour. Percent 0 gives a and
            // percent 100 gives b, so results stay within 0–255.
            return Color.FromArgb(
                a.R + (b.R - a.R) * percent / 100,
                a.G + (b.G - a.G) * percent / 100,
                a.B + (b.B - a.B) * percent / 100);
        }

        #endregion Styles
    }

    #endregion ThemeBase class

    #region Default Schemes

    #region BlueTheme class

    internal class BlueTheme : ThemeBase
    {
        public BlueTheme()
        {
            Name = "Blue (default)";

            RedLevel = 37;
            GreenLevel = 92;
            BlueLevel = 219;

            AccentRed = 14;
            AccentGreen = 149;
            AccentBlue = 231;

            // The only theme that uses the Blue style; the overrides below replace three of its
            // computed colours.
            ComputeBlueStyle();

            ColorOverrides[ThemeColors.StartPopupTopLiner] = Color.FromArgb(255, 134, 20);
            ColorOverrides[ThemeColors.StartPopupRight] = Color.FromArgb(211, 229, 251);
            ColorOverrides[ThemeColors.StartPopupRightSeparator] = Color.FromArgb(152, 193, 255);
        }
    }

    #endregion BlueTheme class

    #region GrayTheme class

    internal class GrayTheme : ThemeBase
    {
        public GrayTheme()
        {
            Name = "Gray";

            RedLevel = 95;
            GreenLevel = 95;
            BlueLevel = 95;

            AccentRed = 150;
            AccentGreen = 150;
            AccentBlue = 150;

            ComputeDarkStyle();

            ColorOverrides[ThemeColors.StartPopupRight] = Color.FromArgb(225, 225, 225);
        }
    }

    #endregion GrayTheme class

    #region GreenTheme class

    internal class GreenTheme : ThemeBase
    {
        public GreenTheme()
        {
            Name = "Green";

            RedLevel = 69;
            GreenLevel = 135;
            BlueLevel = 52;

            AccentRed = 109;
            AccentGreen = 191;
            AccentBlue = 89;

            ComputeDarkStyle();

            ColorOverrides[ThemeColors.StartPopupRight] = Color.FromArgb(204, 233, 197);
        }
    }

    #endregion GreenTheme class

    #region MaroonTheme class

    internal class MaroonTheme : ThemeBase
    {
        public MaroonTheme()
        {
            Name = "Maroon";

            RedLevel = 134;
            GreenLevel = 74;
            BlueLevel = 74;

            AccentRed = 194;
            AccentGreen = 134;
            AccentBlue = 134;

            ComputeDarkStyle();

            ColorOverrides[ThemeColors.StartPopupRight] = Color.FromArgb(254, 224, 224);
        }
    }

    #endregion MaroonTheme class

    #region OliveTheme class

    internal class OliveTheme : ThemeBase
    {
        public OliveTheme()
        {
            Name = "Olive";

            RedLevel = 168;
            GreenLevel = 182;
            BlueLevel = 128;

            AccentRed = 234;
            AccentGreen = 226;
            AccentBlue = 178;

            ComputeLightStyle();

            ColorOverrides[ThemeColors.DialogTitleText] = Color.Gray;

            ColorOverrides[ThemeColors.StartPopupTextGroup1] = Color.FromArgb(35, 35, 35);
        }
    }

    #endregion OliveTheme class

    #region OrangeTheme class

    internal class OrangeTheme : ThemeBase
    {
        public OrangeTheme()
        {
            Name = "Orange";

            RedLevel = 255;
            GreenLevel = 165;
            BlueLevel = 0;

            AccentRed = 255;
            AccentGreen = 210;
            AccentBlue = 128;

            ComputeLightStyle();

            ColorOverrides[ThemeColors.DialogTitleText] = Color.Gray;

            ColorOverrides[ThemeColors.StartPopupRight] = Color.FromArgb(255, 240, 200);
            ColorOverrides[ThemeColors.StartPopupTextGroup1] = Color.FromArgb(35, 35, 35);
        }
    }

    #endregion OrangeTheme class

    #region PinkTheme class

    internal class PinkTheme : ThemeBase
    {
        public PinkTheme()
        {
            Name = "Pink";

            RedLevel = 227;
            GreenLevel = 111;
            BlueLevel = 160;

            AccentRed = 239;
            AccentGreen = 173;
            AccentBlue = 201;

            ComputeLightStyle();

            ColorOverrides[ThemeColors.DialogTitleText] = Color.Gray;
            ColorOverrides[ThemeColors.DialogSelectedTitleText] = Color.Black;

            ColorOverrides[ThemeColors.StartPopupRight] = Color.FromArgb(248, 220, 232);
            ColorOverrides[ThemeColors.StartPopupTextGroup1] = Color.FromArgb(35, 35, 35);
        }
    }

    #endregion PinkTheme class

    #region PurpleTheme class

    internal class PurpleTheme : ThemeBase
    {
        public PurpleTheme()
        {
            Name = "Purple";

            RedLevel = 128;
            GreenLevel = 0;
            BlueLevel = 128;

            AccentRed = 187;
            AccentGreen = 147;
            AccentBlue = 187;

            ComputeLightStyle();

            ColorOverrides[ThemeColors.StartPopupRight] = Color.FromArgb(250, 210, 250);
        }
    }

    #endregion PurpleTheme class

    #region SilverTheme class

    internal class SilverTheme : ThemeBase
    {
        public SilverTheme()
        {
            Name = "Silver";

            RedLevel = 172;
            GreenLevel = 172;
            BlueLevel = 172;

            AccentRed = 210;
            AccentGreen = 210;
            AccentBlue = 210;

            ComputeDarkStyle();

            ColorOverrides[ThemeColors.DialogTitleText] = Color.Gray;

            ColorOverrides[ThemeColors.StartPopupRight] = Color.FromArgb(235, 235, 235);
            ColorOverrides[ThemeColors.StartPopupTextGroup1] = Color.FromArgb(35, 35, 35);
        }
    }

    #endregion SilverTheme class

    #region YellowTheme class

    internal class YellowTheme : ThemeBase
    {
        public YellowTheme()
        {
            Name = "Yellow";

            RedLevel = 218;
            GreenLevel = 210;
            BlueLevel = 73;

            AccentRed = 233;
            AccentGreen = 228;
            AccentBlue = 143;

            ComputeDarkStyle();

            ColorOverrides[ThemeColors.DialogTitleText] = Color.Gray;
            ColorOverrides[ThemeColors.DialogSelectedTitleText] = Color.Black;

            ColorOverrides[ThemeColors.StartPopupRight] = Color.FromArgb(244, 242, 204);
            ColorOverrides[ThemeColors.StartPopupTextGroup1] = Color.FromArgb(35, 35, 35);
        }
    }

    #endregion YellowTheme class

    #endregion Default Schemes

    #endregion Custom Color Schemes

    #region Data Schemes

    #region ColorScheme class

    internal partial class ColorScheme : INamedColorMap, IColorSetBase
    {
        #region Fields

        private string _name;

        private string _hexString = "";
        private byte[] _rgbArray;

        private Hashtable _colorHash = new Hashtable();

        #endregion Fields

        #region Constructors

        public ColorScheme() { }

        /// <summary>
        /// Each comma-separated part is parsed as a base-16 byte, so "FF" gives 255. A part that is
        /// not hex throws FormatException, and one above FF throws OverflowException.
        /// </summary>
        public ColorScheme(string colorSchemeName, string hexString)
        {
            _name = colorSchemeName;

            char[] delimiter = new char[] { ',' };

            string[] hexParts = hexString.Split(delimiter);
            _rgbArray = new byte[hexParts.Length];

            for (int i = 0; i < hexParts.Length; i++)
            {
                _rgbArray[i] = Convert.ToByte(hexParts[i], 16);
            }

            LoadParsedColors();
        }

        #endregion Constructors

        #region ToString

        public override string ToString()
        {
            return _name;
        }

        #endregion ToString

        #region Colors

        // the names of the colors, in the order of their RGB triples in the hex string
        private static readonly string[] _names = new string[] {
            SystemColorNames.ScrollbarColor, SystemColorNames.BackgroundColor, SystemColorNames.ActiveTitleBarColor,
            SystemColorNames.InactiveTitleBarColor, SystemColorNames.MenuBackgroundColor, SystemColorNames.WindowBackgroundColor,
            SystemColorNames.WindowFrameColor, SystemColorNames.MenuTextColor, SystemColorNames.WindowTextColor,
            SystemColorNames.ActiveWindowTitleTextColor, SystemColorNames.ActiveBorderColor, SystemColorNames.InactiveBorderColor,
            SystemColorNames.ApplicationWorkspaceColor, SystemColorNames.HighlightColor, SystemColorNames.HighlightTextColor,
            SystemColorNames.ButtonFaceColor, SystemColorNames.ButtonShadowColor, SystemColorNames.GrayTextColor,
            SystemColorNames.ButtonTextColor, SystemColorNames.InactiveTitleBarTextColor, SystemColorNames.ButtonHighlightColor,
            SystemColorNames.ButtonDarkShadowColor, SystemColorNames.ButtonLightColor, SystemColorNames.InfoTextColor,
            SystemColorNames.InfoWindowColor, SystemColorNames.ButtonAlternateFaceColor, SystemColorNames.HotTrackingColor,
            SystemColorNames.SpareColor1, SystemColorNames.SpareColor2 };

        private void LoadParsedColors()
        {
            // Cleared first, so colours set by name after parsing are dropped.
            _colorHash.Clear();
            for (int i = 0; i < ParsedCount; i++)
            {
                _colorHash[_names[i]] = ParsedColor(i);
            }
        }

        private int ParsedCount
        {
            // One colour per full RGB triple, up to the 29 names. Seven bytes give 2 colours, and
            // the seventh byte is ignored.
            get { return Math.Min(_names.Length, _rgbArray.Length / 3); }
        }

        private Color ParsedColor(int index)
        {
            // Triple i sits at bytes 3i, 3i + 1 and 3i + 2 as red, green and blue.
            return Color.FromArgb(_rgbArray[index * 3], _rgbArray[index * 3 + 1], _rgbArray[index * 3 + 2]);
        }

        public Color this[string clrName]
        {
            // An unknown name gives Color.Empty; setting a name adds or replaces it.
            get { return _colorHash.ContainsKey(clrName) ? (Color)_colorHash[clrName] : Color.Empty; }
            set { _colorHash[clrName] = value; }
        }

        // true when the colors are no longer those of the hex string
        public bool IsCustom()
        {
            // Custom when names were added beyond the parsed ones, or when any parsed colour
            // differs, compared by ARGB value.
            bool custom = _colorHash.Count != ParsedCount;
            for (int i = 0; i < ParsedCount; i++)
            {
                custom |= this[_names[i]].ToArgb() != ParsedColor(i).ToArgb();
            }
            return custom;
        }

        public void Reset()
        {
            LoadParsedColors();
        }

        // copies these colors into target
        public void Merge(INamedColorMap target)
        {
            // Every named colour, parsed or set later, overwrites the target's entry of the same
            // name.
            foreach (DictionaryEntry entry in _colorHash)
            {
                target[(string)entry.Key] = (Color)entry.Value;
            }
        }

        public string Title
        {
            get { return _name; }
            set { _name = value; }
        }

        public string InternalName
        {
            get { return _name; }
            set { _name = value; }
        }

        #endregion Colors
    }

    #endregion ColorScheme class

    #region IconHolder class

    internal class IconHolder
    {
        #region Fields

        private IntPtr _largeIcon = IntPtr.Zero;
        private int _itemData = 0;

        private string _name = "";
        private string _command = "";

        private int _imageIndex = 0;

        #endregion Fields

        #region Constructors

        public IconHolder(IntPtr largeIcon)
        {
            _largeIcon = largeIcon;
        }

        public IconHolder(IntPtr largeIcon, string name, string command, int imageIndex)
            : this(largeIcon)
        {
            _name = name;
            _command = command;
            _imageIndex = imageIndex;
        }

        #endregion Constructors

        #region Finalizer

        ~IconHolder()
        {
            // The native handle is destroyed once, when the holder is collected.
            if (_largeIcon != IntPtr.Zero)
            {
                NativeMethods.DestroyIcon(_largeIcon);
            }
        }

        #endregion Finalizer

        #region ToString method

        public override string ToString()
        {
            return _name;
        }

        #endregion ToString method

        #region Properties

        internal IntPtr Handle
        {
            get { return _largeIcon; }
        }

        internal string Command
        {
            get { return _command; }
        }

        internal Image SmallIcon
        {
            // Each access renders a new bitmap, which the caller owns.
            get { return DrawIcon(16); }
        }

        internal Image LargeIcon
        {
            get { return DrawIcon(32); }
        }

        #endregion Properties

        #region Methods

        private Image DrawIcon(int size)
        {
            // The icon is drawn through the Graphics object's device context, which is released
            // before the Graphics is disposed; the bitmap is returned undisposed.
            Bitmap bitmap = new Bitmap(size, size);
            Graphics graphics = Graphics.FromImage(bitmap);
            IntPtr hDC = graphics.GetHdc();
            AppSettings.DrawIcon(_largeIcon, hDC, 0, 0, size);
            graphics.ReleaseHdc(hDC);
            graphics.Dispose();
            return bitmap;
        }

        #endregion Methods
    }

    #endregion IconHolder class

    #endregion Data Schemes
}
