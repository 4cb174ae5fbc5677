/*
 * Text frame whose payload is an EncodedString. SetText rebuilds the string and recomputes the
 * frame size in one step. DumpFrame lays the header and the string's bytes into one buffer, and
 * GetText returns those bytes without the leading encoding byte. ReadFrame reads a frame body from
 * a stream and stores it through SetText.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace brivinor
{
    class ID3FrameText : ID3.ID3Frame
    {
        private EncodedString Text;

        public ID3FrameText(int encoding)
        {
            // FrameID stays zero-filled here until SetFrameID is called, and FrameSize is not
            // computed for this empty text.
            Text = new EncodedString("", encoding);
        }

        public ID3FrameText(int FrameTag, int encoding)
        {
            Text = new EncodedString("", encoding);
            SetFrameID(FrameTag);
        }

        public ID3FrameText(int FrameTag, string TextData, int encoding)
        {
            // Store data
            SetText(TextData, encoding);

            // Internal ID3 Frame represented
            SetFrameID(FrameTag);
        }

        public void SetText(string TextData, int encoding)
        {
            // Store data
            Text = new EncodedString(TextData, encoding);

            // Internal ID3 Synchsafe Frame Size
            FrameSize = SafeSync.Synchsafe(Text.GetLength());
        }

        public byte[] GetText()
        {
            // Return pure bytes
            byte[] Buffer = (Text.GetBytes());

            // Skip the encoding byte
            if(Buffer.Length > 1)
            {
                byte[] ret = new byte[Buffer.Length - 1];
                Array.Copy( Buffer, 1, ret, 0, Buffer.Length - 1);
                return ret;
            }

            return Buffer;
        }

        public byte[] DumpFrame()
        {
            // Should be 10 bytes wide (2+2+2+4) + Data
            int ArraySize = EvaConst.FRAME_HEADER_LENGTH + Text.GetLength(); // Add header + Encoded string
            byte[] Buffer = new byte[ArraySize];

            // Build Frame
            Array.Copy(FrameID, 0, Buffer, 0, EvaConst.FRAME_ID_LEN);
            Array.Copy(FrameSize, 0, Buffer, 4, EvaConst.FRAME_SIZE_LEN);
            Array.Copy(FrameFlags, 0, Buffer, 8, EvaConst.FRAME_FLAGS_LEN);
            Array.Copy(Text.GetBytes(), 0, Buffer, EvaConst.FRAME_HEADER_LENGTH, Text.GetLength());

            return Buffer;
        }

        public void ReadFrame(FileStream stream, int encoding, int size)
        {
            byte[] buffer = new byte[size];
            stream.Read(buffer, 0, size);

            // Skip first encoding byte and convert the rest to a string
            if (size > 1)
            {
                byte[] ret = new byte[size - 1];
                Array.Copy( buffer, 1, ret, 0, size - 1);
                SetText(Utils.EncodeText(ret, encoding), encoding);
            }
            else
            {
                SetText("", encoding);
            }
        }
    }
}
