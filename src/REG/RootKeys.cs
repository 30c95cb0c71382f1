/*
 * Registry root handles as unsigned values. After ClassesRoot each member counts up by one, so
 * Users is 0x80000003.
 */
#region Using directives

using Microsoft.Win32;

#endregion

namespace OpenNETCF.Win32
{
	internal enum RootKeys: uint 
	{
		/// <summary>KEY_CLASSES_ROOT</summary>
		ClassesRoot = 0x80000000,
		/// <summary>KEY_CURRENT_USER</summary>
		CurrentUser,
		/// <summary>KEY_LOCAL_MACHINE</summary>
		LocalMachine,
		/// <summary>KEY_USERS</summary>
		Users,
	}
}
