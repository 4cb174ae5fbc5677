/*
 * Frame of the Rating type that stores its payload as raw encoded bytes rather than an
 * EncodedString. SetText encodes the string and updates the size. DumpFrame writes identifier,
 * size, flags and data into one buffer. ReadFrame reads a frame body from a stream and keeps only
 * what follows its first 18 bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace brivinor
{
    class ID3FramePriv : ID3.ID3Frame
    {
        private byte[] FrameData;

        public ID3FramePriv(int encoding)
        {
            // This constructor sets no data, so FrameData stays null until SetText or ReadFrame
            // runs.
            SetFrameID((int)FrameType.Rating);
        }

        public ID3FramePriv(string data, int encoding)
        {
            SetFrameID((int)FrameType.Rating);
            SetText(data, encoding);
        }

        public void SetText(string data, int encoding)
        {
            FrameData = Utils.EncodeText(data, encoding);

            // Internal ID3 Synchsafe Frame Size
            FrameSize = SafeSync.Synchsafe(FrameData.Length);
        }

        public byte[] GetText()
        {
            return FrameData;
        }

        public byte[] DumpFrame()
        {
            // Should be 10 bytes wide (2+2+2+4) + Data
            int ArraySize = EvaConst.FRAME_HEADER_LENGTH + FrameData.Length; // Add header + Encoded string
            byte[] Buffer = new byte[ArraySize];

            // Build Frame
            Array.Copy(FrameID, 0, Buffer, 0, EvaConst.FRAME_ID_LEN);
            Array.Copy(FrameSize, 0, Buffer, 4, EvaConst.FRAME_SIZE_LEN);
            Array.Copy(FrameFlags, 0, Buffer, 8, EvaConst.FRAME_FLAGS_LEN);
            Array.Copy(FrameData, 0, Buffer, EvaConst.FRAME_HEADER_LENGTH, FrameData.Length);

            return Buffer;
        }

        public void ReadFrame(FileStream stream, int encoding, int size)
        {
            byte[] buffer = new byte[size];
            stream.Read(buffer, 0, size);

            // In this case, just ignore the first 18 bytes
            if (size > 18)
            {
                byte[] ret = new byte[size - 18];
                Array.Copy( buffer, 18, ret, 0, buffer.Length - 18);
                SetText(Utils.EncodeText(ret, encoding), encoding);
            }
            else
            {
                SetText("", encoding);
            }
        }
    }
}
