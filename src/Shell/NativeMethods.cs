using System ;
using System.Runtime.InteropServices ;
using System.Drawing ;
using Microsoft.Win32 ;


#region Native API Calls
namespace Shell
{
	/// <summary>
	/// Contains the win32 API and DLL imports.
	/// Also constains common needed constants.
	/// </summary>
	internal class NativeMethods
	{
		public const int ShowNormal = 5;
		public const int TimerId = 11;
		public const int ButtonCount = 7;
		public const int ShowMaximized = 3;

		public const uint MenuSeparator = 1024;
		public const uint MenuEnabled = 1;
		public const uint MenuGrayed = 2048;
		public const uint PriorityNormal = 32;
		public const uint PosNoZOrder = 4;
		public const uint AccessRead = 16;

		/// <summary>
		/// Same value as the Win32 ERROR_ALREADY_EXISTS code.
		/// </summary>
		public const int FileExistsError = 183;

		public const int MaxWaitMs = 1000;
		public const int NoneValue = 0;
		public const int ShowHidden = 2;
		public const int ReadWriteAccess = 4;

		/// <summary>
		/// These are the four predefined registry root handles, HKEY_CLASSES_ROOT through
		/// HKEY_USERS. They are fixed values, not handles opened by this process.
		/// </summary>
		public const uint RegClassesRootKey = 0x80000000;
		public const uint RegCurrentUserKey = 0x80000001;
		public const uint RegLocalMachineKey = 0x80000002;
		public const uint RegUsersKey = 0x80000003;

		public const int StateActive = 1;
		public const int StateInactive = 0;
		public const int InvalidHandle = -1;
		public const int DialogStyleFlags = 16842812;
		public const uint ClearFlags = 0;
		public const uint AccessWrite = 64;
		public const int VirtualKeyZ = 90;
		/// <summary>
		/// Same value as the Win32 MAX_PATH limit, counted in characters including the terminating
		/// NUL.
		/// </summary>
		public const int MaxPathLength = 260;
		public const uint WindowFlagsNone = 0;
		public const uint ToolbarStyle = 1024;
		public const uint AccessDelete = 8;
		public const uint FilterNone = 0;
		public const uint OptionEnabled = 1;
		public const uint ExtendedFlag = 256;
		public const uint FlagsCheckable = 2048;
		public const uint ModeNone = 0;
		public const uint FlagsSeparated = 16;
		public const uint ResultNone = 0;
		public const int DefaultPort = 80;
		public const int LevelTwo = 2;
		public const uint BitOne = 1;
		public const int IndexOne = 1;
		public const uint FlagSixtyFour = 64;
		public const int LevelOne = 1;
		public const int CountTwo = 2;
		public const int LevelFour = 4;
		public const int LevelEight = 8;
		public const uint FlagTwoFiftySix = 256;
		public const uint MaskOne = 1;
		public const uint MaskZero = 0;
		public const uint UnitOne = 1;
		public const int IndexZero = 0;
		public const int FifteenMask = 15;
		public const int ModeOne = 1;
		public const int ModeZero = 0;
		public const int StepOne = 1;
		public const int StepTwo = 2;
		public const int StepFour = 4;
		public const int StepEight = 8;
		public const int StepTen = 10;
		public const int LargeLimit = 131072;

		public const uint FlagBitOne = 1;
		public const uint FlagBitTwo = 2;
		public const uint FlagBitFour = 4;
		public const uint FlagBit16 = 16;
		public const uint FlagBit32 = 32;
		public const uint FlagBit64 = 64;
		public const uint FlagBit128 = 128;
		public const uint FlagBit512 = 512;

		public const int SpecialCode = 13369376;
		public const int CodeOne = 1;
		public const uint CodeTwo = 2;
		public const uint CodeFour = 4;
		public const uint CodeEight = 8;
		public const uint CodeThirtyTwo = 32;
		public const uint CodeSixteen = 16;
		public const uint CodeZeroA = 0;
		public const uint CodeZeroB = 0;
		public const uint CodeTwoFiftySix = 256;

