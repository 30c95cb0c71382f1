namespace Shell
{
	internal partial class ProcessEntry: ByteBuffer
	{
		public ProcessEntry():base(192)
		{
			dup = (ushort)dul.Length;
		}
	}
}
