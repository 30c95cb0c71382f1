using System;

namespace Shell
{
	internal partial class ProcessEntry: ByteBuffer
	{
		public ProcessEntry():base(564)
		{
			dup = (ushort)dul.Length;
		}
		private ushort dup
		{
			set { BitConverter.GetBytes(value).CopyTo(this.buffer, 0); }
		}
		internal byte[] dul
		{
			get { return this.buffer; }
		}
	}
}
