/*
 * Collects bytes one by one into an array sized at construction and returns copies of the filled
 * part; Reset rewinds the count without clearing or reallocating.
 */
using System;

namespace ProComm.HAL
{

    public class ByteBuffer
    {
        public int max { get; set; } = 255;
        private int count = 0;
        private byte[] buffer = null;

        public ByteBuffer(int initSize)
        {
            max = initSize;
            buffer = new byte[max];
        }

        public void Reset()
        {
            count = 0;
        }

        /// <summary>
        /// Returns the new count; no more bytes than the constructor's size fit before a Reset.
        /// </summary>
        public int Add(byte data)
        {
            buffer[count++] = data;
            return count;
        }

        public byte[] GetBuffer()
        {
            var newBuf = new byte[count];
            Array.Copy(buffer, newBuf, count);
            return newBuf;
        }

        public int GetLength()
        {
            return count;
        }

    }

}//End NS