		public const int SixValue = 6;
		/// <summary>
		/// Equals the Win32 WM_CLOSE message number (0x10).
		/// </summary>
		public const int CloseMessage = 16;
		/// <summary>
		/// Equals the Win32 WM_DRAWITEM message number (0x2B).
		/// </summary>
		public const int DrawItemMessage = 43;
		public const int TwoSeventyNine = 279;
		public const int TwentyValue = 20;
		public const uint Flags513 = 513;
		public const uint Flags514 = 514;
		/// <summary>
		/// Equals the Win32 WM_MEASUREITEM message number (0x2C).
		/// </summary>
		public const int MeasureItemMessage = 44;
		public const uint MaskFifteenU = 15;

		/// <summary>
		/// The codes below sit at fixed distances from 1024: 1025 is +1, 1124 and 1125 are +100 and
		/// +101, and 1266 and 1267 are +242 and +243. Keep them distinct when adding more.
		/// </summary>
		public const int ControlCodeA = 1024;
		public const int ControlCodeB = 1266;
		public const int ControlCodeC = 1267;
		public const int TodayItemHeightMessage = 1124;
		public const int TodayItemBackgroundMessage = 1125;
		public const int RefreshMessage = 1025;
		public const int TwentySix = 26;


		/// <summary>
		/// The private constructor stops outside code from creating an instance. The class only
		/// holds constants, nested types and static imports.
		/// </summary>
		private NativeMethods()
		{
		}

		#region Native Structures	
		/// <summary>
		/// A class rather than a struct, so CreateProcess receives a pointer to these fields. All
		/// fields are blittable, so the handles and ids the native side writes show up here.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class ProcessInformation 
		{
			public IntPtr ProcessHandle = IntPtr.Zero;
			public IntPtr ThreadHandle  = IntPtr.Zero;
			public int ProcessId   = 0;
			public int ThreadId    = 0; 	
		}


		/// <summary>
		/// Four ints, 16 bytes, in the same order as the Win32 RECT. Sequential layout keeps this
		/// order when marshaling.
		/// </summary>
		[StructLayout (LayoutKind.Sequential)]
		public struct NativeRect
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
		}	


		[StructLayout(LayoutKind.Sequential)]
		public struct HardwareInfo 
		{
			public uint Version;
			public uint Length;
			public uint Reserved ;
			public uint Capacity ;
			public uint Offset;
			public int Status; 
		}


		[StructLayout(LayoutKind.Sequential)] 
		public struct WindowPosition
		{
			public uint	Size;
			public uint	Flags;
			public uint	Style;
			public uint	ExStyle;
			public uint	Id;
			public IntPtr	Owner;
			public IntPtr	Parent;
			public NativeMethods.NativeRect	Bounds;
			public int		Command;
		}


		/// <summary>
		/// bool fields marshal as 4-byte values by default. The 32 separate bytes keep the trailing
		/// block inline, where a byte[] field would marshal as a pointer.
		/// </summary>
		[StructLayout (LayoutKind.Sequential)]
		public struct NotificationData 
		{
			public IntPtr Handle;
			public bool Visible; 
			public NativeMethods.NativeRect Area; 
			public bool Enabled; 
			public bool Focused;
			public byte SlotByte01; 
			public byte SlotByte02; 
			public byte SlotByte03; 
			public byte SlotByte04; 
			public byte SlotByte05; 
			public byte SlotByte06; 
			public byte SlotByte07; 
			public byte SlotByte08; 
			public byte SlotByte09; 
			public byte SlotByte10; 
			public byte SlotByte11; 
			public byte SlotByte12; 
			public byte SlotByte13; 
			public byte SlotByte14; 
			public byte SlotByte15; 
			public byte SlotByte16; 
			public byte SlotByte17; 
			public byte SlotByte18; 
			public byte SlotByte19; 
			public byte SlotByte20; 
			public byte SlotByte21; 
			public byte SlotByte22; 
			public byte SlotByte23; 
			public byte SlotByte24; 
			public byte SlotByte25; 
			public byte SlotByte26; 
			public byte SlotByte27; 
			public byte SlotByte28; 
			public byte SlotByte29; 
			public byte SlotByte30; 
			public byte SlotByte31; 
			public byte SlotByte32;
		}


		/// <summary>
		/// The eight option bytes follow Index inline. The Label string marshals as a pointer, not
		/// as inline characters.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)] 
		public struct AppInfo
		{
			public int Width;
			public int Height;
			public int X;
			public int Y;
			public int Index;
			public byte Option1; 
			public byte Option2; 
			public byte Option3; 
			public byte Option4; 
			public byte Option5; 
			public byte Option6; 
			public byte Option7; 
			public byte Option8; 
			public string Label;
		}


