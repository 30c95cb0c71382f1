using Microsoft.Win32;

namespace Shell
{
	internal class Utilities2
	{
		
	}


	/// <summary>
	/// Holds the main registry root keys.
	/// </summary>
	public sealed class RegistryRoots
	{
		/// <summary>
		/// Reference to HKEY_LOCAL_MACHINE
		/// </summary>
		public static readonly RegistryHive LocalMachine =
			new RegistryHive( NativeMethods.RegLocalMachineKey, @"\"+@"HKEY_LOCAL_MACHINE", true, true);

		/// <summary>
		/// Reference to HKEY_CURRENT_USER
		/// </summary>
		public static readonly RegistryHive CurrentUser = 
			new RegistryHive( NativeMethods.RegCurrentUserKey, @"\"+@"HKEY_CURRENT_USER",true, true);

		/// <summary>
		/// Reference to HKEY_CLASSES_ROOT
		/// </summary>
		public static readonly RegistryHive ClassesRoot = 
			new RegistryHive( NativeMethods.RegClassesRootKey, @"\"+@"HKEY_CLASSES_ROOT",true, true);

		/// <summary>
		/// Reference to HKEY_USERS
		/// </summary>
		public static readonly RegistryHive Users = 
			new RegistryHive( NativeMethods.RegUsersKey, @"\"+@"HKEY_USERS",true, true);
	}

	/// <summary>
	/// Holds a root handle value with its display name. Only the constructor assigns the fields.
	/// </summary>
	public class RegistryHive
	{
		/// <summary>
		/// A predefined root value such as 0x80000002, not a key opened by this process.
		/// </summary>
		private uint handle;
		private string name;
		private bool writable;
		private bool isRoot;

		/// <summary>
		/// Internal, so code outside this assembly cannot create hives directly. Names passed in
		/// start with a backslash, e.g. "\HKEY_USERS".
		/// </summary>
		internal RegistryHive(uint handle, string name, bool writable, bool isRoot)
		{
			this.handle = handle;
			this.name = name;
			this.writable = writable;
			this.isRoot = isRoot;
		}
	}
}
