/*
 * Packs a product code, a 32-bit sequence number and a CRC16 checksum into a fixed 14-byte block,
 * and converts that block to and from a key string shaped "code-encoded". Bytes 0–7 hold the code,
 * bytes 8–11 the number low byte first, and bytes 12–13 the checksum over bytes 0–11, which the
 * string constructor and Valid check.
 */
using System;
using Calnoza.Utils;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Galmevo.Protection 
{
    public class ProductKey
    {
        public byte[] data = new byte[14];
  
        public ProductKey() { }
        public ProductKey(string productKey, int anID)
        {
            CopyProtection.StringToBlock(ref data, 8, productKey);
            // Low byte first: anID 0x01020304 gives bytes 8..11 = 04 03 02 01, and SequenceNum
            // reassembles them in the same order.
            data[8]  = (byte)( (anID           ) & 255);
            data[9]  = (byte)((anID     >> 8) & 255);
            data[10] = (byte)((anID    >> 16) & 255);
            data[11] = (byte)((anID    >> 24) & 255);
            // The checksum covers only bytes 0–11, so it must be computed after the code and the
            // number are written.
            ushort CRC = CopyProtection.CRC16Blk(data, 12);
            data[12] = (byte)(CRC & 255);
            data[13] = (byte)(CRC >> 8);
        }
        
        public ProductKey(string keyStr)
        {
            // With no '-', IndexOf returns -1 and the whole string is decoded; otherwise the
            // readable prefix is ignored.
            int index = keyStr.IndexOf('-');
            string keyCode = keyStr.Substring(index + 1);
            if (!CopyProtection.DecodeBlock(14, ref data, keyCode) || !Valid())
            {
                throw new ArgumentException("Invalid product key");
            }
        }

        public string ProductID
        {
            get
            {
                return CopyProtection.BlockToString(data, 8).ToUpper().Trim();
            }
            
        }

        public byte[] ProductCode
        {
            get 
            {
                byte[] res = new byte[8];
                Buffer.BlockCopy(data, 0, res, 0, 8);
                return res;
            }
        }

        public void Reset()
        {
            data = new byte[14];
        }


        public uint SequenceNum
        {
            get { return ((uint)data[11] << 24) + ((uint)data[10] << 16) + ((uint)data[9] << 8) + (uint)data[8]; }
        }


        public ushort CRC16
        {
            get { return (ushort)(data[13] * 256 + data[12]);}
        }

        public byte[] DataBlock
        {
            get
            {
                byte[] res = new byte[12];
                Buffer.BlockCopy(data, 0, res, 0, 12);
                return res;
            }
        }

        public bool IsEmpty()
        {
            for (int i = 0; i < 14; i++)
                if (data[i] != 0)
                    return false;
            return true;
        }

        public bool Valid()
        {
            // An all-zero block is rejected whatever its stored checksum says.
            return !IsEmpty() && (CRC16 == CopyProtection.CRC16Blk(data, 12));
        }

        public override string ToString()
        {
            string s;
            // All 14 bytes are encoded after the '-'; the readable code in front is only a prefix,
            // which the string constructor discards again.
            CopyProtection.EncodeBlock(14, 4, data, out s);
            return CopyProtection.BlockToString(ProductCode, 8).ToUpper() + "-" + s;
        }

    }

}