		[StructLayout(LayoutKind.Sequential)] 
		public struct WindowClassInfo
		{
			public bool Enabled;
			public uint Style;
			public uint ExStyle;
			public IntPtr Window;
			public IntPtr Parent;
		}


		/// <summary>
		/// System.Drawing.Point lays out as two ints, so Location takes 8 bytes between Hwnd and
		/// Size.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)] 
		public struct ShellItemInfo 
		{
			public uint Flags;
			public IntPtr Hwnd;
			public System.Drawing.Point Location;
			public uint Size;
		}


		/// <summary>
		/// Sequential layout pads 2 bytes after KeyCode so Time starts at offset 4. The fields sit
		/// at 0, 4, 8, 10 and 12, for 16 bytes in all.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		public struct InputEventInfo
		{
			public Int16 KeyCode ;
			public Int32 Time ;
			public Int16 ScanCode ;
			public Int16 KeyFlags;
			public Int32 ExtraInfo ;
		}


		/// <summary>
		/// The first three ints sit at 0, 4 and 8 and the shorts at 12 and 14, so Gap lands at 16
		/// with no padding. The total is 40 bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
			public struct DeviceMode
		{
			public Int32	Scale;
			public Int32	Mask;
			public Int32	Count;
			public short	WidthShort;
			public short	HeightShort;
			public Int32	Gap;
			public Int32	Pitch;
			public Int32	Depth;
			public Int32	Rate;
			public Int32	Colors;
			public Int32	Bits;
		}


		[StructLayout (LayoutKind.Sequential)] 
		public struct WindowRegionInfo 
		{
			public IntPtr Hdc;
			public NativeMethods.NativeRect Bounds;
			public IntPtr ItemData; 
		}


		/// <summary>
		/// Eight Int16 fields, 16 bytes, in the order of the Win32 SYSTEMTIME.
		/// </summary>
		[StructLayout (LayoutKind.Sequential)] 
		public struct SystemTime 
		{
			public Int16 Year;
			public Int16 Month;
			public Int16 DayOfWeek;
			public Int16 Day;
			public Int16 Hour;
			public Int16 Minute;
			public Int16 Second;
			public Int16 Millisecond;
		}


		/// <summary>
		/// The reserved bytes fill out each group of four bytes, keeping the uint fields at offsets
		/// 4, 8, 16 and 20. The total is 24 bytes.
		/// </summary>
		[StructLayout (LayoutKind.Sequential)] 
		public struct PowerStatus 
		{
			public byte	ACLineStatus;
			public byte BatteryFlag;
			public byte BatteryLifePercent;
			public byte Reserved1;
			public uint BatteryLifeTime;
			public uint BatteryFullLifeTime;
			public byte Reserved2;
			public byte BackupBatteryFlag;
			public byte BackupBatteryLifePercent;
			public byte Reserved3;
			public uint BackupBatteryLifeTime;
			public uint BackupBatteryFullLifeTime;
		}


		/// <summary>
		/// Eight uints, 32 bytes. Reordering them changes which value lands in which field.
		/// </summary>
		[StructLayout (LayoutKind.Sequential)] 
		public struct MemoryStatus 
		{
			public uint Length;
			public uint MemoryLoad;
			public uint TotalPhys;
			public uint AvailPhys;
			public uint TotalPageFile;
			public uint AvailPageFile;
			public uint TotalVirtual;
			public uint AvailVirtual;
		}


		[StructLayout (LayoutKind.Sequential)] 
		public struct StoreInformation
		{
			public uint StoreSize;
			public uint FreeSize;
		}


