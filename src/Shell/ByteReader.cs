using System ;
using System.Text ;

namespace Shell
{
	/// <summary>
	/// Reads values out of raw byte buffers.
	/// </summary>
	internal class ByteReader
	{
		/// <summary>
		/// Returns a usable String from a given Byte array.
		/// </summary>
		/// <param name="aBytes">The Input Byte Array</param>
		/// <param name="aStartIndex">Where a new String shall Start</param>
		/// <param name="aMaxLength">A ceiling of Bytes to Convert to String</param>
		/// <returns>The String built from the Bytes, every Byte of which transfered to a char</returns>
		public static string ReadString( byte[] aBytes, int aStartIndex, int aMaxLength  ) 
		{ 
			// A start equal to aBytes.Length passes this check and yields an empty string. A
			// negative start throws on the first byte read when aMaxLength is positive.
			if ( aStartIndex > aBytes.Length ) { return ""; }
				
			StringBuilder aSB = new StringBuilder();

			int i = aStartIndex;
			byte cb = 0x0;
			char c = '\0';

			// The loop may run one step past the last byte and append '\0', which TrimEnd removes.
			// A zero or negative aMaxLength gives an empty string.
			while ((i<=aBytes.Length) && ( i < aStartIndex + aMaxLength ))
			{
				if ( i < aBytes.Length )
				{
					cb = aBytes[ i ];
					// Stops at the first zero byte. Each byte maps straight to a char from U+0000
					// to U+00FF, so {0x41, 0x42, 0x00, 0x43} gives "AB".
					if ( cb == 0x0 ) { break; } else { c = (char)cb; }
				}
				else
				{
					c = '\0';
				}

				aSB.Append( c );
				
				i++;
			}

			return aSB.ToString().TrimEnd( '\0' );
		}

		
		/// <summary>
		/// Returns an UInt32 based on a few bytes from a given input byte array
		/// </summary>
		/// <param name="aData">The input byte array for processing</param>
		/// <param name="anOffset">The offset where this function shall start creating the new UInt32</param>
		/// <returns>An Unsigned Integer being created of a few bytes inside a given byte array</returns>
		public static uint ReadUInt32( byte[] aData, int anOffset  ) 
		{
			// Little-endian: bytes 78 56 34 12 starting at anOffset give 0x12345678. The shifted
			// terms never share bits, so the additions cannot carry.
			return 
				Convert.ToUInt32( aData[ anOffset ] ) +
				( aData.Length == ( anOffset + 1 ) ? (uint)0 : Convert.ToUInt32( aData[ anOffset + 1 ] ) << 8 ) +
				( aData.Length == ( anOffset + 2 ) ? (uint)0 : Convert.ToUInt32( aData[ anOffset + 2 ] ) << 16 ) +
				( aData.Length == ( anOffset + 3 ) ? (uint)0 : Convert.ToUInt32( aData[ anOffset + 3 ] ) << 24 );  
		}
		
	}
}
