/*
 * Holds a 20-byte activation request: a 16-byte installation ID, a little-endian request sequence
 * at bytes 16–17 and a little-endian CRC at bytes 18–19. Valid recomputes CopyProtection.CRC16Blk
 * over the first 18 bytes and compares it with the stored CRC, while an all-zero request counts as
 * empty and passes. ActivationKey reads RequestSeq when it builds its hash and its expiry limits.
 */
using System;

namespace Condor
{
    // Activation key request data structure.
    // 16 bytes of installation identification followed by the request sequence number, then a CRC.
    public class ActivationRequest
    {
        public const int REQUEST_BLOCK_SIZE = 20;

        public byte[] data = new byte[20];

        // Code block for the installation identification
        public byte[] InstallationID
        {
            get
            {
                byte[] outdata = new byte[16];
                Buffer.BlockCopy(data, 0, outdata, 0, 16);
                return outdata;
            }
        }
        // Request sequence number
        public ushort RequestSeq
        {
            // data[16] holds the low byte and data[17] the high byte, so sequence 300 is stored as
            // 0x2C, 0x01.
            get { return (ushort)(data[17] * 256 + data[16]); }
            set
            {
                data[16] = Convert.ToByte(value & 255);
                data[17] = Convert.ToByte(value >> 8);
            }
        }

        // CRC value
        public ushort CRC
        {
            // The CRC covers only bytes 0–17, so set the ID and RequestSeq before storing the CRC,
            // or Valid fails.
            get { return (ushort)(data[19] * 256 + data[18]); }
            set
            {
                data[18] = Convert.ToByte(value & 255);
                data[19] = Convert.ToByte(value >> 8);
            }
        }

        // CRC is calculated over 18-byte block of data excluding the CRC
        public byte[] DataBlock
        {
            get
            {
                byte[] outdata = new byte[18];
                Buffer.BlockCopy(data, 0, outdata, 0, 18);
                return outdata;
            }
        }
        public void Reset()
        {
            data = new byte[20];
        }

        // Is this activation request zero?
        public bool IsEmpty()
        {
            return CopyProtection.CheckForZero(data, 20);
        }

        // Is this activation request valid?
        public bool Valid()
        {
            // An empty request is accepted, in the same way as ActivationKey.Valid().
            if (IsEmpty())
                return true;
            return (CRC == CopyProtection.CRC16Blk(data, 18));
        }

        // Returns the activation request as a base32-encoded string
        public override string ToString()
        {
            string outstring;
            // Encodes all 20 raw bytes, including the CRC.
            CopyProtection.EncodeBlock(20, 4, data, out outstring);
            return outstring;
        }
    }
}
