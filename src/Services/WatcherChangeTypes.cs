using OpenNETCF.Diagnostics;

namespace OpenNETCF.IO
{
	/// <summary>
	/// Specifies the kinds of change to a file or folder.
	/// </summary>
	public enum WatcherChangeTypes
	{
		/// <summary>
		/// Any kind of change.
		/// </summary>
		All		= 15,
		/// <summary>
		/// A file or folder has been changed.
		/// </summary>
		Changed = 0x4,
		/// <summary>
		/// A file or folder has been created.
		/// </summary>
		Created = 0x1,
		/// <summary>
		/// A file or folder has been deleted.
		/// </summary>
		Deleted = 0x2,
		/// <summary>
		/// A file or folder has been renamed.
		/// </summary>
		Renamed	= 0x8
	}
}
