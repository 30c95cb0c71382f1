/*
 * Base class that holds a zero-filled byte array of a fixed size for derived record types.
 */
namespace Shell {
    internal class ByteBuffer
    {
        protected byte[] buffer;

        public ByteBuffer(int size)
        {
            buffer = new byte[size];
        }

    }
}
