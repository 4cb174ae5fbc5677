/*
 * Base for the ID3 frame classes. It owns the three header parts (identifier, size, flags) as byte
 * buffers sized from EvaConst, and a table mapping each FrameType to a four-byte frame identifier.
 * Subclasses call SetFrameID to pick the identifier, fill FrameSize when they set their data, and
 * copy the buffers into a dumped frame.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace brivinor.ID3
{
    class ID3Frame
    {
        public enum FrameType
        {
            Title, Plot, Year, Genres, Cast, Director, LastModify, Rating, Picture
        }

        protected byte[] FrameID;
        protected byte[] FrameSize;
        protected byte[] FrameFlags;

        /// <summary>
        /// Keyed by the FrameType cast to int, so SetFrameID takes that int; each instance builds
        /// its own table in the constructor.
        /// </summary>
        protected Dictionary<int, byte[]> FrameIDs = new Dictionary<int, byte[]>();

        public ID3Frame()
        {
            FrameID = new byte[EvaConst.FRAME_ID_LEN];
            FrameSize = new byte[EvaConst.FRAME_SIZE_LEN];
            FrameFlags = new byte[EvaConst.FRAME_FLAGS_LEN];
            DictionaryInitialize();
        }

        protected void DictionaryInitialize()
        {
            FrameIDs.Add((int)FrameType.Title, new byte[] {0x54, 0x41, 0x4C, 0x42});
            FrameIDs.Add((int)FrameType.Plot, new byte[] {0x54, 0x49, 0x54, 0x32});
            FrameIDs.Add((int)FrameType.Year, new byte[] {0x54, 0x59, 0x45, 0x52});
            FrameIDs.Add((int)FrameType.Genres, new byte[] {0x54, 0x43, 0x4F, 0x4E});
            FrameIDs.Add((int)FrameType.Cast, new byte[] {0x54, 0x50, 0x45, 0x31});
            FrameIDs.Add((int)FrameType.Director, new byte[] {0x54, 0x50, 0x45, 0x33});
            FrameIDs.Add((int)FrameType.LastModify, new byte[] {0x54, 0x44, 0x52, 0x43});
            FrameIDs.Add((int)FrameType.Rating, new byte[] {0x50, 0x52, 0x49, 0x56});
            FrameIDs.Add((int)FrameType.Picture, new byte[] {0x41, 0x50, 0x49, 0x43});
        }

        public bool SetFrameID(int ID)
        {
            byte[] Data;
            // An unknown ID returns false and leaves FrameID unchanged, which is all zeros on a
            // new frame.
            if(FrameIDs.TryGetValue(ID, out Data))
            {
                Data.CopyTo(FrameID, 0);
                return true;
            }

            return false;
        }

        public byte[] GetFrameID()
        {
            return FrameID;
        }

        public byte[] GetSize()
        {
            return FrameSize;
        }

        public byte[] GetFlags()
        {
            return FrameFlags;
        }
    }
}
