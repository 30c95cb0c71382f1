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

        protected int RedLevel = 0;
        protected int GreenLevel = 0;
        protected int BlueLevel = 0;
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
    }

    #endregion ThemeBase class

    #region Default Schemes

    #region BlueTheme class

    internal class BlueTheme : ThemeBase
    {
        public BlueTheme()
        {
            dcx = "Blue (default)";

            RedLevel = 37;
            GreenLevel = 92;
            BlueLevel = 219;

            AccentRed = 14;
            AccentGreen = 149;
            AccentBlue = 231;

            gh();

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
            dcx = "Gray";

            RedLevel = 95;
            GreenLevel = 95;
            BlueLevel = 95;

            AccentRed = 150;
            AccentGreen = 150;
            AccentBlue = 150;

            gj();

            ColorOverrides[ThemeColors.StartPopupRight] = Color.FromArgb(225, 225, 225);
        }
    }

    #endregion GrayTheme class

    #region GreenTheme class

    internal class GreenTheme : ThemeBase
    {
        public GreenTheme()
        {
            dcx = "Green";

            RedLevel = 69;
            GreenLevel = 135;
            BlueLevel = 52;

            AccentRed = 109;
            AccentGreen = 191;
            AccentBlue = 89;

            gj();

            ColorOverrides[ThemeColors.StartPopupRight] = Color.FromArgb(204, 233, 197);
        }
    }

    #endregion GreenTheme class

    #region MaroonTheme class

    internal class MaroonTheme : ThemeBase
    {
        public MaroonTheme()
        {
            dcx = "Maroon";

            RedLevel = 134;
            GreenLevel = 74;
            BlueLevel = 74;

            AccentRed = 194;
            AccentGreen = 134;
            AccentBlue = 134;

            gj();

            ColorOverrides[ThemeColors.StartPopupRight] = Color.FromArgb(254, 224, 224);
        }
    }

    #endregion MaroonTheme class

    #region OliveTheme class

    internal class OliveTheme : ThemeBase
    {
        public OliveTheme()
        {
            dcx = "Olive";

            RedLevel = 168;
            GreenLevel = 182;
            BlueLevel = 128;

            AccentRed = 234;
            AccentGreen = 226;
            AccentBlue = 178;

            gi();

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
            dcx = "Orange";

            RedLevel = 255;
            GreenLevel = 165;
            BlueLevel = 0;

            AccentRed = 255;
            AccentGreen = 210;
            AccentBlue = 128;

            gi();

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
            dcx = "Pink";

            RedLevel = 227;
            GreenLevel = 111;
            BlueLevel = 160;

            AccentRed = 239;
            AccentGreen = 173;
            AccentBlue = 201;

            gi();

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
            dcx = "Purple";

            RedLevel = 128;
            GreenLevel = 0;
            BlueLevel = 128;

            AccentRed = 187;
            AccentGreen = 147;
            AccentBlue = 187;

            gi();

            ColorOverrides[ThemeColors.StartPopupRight] = Color.FromArgb(250, 210, 250);
        }
    }

    #endregion PurpleTheme class

    #region SilverTheme class

    internal class SilverTheme : ThemeBase
    {
        public SilverTheme()
        {
            dcx = "Silver";

            RedLevel = 172;
            GreenLevel = 172;
            BlueLevel = 172;

            AccentRed = 210;
            AccentGreen = 210;
            AccentBlue = 210;

            gj();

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
            dcx = "Yellow";

            RedLevel = 218;
            GreenLevel = 210;
            BlueLevel = 73;

            AccentRed = 233;
            AccentGreen = 228;
            AccentBlue = 143;

            gj();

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

        public ColorScheme(string colorSchemeName, string hexString)
        {
            _name = colorSchemeName;

            string delimStr = hexString as string;
            char[] delimiter = new char[] { ',' };

            string[] completeRGBString = delimStr.Split(delimiter);
            _rgbArray = new byte[completeRGBString.Length];

            for (int i = 0; i < completeRGBString.Length; i++)
            {
                _rgbArray[i] = Convert.ToByte(completeRGBString[i], 16);
            }

            gx();
        }

        #endregion Constructors

        #region ToString

        public override string ToString()
        {
            return _name;
        }

        #endregion ToString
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

        #endregion Constructors

        #region Finalizer

        ~IconHolder()
        {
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
    }

    #endregion IconHolder class

    #endregion Data Schemes
}
