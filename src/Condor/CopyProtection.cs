/*
 * Stores and checks a per-machine licence. It keeps two AES-encrypted files in the common
 * application data folder: Install.dat holds the install GUID, the last time seen and per-product
 * install days, and a file named after the product holds the product key, the activation key and
 * the activation requests. GetInstallationData must run before the licence check, because writing
 * the install file calls SetInstallationID, which fills the _InstallationID that CheckProductKey
 * and ConfirmActivationKey hash. Every file read and write waits up to 30 seconds on one named
 * global mutex, so all processes share one lock. Failures come back as an integer Reason code
 * rather than an exception, and keys travel as text with five bits per character through
 * EncodeBlock and DecodeBlock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Linq;
using Calnoza.Utils;
using Calnoza.WinForms;
using Aes = Calnoza.Utils.Aes;
namespace Condor
{
	/// <summary>
	/// Holds the licence state for one check. The public key, request, date and ID fields start
	/// empty and are filled by the Get methods, so the order of calls on one instance decides what
	/// ConfirmActivationKey sees.
	/// </summary>
	public class CopyProtection
	{
		/// <summary>
		/// Salt for key derivation; used only by Protection_Encrypt.
		/// </summary>
		public const string BMS_SALT = "writtenbyJDon02052011";
		/// <summary>
		/// Sixteen ASCII bytes used as the CBC IV in Protection_Encrypt.
		/// </summary>
		public const string BMS_IV = "6d%kt2^8sn+h28fo";
		/// <summary>
		/// Must be the first UInt32 of a decrypted Install.dat; any other value is treated as a
		/// corrupt or foreign file.
		/// </summary>
		public const uint INST_SIGNATURE = 3886815162u;
		/// <summary>
		/// Must be the first UInt32 of a decrypted product key file; on a mismatch
		/// GetApplicationData clears the keys instead of failing.
		/// </summary>
		public const uint APPL_SIGNATURE = 1004107682u;
		/// <summary>
		/// The Global\ prefix makes this lock visible to every session, so all instances and
		/// processes take turns on the protection files.
		/// </summary>
		public const string COPYPROT_MUTEX = "Global\\{32619020-339B-4096-A8D1-2DEE829DC6F6}";
		/// <summary>
		/// Together with _AppName, this names the folder under CommonApplicationData where both
		/// kinds of file live.
		/// </summary>
		private string _CompanyName = "Galmevo";
		private string _AppName = "Protection";
		/// <summary>
		/// Free text stored in version 2 and 3 key files; it is empty when the file has none.
		/// </summary>
		public string _ProductOptions;
		/// <summary>
		/// Names the key file (&lt;_ProductID&gt;.dat). It must be set before GetApplicationData,
		/// SaveApplicationData, ClearAppData, DeleteSecurity or UpdateInstallationDate.
		/// </summary>
		public string _ProductID;
		/// <summary>
		/// Candidate product IDs, tried in order by FindBestProduct.
		/// </summary>
		public string[] _SearchIDs;
		/// <summary>
		/// Set by ReadRegistryData and forced to false by a /NOINTERNET argument.
		/// </summary>
		public bool _ProtectUseWeb = true;
		private string _TrialProductID = "";
		private int _TrialPeriod = 10;
		private bool _RegisteredTrial;
		/// <summary>
		/// Day number counted from BaseDate. GetInstallationData sets it to today;
		/// UpdateInstallationDate replaces it with the day stored for _ProductID.
		/// </summary>
		public int _InstallDate;
		/// <summary>
		/// Latest time seen. Reads keep the later of the stored value and now, so it only moves
		/// forward and drives the roll-back check.
		/// </summary>
		public DateTime _LastTimeStamp;
		/// <summary>
		/// A 16-byte MD5 digest filled by SetInstallationID; it stays all zero until an install
		/// file has been written.
		/// </summary>
		public byte[] _InstallationID = new byte[16];
		public Guid _InstallGUID;
		/// <summary>
		/// Maps each product ID to the day number on which it was first seen; it is stored inside
		/// Install.dat.
		/// </summary>
		public StringList _InstallDates = new StringList("");
		public ProductKey _ProductKey = new ProductKey();
		public ActivationKey _ActivationKey = new ActivationKey();
		public ActivationRequest _NewActivateReq = new ActivationRequest();
		public ActivationRequest _ActivationRequest = new ActivationRequest();
		/// <summary>
		/// Holds the decimal modulus and exponent strings that DecryptActKey parses with base 10.
		/// </summary>
		private class CopyKeys1
		{
			public string KeyRsaN = "78389579143306303245386175377076806032365054539";
			public string KeyRsaD = "65537";
		}
		public int TrialPeriod
		{
			get
			{
				return this._TrialPeriod;
			}
			set
			{
				this._TrialPeriod = value;
			}
		}
		public bool RegisteredTrial
		{
			get
			{
				return this._RegisteredTrial;
			}
			set
			{
				this._RegisteredTrial = value;
			}
		}
		public string TrialProductID
		{
			get
			{
				return this._TrialProductID;
			}
			set
			{
				this._TrialProductID = value;
			}
		}
		/// <summary>
		/// Day zero for every stored day count; for example, 2006-01-11 is day 10.
		/// </summary>
		public static DateTime BaseDate
		{
			get
			{
				return new DateTime(2006, 1, 1);
			}
		}
		/// <summary>
		/// Returns true when the first asize bytes are all zero, and true for asize 0. Callers
		/// treat an all-zero key as one that was never stored.
		/// </summary>
		public static bool CheckForZero(byte[] ablock, int asize)
		{
			for (int i = 0; i < asize; i++)
			{
				if (ablock[i] != 0)
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Treats the block as a little-endian integer, with index 0 least significant, and shifts
		/// it left by one bit. The top bit of each byte carries into bit 0 of the next index, and
		/// the top bit of the last byte is lost.
		/// </summary>
		private static void ShiftItLeft(int asize, ref byte[] ablk)
		{
			byte b = 0;
			for (int i = 0; i < asize; i++)
			{
				byte b2 = b;
				b = 0;
				if ((ablk[i] & 128).Equals(128))
				{
					b = 1;
				}
				ablk[i] = (byte)((int)ablk[i] << 1 | (int)b2);
			}
		}
		/// <summary>
		/// Shifts the same little-endian integer right by one bit, running from the highest index
		/// down. The low bit of each byte moves into bit 7 of the byte below, and bit 0 of byte 0
		/// is lost.
		/// </summary>
		private static void ShiftItRight(int asize, ref byte[] ablk)
		{
			byte b = 0;
			for (int i = asize - 1; i >= 0; i--)
			{
				byte b2 = b;
				b = 0;
				if ((ablk[i] & 1).Equals(1))
				{
					b = 128;
				}
				ablk[i] = (byte)((int)ablk[i] >> 1 | (int)b2);
			}
		}
		/// <summary>
		/// Parses text into ablk, most significant character first, five bits per character. The
		/// required character count is ceil(asize*8/5) rounded up to a multiple of 4: 32 for 20
		/// bytes, 28 for 16 and 24 for 14. That is always at least asize*8 bits, so any earlier
		/// content of ablk is shifted out.
		/// </summary>
		public static bool DecodeBlock(int asize, ref byte[] ablk, string instr)
		{
			// For asize 20: (160-1)/5 = 31, then 31/4*4 = 28, then +4 gives 32 characters.
			int num = (asize * 8 - 1) / 5 / 4 * 4 + 4;
			instr = instr.Trim().ToUpper();
			char[] array = instr.ToCharArray();
			int num2 = 0;
			for (int i = 0; i < array.Length; i++)
			{
				// The alphabet has no O or I, so these letters are read as the digits they
				// resemble.
				if (array[i] == 'O')
				{
					array[i] = '0';
				}
				if (array[i] == 'I')
				{
					array[i] = '1';
				}
				// Compacts the buffer in place; num2 does not advance for spaces and dashes, so
				// the separators drop out.
				array[num2] = array[i];
				if (array[i] != ' ' && array[i] != '-')
				{
					if ((array[i] < '0' || array[i] > '9') && (array[i] < 'A' || array[i] > 'H') && (array[i] < 'J' || array[i] > 'N') && (array[i] < 'P' || array[i] > 'Y'))
					{
						return false;
					}
					num2++;
				}
			}
			instr = "";
			for (int i = 0; i < num2; i++)
			{
				instr += array[i].ToString();
			}
			// The count is taken after separators are removed, so grouping and dashes are optional
			// but the length is exact.
			if (num2 != num)
			{
				return false;
			}
			for (int i = 0; i < num; i++)
			{
				int num3;
				if (instr[i] >= '0' && instr[i] <= '9')
				{
					num3 = (int)((byte)instr[i] - 48);
				}
				else if (instr[i] >= 'A' && instr[i] <= 'H')
				{
					// A to H give 10 to 17.
					num3 = (int)((byte)instr[i] - 65 + 10);
				}
				else if (instr[i] >= 'J' && instr[i] <= 'N')
				{
					// J to N give 18 to 22, skipping I.
					num3 = (int)((byte)instr[i] - 74 + 18);
				}
				else
				{
					// P and later give 23 upward, skipping O; 'X' gives 31.
					num3 = (int)((byte)instr[i] - 80 + 23);
				}
				// Five single-bit shifts open room for the new 5-bit digit, which the OR then puts
				// in the low bits of byte 0.
				CopyProtection.ShiftItLeft(asize, ref ablk);
				CopyProtection.ShiftItLeft(asize, ref ablk);
				CopyProtection.ShiftItLeft(asize, ref ablk);
				CopyProtection.ShiftItLeft(asize, ref ablk);
				CopyProtection.ShiftItLeft(asize, ref ablk);
				ablk[0] = (byte)((int)ablk[0] | num3);
			}
			return true;
		}
		/// <summary>
		/// Inverse of DecodeBlock. It takes the low five bits, prepends the character, shifts right
		/// by five and repeats, so the digits come out most significant first. It works on a copy,
		/// so the caller's block is untouched.
		/// </summary>
		public static void EncodeBlock(int asize, int groupsize, byte[] ablk, out string outstr)
		{
			string text = "ABCDEFGHJKLMNPQRSTUVWX";
			byte[] array = new byte[asize];
			Buffer.BlockCopy(ablk, 0, array, 0, asize);
			outstr = "";
			// With groupsize 4 this gives the same count as DecodeBlock: 32 characters in eight
			// dash-separated groups for a 20-byte block.
			int num = (asize * 8 - 1) / 5 / 4 * groupsize + groupsize;
			for (int i = 0; i < num; i++)
			{
				int num2 = (int)array[0] & 31;
				if (num2 > 9)
				{
					// Values 10 to 31 map into the 22-letter table; for example, 10 gives 'A' and
					// 23 gives 'P'.
					outstr = text[num2 - 10] + outstr;
				}
				else
				{
					outstr = (char)(48 + num2) + outstr;
				}
				CopyProtection.ShiftItRight(asize, ref array);
				CopyProtection.ShiftItRight(asize, ref array);
				CopyProtection.ShiftItRight(asize, ref array);
				CopyProtection.ShiftItRight(asize, ref array);
				CopyProtection.ShiftItRight(asize, ref array);
				// Characters are prepended, so groups are counted from the right. No dash is added
				// after the final, leftmost character.
				if (i % groupsize == groupsize - 1 && i != num - 1)
				{
					outstr = "-" + outstr;
				}
			}
		}
		/// <summary>
		/// Derives a 32-byte key from passkey and BMS_SALT with PasswordDeriveBytes (SHA1, 2
		/// iterations), encrypts the UTF-8 text with Rijndael in CBC mode using BMS_IV, and returns
		/// the result as Base64.
		/// </summary>
		public static string Protection_Encrypt(string plainText, string passkey)
		{
			byte[] bytes = Encoding.ASCII.GetBytes(BMS_IV);
			byte[] bytes2 = Encoding.ASCII.GetBytes(BMS_SALT);
			byte[] bytes3 = Encoding.UTF8.GetBytes(plainText);
			PasswordDeriveBytes passwordDeriveBytes = new PasswordDeriveBytes(passkey, bytes2, "SHA1", 2);
			byte[] bytes4 = passwordDeriveBytes.GetBytes(32);
			RijndaelManaged rijndaelManaged = new RijndaelManaged();
			rijndaelManaged.Mode = CipherMode.CBC;
			ICryptoTransform transform = rijndaelManaged.CreateEncryptor(bytes4, bytes);
			MemoryStream memoryStream = new MemoryStream();
			CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
			cryptoStream.Write(bytes3, 0, bytes3.Length);
			// FlushFinalBlock writes the padded last block; without it the output would be cut
			// short.
			cryptoStream.FlushFinalBlock();
			byte[] array = memoryStream.ToArray();
			memoryStream.Close();
			cryptoStream.Close();
			return Convert.ToBase64String(array);
		}
		/// <summary>
		/// Uses a fresh instance, so no installation data is loaded and only the stored key file
		/// matters. It returns "" when the read fails, and also when the file is missing, because
		/// that path resets the key to empty.
		/// </summary>
		public static string GetProductKey(string keyname)
		{
			CopyProtection copyProtection = new CopyProtection();
			copyProtection._ProductID = keyname;
			int num;
			if (!copyProtection.GetApplicationData(out num))
			{
				return "";
			}
			if (copyProtection._ProductKey.IsEmpty())
			{
				return "";
			}
			return copyProtection._ProductKey.ToString();
		}
		/// <summary>
		/// Whole days from BaseDate to today's local date; the time of day is dropped first.
		/// </summary>
		public int Today()
		{
			DateTime now = DateTime.Now;
			now = now.Date;
			return now.Subtract(CopyProtection.BaseDate).Days;
		}
		/// <summary>
		/// Treats the 20-byte key as a big integer, raises it to the stored exponent modulo the
		/// stored modulus, and writes the result back. ConfirmActivationKey passes a copy, so the
		/// stored key stays unchanged.
		/// </summary>
		public static void DecryptActKey(ref ActivationKey aActKey)
		{
			CopyProtection.CopyKeys1 copyKeys = new CopyProtection.CopyKeys1();
			BigInteger mod = new BigInteger(copyKeys.KeyRsaN, 10);
			BigInteger exp = new BigInteger(copyKeys.KeyRsaD, 10);
			BigInteger bigInteger = new BigInteger();
			bigInteger.AsBase256String = aActKey.AsString;
			BigInteger bigInteger2 = bigInteger.modPow(exp, mod);
			string text = bigInteger2.AsBase256String;
			// The conversion drops leading zero bytes, so NULs are prepended to restore the fixed
			// 20-byte layout that fields such as zerobyte rely on.
			while (text.Length < 20)
			{
				text = '\0' + text;
			}
			aActKey.AsString = text;
		}
		/// <summary>
		/// Pushes one byte, most significant bit first, through a 16-bit shift register with
		/// polynomial 0x1021 (4129). Bits shifted out of the top trigger the XOR.
		/// </summary>
		private static ushort Byte_CRC16(ushort crc, byte data)
		{
			for (int i = 0; i <= 7; i++)
			{
				int num = (int)crc;
				crc = (ushort)((int)crc << 1);
				if ((data & 128) != 0)
				{
					crc |= 1;
				}
				if ((num & 32768) != 0)
				{
					crc ^= 4129;
				}
				data = (byte)((int)data << 1);
			}
			return crc;
		}
		/// <summary>
		/// Computes the CRC from a start value of 0 over the first alen bytes.
		/// </summary>
		public static ushort CRC16Blk(byte[] Blk, int alen)
		{
			ushort num = 0;
			int num2 = 0;
			while (num2 < alen)
			{
				num = CopyProtection.Byte_CRC16(num, Blk[num2]);
				num2++;
			}
			// Two zero bytes flush the last 16 message bits through the register, which makes the
			// result equal the direct CRC-16/XMODEM value.
			num = CopyProtection.Byte_CRC16(num, 0);
			num = CopyProtection.Byte_CRC16(num, 0);
			return num;
		}
		/// <summary>
		/// Turns each byte into a character, writing zero bytes as spaces, then trims control
		/// characters and spaces from both ends. For example, {65,0,66,0} gives "A B". The result
		/// feeds the activation digest.
		/// </summary>
		public static string BlockToString(byte[] block, int alen)
		{
			string text = "";
			for (int i = 0; i < alen; i++)
			{
				if (block[i] == 0)
				{
					text += " ";
				}
				else
				{
					text += ((char)block[i]).ToString();
				}
			}
			char[] trimChars = new char[]
			{
      '\0',
      '\u0001',
      '\u0002',
      '\u0003',
      '\u0004',
      '\u0005',
      '\u0006',
      '\a',
      '\b',
      '\t',
      '\n',
      '\v',
      '\f',
      '\r',
      '\u000e',
      '\u000f',
      '\u0010',
      '\u0011',
      '\u0012',
      '\u0013',
      '\u0014',
      '\u0015',
      '\u0016',
      '\u0017',
      '\u0018',
      '\u0019',
      '\u001a',
      '\u001b',
      '\u001c',
      '\u001d',
      '\u001e',
      '\u001f',
      '\u0020'
			};
			text = text.Trim(trimChars);
			return text;
		}
		/// <summary>
		/// Lowercase hex, two characters per byte; it returns "null" for a null block, for use in
		/// log text.
		/// </summary>
		public static string BytesToString(byte[] block)
		{
			if (block == null)
			{
				return "null";
			}
			string text = "";
			for (int i = 0; i < block.Length; i++)
			{
				text += block[i].ToString("x2");
			}
			return text;
		}
		/// <summary>
		/// Copies the low byte of each character into block, cuts the text at alen and zero-fills
		/// the rest. For example, "AB" with alen 4 gives 41 42 00 00.
		/// </summary>
		public static void StringToBlock(ref byte[] block, int alen, string astr)
		{
			int num = alen;
			if (astr.Length < num)
			{
				num = astr.Length;
			}
			for (int i = 0; i < num; i++)
			{
				block[i] = (byte)astr[i];
			}
			for (int i = num; i < alen; i++)
			{
				block[i] = 0;
			}
		}
		/// <summary>
		/// Only sets _ProtectUseWeb. A /NOINTERNET command-line argument, in any case, forces it to
		/// false.
		/// </summary>
		public void ReadRegistryData(bool useInternet)
		{
			this._ProtectUseWeb = useInternet;
			string[] commandLineArgs = Environment.GetCommandLineArgs();
			for (int i = 0; i < commandLineArgs.Length; i++)
			{
				string text = commandLineArgs[i];
				if (text.ToUpper().Equals("/NOINTERNET"))
				{
					this._ProtectUseWeb = false;
					break;
				}
			}
		}
		/// <summary>
		/// Runs the whole licence check in order: load the installation data (which also derives
		/// _InstallationID), load the key file for keyname, reject an empty product key or
		/// activation key, then confirm the activation key. Any failure returns false and logs the
		/// Reason.
		/// </summary>
		public bool CheckProductKey(string keyname)
		{
			string text = "CheckProductKey(" + keyname + "): ";
			AppUtils.LogInfo(text + "begins");
			int num;
			if (!this.GetInstallationData(out num))
			{
				AppUtils.LogError(text + "Unable to get installation data with reason: " + num.ToString());
				return false;
			}
			string str;
			// The installation ID is encoded only for the log line.
			CopyProtection.EncodeBlock(16, 4, this._InstallationID, out str);
			AppUtils.LogInfo(string.Format(text + "Read installation data Date: {0}, GUID: {1}, ID: {2}", this._InstallDate, this._InstallGUID.ToString(), str));
			// The key file name depends on _ProductID, so it must be set before
			// GetApplicationData.
			this._ProductID = keyname;
			if (!this.GetApplicationData(out num))
			{
				AppUtils.LogError(text + "Unable to get application data with reason: " + num.ToString());
				return false;
			}
			CopyProtection.EncodeBlock(14, 4, this._ProductKey.data, out str);
			AppUtils.LogInfo(string.Format(text + "Read data product key: {0}", str));
			if (CopyProtection.CheckForZero(this._ProductKey.data, 14))
			{
				AppUtils.LogInfo(text + "Key not used");
				AppUtils.LogInfo(text + "ends");
				return false;
			}
			if (CopyProtection.CheckForZero(this._ActivationKey.data, 20))
			{
				AppUtils.LogInfo(text + "Key not activated.");
				return false;
			}
			CopyProtection.EncodeBlock(20, 4, this._ActivationRequest.data, out str);
			AppUtils.LogInfo(text + "Activation request is " + str);
			CopyProtection.EncodeBlock(20, 4, this._ActivationKey.data, out str);
			AppUtils.LogInfo(text + "Activation key is " + str);
			int num2;
			// Relies on _ProductKey and _InstallationID loaded above. The days-left result is not
			// used here.
			if (!this.ConfirmActivationKey(out num, this._ActivationRequest, this._ActivationKey, out num2))
			{
				AppUtils.LogError(text + "Unable to confirm key data with reason: " + num.ToString());
				return false;
			}
			AppUtils.LogInfo(text + "ends");
			return true;
		}
		/// <summary>
		/// Joins the fifth, sixth and seventh dash-separated fields of the current process's SID
		/// string. The result feeds both AesKey and SetInstallationID.
		/// </summary>
		private static string GetSIDString()
		{
			string processSIDString = WinSID.GetProcessSIDString(Process.GetCurrentProcess().Handle);
			string[] array = processSIDString.Split(new char[]
			{
			'-'
			});
			return array[4] + array[5] + array[6];
		}
		/// <summary>
		/// Returns the folder path with a trailing backslash. When CreateOk is true it creates the
		/// folder if it is missing, and it throws with a resource message if creation yields null.
		/// </summary>
		public string GetCommonAppData(bool CreateOk)
		{
			string text = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + this._CompanyName + "\\" + this._AppName + "\\";
			if (!Directory.Exists(text) & CreateOk && Directory.CreateDirectory(text) == null)
			{
				throw new Exception(Condor.Properties.strResources.stCantCreateAppData);
			}
			return text;
		}
		public string[] GetProtectionFileList()
		{
			string commonAppData = this.GetCommonAppData(true);
			return Directory.GetFiles(commonAppData);
		}
		/// <summary>
		/// Returns the SerialNumber of the first Win32_PhysicalMedia entry not marked Removable, or
		/// "" when there is none.
		/// </summary>
		public string GetHardDiskSerial()
		{
			ManagementClass managementClass = new ManagementClass("Win32_PhysicalMedia");
			ManagementObjectCollection instances = managementClass.GetInstances();
			foreach (ManagementObject mo in instances)
			{
				if (!Convert.ToBoolean(mo["Removable"]))
				{
					return Convert.ToString(mo["SerialNumber"]);
				}
			}
			return "";
		}
		/// <summary>
		/// Returns the SerialNumber of the first Win32_OperatingSystem instance, or "" when the
		/// query returns nothing.
		/// </summary>
		public static string GetWindowsLicence()
		{
			string text = "";
			ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
			IEnumerable<ManagementObject> operatingSystems = managementObjectSearcher.Get().Cast<ManagementObject>();
			foreach (ManagementObject managementObject in managementObjectSearcher.Get())
			{
				text = managementObject["SerialNumber"].ToString();
				break;
			}
			return text;
		}
		/// <summary>
		/// Builds the 32-byte AES key from the low byte of the first 32 characters of s. The legacy
		/// form uses up to 16 characters of the machine name, then the SID fields, padded with
		/// spaces. Because the key depends on machine and account, a file written elsewhere
		/// decrypts to bytes that fail the signature check. Every caller in this class passes true.
		/// </summary>
		public byte[] AesKey(bool oldFile)
		{
			string s = Environment.MachineName.Substring(0, Math.Min(Environment.MachineName.Length, 16)) + CopyProtection.GetSIDString() + "                               ";
			if (!oldFile)
			{
				s = Environment.MachineName + CopyProtection.GetWindowsLicence() + "12345678901234567890123456789012";
			}
			byte[] array = new byte[32];
			for (int i = 0; i < 32; i++)
			{
				array[i] = (byte)s[i];
			}
			AppUtils.LogInfo(string.Format("Protection Token AesKey using legacy format {0}", oldFile));
			return array;
		}
		/// <summary>
		/// Loads Install.dat under the mutex. If the file is missing it creates a fresh GUID; if it
		/// is valid it loads the GUID, the timestamp and the install-day list. Either way it
		/// rewrites the file through WriteInstallationFile, which also derives _InstallationID.
		/// Reason codes: 5 for folder failure, 1 for lock or read failure, 2 for a bad signature, 3
		/// for an unknown version. Codes 2 and 3 return before anything is written.
		/// </summary>
		public bool GetInstallationData(out int Reason)
		{
			AppUtils.CheckMachineAppDataFolder(this._AppName, false);
			bool useOldEncryptKey = true;
			Reason = 0;
			// Today's day number. A clock set earlier than BaseDate throws instead of producing a
			// negative day.
			this._InstallDate = DateTime.Now.Subtract(CopyProtection.BaseDate).Days;
			if (this._InstallDate < 0)
			{
				throw new Exception(Condor.Properties.strResources.stCantRunBefore);
			}
			// Until a later step replaces it, this far-future value makes the roll-back test in
			// ConfirmActivationKey fail.
			this._LastTimeStamp = new DateTime(3000, 1, 1);
			string commonAppData;
			try
			{
				commonAppData = this.GetCommonAppData(true);
			}
			catch (Exception)
			{
				Reason = 5;
				return false;
			}
			string text = commonAppData + "Install.dat";
			MemoryStream memoryStream = new MemoryStream();
			bool result;
			using (Mutex mutex = new Mutex(false, CopyProtection.COPYPROT_MUTEX))
			{
				bool flag = false;
				try
				{
					try
					{
						// An abandoned mutex is treated as acquired, so a crashed holder does not
						// block later callers.
						flag = mutex.WaitOne(TimeSpan.FromSeconds(30.0), false);
					}
					catch (AbandonedMutexException)
					{
						AppUtils.LogError("*** Global\\{32619020-339B-4096-A8D1-2DEE829DC6F6} mutex abandoned");
						flag = true;
					}
					if (!flag)
					{
						AppUtils.LogError("*** CopyProtection read installation file aborted by access by another app");
						Reason = 1;
						result = false;
						return result;
					}
					if (!File.Exists(text))
					{
						this._InstallGUID = Guid.NewGuid();
						this._LastTimeStamp = DateTime.Now;
						AppUtils.LogError("*** " + text + " not found creating new guid");
					}
					else
					{
						string strFullFileName = text;
						try
						{
							using (FileStream fileStream = new FileStream(strFullFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
							{
								try
								{
									fileStream.Position = 0L;
									// The whole file is copied into memory so the cipher runs on a
									// seekable stream.
									CalnozaUtils.CopyStream(fileStream, memoryStream);
									memoryStream.Position = 0L;
								}
								finally
								{
									((IDisposable)fileStream).Dispose();
								}
							}
						}
						catch (Exception ex)
						{
							AppUtils.LogError("*** Error reading installation data " + ex.ToString());
							Reason = 1;
							result = false;
							return result;
						}
						Aes aes = new Aes(Aes.KeySize.s256, this.AesKey(useOldEncryptKey));
						MemoryStream memoryStream2 = new MemoryStream();
						aes.InvCipherStream(memoryStream, memoryStream2);
						memoryStream2.Position = 0L;
						BinaryReader binaryReader = new BinaryReader(memoryStream2);
						uint num = binaryReader.ReadUInt32();
						if (num != 3886815162u)
						{
							this._InstallGUID = Guid.NewGuid();
							this._LastTimeStamp = DateTime.Now;
							Reason = 2;
							AppUtils.LogError("*** " + strFullFileName + " invalid creating new guid");
							result = false;
							return result;
						}
						int num2 = binaryReader.ReadInt32();
						if (num2 != 1)
						{
							Reason = 3;
							result = false;
							return result;
						}
						byte[] value = new byte[16];
						value = binaryReader.ReadBytes(16);
						this._InstallGUID = new Guid(value);
						double d = binaryReader.ReadDouble();
						this._LastTimeStamp = DateTime.FromOADate(d);
						// Keeps the later of the stored time and now, so a clock set backwards
						// cannot pull the timestamp back.
						if (DateTime.Now.CompareTo(this._LastTimeStamp) > 0)
						{
							this._LastTimeStamp = DateTime.Now;
						}
						int count = binaryReader.ReadInt32();
						// The list is stored as a character count followed by that many
						// characters.
						this._InstallDates.Text = new string(binaryReader.ReadChars(count));
						// Each entry is trimmed. An entry containing a semicolon, or a name whose
						// first index is not its own (a duplicate), empties the whole list.
						bool flag2 = false;
						for (int i = 0; i < this._InstallDates.Length; i++)
						{
							string text2 = this._InstallDates.ByIndex(i).Trim();
							this._InstallDates.ReplaceString(i, text2);
							if (text2.IndexOf(";") != -1)
							{
								flag2 = true;
								break;
							}
							if (this._InstallDates.IndexOfName(StringList.NameFromString(text2)) != i)
							{
								flag2 = true;
								break;
							}
						}
						if (flag2)
						{
							this._InstallDates.Clear();
						}
					}
					// The file is rewritten even when nothing changed, which stores the refreshed
					// timestamp.
					result = this.WriteInstallationFile(text, out Reason);
				}
				finally
				{
					// Releases only when the wait succeeded, because releasing a mutex this thread
					// does not own throws.
					if (flag)
					{
						mutex.ReleaseMutex();
					}
				}
				return result;
			}
		}
		/// <summary>
		/// Needs an existing Install.dat (Reason 6 otherwise). It records the first day _ProductID
		/// is seen, or loads that day into _InstallDate. For example, a first call on day 5000
		/// stores 5000, and later calls return 5000 whatever today is. Here the mutex is taken
		/// before the folder lookup, and the list is not validated.
		/// </summary>
		public bool UpdateInstallationDate(out int Reason)
		{
			using (Mutex mutex = new Mutex(false, CopyProtection.COPYPROT_MUTEX))
			{
				bool flag = false;
				bool result;
				try
				{
					try
					{
						flag = mutex.WaitOne(TimeSpan.FromSeconds(30.0), false);
					}
					catch (AbandonedMutexException)
					{
						AppUtils.LogError("*** Global\\{32619020-339B-4096-A8D1-2DEE829DC6F6} mutex abandoned");
						flag = true;
					}
					if (!flag)
					{
						AppUtils.LogError("*** CopyProtection write installation file aborted by access by another app");
						Reason = 1;
						result = false;
						return result;
					}
					bool useOldEncryptKey = true;
					Reason = 0;
					string commonAppData;
					try
					{
						commonAppData = this.GetCommonAppData(true);
					}
					catch (Exception)
					{
						Reason = 5;
						result = false;
						return result;
					}
					string text = commonAppData + "Install.dat";
					if (!File.Exists(text))
					{
						Reason = 6;
						result = false;
						return result;
					}
					string strFullFileName = text;
					MemoryStream memoryStream = new MemoryStream();
					try
					{
						using (FileStream fileStream = new FileStream(strFullFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
						{
							try
							{
								fileStream.Position = 0L;
								CalnozaUtils.CopyStream(fileStream, memoryStream);
								memoryStream.Position = 0L;
							}
							finally
							{
								((IDisposable)fileStream).Dispose();
							}
						}
					}
					catch (Exception ex)
					{
						AppUtils.LogError("*** Error reading installation data " + ex.ToString());
						Reason = 1;
						result = false;
						return result;
					}
					Aes aes = new Aes(Aes.KeySize.s256, this.AesKey(useOldEncryptKey));
					MemoryStream memoryStream2 = new MemoryStream();
					aes.InvCipherStream(memoryStream, memoryStream2);
					memoryStream2.Position = 0L;
					BinaryReader binaryReader = new BinaryReader(memoryStream2);
					uint num = binaryReader.ReadUInt32();
					if (num != 3886815162u)
					{
						Reason = 2;
						result = false;
						return result;
					}
					int num2 = binaryReader.ReadInt32();
					if (num2 != 1)
					{
						Reason = 3;
						result = false;
						return result;
					}
					byte[] value = new byte[16];
					value = binaryReader.ReadBytes(16);
					this._InstallGUID = new Guid(value);
					double d = binaryReader.ReadDouble();
					this._LastTimeStamp = DateTime.FromOADate(d);
					if (DateTime.Now.CompareTo(this._LastTimeStamp) > 0)
					{
						this._LastTimeStamp = DateTime.Now;
					}
					int count = binaryReader.ReadInt32();
					this._InstallDates.Text = new string(binaryReader.ReadChars(count));
					// Sets today's day first, so a product not yet in the list is recorded with
					// today.
					this._InstallDate = DateTime.Now.Subtract(CopyProtection.BaseDate).Days;
					if (this._InstallDate < 0)
					{
						throw new Exception(Condor.Properties.strResources.stCantRunBefore);
					}
					if (this._InstallDates.IndexOfName(this._ProductID) == -1)
					{
						this._InstallDates.AddString(this._ProductID, this._InstallDate.ToString());
					}
					else
					{
						this._InstallDate = Convert.ToInt32(this._InstallDates.Values(this._ProductID));
					}
					result = this.WriteInstallationFile(text, out Reason);
				}
				finally
				{
					if (flag)
					{
						mutex.ReleaseMutex();
					}
				}
				return result;
			}
		}
		/// <summary>
		/// Deletes the key file for _ProductID. It returns false on any exception, including
		/// failure to find the folder.
		/// </summary>
		public bool ClearAppData()
		{
			try
			{
				string commonAppData = this.GetCommonAppData(true);
				string text = commonAppData + this._ProductID + ".dat";
				if (File.Exists(text))
				{
					File.Delete(text);
				}
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Loads the key file for _ProductID. A missing file is not an error: the keys are reset
		/// and true is returned, which callers read as unlicensed. The mutex covers only the file
		/// copy; decryption and parsing run after it is released.
		/// </summary>
		public bool GetApplicationData(out int Reason)
		{
			bool flag = true;
			Reason = 0;
			string commonAppData;
			try
			{
				commonAppData = this.GetCommonAppData(true);
			}
			catch (Exception)
			{
				Reason = 5;
				return false;
			}
			string text = commonAppData + this._ProductID + ".dat";
			if (!File.Exists(text))
			{
				AppUtils.LogError("*** Protection key file not found " + text);
				this._ProductKey.Reset();
				this._ActivationKey.Reset();
				this._NewActivateReq.Reset();
				this._ActivationRequest.Reset();
				this._ProductOptions = "";
				this._RegisteredTrial = false;
				return true;
			}
			MemoryStream memoryStream = new MemoryStream();
			using (Mutex mutex = new Mutex(false, CopyProtection.COPYPROT_MUTEX))
			{
				bool flag2 = false;
				try
				{
					try
					{
						flag2 = mutex.WaitOne(TimeSpan.FromSeconds(30.0), false);
					}
					catch (AbandonedMutexException)
					{
						AppUtils.LogError("*** Global\\{32619020-339B-4096-A8D1-2DEE829DC6F6} mutex abandoned");
						flag2 = true;
					}
					if (!flag2)
					{
						AppUtils.LogError("*** CopyProtection read application file aborted by access by another app");
						Reason = 1;
						bool result = false;
						return result;
					}
					try
					{
						using (FileStream fileStream = new FileStream(text, FileMode.Open, FileAccess.Read, FileShare.Read))
						{
							try
							{
								fileStream.Position = 0L;
								CalnozaUtils.CopyStream(fileStream, memoryStream);
								memoryStream.Position = 0L;
							}
							finally
							{
								((IDisposable)fileStream).Dispose();
							}
						}
					}
					catch (Exception ex)
					{
						AppUtils.LogError("*** Error reading product key data " + ex.ToString());
						Reason = 1;
						bool result = false;
						return result;
					}
				}
				finally
				{
					if (flag2)
					{
						mutex.ReleaseMutex();
					}
				}
			}
			// flag is always true here, so the legacy key that SaveApplicationData writes with is
			// used.
			Aes aes = new Aes(Aes.KeySize.s256, this.AesKey(flag));
			MemoryStream memoryStream2 = new MemoryStream();
			aes.InvCipherStream(memoryStream, memoryStream2);
			memoryStream2.Position = 0L;
			BinaryReader binaryReader = new BinaryReader(memoryStream2);
			uint num = binaryReader.ReadUInt32();
			// A bad signature clears the keys but still returns true, so the product counts as
			// unlicensed rather than as failing.
			if (num != 1004107682u)
			{
				this._ProductKey.Reset();
				this._ActivationKey.Reset();
				this._NewActivateReq.Reset();
				this._ActivationRequest.Reset();
				this._RegisteredTrial = false;
				AppUtils.LogError(string.Format("*** Decoded token signature is invalid, decoded key cleared {0}", text));
				return true;
			}
			// Layout: a version Int32, 14 product-key bytes, 20 activation-key bytes, 20 request
			// bytes, 20 new-request bytes and a trial flag. Versions 2 and 3 then add a
			// length-prefixed options string, and a 16-bit FirstActivation may follow last.
			int num2 = binaryReader.ReadInt32();
			this._ProductKey.data = binaryReader.ReadBytes(14);
			byte[] data;
			data = binaryReader.ReadBytes(20);
			Array.Copy(data, this._ActivationKey.data, 20);
			this._ActivationRequest.data = binaryReader.ReadBytes(20);
			this._NewActivateReq.data = binaryReader.ReadBytes(20);
			this._RegisteredTrial = binaryReader.ReadBoolean();
			if (num2 == 2 || num2 == 3)
			{
				int num3 = binaryReader.ReadInt32();
				if (num3 == 0)
				{
					this._ProductOptions = "";
				}
				else
				{
					char[] value = binaryReader.ReadChars(num3);
					this._ProductOptions = new string(value);
				}
			}
			else
			{
				this._ProductOptions = "";
			}
			// SaveApplicationData writes version 2 but always appends FirstActivation, so leftover
			// bytes are also taken as that field.
			if (num2 == 3 || memoryStream2.Position != memoryStream2.Length)
			{
				int first = (int)binaryReader.ReadInt16();
				this._ActivationKey.FirstActivation = (ushort)first;
			}
			else
			{
				this._ActivationKey.FirstActivation = 0;
			}
			Reason = 0;
			return true;
		}
		/// <summary>
		/// Writes the version 2 layout read by GetApplicationData, encrypts it with the legacy AES
		/// key and overwrites the file under the mutex. Reason codes: 5 for folder failure, 1 for
		/// lock timeout, 4 for write failure.
		/// </summary>
		public bool SaveApplicationData(out int Reason)
		{
			Reason = 0;
			string text;
			try
			{
				string commonAppData = this.GetCommonAppData(true);
				text = commonAppData + this._ProductID + ".dat";
			}
			catch (Exception)
			{
				Reason = 5;
				return false;
			}
			bool result;
			using (Mutex mutex = new Mutex(false, CopyProtection.COPYPROT_MUTEX))
			{
				bool flag = false;
				try
				{
					try
					{
						flag = mutex.WaitOne(TimeSpan.FromSeconds(30.0), false);
					}
					catch (AbandonedMutexException)
					{
						AppUtils.LogError("*** Global\\{32619020-339B-4096-A8D1-2DEE829DC6F6} mutex abandoned");
						flag = true;
					}
					if (!flag)
					{
						AppUtils.LogError("*** CopyProtection write application data aborted by access by another app");
						Reason = 1;
						result = false;
						return result;
					}
					MemoryStream memoryStream = new MemoryStream();
					BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
					binaryWriter.Write(1004107682u);
					int value = 2;
					binaryWriter.Write(value);
					binaryWriter.Write(this._ProductKey.data);
					binaryWriter.Write(this._ActivationKey.data, 0, 20);
					binaryWriter.Write(this._ActivationRequest.data);
					binaryWriter.Write(this._NewActivateReq.data);
					binaryWriter.Write(this._RegisteredTrial);
					// A null or empty options string is written as length 0 with no characters,
					// which the reader turns back into "".
					if (this._ProductOptions == null || this._ProductOptions == "")
					{
						value = 0;
						binaryWriter.Write(value);
					}
					else
					{
						value = this._ProductOptions.Length;
						binaryWriter.Write(value);
						char[] value2 = this._ProductOptions.ToCharArray();
						binaryWriter.Write(value2);
					}
					// FirstActivation is appended after the options; the reader finds it through
					// the leftover-bytes test.
					binaryWriter.Write(this._ActivationKey.FirstActivation);
					memoryStream.Position = 0L;
					Aes aes = new Aes(Aes.KeySize.s256, this.AesKey(true));
					MemoryStream memoryStream2 = new MemoryStream();
					aes.CipherStream(memoryStream, memoryStream2);
					memoryStream2.Position = 0L;
					try
					{
						using (FileStream fileStream = new FileStream(text, FileMode.Create, FileAccess.Write, FileShare.None))
						{
							try
							{
								memoryStream2.WriteTo(fileStream);
							}
							finally
							{
								((IDisposable)fileStream).Dispose();
							}
						}
					}
					catch (Exception ex)
					{
						AppUtils.LogError("*** Error writing product key data " + ex.ToString());
						Reason = 4;
						result = false;
						return result;
					}
					result = true;
				}
				finally
				{
					if (flag)
					{
						mutex.ReleaseMutex();
					}
				}
				return result;
			}
		}
		/// <summary>
		/// Switches _ProductID to the first entry of _SearchIDs whose key file exists, and leaves
		/// it unchanged when none does. GetCommonAppData may throw here.
		/// </summary>
		public void FindBestProduct()
		{
			if (this._SearchIDs == null || this._SearchIDs.Length == 0)
			{
				return;
			}
			string[] searchIDs = this._SearchIDs;
			for (int i = 0; i < searchIDs.Length; i++)
			{
				string text = searchIDs[i];
				if (File.Exists(this.GetCommonAppData(true) + text + ".dat"))
				{
					this._ProductID = text;
					break;
				}
			}
		}
		/// <summary>
		/// Builds a request from the 16-byte installation ID and today's day number as RequestSeq.
		/// Its CRC is computed last, over the first 18 data bytes.
		/// </summary>
		public ActivationRequest MakeNewActivateRequest()
		{
			ActivationRequest activationRequest = new ActivationRequest();
			Buffer.BlockCopy(this._InstallationID, 0, activationRequest.data, 0, 16);
			activationRequest.RequestSeq = (ushort)DateTime.Now.Subtract(CopyProtection.BaseDate).Days;
			activationRequest.CRC = CopyProtection.CRC16Blk(activationRequest.data, 18);
			return activationRequest;
		}
		/// <summary>
		/// Decrypts a copy of the key and requires zerobyte to be 0 (error 1). The response must
		/// equal the MD5 of product code, sequence number, installation ID and RequestSeq, as text
		/// (error 2). The licence code then picks the expiry rule. DaysLeft stays 1000 unless a
		/// timed rule sets it. Note that the digest reads this._ActivationRequest, while the date
		/// rules read aActivationRequest.
		/// </summary>
		public bool ConfirmActivationKey(out int iError, ActivationRequest aActivationRequest, ActivationKey Activation, out int DaysLeft)
		{
			DaysLeft = 1000;
			iError = 0;
			ActivationKey activationKey = new ActivationKey(Activation);
			CopyProtection.DecryptActKey(ref activationKey);
			if (activationKey.zerobyte != 0)
			{
				iError = 1;
				return false;
			}
			MD5 mD = MD5.Create();
			// The text digested is the product code as text, the sequence number, the installation
			// ID as text and the request day; each character is then truncated to one byte.
			string text = CopyProtection.BlockToString(this._ProductKey.ProductCode, 8) + this._ProductKey.SequenceNum.ToString() + CopyProtection.BlockToString(this._InstallationID, 16) + this._ActivationRequest.RequestSeq.ToString();
			byte[] array = new byte[text.Length];
			for (int i = 0; i < text.Length; i++)
			{
				array[i] = (byte)text[i];
			}
			byte[] array2 = mD.ComputeHash(array);
			for (int i = 0; i < 16; i++)
			{
				if (array2[i] != activationKey.Response[i])
				{
					iError = 2;
					AppUtils.LogError("*** ConfirmActivationKey digest " + CopyProtection.BytesToString(array2) + " doesnt match response " + CopyProtection.BytesToString(activationKey.Response));
					return false;
				}
			}
			// The day number of _LastTimeStamp is used instead of the current date, so a clock set
			// back does not gain days.
			int num = this._LastTimeStamp.Subtract(CopyProtection.BaseDate).Days;
			int licenceCode = (int)activationKey.LicenceCode;
			DateTime now;
			// Code 1 never expires.
			if (licenceCode == 1)
			{
				return true;
			}
			// Code 2 expires on a fixed day: DataVal 7000 with day 6990 gives DaysLeft 10, while
			// day 7001 gives error 3.
			if (licenceCode == 2)
			{
				now = DateTime.Now;
				now = now.AddDays(2.0);
				// Error 7 fires when now plus two days is still earlier than the last recorded
				// time, which means the clock was set back more than two days.
				if (now.CompareTo(this._LastTimeStamp) < 0)
				{
					iError = 7;
					string rollBackFormat = "*** ConfirmActivationKey time roll back last time {0} now+2 {1}";
					object lastTimeStamp = this._LastTimeStamp;
					now = DateTime.Now;
					AppUtils.LogError(string.Format(rollBackFormat, lastTimeStamp, now.AddDays(2.0)));
					return false;
				}
				if (num > activationKey.DataVal)
				{
					iError = 3;
					AppUtils.LogError(string.Format("*** ConfirmActivationKey after expiry date {0} now {1}", activationKey.DataVal, num));
					return false;
				}
				// Error 4: the request is dated more than two days after the last recorded day.
				if ((int)aActivationRequest.RequestSeq > num + 2)
				{
					iError = 4;
					AppUtils.LogError(string.Format("*** ConfirmActivationKey future request time {0} now+2 {1}", aActivationRequest.RequestSeq, num + 2));
					return false;
				}
				DaysLeft = activationKey.DataVal - num;
				return true;
			}
			// Code 3 allows DataVal days counted from FirstActivation when that is set, and
			// otherwise from the request day. For example, request day 6900, DataVal 30 and day
			// 6920 give DaysLeft 10.
			if (licenceCode == 3)
			{
				now = DateTime.Now;
				now = now.AddDays(2.0);
				if (now.CompareTo(this._LastTimeStamp) < 0)
				{
					iError = 7;
					string rollBackFormat = "*** ConfirmActivationKey time roll back last time {0} now+2 {1}";
					object lastTimeStamp = this._LastTimeStamp;
					now = DateTime.Now;
					AppUtils.LogError(string.Format(rollBackFormat, lastTimeStamp, now.AddDays(2.0)));
					return false;
				}
				if (activationKey.FirstActivation > 0 && num > activationKey.DataVal + (int)activationKey.FirstActivation)
				{
					AppUtils.LogError(string.Format("*** ConfirmActivationKey after {0} days after activation {1} expiry time {2}", activationKey.DataVal, activationKey.FirstActivation, num));
					iError = 3;
					return false;
				}
				if (activationKey.FirstActivation == 0 && num > activationKey.DataVal + (int)aActivationRequest.RequestSeq)
				{
					iError = 3;
					AppUtils.LogError(string.Format("*** ConfirmActivationKey after {0} days after request {1} expiry time {2}", activationKey.DataVal, aActivationRequest.RequestSeq, num));
					return false;
				}
				if ((int)aActivationRequest.RequestSeq > num + 2)
				{
					iError = 4;
					AppUtils.LogError(string.Format("*** ConfirmActivationKey future request time {0} now+2 {1}", aActivationRequest.RequestSeq, num + 2));
					return false;
				}
				DaysLeft = activationKey.DataVal + (int)aActivationRequest.RequestSeq - num;
				return true;
			}
			// Any other licence code is rejected as error 1.
			if (licenceCode != 4)
			{
				iError = 1;
				return false;
			}
			now = DateTime.Now;
			now = now.AddDays(2.0);
			if (now.CompareTo(this._LastTimeStamp) < 0)
			{
				iError = 7;
				string rollBackFormat = "*** ConfirmActivationKey time roll back last time {0} now+2 {1}";
				object lastTimeStamp = this._LastTimeStamp;
				now = DateTime.Now;
				AppUtils.LogError(string.Format(rollBackFormat, lastTimeStamp, now.AddDays(2.0)));
				return false;
			}
			// Code 4 expires DataVal days after the request day. For example, request day 6900
			// with DataVal 30 fails after day 6930.
			if (num > activationKey.DataVal + (int)aActivationRequest.RequestSeq)
			{
				AppUtils.LogError(string.Format("*** ConfirmActivationKey after expiry time {0} now {1}", activationKey.DataVal, num));
				iError = 3;
				return false;
			}
			// Past half the period, such as day 6916 in that example, iError becomes 5, yet the
			// method can still return true. Callers must read iError even when the result is true.
			if (num > activationKey.DataVal / 2 + (int)aActivationRequest.RequestSeq)
			{
				iError = 5;
			}
			if ((int)aActivationRequest.RequestSeq > num + 2)
			{
				iError = 4;
				AppUtils.LogError(string.Format("*** ConfirmActivationKey future request time {0} now+2 {1}", aActivationRequest.RequestSeq, num + 2));
				return false;
			}
			DaysLeft = 2 * activationKey.DataVal + (int)aActivationRequest.RequestSeq - num;
			return true;
		}
		/// <summary>
		/// Deletes the key file for _ProductID like ClearAppData, but any exception reaches the
		/// caller.
		/// </summary>
		public void DeleteSecurity()
		{
			string commonAppData = this.GetCommonAppData(true);
			string text = commonAppData + this._ProductID + ".dat";
			if (File.Exists(text))
			{
				File.Delete(text);
			}
		}
		/// <summary>
		/// Writes the layout that GetInstallationData reads: signature, version 1, GUID bytes, the
		/// timestamp as an OLE date, then the install-day text with its length. It does not take
		/// the mutex itself; both callers already hold it.
		/// </summary>
		private bool WriteInstallationFile(string aFileName, out int Reason)
		{
			bool useOldEncryptKey = true;
			Reason = 0;
			MemoryStream memoryStream = new MemoryStream();
			BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
			binaryWriter.Write(3886815162u);
			int value = 1;
			binaryWriter.Write(value);
			byte[] buffer = this._InstallGUID.ToByteArray();
			binaryWriter.Write(buffer);
			double value2 = this._LastTimeStamp.ToOADate();
			binaryWriter.Write(value2);
			string text = this._InstallDates.Text;
			int num = text.Length;
			binaryWriter.Write(num);
			// For an empty list only the zero length is written, which the reader turns into an
			// empty string.
			if (num > 0)
			{
				char[] value3 = text.ToCharArray();
				binaryWriter.Write(value3);
			}
			memoryStream.Position = 0L;
			Aes aes = new Aes(Aes.KeySize.s256, this.AesKey(useOldEncryptKey));
			MemoryStream memoryStream2 = new MemoryStream();
			aes.CipherStream(memoryStream, memoryStream2);
			memoryStream2.Position = 0L;
			try
			{
				using (FileStream fileStream = new FileStream(aFileName, FileMode.Create, FileAccess.Write, FileShare.None))
				{
					try
					{
						memoryStream2.WriteTo(fileStream);
					}
					finally
					{
						((IDisposable)fileStream).Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				AppUtils.LogError("*** Error writing installation data " + ex.ToString());
				Reason = 4;
				return false;
			}
			// The ID is derived only after a successful write, so it matches the GUID that was
			// just stored.
			this.SetInstallationID();
			return true;
		}
		/// <summary>
		/// The installation ID is the MD5 of the SID fields, the GUID in braces and upper case, and
		/// the machine name, encoded with Encoding.Default. Changing any of these changes the ID,
		/// and an activation digest built from the old ID then no longer matches.
		/// </summary>
		public void SetInstallationID()
		{
			MD5 mD = MD5.Create();
			string s = CopyProtection.GetSIDString() + "{" + this._InstallGUID.ToString().ToUpper() + "}" + Environment.MachineName;
			byte[] b = mD.ComputeHash(Encoding.Default.GetBytes(s));
			Buffer.BlockCopy(b, 0, this._InstallationID, 0, 16);
		}
	}
}
