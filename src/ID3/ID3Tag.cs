/*
 * Keeps an ID3 tag's fields in memory, with text frames keyed by FrameType value, an optional
 * ID3FramePriv rating and optional cover image bytes, and turns them into bytes and back. Dump
 * writes the header, the frames and the footer, after giving header and footer the frames' total
 * length; ReadTag reads a tag from the stream's current position and replaces each frame it
 * recognises.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace brivinor
{
    class ID3Tag
    {
        private ID3.ID3Header Header;
        private ID3Footer Footer;
        // One frame per value, keyed by ID3Frame.FrameType
        private Dictionary<int, ID3FrameText> TextFrames = new Dictionary<int, ID3FrameText>();
        private ID3FramePriv Rating;
        private byte[] Picture;

        public ID3Tag(int encoding)
        {
            Header = new ID3.ID3Header();
            Footer = new ID3Footer();
            Rating = null;
            Picture = null;
        }

        private void SetText(ID3.ID3Frame.FrameType type, string text, int encoding)
        {
            // Setting a type again replaces its frame, so each type holds at most one.
            TextFrames[(int)type] = new ID3FrameText((int)type, text, encoding);
        }

        private string GetText(ID3.ID3Frame.FrameType type, int encoding)
        {
            ID3FrameText frame;
            if (!TextFrames.TryGetValue((int)type, out frame))
                return "";
            // A type that was never set or read gives an empty string; trailing NUL characters are
            // trimmed from the result.
            return Utils.EncodeText(frame.GetText(), encoding).TrimEnd('\0');
        }

        public void SetTitle(string text, int encoding) { SetText(ID3.ID3Frame.FrameType.Title, text, encoding); }
        public void SetPlot(string text, int encoding) { SetText(ID3.ID3Frame.FrameType.Plot, text, encoding); }
        public void SetYear(string text, int encoding) { SetText(ID3.ID3Frame.FrameType.Year, text, encoding); }
        public void SetGenres(string text, int encoding) { SetText(ID3.ID3Frame.FrameType.Genres, text, encoding); }
        public void SetCast(string text, int encoding) { SetText(ID3.ID3Frame.FrameType.Cast, text, encoding); }
        public void SetDirector(string text, int encoding) { SetText(ID3.ID3Frame.FrameType.Director, text, encoding); }
        public void SetModificationDate(string text, int encoding) { SetText(ID3.ID3Frame.FrameType.LastModify, text, encoding); }

        public void SetRating(string data, int encoding)
        {
            Rating = new ID3FramePriv(data, encoding);
        }

        public void SetPicture(byte[] img)
        {
            Picture = img;
        }

        public string GetTitle(int encoding) { return GetText(ID3.ID3Frame.FrameType.Title, encoding); }
        public string GetPlot(int encoding) { return GetText(ID3.ID3Frame.FrameType.Plot, encoding); }
        public string GetYear(int encoding) { return GetText(ID3.ID3Frame.FrameType.Year, encoding); }
        public string GetGenres(int encoding) { return GetText(ID3.ID3Frame.FrameType.Genres, encoding); }
        public string GetCast(int encoding) { return GetText(ID3.ID3Frame.FrameType.Cast, encoding); }
        public string GetDirector(int encoding) { return GetText(ID3.ID3Frame.FrameType.Director, encoding); }

        public string GetRating(int encoding)
        {
            if (Rating == null)
                return "";
            return Utils.EncodeText(Rating.GetText(), encoding);
        }

        public byte[] GetPicture()
        {
            return Picture;
        }

        // APIC frame: header, text encoding, "image/jpeg\0", picture type (cover), empty description, image
        private byte[] DumpPicture()
        {
            // size covers everything after the frame header: FRAME_DATA_HEADER_LEN has to equal
            // the bytes written before the image (one encoding byte, MIME_TYPE_LEN bytes, the
            // picture type and the description byte, so MIME_TYPE_LEN + 3) or the image is shifted
            // or overflows, and ReadTag drops the same count when reading the picture back.
            int size = EvaConst.FRAME_DATA_HEADER_LEN + Picture.Length;
            byte[] Buffer = new byte[EvaConst.FRAME_HEADER_LENGTH + size];
            ID3.ID3Frame frame = new ID3.ID3Frame();
            frame.SetFrameID((int)ID3.ID3Frame.FrameType.Picture);
            Array.Copy(frame.GetFrameID(), 0, Buffer, 0, 4);
            // The size goes in synchsafe form at offset 4, after the four ID bytes; any header
            // bytes after it stay zero.
            Array.Copy(SafeSync.Synchsafe(size), 0, Buffer, 4, 4);
            int pos = EvaConst.FRAME_HEADER_LENGTH;
            // Encoding byte 0, the ISO-8859-1 code in ID3v2, so the empty description ends with
            // the single zero byte written below.
            Buffer[pos++] = 0x00;
            byte[] mime = System.Text.Encoding.ASCII.GetBytes("image/jpeg\0");
            Array.Copy(mime, 0, Buffer, pos, EvaConst.MIME_TYPE_LEN);
            pos += EvaConst.MIME_TYPE_LEN;
            Buffer[pos++] = 0x03;
            Buffer[pos++] = 0x00;
            Array.Copy(Picture, 0, Buffer, pos, Picture.Length);
            return Buffer;
        }

        public byte[] Dump()
        {
            List<byte> frames = new List<byte>();
            // Text frames come out in FrameType value order, whatever order they were set in; the
            // rating and then the picture follow.
            foreach (ID3.ID3Frame.FrameType type in Enum.GetValues(typeof(ID3.ID3Frame.FrameType)))
            {
                ID3FrameText frame;
                if (TextFrames.TryGetValue((int)type, out frame))
                    frames.AddRange(frame.DumpFrame());
            }
            if (Rating != null)
                frames.AddRange(Rating.DumpFrame());
            if (Picture != null)
                frames.AddRange(DumpPicture());

            // Both get the length of the frames alone, not counting their own bytes.
            Header.SetLength(frames.Count);
            Footer.SetLength(frames.Count);
            List<byte> tag = new List<byte>(Header.Dump());
            tag.AddRange(frames);
            tag.AddRange(Footer.Dump());
            return tag.ToArray();
        }

        public void ReadTag(FileStream stream, int encoding)
        {
            byte[] header = new byte[EvaConst.ID3_HEADER_LEN];
            // A short read or a missing ID3 marker in the first three bytes throws before any
            // field has changed.
            if (stream.Read(header, 0, header.Length) < header.Length || header[0] != 0x49 || header[1] != 0x44 || header[2] != 0x33)
                throw new Exception("Not an ID3 tag");
            byte[] size = new byte[EvaConst.HEADER_SIZE_LEN];
            // The tag size sits at offset 6 in synchsafe form; it bounds the frame loop below, and
            // the size buffer is reused for each frame size.
            Array.Copy(header, 6, size, 0, size.Length);
            int length = SafeSync.UnSynchsafe(size);

            ID3.ID3Frame ids = new ID3.ID3Frame();
            int read = 0;
            byte[] frameheader = new byte[EvaConst.FRAME_HEADER_LENGTH];
            // read grows by each frame's header and declared size, so the loop ends when no
            // further frame header fits inside the tag size, or early at a short read or a frame
            // whose first ID byte is zero.
            while (read + EvaConst.FRAME_HEADER_LENGTH <= length)
            {
                if (stream.Read(frameheader, 0, frameheader.Length) < frameheader.Length || frameheader[0] == 0x00)
                    break; // padding or end of file
                Array.Copy(frameheader, 4, size, 0, size.Length);
                int framesize = SafeSync.UnSynchsafe(size);
                read += EvaConst.FRAME_HEADER_LENGTH + framesize;

                int type = -1;
                // Each FrameType value is turned into its four ID bytes and compared; with no
                // match type stays -1 and the frame's data is skipped by seeking past it.
                foreach (int t in Enum.GetValues(typeof(ID3.ID3Frame.FrameType)))
                {
                    ids.SetFrameID(t);
                    byte[] id = ids.GetFrameID();
                    if (id[0] == frameheader[0] && id[1] == frameheader[1] && id[2] == frameheader[2] && id[3] == frameheader[3])
                        type = t;
                }

                if (type == (int)ID3.ID3Frame.FrameType.Rating)
                {
                    Rating = new ID3FramePriv(encoding);
                    Rating.ReadFrame(stream, encoding, framesize);
                }
                else if (type == (int)ID3.ID3Frame.FrameType.Picture)
                {
                    // The picture keeps only the bytes after the first FRAME_DATA_HEADER_LEN, the
                    // layout DumpPicture writes.
                    byte[] data = new byte[framesize];
                    stream.Read(data, 0, framesize);
                    Picture = new byte[framesize - EvaConst.FRAME_DATA_HEADER_LEN];
                    Array.Copy(data, EvaConst.FRAME_DATA_HEADER_LEN, Picture, 0, Picture.Length);
                }
                else if (type != -1)
                {
                    ID3FrameText frame = new ID3FrameText(type, encoding);
                    frame.ReadFrame(stream, encoding, framesize);
                    // A later frame of the same type overwrites an earlier one.
                    TextFrames[type] = frame;
                }
                else
                {
                    stream.Seek(framesize, SeekOrigin.Current);
                }
            }
        }
    }
}
