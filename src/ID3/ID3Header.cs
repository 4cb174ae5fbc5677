using System;

namespace brivinor.ID3
{
    /// <summary>
    /// Tag header: 3-byte ID, 2-byte version, 1 flags byte and a synchsafe size. The size excludes
    /// the header and footer.
    /// </summary>
    class ID3Header
    {
        byte [] HeaderID;
        byte [] Version;
        byte Flags;
        byte [] Size;

        public ID3Header()
        {
            HeaderID = new byte [EvaConst.HEADER_ID_LEN] {0x49, 0x44, 0x33}; // Identifies as an ID3 tag
            Version = new byte [EvaConst.HEADER_VERSION_LEN] {0x04, 0x00}; // Version 2.4 coded from now on for writing
            Flags = 0x10; // No flags except tag footer
            Size = new byte [EvaConst.HEADER_SIZE_LEN]; // Size of this tag, excluding Header and Footer
        }

        // Encode the tag size as per the synchro-safe protocol
        public void SetLength(int length)
        {
            // Copies HEADER_SIZE_LEN bytes from Synchsafe's result, so that result must be at
            // least that long.
            Array.Copy (SafeSync.Synchsafe(length), Size, EvaConst.HEADER_SIZE_LEN);
        }
        

        // Decode the tag size, as per the synchro-safe protocol
        public int GetLength()
        {
            // With a 4-byte size, lengths up to 2^28 - 1 (268,435,455) survive a
            // SetLength/GetLength round trip.
            return SafeSync.UnSynchsafe(Size);
        }

        public byte [] Dump()
        {
            //  Header structure is 3 bytes ID + 2 Bytes Ver + 1 Byte Flags + 4 Bytes Size
            byte [] Header = new byte [EvaConst.ID3_HEADER_LEN];
            Array.Copy(HeaderID, 0, Header, 0, EvaConst.HEADER_ID_LEN);
            // The fixed offsets 3, 5 and 6 assume ID and version lengths of 3 and 2.
            Array.Copy(Version, 0, Header, 3, EvaConst.HEADER_VERSION_LEN);
            Header[5] = Flags;
            Array.Copy(Size, 0, Header, 6, EvaConst.HEADER_SIZE_LEN);

            return Header;
        }
    }
}