		/// <summary>
		/// On the Compact Framework chars marshal as 2 bytes. Eleven Int32 (44 bytes), four Char
		/// (8) and five bytes end at offset 57, padded to 60.
		/// </summary>
		[StructLayout (LayoutKind.Sequential, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public struct TextMetrics
		{
			public Int32 Height;
			public Int32 Ascent;
			public Int32 Descent;
			public Int32 InternalLeading;
			public Int32 ExternalLeading;
			public Int32 AveCharWidth;
			public Int32 MaxCharWidth;
			public Int32 Weight;
			public Int32 Overhang;
			public Int32 DigitizedAspectX;
			public Int32 DigitizedAspectY;
			public Char FirstChar;
			public Char LastChar;
			public Char DefaultChar;
			public Char BreakChar;
			public byte Italic;
			public byte Underlined;
			public byte StruckOut;
			public byte PitchAndFamily;
			public byte CharSet;
		}


		[StructLayout (LayoutKind.Sequential)] 
		public struct EventHandleInfo 
		{
			public uint Flags;
			public uint Count;
			public IntPtr Handle;
		}


		/// <summary>
		/// Item is embedded inline, not by pointer, so its whole layout directly follows Flags.
		/// </summary>
		[StructLayout (LayoutKind.Sequential)]
		public struct TodayItemInfo
		{
			public uint Size;
			public uint Flags;
			public TodayItemDefinition Item;
		}


		/// <summary>
		/// CharSet.Unicode makes Name marshal as a pointer to a UTF-16 string, not as inline
		/// characters.
		/// </summary>
		[StructLayout (LayoutKind.Sequential, CharSet=CharSet.Unicode)]
		public struct TodayItemDefinition
		{
			public uint Id;
			public IntPtr Handle;
			public uint ItemType;
			public uint Flags;
			public uint Status;
			public IntPtr Instance;
			public string Name;
		}

		/// <summary>
		/// The int base type lets SipShowIM receive the value as a plain 32-bit integer.
		/// </summary>
		public enum SIPStatus:int
		{
			SIPF_OFF = 0,
			SIPF_ON = 0x1
		}
		#endregion


		#region Native Functions
		/// <summary>
		/// Binds the wide-character export by name. The Compact Framework marshals strings as
		/// UTF-16, which matches it.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint="AppendMenuW")]
		public static extern bool AppendMenu(
			IntPtr hMenu, uint wFlags, IntPtr wIDNewItem, string lpNewItem);

		/// <summary>
		/// Same export as AppendMenu with different parameter types, so a numeric item id or a
		/// non-string item can be passed. The native side sees only the raw bits.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint="AppendMenuW")]
		public static extern bool AppendMenuLong(
			IntPtr hMenu, uint wFlags, uint wIDNewItem, IntPtr lpNewItem);
		
		/// <summary>
		/// A third typing of the same export: wIDNewItem as a handle and lpNewItem as a number.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint="AppendMenuW")]
		public static extern bool AppendMenuLong2(
			IntPtr hMenu, uint wFlags, IntPtr wIDNewItem, uint lpNewItem);

		/// <summary>
		/// Pair each BeginPaint with EndPaint on the same window and the same lpPaint buffer.
		/// </summary>
		[DllImport("coredll.dll")]
		public static extern IntPtr BeginPaint(IntPtr hwnd, IntPtr lpPaint);

		[DllImport("coredll.dll")]
		public static extern bool BitBlt(
			IntPtr hDestDC, int x, int y, int nWidth,
			int nHeight, IntPtr hSrcDC, int xSrc, int ySrc,
			int dwRop);

		[DllImport("coredll.dll")]
		public static extern int CheckMenuItem(IntPtr hmenu, uint uIDCheckItem,
			uint uCheck);

		/// <summary>
		/// Bitmaps, brushes, regions and fonts from the Create calls here are released with
		/// DeleteObject once no DC has them selected.
		/// </summary>
		[DllImport("coredll.dll")]
		public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc,
			int nWidth, int nHeight);

		/// <summary>
		/// A DC from CreateCompatibleDC is released with DeleteDC, not ReleaseDC.
		/// </summary>
		[DllImport("coredll.dll")]
		public static extern IntPtr CreateCompatibleDC(
			IntPtr hdc);

		[DllImport("coredll.dll")]
		public static extern IntPtr CreateDIBSection(
			IntPtr hdc, IntPtr pbmi, uint iUsage, out IntPtr ppvBits,
			IntPtr hSection, uint dwOffset);

		[DllImport("coredll.dll", EntryPoint="CreateFontIndirectW")]
		public static extern IntPtr CreateFontIndirect(IntPtr lplf);

		[DllImport("coredll.dll")]
		public static extern bool CloseHandle(IntPtr handle) ;

		[DllImport("toolhelp.dll")]
		public static extern int CloseToolhelp32Snapshot(IntPtr handle) ;

		[DllImport("coredll.dll")]
		public static extern IntPtr CreatePopupMenu();
		
		/// <summary>
		/// Both handles written into pi must later be closed with CloseHandle. SetLastError lets
		/// Marshal.GetLastWin32Error read the failure code after a zero return.
		/// </summary>
		[DllImport("coredll.dll", SetLastError=true)]
		public static extern int CreateProcess(
			string imageName, string cmdLine, 
			IntPtr lpProcessAttributes, IntPtr lpThreadAttributes, 
			int boolInheritHandles, int dwCreationFlags, 
			IntPtr lpEnvironment, IntPtr lpszCurrentDir, 
			byte[] si, NativeMethods.ProcessInformation pi);

		/// <summary>
		/// Despite the name, this binds the same CreateProcess export. Only si differs: it is an
		/// IntPtr, so IntPtr.Zero can be passed.
		/// </summary>
		[DllImport("coredll.dll", SetLastError=true, EntryPoint="CreateProcess")]
		public static extern int CreateProcessA(
			  string imageName, string cmdLine, 
			  IntPtr lpProcessAttributes, IntPtr lpThreadAttributes, 
			  int boolInheritHandles, int dwCreationFlags, 
			  IntPtr lpEnvironment, IntPtr lpszCurrentDir, 
			  IntPtr si, NativeMethods.ProcessInformation pi);

		[DllImport("coredll.dll")]
		public static extern IntPtr CreateRectRgn(
			int X1, int Y1, int X2, int Y2);

		[DllImport("coredll.dll")]
		public static extern IntPtr CreateSolidBrush(
			int crColor);

		/// <summary>
		/// Snapshot handles are released with CloseToolhelp32Snapshot.
		/// </summary>
		[DllImport("toolhelp.dll")]
		public static extern IntPtr CreateToolhelp32Snapshot(
			uint flags, uint processid) ;

		[DllImport("coredll.dll")]
		public static extern bool DeleteDC(
			IntPtr hdc);
		
		[DllImport("coredll.dll")]
		public static extern bool DeleteObject(
			IntPtr hObject);

		[DllImport("coredll.dll")]
		public static extern int DestroyIcon(IntPtr hicon);

		[DllImport("coredll.dll")]
		public static extern int DestroyMenu(IntPtr hmenu);

		[DllImport("coredll.dll")]
		public static extern bool DestroyWindow(IntPtr hWnd);

		[DllImport("coredll.dll")]
		public static extern bool DrawIconEx(
			IntPtr hdc, int xLeft, int yTop, IntPtr hicon, int cxWidth, int cyWidth, 
			int istepIfAniCur, IntPtr hbrFlickerFreeDraw, int diFlags);

		[DllImport("coredll.dll", EntryPoint="DrawTextW")]
		public static extern int DrawText(IntPtr hdc, string lpString,
			int nCount, IntPtr lpRect, uint uFormat);

		[DllImport("coredll.dll")]
		public static extern IntPtr EndPaint(IntPtr hwnd, IntPtr lpPaint);

		[DllImport("coredll.dll")]
		public static extern int FillRgn(IntPtr hdc, IntPtr hRgn, IntPtr hBrush);
	 
		[DllImport("coredll.dll", EntryPoint="FindWindowW")]
		public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

		[DllImport("coredll.dll", SetLastError=true)]
		internal static extern bool FreeLibrary(IntPtr hLibModule);

		[DllImport("coredll.dll")]
		public static extern IntPtr GetCapture();

		[DllImport("coredll.dll", EntryPoint="GetClassNameW")]
		public static extern int GetClassName(IntPtr hwnd, string lpClassName,
			int nMaxCount);

		[DllImport("coredll.dll")]
		public static extern int GetDeviceCaps(IntPtr hdc,
			int nIndex);

		/// <summary>
		/// A DC from GetDC goes back through ReleaseDC with the same window handle.
		/// </summary>
		[DllImport("coredll.dll")]
		public static extern IntPtr GetDC(IntPtr hwnd);

		[DllImport("coredll.dll")]
		public static extern IntPtr GetForegroundWindow();

		/// <summary>
		/// For imports declared with SetLastError=true, read the code with
		/// Marshal.GetLastWin32Error. The runtime can change the thread's error value between
		/// calls.
		/// </summary>
		[DllImport("coredll.dll")]
		public static extern uint GetLastError();

		[DllImport("coredll")]
		public static extern void GetLocalTime(ref SystemTime lpSystemTime);

		[DllImport("coredll.dll", EntryPoint="GetModuleFileNameW")]
		public static extern int GetModuleFileName(
			IntPtr hModule, string lpFileName, int nSize);

		[DllImport("coredll.dll")]
		public static extern IntPtr GetParent(IntPtr hwnd);

		/// <summary>
		/// lpProcName is an int, so this import can only look up an export by ordinal.
		/// </summary>
		[DllImport("coredll.dll")]
		internal static extern IntPtr GetProcAddress(IntPtr hModule, int lpProcName);

		[DllImport("coredll.dll")]
		public static extern int GetStoreInformation(
			ref StoreInformation lpsi
			);

		[DllImport("coredll.dll")]
		public static extern int GetSystemMetrics(int nIndex);

		[DllImport("coredll.dll")]
		public static extern int GetSystemPowerStatusEx(
			ref PowerStatus pstatus, bool fUpdate);
		
		[DllImport("coredll.dll")]
		public static extern bool GetTextMetrics(
			IntPtr hdc, out TextMetrics lptm);

		[DllImport("coredll.dll")]
		public static extern IntPtr GetWindow(IntPtr hwnd, int wCmd);

		[DllImport("coredll.dll")]
		public static extern bool GetWindowRect(
			IntPtr hwnd,
			ref NativeRect lpRect );

		[DllImport("coredll.dll", EntryPoint="GetWindowTextW")]
		public static extern int GetWindowText(
			IntPtr hwnd, string lpString, int cch);

		/// <summary>
		/// The StringBuilder needs a capacity of at least cch characters. cch counts the
		/// terminating NUL.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint="GetWindowTextW", CharSet=CharSet.Unicode)]
		public static extern int GetWindowText(
			IntPtr hwnd, System.Text.StringBuilder lpString, int cch);

		/// <summary>
		/// The same rule applies to nMaxCount: the StringBuilder capacity must cover it.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint="GetClassNameW", CharSet=CharSet.Unicode)]
		public static extern int GetClassName(IntPtr hwnd, System.Text.StringBuilder lpClassName,
			int nMaxCount);

		[DllImport("coredll.dll", EntryPoint="GetWindowTextLengthW")]
		public static extern int GetWindowTextLength(
			IntPtr hwnd);

		[DllImport("coredll.dll")]
		public static extern IntPtr GetWindowThreadProcessId(
			IntPtr hwnd, IntPtr lpdwProcessId);

		[DllImport("coredll.dll")]
		public static extern int GlobalMemoryStatus(
			ref MemoryStatus pstatus);

		[DllImport("coredll.dll")]
		internal static extern void GwesPowerOffSystem();

		[DllImport("coredll.dll")]
		public static extern bool IsWindow(IntPtr hwnd ) ;

		[DllImport("coredll.dll")]
		public static extern bool IsWindowVisible(IntPtr hwnd);

		[DllImport("coreDll.dll", EntryPoint="KernelIoControl")]
		internal static extern bool KernelIoControl(
			int dwIoControlCode, IntPtr lpInBuf, int nInBufSize,
			IntPtr lpOutBuf, int nOutBufSize, IntPtr lpBytesReturned);

		/// <summary>
		/// Returns IntPtr.Zero on failure. Each module loaded here is released with FreeLibrary.
		/// </summary>
		[DllImport("coredll.dll")]
		internal static extern IntPtr LoadLibrary(string dllFullPath);

		/// <summary>
		/// Memory from LocalAlloc is released with LocalFree, which returns IntPtr.Zero on success.
		/// </summary>
		[DllImport("coredll.dll")]
		internal static extern IntPtr LocalAlloc(uint uFlags, uint uBytes);
	
		[DllImport("coredll.dll")]
		internal static extern IntPtr LocalFree(IntPtr hMem);

		/// <summary>
		/// A process handle from OpenProcess is released with CloseHandle.
		/// </summary>
		[DllImport("coredll.dll")]
		public static extern IntPtr OpenProcess(int flags, bool fInherit, int PID) ;

		/// <summary>
		/// PostMessage queues the message and returns at once. SendMessage waits until the window
		/// procedure has handled it.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint="PostMessageW")]
		public static extern bool PostMessage(
			IntPtr hwnd, uint wMsg, int wParam,int lParam);

		[DllImport("coredll.dll", EntryPoint="PlaySoundW")]
		public static extern bool PlaySound(string lpszName,
			int hModule, int dwFlags);

		/// <summary>
		/// pe is a raw PROCESSENTRY32 buffer. Its first four bytes must hold the buffer size before
		/// Process32First is called.
		/// </summary>
		[DllImport("toolhelp.dll")]
		public static extern int Process32First(IntPtr handle, byte[] pe) ;

		[DllImport("toolhelp.dll")]
		public static extern int Process32Next(IntPtr handle, byte[] lppe) ;
 
		[DllImport("coredll.dll")]
		public static extern int RegCloseKey(uint hKey);

		/// <summary>
		/// Returns 0 on success. The key written to phkResult is closed with RegCloseKey.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint="RegOpenKeyExW")]
		public static extern int RegOpenKeyEx(uint hKey,string lpSubKey,int ulOptions,
			int samDesired, ref int phkResult);

		/// <summary>
		/// lpcbData counts bytes. On entry it holds the size of lpData, and on return the size
		/// written.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint="RegQueryValueExW")]
		public static extern int RegQueryValueEx(uint hKey,string  lpValueName,int lpReserved,
			ref int lpType,byte[]  lpData, ref int lpcbData);

		[DllImport("coredll.dll", EntryPoint="RegQueryValueExW")]
		public static extern int RegQueryValueExString(uint hKey,string  lpValueName,int lpReserved,
			ref int lpType,string  lpData, ref int lpcbData);
		
		[DllImport("coredll.dll")]
		public static extern bool ReleaseDC(
			IntPtr hwnd, IntPtr hdc);

		/// <summary>
		/// Returns the object that was selected before. Select it back before deleting the DC or
		/// the new object.
		/// </summary>
		[DllImport("coredll.dll")]
		public static extern IntPtr SelectObject(
			IntPtr hdc, IntPtr hgdiobj);

		[DllImport("coredll.dll", EntryPoint="SendMessageW")]
		public static extern bool SendMessage(
			IntPtr hwnd, uint wMsg, int wParam, int lParam);

		[DllImport("coredll.dll")]
		public static extern int SetBkMode(
			IntPtr hdc, int iBkMode);

		[DllImport("coredll.dll")]
		public static extern IntPtr SetCapture(IntPtr hwnd);

		[DllImport("coreDll.dll")]
		internal static extern void SetCleanRebootFlag();
		
		[DllImport("coredll.dll")]
		public static extern bool SetForegroundWindow(IntPtr hwnd);

		[DllImport("coredll.dll")]
		public static extern IntPtr SetParent(
			IntPtr hWndChild, IntPtr hWndNewParent);

		[DllImport("coredll.dll")]
		public static extern int SetTextColor(
			IntPtr hdc, int crColor);

		[DllImport("coredll.dll")]
		public static extern int SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter,
			int X, int Y, int cx, int cy, uint uFlags);

