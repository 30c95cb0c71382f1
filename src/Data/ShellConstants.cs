/*
 * Static shared values: numbered image and slot indexes, a GUID string, and two enums that number
 * refresh and plugin setting entries.
 */
using System;

namespace Shell
{
    internal class ShellConstants
    {
        /// <summary>
        /// Every field here is static but neither const nor readonly, so code in the assembly or in
        /// derived classes can reassign it at run time.
        /// </summary>
        protected internal static string ShellClassGuid = "{A6ED7FB9-60CD-4d80-B9CD-6E34D7969B98}";
        /// <summary>
        /// Each ImageIndexN holds N, from 0 to 29. As fields rather than constants, they are read
        /// when used, not built into callers.
        /// </summary>
        protected internal static int ImageIndex0 = 0;
        protected internal static int ImageIndex1 = 1;
        protected internal static int ImageIndex2 = 2;
        protected internal static int ImageIndex3 = 3;
        protected internal static int ImageIndex4 = 4;
        protected internal static int ImageIndex5 = 5;
        protected internal static int ImageIndex6 = 6;
        protected internal static int ImageIndex7 = 7;
        protected internal static int ImageIndex8 = 8;
        protected internal static int ImageIndex9 = 9;
        protected internal static int ImageIndex10 = 10;
        protected internal static int ImageIndex11 = 11;
        protected internal static int ImageIndex12 = 12;
        protected internal static int ImageIndex13 = 13;
        protected internal static int ImageIndex14 = 14;
        protected internal static int ImageIndex15 = 15;
        protected internal static int ImageIndex16 = 16;
        protected internal static int ImageIndex17 = 17;
        protected internal static int ImageIndex18 = 18;
        protected internal static int ImageIndex19 = 19;
        protected internal static int ImageIndex20 = 20;
        protected internal static int ImageIndex21 = 21;
        protected internal static int ImageIndex22 = 22;
        protected internal static int ImageIndex23 = 23;
        protected internal static int ImageIndex24 = 24;
        protected internal static int ImageIndex25 = 25;
        protected internal static int ImageIndex26 = 26;
        protected internal static int ImageIndex27 = 27;
        protected internal static int ImageIndex28 = 28;
        protected internal static int ImageIndex29 = 29;
        /// <summary>
        /// SlotIndex0 and AltSlotIndex0 both hold 0, so comparing their values cannot tell them
        /// apart. The other SlotIndexN hold N, up to 8.
        /// </summary>
        protected internal static int SlotIndex0 = 0;
        protected internal static int AltSlotIndex0 = 0;
        protected internal static int SlotIndex1 = 1;
        protected internal static int SlotIndex2 = 2;
        protected internal static int SlotIndex3 = 3;
        protected internal static int SlotIndex4 = 4;
        protected internal static int SlotIndex5 = 5;
        protected internal static int SlotIndex6 = 6;
        protected internal static int SlotIndex7 = 7;
        protected internal static int SlotIndex8 = 8;

        /// <summary>
        /// Refresh setting kinds numbered 0 to 10. The numbers are explicit, so reordering members
        /// keeps their values.
        /// </summary>
        internal enum SysRefresh
        {
            Interval = 0,
            DayOfWeek = 1,
            CustomDays = 2,
            CustomHours = 3,
            CustomMinutes = 4,
            CustomSeconds = 5,
            Directories = 6,
            SpecialDates = 7,
            SpecialDay = 8,
            DirectoryIndex = 9,
            FileName = 10,
        }

        /// <summary>
        /// Plugin setting kinds numbered 0 to 7. Back color, text color and border style at 0 to 2
        /// have global counterparts at 4 to 6, Visibility at 3 has none, and Plugins is 7.
        /// </summary>
        internal enum SysPlugin
        {
            BackColor = 0,
            TextColor = 1,
            BorderStyle = 2,
            Visibility = 3,
            GlobalBackColorSetting = 4,
            GlobalTextColorSetting = 5,
            GlobalBorderStyleSetting = 6,
            Plugins = 7,
        }
        
    }
}
