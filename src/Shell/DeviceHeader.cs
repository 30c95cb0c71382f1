using System;

namespace Shell
{
	/// <summary>
	/// Fields parsed from a raw native byte buffer.
	/// </summary>
	internal class DeviceHeader
	{
		/// <summary>
		/// Constants for parsing values from ByteArray.
		/// </summary>
		private const int ATTR = 0, TIME_CRE_L = 4, TIME_CRE_H = 8, TIME_ACC_L = 12, TIME_ACC_H = 16;
		/// <summary>
		/// Fields are 4 bytes apart. NAMESTR to OID_L spans 520 bytes, which is 260 UTF-16
		/// characters.
		/// </summary>
		private const int TIME_WRI_L = 20, TIME_WRI_H = 24, FILE_SIZE_H = 28, FILE_SIZE_L = 32, NAMESTR = 36;
		private const int OID_L = 556, KEYINDEX = 560, FLAGS = 564;

		public uint Version;
		
		public uint Flags, Size, Capacity, Minimum, Identifier, TypeCode;

		public int State;
		
		public uint Reserved;

		public string Description;
	
		public uint Extra;

		public uint Timestamp;


		/// <summary>
		/// Default Constructor
		/// </summary>
		public DeviceHeader() {}


		/// <summary>
		/// Constructor assigning the members from a given underlaying Byte array.
		/// </summary>
		/// <param name="aData"></param>
		public DeviceHeader( byte[] aData )
		{
			// Offsets are fixed. The Description read alone needs 556 bytes, and the last field
			// read starts at offset 560.
			Version =						ByteReader.ReadUInt32( aData,      ATTR  );
			Flags =			ByteReader.ReadUInt32( aData, TIME_CRE_L  );
			Size =			ByteReader.ReadUInt32( aData, TIME_CRE_H  );
			Capacity =			ByteReader.ReadUInt32( aData, TIME_ACC_L  );
			Minimum =			ByteReader.ReadUInt32( aData, TIME_ACC_H  );
			Identifier =			ByteReader.ReadUInt32( aData, TIME_WRI_L  );
			TypeCode =			ByteReader.ReadUInt32( aData, TIME_WRI_H  );
			// A stored value above int.MaxValue wraps to a negative State in the default unchecked
			// context.
			State =		(int)	ByteReader.ReadUInt32( aData, FILE_SIZE_H );
			Reserved =			ByteReader.ReadUInt32( aData, FILE_SIZE_L );
			// Keeps the text up to the first NUL. If there is no NUL, all 260 characters are kept.
			Description =			System.Text.Encoding.Unicode.GetString( aData, NAMESTR, OID_L - NAMESTR ).Split( '\0' )[ 0 ];
			Extra =						ByteReader.ReadUInt32( aData, OID_L		);
			Timestamp =					ByteReader.ReadUInt32( aData, KEYINDEX );
		}
	}
}
