/*
 * A 564-byte buffer whose first two bytes hold its own length, set at construction.
 */
using System;

namespace Shell
{
	internal partial class ProcessEntry: ByteBuffer
	{
		public ProcessEntry():base(564)
		{
			Size = (ushort)Bytes.Length;
		}
		private ushort Size
		{
			set { BitConverter.GetBytes(value).CopyTo(this.buffer, 0); }
		}
		internal byte[] Bytes
		{
			get { return this.buffer; }
		}
	}
}
