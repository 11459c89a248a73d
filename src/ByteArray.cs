using System;

namespace MyGame
{
    /// <summary>
    /// Client's receive buffer: bytes are written at writeIdx and read from readIdx, so the unread
    /// data is bytes[readIdx..writeIdx).
    /// </summary>
    public class ByteArray
    {
        public byte[] bytes;
        public int readIdx;
        public int writeIdx;
        private int capacity;

        public int remain { get { return capacity - writeIdx; } }
        public int length { get { return writeIdx - readIdx; } }

        public ByteArray(int size)
        {
            bytes = new byte[size];
            capacity = size;
        }

        /// <summary>
        /// Reads a little-endian Int16, the order in which the client sends, and advances readIdx.
        /// </summary>
        public Int16 ReadInt16()
        {
            if (length < 2)
                return 0;
            Int16 ret = (Int16)(bytes[readIdx + 1] << 8 | bytes[readIdx]);
            readIdx += 2;
            return ret;
        }

        /// <summary>
        /// Compacts only when little unread data is left, so the copy stays cheap.
        /// </summary>
        public void CheckAndMoveBytes()
        {
            if (length < 8)
            {
                MoveBytes();
            }
        }

        /// <summary>
        /// Moves the unread data to the front of the buffer.
        /// </summary>
        public void MoveBytes()
        {
            Array.Copy(bytes, readIdx, bytes, 0, length);
            writeIdx = length;
            readIdx = 0;
        }

        /// <summary>
        /// Grows to the next power of two at or above size, keeping the unread data at the front;
        /// a size that would not hold the unread data is ignored.
        /// </summary>
        public void ReSize(int size)
        {
            if (size < length || size <= capacity)
                return;
            int n = 1;
            while (n < size)
                n *= 2;
            byte[] newBytes = new byte[n];
            Array.Copy(bytes, readIdx, newBytes, 0, length);
            capacity = n;
            writeIdx = length;
            readIdx = 0;
            bytes = newBytes;
        }
    }
}
