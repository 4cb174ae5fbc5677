/*
 * Converts integers to and from a four-byte form that stores 7 bits per byte with each top bit
 * clear, so only the low 28 bits survive.
 */
using System.Drawing.Imaging;

namespace brivinor
{
    class SafeSync
    {
        public SafeSync()
        {
        }

        public static byte[] Synchsafe(int integer)
        {
            byte[] SyncBuf = new byte[4];

            SyncBuf[0] = (byte) ((integer & 0x0FE00000) >> 21);
            SyncBuf[1] = (byte) ((integer & 0x001FC000) >> 14);
            SyncBuf[2] = (byte) ((integer & 0x00003F80) >> 7);
            SyncBuf[3] = (byte) (integer & 0x0000007F);

            return SyncBuf;
        }

        public static int UnSynchsafe(byte[] integer)
        {
            int value = 0;
            // Example: bytes 0,0,1,0 give 1 << 7 = 128, and Synchsafe(128) gives them back.
            value = ((integer[0] & 0x7F) << 21) | ((integer[1] & 0x7F) << 14) | ((integer[2] & 0x7F) << 7) | (integer[3] & 0x7F);
            return value;
        }
    }
}
