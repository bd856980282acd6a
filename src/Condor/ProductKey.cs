/*
 * Holds a 14-byte license block: bytes 0-7 hold the product code, 8-11 a little-endian sequence
 * number and 12-13 a little-endian CRC16 over the first 12 bytes. One constructor builds the block
 * from a product string and number. The other parses a "code-encoded" string and throws unless
 * decoding succeeds and the CRC matches. ToString reverses the parse by joining the plain product
 * code and the encoded block with a hyphen.
 */
using System;

namespace Condor
{
	public class ProductKey {
		public byte[] ProductCode {
			get {
				byte[] temp = new byte[8];
				Buffer.BlockCopy(this.data, 0, temp, 0, 8);
				return temp;
			}
		}

		public uint SequenceNum {
			// Little-endian: bytes 8..11 of 0x01,0x02,0,0 give 0x0201 = 513.
			get { return ((uint) data[11] << 24) + ((uint) data[10] << 16) + ((uint) data[9] << 8) + data[8]; }
		}

		public ushort CRC16 {
			get { return (ushort) (data[13] * 256 + data[12]); }
		}

		public byte[] DataBlock {
			get {
				byte[] temp = new byte[12];
				Buffer.BlockCopy(this.data, 0, temp, 0, 12);
				return temp;
			}
		}

		#region Data

		public const int PRODUCT_BLOCK_SIZE = 14;

		public byte[] data = new byte[14];

		#endregion

		#region Constructors

		public ProductKey() {}

		public ProductKey(string productKey, int anID) {
			// Encode the product ID
			CopyProtection.StringToBlock(ref data, 8, productKey);
			// Encode the activation
			data[8] = (byte) (anID & 0xFF);
			data[9] = (byte) ((anID >> 8) & 0xFF);
			data[10] = (byte) ((anID >> 16) & 0xFF);
			data[11] = (byte) ((anID >> 24) & 0xFF);
			// Encode the CRC
			ushort crc16 = CopyProtection.CRC16Blk(data, 12);
			data[12] = (byte) (crc16 & 0xFF);
			data[13] = (byte) (crc16 >> 8);
		}

		public ProductKey (string keyStr) {
			// get the index of start of the encrypted string
			int encString = keyStr.IndexOf('-');

			// manually parse the product key szKey
			string temp = keyStr.Substring(encString + 1);
			if (!(CopyProtection.DecodeBlock (14, ref data, temp) && Valid())) {
				throw new ArgumentException ("Invalid product key");
			}
		}
		#endregion

		public string ProductID {
			get { return CopyProtection.BlockToString(this.data,8).ToUpper().Trim();}
		}

		public void Reset() {
			data = new byte[14];
		}

		public bool IsEmpty() {
			for (int i=0;i<14;i++) {
				if (this.data[i] != 0) {
					return false;
				} 
			}
			return true;
		}

		public bool Valid() {
			// An all-zero block counts as invalid whatever its checksum.
			return !IsEmpty() && (this.CRC16 == CopyProtection.CRC16Blk(this.data, 12));
		}

		public override string ToString() {
			string encString;
			CopyProtection.EncodeBlock (14, 4, this.data, out encString);
			return CopyProtection.BlockToString(this.ProductCode, 8).ToUpper()+"-"+encString;
		}

	}
}