		[DllImport("coredll.dll")]
		public static extern void SHCreateShortcut(
			string szShortcut, string szTarget);

		[DllImport("coredll.dll")]
		public static extern bool ShellExecuteEx(ref SnapshotRecord lpExecInfo);

		[DllImport("coredll.dll")]
		public static extern int SHGetFileInfo(
			string pszPath, int dwFileAttributes, byte[] psfi,
			uint cbFileInfo, uint uFlags);

		[DllImport("aygshell.dll")]
		public static extern void SHFullScreen(
			IntPtr hwndRequester, int dwState);

		[DllImport("coredll.dll", SetLastError=true)]
		public static extern bool SHGetSpecialFolderPath(int hwndOwner,
			String lpszPath, int nFolder, bool fCreate);

		[DllImport("coredll.dll")]
		public static extern bool ShowWindow(
			IntPtr hwnd, int nCmdShow);

		[DllImport("aygshell.dll")]
		public static extern uint SHRecognizeGesture(
			IntPtr shrginfo);

		[DllImport("coredll.dll")]
		public static extern int SipShowIM(SIPStatus status);

		[DllImport("coredll.dll")]
		public static extern bool StretchBlt(
			IntPtr hdc, int x, int y, int nWidth,
			int nHeight, IntPtr hSrcDC, int xSrc, int ySrc,
			int nSrcWidth, int nSrcHeight, int dwRop);

		[DllImport("coredll.dll")]
		public static extern bool TerminateProcess(
			IntPtr hProcess, uint ExitCode);

		[DllImport("coredll.dll")]
		public static extern int TrackPopupMenuEx(
			IntPtr hMenu, uint un, int n1, int n2, IntPtr hwnd, IntPtr lpTPMParams);


		[DllImport("coredll.dll")]
		public static extern bool TransparentImage(
			IntPtr hDestDC, int x, int y, int nWidth, int nHeight,
			IntPtr hSrcDC, int xSrc, int ySrc,
			int widthSrc, int heightSrc, int transparentColor);

		/// <summary>
		/// dwFlag is the timeout in milliseconds.
		/// </summary>
		[DllImport("coredll.dll")]
		public static extern int WaitForSingleObject(IntPtr hProcess, uint dwFlag);

		#endregion

		#region ------------ Native Functions in .NET ------------
		[DllImport("eXPerience.dll")]
		public static extern IntPtr CreateDibSectionLite(IntPtr bitmap);
		[DllImport("eXPerience.dll")]
		public static extern IntPtr CreateTodayItem();
		[DllImport("eXPerience.dll")]
		public static extern IntPtr GetAppletCplFileName();
		[DllImport("eXPerience.dll")]
		public static extern int GetAppletGroupId();
		[DllImport("eXPerience.dll")]
		public static extern IntPtr GetAppletIcon(int imageIndex);
		[DllImport("eXPerience.dll")]
		public static extern int GetAppletIndex();
		[DllImport("eXPerience.dll")]
		public static extern IntPtr GetAppletName();
		[DllImport("eXPerience.dll")]
		public static extern uint GetTodayItemHeight(IntPtr ptli);
		[DllImport("eXPerience.dll")]
		public static extern void HookTodayItem(IntPtr dekstopHwnd, IntPtr messageHandler);
		[DllImport("eXPerience.dll", EntryPoint="InitCustomItemFunctionCaller")]
		public static extern IntPtr InitializeCustomItem(IntPtr funtPtr,
			IntPtr tli, IntPtr hwndParent); 
		[DllImport("eXPerience.dll")]
		public static extern IntPtr LoadImageIntoBitmap(String sourceFile);
		[DllImport("eXPerience.dll")]
		public static extern bool ReadControlPanelApplets();
		[DllImport("eXPerience.dll")]
		public static extern void RefreshTodayScreen();
		[DllImport("eXPerience.dll")]
		public static extern void ResetTodayHookList();
		[DllImport("eXPerience.dll")]
		public static extern bool SaveDibSectionToFile(String bitmapFileName);
		[DllImport("eXPerience.dll")]
		public static extern void SetGlobalMessageHandler(IntPtr messageHandlerHwnd);
		[DllImport("eXPerience.dll")]
		public static extern void SetMainAppHwnd(IntPtr mainAppHwnd);
		[DllImport("eXPerience.dll")]
		public static extern void SetTodayItemValues(IntPtr ptli,
			String szName, eXPerience.TODAYLISTITEMTYPE tlit, bool fEnabled,
			String szDLLPath, IntPtr hinstDLL, bool fOptions);
		[DllImport("eXPerience.dll")]
		public static extern void StopTodaySubClassing(IntPtr parentHwnd);
		#endregion

		#region ------------ Native Functions in .NET marshaled  ------------
		/// <summary>
		/// The handle from FontList_Create is what FontList_GetCount, FontList_GetFace and
		/// FontList_Destroy take.
		/// </summary>
		[DllImport("eXPerience.DLL")]
		public static extern IntPtr FontList_Create();
		[DllImport("eXPerience.DLL")]
		public static extern int FontList_GetCount(IntPtr hFontList);
		[DllImport("eXPerience.DLL")]
		public static extern IntPtr FontList_GetFace(IntPtr hFontList, int iFace);
		[DllImport("eXPerience.DLL")]
		public static extern int FontList_Destroy(IntPtr hFontList);
		#endregion
	}
}
#endregion
