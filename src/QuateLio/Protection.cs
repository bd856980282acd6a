/*
 * Keeps a product's license record on disk and activates or releases it with a remote web service.
 * BDProductInstallKey holds a product key, an activation request built from the machine's install
 * ID and a day count, and the activation key the service returns. Activate or ActivateProductKey
 * decode that key, check it with Valid and persist it through SaveFile, while Release and Clear
 * reset the activation blocks and save again. LoadFile and SaveFile share one named global mutex
 * and an AES-encrypted binary layout under the Protection app-data folder, named after ProductID.
 * BDProductKey describes a product entry read from XML, and its Download turns a numeric result
 * into a message box.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Threading;

using Condor;
using Calnoza.Utils;
using Calnoza.WinForms;

namespace QuateLio
{
	/// <summary>
	/// Holds to protection keys for the blasters desktop
	/// </summary>
	public class BDProductInstallKey
	{
		/// <summary>
		/// Signature to use in product key local storage for license file.
		/// </summary>
		public const uint APPL_SIGNATURE = 0x3BD977A2;

		/// <summary>
		/// Upper-cased from the file name by the file constructor, and used to build both the .dat
		/// and the .xdt paths.
		/// </summary>
		private string _ProductID = "";             // File name = <product>.dat, also has the same name within the file.
		private ProductKey _ProductKey = new ProductKey();
		private ActivationKey _ActivationKey = new ActivationKey();
		/// <summary>
		/// Stored as its own REQUEST_BLOCK_SIZE block right after _ActivationRequest, and reset by
		/// every activation, release and clear path.
		/// </summary>
		private ActivationRequest _NewActivateReq = new ActivationRequest();
		/// <summary>
		/// Replaced by Activate and GenerateRequestCode; its RequestSeq is copied into
		/// ActivationKey.FirstActivation when a key is decoded.
		/// </summary>
		private ActivationRequest _ActivationRequest = new ActivationRequest();
		/// <summary>
		/// Not written by SaveFile or read by LoadFile, so it only holds what callers set in
		/// memory.
		/// </summary>
		private int _InstallDate = 0;
		private DateTime _LastTimeStamp = new DateTime();
		private bool _RegisteredTrial = false;
		private string _ProductOptions = "";
		private string _Name = "";
		/// <summary>
		/// Kept in memory only and never saved; CheckLicence, the activation methods and Release
		/// set it.
		/// </summary>
		private BDProductInstallKeyStatus _Status = BDProductInstallKeyStatus.Inactive;

		public string ProductID
		{
			get { return _ProductID; }
			set { _ProductID = value; }
		}

		public string StatusStr { get { return GetStatusStr(); } }

		public string Key { get { return GetKeyStr(); } }

		public int InstallDate
		{
			get { return _InstallDate; }
			set { _InstallDate = value; }
		}

		public ProductKey ProductKey
		{
			get { return _ProductKey; }
			set { _ProductKey = value; }
		}

		public ActivationKey ActivationKey
		{
			get { return _ActivationKey; }
			set { _ActivationKey = value; }
		}

		public DateTime LastTimeStamp
		{
			get { return _LastTimeStamp; }
			set { _LastTimeStamp = value; }
		}


		public ActivationRequest NewActivateReq
		{
			get { return _NewActivateReq; }
			set { _NewActivateReq = value; }
		}

		public ActivationRequest ActivationRequest
		{
			get { return _ActivationRequest; }
			set { _ActivationRequest = value; }
		}

		public bool RegisteredTrial
		{
			get { return _RegisteredTrial; }
			set { _RegisteredTrial = value; }
		}

		public String Name { get { return _Name; } set { _Name = value; } }

		public BDProductInstallKeyStatus Status
		{
			get { return _Status; }
			set { _Status = value; }
		}

		public string ProductOptions
		{
			get { return _ProductOptions; }
			set { _ProductOptions = value; }
		}

		public DateTime? ExpiryDate
		{
			get
			{
				// Returns null only when the ActivationKey property has been set to null; the
				// constructors always create one.
				if (ActivationKey == null)
					return null;

				return ActivationKey.ExpiryDate;
			}
		}

		/// <summary>
		/// Resets every block so the instance starts empty without reading or writing any file.
		/// </summary>
		public BDProductInstallKey()
		{
			_Name = "";
			_ProductID = "";
			_InstallDate = 0;
			_ProductKey.Reset();
			_NewActivateReq.Reset();
			_ActivationKey.Reset();
			_ActivationRequest.Reset();
			_ProductOptions = "";
			_RegisteredTrial = false;
			_Status = BDProductInstallKeyStatus.Inactive;
		}

		/// <summary>
		/// For example, a path ending in "abc.dat" gives ProductID "ABC". The return code of
		/// LoadFile is discarded, so callers must check the loaded state themselves, for example
		/// with Valid.
		/// </summary>
		public BDProductInstallKey(string file)
		{
			_ProductID = Path.GetFileNameWithoutExtension(file).ToUpper();
			LoadFile();
		}

		/// <summary>
		/// Checks only the structural validity of the three persisted blocks, not the install ID or
		/// the date, and ignores _NewActivateReq; ValidActivation adds those checks.
		/// </summary>
		public bool Valid()
		{
			if (!_ProductKey.Valid())
			{
				return false;
			}
			if (!_ActivationRequest.Valid())
			{
				return false;
			}
			if (!_ActivationKey.Valid())
			{
				return false;
			}
			return true;
		}

		public bool ValidActivation(byte[] installID)
		{
			if (!_ProductKey.Valid())
			{
				return false;
			}
			if (!_ActivationRequest.Valid())
			{
				return false;
			}
			if (!_ActivationKey.Valid())
			{
				return false;
			}

			// After the three block checks pass, the activation key is checked against the given
			// install ID, the product key, the stored request and the current time.
			return _ActivationKey.Valid(installID, _ProductKey, _ActivationRequest, DateTime.Now);
		}


        /// <summary>
        /// Returns the server's code when the call succeeds, 10 when CheckServiceException
        /// recognises the exception and 2 for any other exception. Local activation state is reset
        /// and saved only after the web call returns without throwing, whatever code it returned.
        /// </summary>
        public int Release(BDProtection protection)
        {
            AppUtils.ShowConnectionStatus(ServerConnectionStatus.Handshake);
            AppUtils.ShowStatusMessage("Attemptiong to release " + _ProductID);
            // Pumps the message loop so the status text is drawn before the blocking web call.
            Application.DoEvents();

            int ret = 0;
            try
            {
                AppUtils.LogInfo("Releasing product key: " + _ProductID);

                AppUtils.LogDebug("Attempting to ReleaseProductKey " + BDServiceConnector.WebService.Url);
                // Sends the machine name, the user's email, the product key text and the install
                // ID text.
                ret = BDServiceConnector.WebService.ReleaseProductKey(Environment.MachineName,
                                                                      UserProfile.Email,
                                                                      _ProductKey.ToString(),
                                                                      protection.InstallID.ToString());

				AppUtils.LogInfo(string.Format("Returned response code {0}", ret));
            }
            catch (Exception ex)
            {
                string errorMsg;
                if (InternetConnection.CheckServiceException(ex, out errorMsg))
                {
                    AppUtils.ShowStatusMessage(errorMsg);
                    AppUtils.ShowConnectionStatus(ServerConnectionStatus.Error);
                    return 10;
                }

                AppUtils.LogError(string.Format("Unable to release key {0} {1}", _ProductKey.ToString(), ex.Message));

                AppUtils.ShowConnectionStatus(ServerConnectionStatus.Error);
                AppUtils.ShowStatusMessage("Error releasing key " + _ProductID);
                AppUtils.LogError(string.Format("Unable to activate key {0} {1}",  _ProductKey.ToString(),  ex.Message));

                return 2;
            }

			AppUtils.ShowConnectionStatus(ServerConnectionStatus.Connected);
			AppUtils.ShowStatusMessage("Successfully released");
			AppUtils.LogInfo("Clearing activation request " + _ProductKey.ToString());
			
			// The product key itself is kept, so SaveFile still writes a file holding only the
			// product key and empty activation blocks.
			_ActivationRequest.Reset();
            _NewActivateReq.Reset();
			_ActivationKey.Reset();
			SaveFile();
            _Status = BDProductInstallKeyStatus.Inactive;

			return ret;
		}


		/// <summary>
		/// Builds the activation request offline for manual activation, without calling the service
		/// or saving. It returns 0, or 11 if building the request throws. ActivateProductKey later
		/// uses the request stored here.
		/// </summary>
		public int GenerateRequestCode(BDProtection protection)
		{
			int ret = 0;
			try
			{
				AppUtils.ShowConnectionStatus(ServerConnectionStatus.Handshake);
				AppUtils.ShowStatusMessage("Attempting to activate " + _ProductID);
				Application.DoEvents();

				// The ID copy and the day stamp come before the CRC, which is taken last over the
				// first 18 bytes of data. RequestSeq is whole days since BaseDate cast to ushort:
				// 400 days after BaseDate gives 400, and counts above 65535 wrap.
				ActivationRequest request = new ActivationRequest();

				// Copy installation id to the request
				Buffer.BlockCopy(protection.InstallID.ID, 0, request.data, 0, 16);

				// Stamp activation date
				request.RequestSeq = (ushort)DateTime.Now.Subtract(Condor.CopyProtection.BaseDate).Days;

				// Update CRC
				request.CRC = CopyProtection.CRC16Blk(request.data, 18);

				// Replaces any earlier request, so a key decoded later is matched against this
				// request's day count.
				_ActivationRequest = request;
				_NewActivateReq.Reset();
			}
			catch (Exception ex)
			{
				AppUtils.LogError(ex.ToString());
				return 11;
			}

			return ret;
		}

		/// <summary>
		/// Offline counterpart of Activate's success branch. It decodes the typed key into
		/// ActivationKey.data and expects GenerateRequestCode or LoadFile to have set
		/// _ActivationRequest first. Any failure of Valid returns EC_ACT_KEY_OUTOFDATE, and the
		/// decoded data then stays in memory without being saved.
		/// </summary>
		public int ActivateProductKey(string activationKey)
		{
		
			_NewActivateReq.Reset();
			CopyProtection.DecodeBlock(RPR_CONSTANTS.SECBLOCK_SIZE, ref _ActivationKey.data, activationKey);
			// Stamps the key with the request's day count so that SaveFile stores it with the key.
			_ActivationKey.FirstActivation = _ActivationRequest.RequestSeq;

			if (Valid())
			{
				SaveFile();
				_Status = BDProductInstallKeyStatus.Activated;
				AppUtils.ShowStatusMessage("Successful activation");
				return RPR_CONSTANTS.EC_OK;
			}

			AppUtils.LogError("Key not valid");
			AppUtils.ShowStatusMessage("Key not valid");
			return RPR_CONSTANTS.EC_ACT_KEY_OUTOFDATE;
		}

		/// <summary>
		/// Builds a fresh request the same way GenerateRequestCode does, sends it with the product
		/// key, and on EC_OK decodes the returned secret. It returns EC_NOCOMMS for a recognised
		/// connection fault, EC_UNKNOWNERR for other exceptions, and any other server code
		/// unchanged.
		/// </summary>
		public int Activate(BDProtection protection)
		{
			int ret = 0;
			string secret;

			try
			{
				AppUtils.ShowConnectionStatus(ServerConnectionStatus.Handshake);
				AppUtils.ShowStatusMessage("Attemptiong to activate " + _ProductID);
				Application.DoEvents();

				ActivationRequest request = new ActivationRequest();
				
				// Copy installation id to the request
				Buffer.BlockCopy(protection.InstallID.ID, 0, request.data, 0, 16);

				// Stamp activation date
				request.RequestSeq = (ushort)DateTime.Now.Subtract(Condor.CopyProtection.BaseDate).Days;

				// Update CRC
				request.CRC = CopyProtection.CRC16Blk(request.data, 18);

				_ActivationRequest = request;
				_NewActivateReq.Reset();

				AppUtils.LogInfo("Activating product key: " + _ProductID);

				AppUtils.LogDebug("Attempting to ActivateKey " + BDServiceConnector.WebService.Url);
  				// Passes the machine name, email, full name, three empty strings, the product key
  				// text and the request text. The out value secret is used only when ret is EC_OK.
  				ret = BDServiceConnector.WebService.ActivateKey(Environment.MachineName,
																UserProfile.Email,
																// the program's user profile keeps the full name and email only
																UserProfile.FullName,
																"",
																"",
																"",
																_ProductKey.ToString(),
																_ActivationRequest.ToString(),
																out secret);
			}
			catch (Exception ex)
			{
				string errorMsg;
				if (InternetConnection.CheckServiceException(ex, out errorMsg))
				{
					AppUtils.ShowStatusMessage(errorMsg);
					AppUtils.ShowConnectionStatus(ServerConnectionStatus.Error);
					return RPR_CONSTANTS.EC_NOCOMMS;
				}

				AppUtils.ShowConnectionStatus(ServerConnectionStatus.Error);
				AppUtils.ShowStatusMessage("Error activating key " + _ProductID);
				AppUtils.LogError(string.Format("Unable to activate key {0} {1}", _ProductKey.ToString() , ex.Message));
				return RPR_CONSTANTS.EC_UNKNOWNERR;
			}

			AppUtils.ShowConnectionStatus(ServerConnectionStatus.Connected);
            AppUtils.ShowStatusMessage("Activating...");

			AppUtils.LogInfo("Returned response code " + ret);
			if (ret == RPR_CONSTANTS.EC_OK)
			{
				//--- A very light weight code format used 20 bytes for a
				//    32 character bas57 encoded
				
				_NewActivateReq.Reset();
				// Decoding replaces the previous activation key bytes before Valid runs on the
				// combined state.
				CopyProtection.DecodeBlock(RPR_CONSTANTS.SECBLOCK_SIZE, ref _ActivationKey.data, secret);

				_ActivationKey.FirstActivation = _ActivationRequest.RequestSeq;

				// SaveFile is called before Status is set, so a failed write still reports
				// Activated; the SaveFile result is ignored.
				if (Valid())
				{
					SaveFile();
					_Status = BDProductInstallKeyStatus.Activated;
					AppUtils.ShowStatusMessage("Successful activation");
					return RPR_CONSTANTS.EC_OK;
				}

				AppUtils.LogError("Key not valid");
				AppUtils.ShowStatusMessage("Key not valid");
				return RPR_CONSTANTS.EC_ACT_KEY_OUTOFDATE;
			}

			// Non-OK server codes are returned unchanged to the caller.
			AppUtils.ShowStatusMessage("Invalid server response");
			return ret;
		}

		/// <summary>
		/// Same reset as a successful Release, but with no server call and no change to Status. It
		/// returns true whatever SaveFile reports.
		/// </summary>
		public bool Clear()
		{
			AppUtils.LogInfo("Clearing product key: " + _ProductID);
			
			_NewActivateReq.Reset();
			_ActivationRequest.Reset();
			_ActivationKey.Reset();
			SaveFile();
			return true;
		}

		/// <summary>
		/// Removes both storage files if they exist and leaves the in-memory fields untouched.
		/// </summary>
		public void Delete()
		{
			AppUtils.LogInfo("Deleting product key: " + _ProductID);

			string path = CalnozaWinUtils.AppDataFolder("Protection", false) + @"\" + _ProductID + ".dat";
			if (File.Exists(path))
			{
				File.Delete(path);
			}

			path = CalnozaWinUtils.AppDataFolder("Protection", false) + @"\" + _ProductID + ".xdt";
			if (File.Exists(path))
			{
				File.Delete(path);
			}
		}


		/// <summary>
		/// Load the product key for the specified product
		/// </summary>
		public int LoadFile()
		{
			// Returns 0 when the data loads or when neither file exists, 5 when the folder path
			// throws, 1 when the mutex times out or the read fails, and 4 on a signature mismatch.
			// Exceptions raised while decrypting or parsing are not caught here.
			string filename;
			string backupfile;
			bool encrypted = true;

			try
			{
				filename = CalnozaWinUtils.AppDataFolder("Protection", false) + @"\" + _ProductID + ".dat";
				backupfile = CalnozaWinUtils.AppDataFolder("Protection", false) + @"\" + _ProductID + ".xdt";

			}
			catch (Exception)
			{
				return 5;
			}

			// If nothing there clear, and return no product
			if (!File.Exists(filename) && !File.Exists(backupfile))
			{
				// InstallDate and Status are left as they were.
				_ProductKey.Reset();
				_ActivationKey.Reset();
				_NewActivateReq.Reset();
				_ActivationRequest.Reset();
				_ProductOptions = "";
				_RegisteredTrial = false;
				return 0;
			}

			// Examine the backup file if that exists
			if (File.Exists(backupfile))
			{
				// When both files exist the .xdt file is read. encrypted becomes false and selects
				// the other AES key from BDInstallationID.AesKey.
				filename = backupfile;
				encrypted = false;
			}

			MemoryStream ms = new MemoryStream();

			// SaveFile uses the same Global mutex name, so reads and writes are serialised across
			// processes and sessions. Only the file copy into memory runs under the lock;
			// decryption happens after it is released.
			using (Mutex mutex = new Mutex(false, @"Global\{32619020-339B-4096-A8D1-2DEE829DC6F6}"))
			{
				bool mutexLocked = false;

				try
				{
					try
					{
						mutexLocked = mutex.WaitOne(TimeSpan.FromSeconds(30), false);
					}
					catch (AbandonedMutexException)
					{
						AppUtils.LogError(@"Global\{32619020-339B-4096-A8D1-2DEE829DC6F6} mutex abandoned");
						// WaitOne gives the caller ownership even when it throws this exception,
						// so mutexLocked is set and the finally block can release it.
						mutexLocked = true;
					}

					if (!mutexLocked)
					{
						// Let the process continue without the mutex rather than lock up the app for 30 seconds.
						AppUtils.LogError("CopyProtection read application file aborted by access by another app");
						return 1;
					}

					// Try to read from backup file first
					try
					{
						using (FileStream fileS = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
						{
							try
							{
								fileS.Position = 0;
								CalnozaUtils.CopyStream(fileS, ms);
								// Rewinds the memory copy so decryption starts at its first byte.
								ms.Position = 0;
							}
							finally
							{
								fileS.Close();
							}
						}
					}
					catch (Exception e)
					{
						AppUtils.LogError(string.Format("Error reading product key {0} exception {1}", filename, e.ToString()));
						return 1;
					}
				}
				finally
				{
					if (mutexLocked)
						mutex.ReleaseMutex();
				}
			}

			
			BinaryReader br = null;
			try
			{
				// Decrypt data
				Aes crypt = new Aes(Calnoza.Utils.Aes.KeySize.s256, BDInstallationID.AesKey(encrypted));
				MemoryStream ms2 = new MemoryStream();

				// Decrypts the whole file image into ms2, which then holds the plain layout
				// SaveFile writes.
				crypt.InvCipherStream(ms, ms2);
				ms2.Position = 0;

				// Identify key file
				br = new BinaryReader(ms2);
				// The first four bytes must match APPL_SIGNATURE, or the blocks are cleared and 4
				// is returned.
				uint signature = br.ReadUInt32();

				// Check for compatible blob
				if (signature != APPL_SIGNATURE)
				{
					// Clear keys but leave install date intact
					_ProductKey.Reset();
					_ActivationKey.Reset();
					_NewActivateReq.Reset();
					_ActivationRequest.Reset();
					_RegisteredTrial = false;
					AppUtils.LogError(string.Format("Invalid decoded key cleared {0}", filename));
					return 4;
				}

				// This is the version number of the installation key
				int version = br.ReadInt32();

				// Valid key lets load it
				// Product key structure (14 bytes)
				_ProductKey.data = br.ReadBytes(ProductKey.PRODUCT_BLOCK_SIZE);
				// Each fixed-size block is read in the same order SaveFile writes it: product key,
				// activation key, request, new request, then the trial flag.
				AppUtils.LogDebug("Product key: " + _ProductKey.ToString());

				// Activation key (20 bytes)
				_ActivationKey.data = br.ReadBytes(ActivationKey.SECBLOCK_SIZE);
				AppUtils.LogDebug("Product key: " + _ProductKey.ToString());

				// Activation request (20 bytes)
				_ActivationRequest.data = br.ReadBytes(ActivationRequest.REQUEST_BLOCK_SIZE);
				AppUtils.LogDebug("Product key: " + _ProductKey.ToString());

				// Activation request (20 bytes)
				_NewActivateReq.data = br.ReadBytes(ActivationRequest.REQUEST_BLOCK_SIZE);
				AppUtils.LogDebug("Product key: " + _ProductKey.ToString());

				_RegisteredTrial = br.ReadBoolean();
				AppUtils.LogDebug("Trial: " + (_RegisteredTrial ? "true" : "false"));

				// Versions 2 and 3 hold an Int32 character count followed by that many characters.
				// A count of 3 reads three characters through the reader's UTF-8 encoding, and a
				// count of 0 reads none.
				if ((version == 2) || (version == 3))
				{
					int nchar = br.ReadInt32();
					if (nchar == 0)
					{
						_ProductOptions = "";
					}
					else
					{
						char[] _options = br.ReadChars(nchar);
						_ProductOptions = new string(_options);
					}
				}
				else
				{
					_ProductOptions = "";
				}

				if (version == 3)
				{
					// Only version 3 data holds the two-byte first-activation day; any other
					// version sets it to zero.
					int firstActivation = br.ReadInt16();
					_ActivationKey.FirstActivation = (ushort)firstActivation;
				}
				else
				{
					// Must be zero for old installations
					_ActivationKey.FirstActivation = 0;
				}
			}
			finally
			{
				// Closing the reader also closes ms2.
				if (br != null)
					br.Close();
			}

			return 0;
		}


		/// <summary>
		///Save the product key but if empty leave the original file if one exists
		/// </summary>
		public int SaveFile()
		{
			// An all-zero product key means there is nothing to store, so it returns 0 and leaves
			// any existing file unchanged.
			if (CopyProtection.CheckForZero(_ProductKey.data, ProductKey.PRODUCT_BLOCK_SIZE))
			{
				return 0;
			}

			string filename;
			try
			{
				// The extension is added at write time. Only the .dat file is ever written, so an
				// existing .xdt file still takes precedence in LoadFile.
				filename = CalnozaWinUtils.AppDataFolder("Protection", false) + @"\" + _ProductID;
			}
			catch (Exception)
			{
				return 5;
			}

			using (Mutex mutex = new Mutex(false, @"Global\{32619020-339B-4096-A8D1-2DEE829DC6F6}"))
			{
				bool mutexLocked = false;

				try
				{
					try
					{
						mutexLocked = mutex.WaitOne(TimeSpan.FromSeconds(30), false);
					}
					catch (AbandonedMutexException)
					{
						AppUtils.LogError(@"Global\{32619020-339B-4096-A8D1-2DEE829DC6F6} mutex abandoned");
						mutexLocked = true;
					}

					// Returns 1 if the lock cannot be taken within 30 seconds, so nothing is
					// written.
					if (!mutexLocked)
					{
						// Let the process continue without the mutex rather than lock up the app for 30 seconds.
						AppUtils.LogError("CopyProtection write application data aborted by access by another app");
						return 1;
					}

					// The plain blob is built in memory first and written only after encryption,
					// so the file is never opened before the full blob exists.
					MemoryStream ms = new MemoryStream();
					BinaryWriter bw = new BinaryWriter(ms);

					// Create and encrypt key blob
					bw.Write(APPL_SIGNATURE);
					const int VERSION_NO = 2;
					bw.Write(VERSION_NO);

					// Product key structure (14 bytes)
					bw.Write(_ProductKey.data);
					// Activation key (20 bytes)
					bw.Write(_ActivationKey.data);
					// Activation request (20 bytes)
					bw.Write(_ActivationRequest.data);
					// New Activation request (20 bytes)
					bw.Write(_NewActivateReq.data);

					// To indicate a registered trail key
					bw.Write(_RegisteredTrial);

					// A null or empty options string writes only the count 0, which LoadFile reads
					// back as an empty string.
					int nchar;
					if (_ProductOptions == null || _ProductOptions == "")
					{
						nchar = 0;
						bw.Write(nchar);
					}
					else
					{
						nchar = _ProductOptions.Length;
						bw.Write(nchar);
						char[] _options = _ProductOptions.ToCharArray();
						bw.Write(_options);
					}

					bw.Write(_ActivationKey.FirstActivation);

					ms.Position = 0;
					// Always uses AesKey(true), the key LoadFile uses for the .dat file.
					Aes crypt = new Aes(Calnoza.Utils.Aes.KeySize.s256, BDInstallationID.AesKey(true));
					MemoryStream ms2 = new MemoryStream();
					crypt.CipherStream(ms, ms2);
					ms2.Position = 0;

					// Write encrypted key file
					try
					{
						// FileMode.Create truncates any existing file, and FileShare.None blocks
						// other readers while it is written. A write error returns 4.
						using (FileStream fileS = new FileStream(filename + ".dat", FileMode.Create, FileAccess.Write, FileShare.None))
						{
							try
							{
								ms2.WriteTo(fileS);
							}
							finally
							{
								fileS.Close();
							}
						}
					}
					catch (Exception e)
					{
						AppUtils.LogError(string.Format("Error writing product key {0} exception {1}", filename, e.ToString()));
						return 4;
					}

					return 0;
				}
				finally
				{
					if (mutexLocked)
						mutex.ReleaseMutex();
				}
			}
		}

		/// <summary>
		/// Return the status of the key
		/// </summary>
		public BDProductInstallKeyStatus GetStatus()
		{
			return _Status;
		}



		public override string ToString()
		{
			// Shows the product key text and the display text of the current status.
			return string.Format("BDProductInstallKey {0} {1}", Key, GetStatusStr());
		}


		/// <summary>
		/// Validate the license and set the status accordingly
		/// </summary>
		public void CheckLicence(BDInstallationID installID)
		{
			// An all-zero activation key means nothing has been activated. A non-zero key is
			// checked against the install ID at the current time, giving Activated or Expired;
			// Revoked is never set here.
			if (CopyProtection.CheckForZero(_ActivationKey.data, ActivationKey.SECBLOCK_SIZE))
			{
				_Status = BDProductInstallKeyStatus.Inactive;
            }
			else
			{
				if (_ActivationKey.Valid(installID.ID, _ProductKey, _ActivationRequest, DateTime.Now))
				{
					_Status = BDProductInstallKeyStatus.Activated;
				}
				else
				{
					_Status = BDProductInstallKeyStatus.Expired;
				}
			}
		}


		private string GetStatusStr()
		{
			// Any status value without its own case shows as "Inactive".
			switch (_Status)
			{
				case BDProductInstallKeyStatus.Activated: return "*Activated*";                 // We have a valid signed activation key
				case BDProductInstallKeyStatus.Inactive: return "Inactive";                 // Product key valid but no activation key
				case BDProductInstallKeyStatus.Revoked: return "Revoked";                  // Blacklisted
				case BDProductInstallKeyStatus.Expired: return "Expired";                  // No longer valid, but the product key is valid.
				default: return "Inactive";
			}
		}

		public string DebugMsg()
		{
			// The status text followed by the activation key's own debug text.
			string res = GetStatusStr() + " ";
			res = res + _ActivationKey.DebugMsg();
			return res;
		}

		private string GetKeyStr() 
        {
            return _ProductKey.ToString();
        }
	}


	/// <summary>
	/// One product entry from the XML catalog, holding its ID, localised description, trial and
	/// region rules, and an internal-only flag that gates Download.
	/// </summary>
	public class BDProductKey
	{
		private string _ID = "";
		private string _Name = "";
		private string _Description = "";
		private bool _InternalOnly = false;
        private string _Parent = "";
		private bool _Enabled = false;
		private bool _AllowTrial = false;
		private string[] _RestrictedRegions = null;

		public string ID { get { return _ID; } set { _ID = value; } }
		public string Name { get { return _Name; } set { _Name = value; } }
		public string Description { get { return _Description; } set { _Description = value; } }
		public bool InternalOnly { get { return _InternalOnly; } set { _InternalOnly = value; } }
		public string Parent { get { return _Parent; } set { _Parent = value; } }
		public bool Enabled { get { return _Enabled; } set { _Enabled = value; } }
		public bool AllowTrial { get { return _AllowTrial; } set { _AllowTrial = value; } }
		public string[] RestrictedRegions {get { return _RestrictedRegions; } set { _RestrictedRegions = value; } }

		/// <summary>
		/// Constructor
		/// </summary>
		public BDProductKey()
		{
			_ID = "";
			_Name = "";
			_Description = "";
			// Defaults to true, so an entry not loaded from XML needs authentication before
			// Download will activate it.
			_InternalOnly = true;
			_Parent = "";
			_Enabled = false;
			_AllowTrial = false;
		}

		/// <summary>
		/// Download and activate this product key.  Will prompt for internet access on a new download.
		/// </summary>
		public bool Download(BDProtection protection, string description)
		{
			int result;
			// An empty string from Authenticate counts as unauthenticated, which gives result 15
			// without contacting the protection object.
			if (_InternalOnly && BDProtection.Authenticate() == "")
			{
				AppUtils.LogDebug("BDProductKey.Download() Only authenicated users can activate internal software");
				result = 15;
			}
			else
			{
				result = protection.ActivateProduct(_ID, description);
			}

			// Codes without a case, including 0, show no message. The method returns true only for
			// 0.
			switch (result)
			{
                    case 1:
						MessageBoxEnh.Show("Internal error please contact support and reference to error log");
						break;
                    case 2:
						MessageBoxEnh.Show("Unknown product key type. This key is likely obsolete.");
						break;
                    case 3:
						MessageBoxEnh.Show("This key has already been activated on this machine");
						break;
                    case 4:
						MessageBoxEnh.Show("Invalid product key. Please check your key and re-enter");
						break;
                    case 5:
						MessageBoxEnh.Show("Server error the activation request is invalid");
						break;
                    case 6:
						MessageBoxEnh.Show("There is a significant difference between the server date and your machine date");
						break;
                    case 7:
						MessageBoxEnh.Show("This key has reached its activation limit");
						break;
                    case 8:
						MessageBoxEnh.Show("Server error");
						break;
                    case 9:
						MessageBoxEnh.Show("This key is a single use key and has been already used once");
						break;
                    case 10:
						MessageBoxEnh.Show("Communication error with server");
						break;
                    case 11:
						MessageBoxEnh.Show("Unknown error please check the application log for further information");
						break;
                    case 12:
						MessageBoxEnh.Show("The activation has failed");
						break;
                    case 13:
						MessageBoxEnh.Show("The entered product is not supported by the Blaster's Desktop or is a beta only key for use with the beta version of the desktop");
						break;
                    case 14:
						MessageBoxEnh.Show("The entered key is only available to Galmevo internal users");
						break;
                    case 15:
						MessageBoxEnh.Show("You could not be authenticated via the Galmevo internal network to activate this software");
						break;
			}

			return (result == 0);
		}

		private string GetXmlString(XmlNode node, string name, string defaultValue)
		{
			// The indexer returns the first child element with that name, or null if there is
			// none.
			if (node[name] == null)
			{
				return defaultValue;
			}

			return node[name].InnerText;
		}

		private string GetXmlStringLocalized(XmlNode node, string name, string defaultValue, string culture)
		{
			// The culture is placed straight into the XPath: "de" gives Description[@lang='de'].
			// If no element matches, it tries 'en' and then falls back to defaultValue.
			XmlNodeList nodes = node.SelectNodes(name + "[@lang='" + culture + "']");
			if(nodes.Count == 0)
			{
				nodes = node.SelectNodes(name + "[@lang='en']");
			}

			if (nodes.Count == 0)
			{
				return defaultValue;
			}

			return nodes[0].InnerText;
		}

		private bool GetXmlBool(XmlNode node, string name, bool defaultValue)
		{
			if (node[name] == null)
			{
				return defaultValue;
			}

			// XmlConvert accepts "true", "false", "1" and "0"; any other text throws.
			return System.Xml.XmlConvert.ToBoolean(node[name].InnerText);
		}


		private DateTime GetXmlDateTime(XmlNode node, string name, DateTime defaultValue)
		{
			if (node[name] == null)
			{
				return defaultValue;
			}

			// The XML date is converted to local time.
			return System.Xml.XmlConvert.ToDateTime(node[name].InnerText, System.Xml.XmlDateTimeSerializationMode.Local);
		}

		
		/// <summary>
		/// Missing elements default to an empty ID, name and parent, and to true for InternalOnly,
		/// AllowTrial and Enabled.
		/// </summary>
		public void Load(XmlNode node, string culture)
		{
			_ID = GetXmlString(node, "ID", "");
			_Name = GetXmlString(node, "Name", "");
			_Description = GetXmlStringLocalized(node, "Description", "", culture );
			_InternalOnly = GetXmlBool(node, "InternalOnly", true);
			_Parent = GetXmlString(node, "ParentKey", "");
			_AllowTrial = GetXmlBool(node, "AllowTrial", true);
			_Enabled = GetXmlBool(node, "Enabled", true);

			// Process restricted regions
			XmlNode regionNodes = node["Regions"];
			int regionCount = 0;
			if (regionNodes != null)
			{
				regionCount = regionNodes.ChildNodes.Count;
			}

			// After Load the array is never null. With no Regions element it is empty, so
			// AllowedRegion returns false for every region.
			_RestrictedRegions = new string[regionCount];
			for (int i = 0; i < regionCount; i++)
			{
				// Region codes are upper-cased so that AllowedRegion can compare them without
				// regard to case.
				_RestrictedRegions[i] = regionNodes.ChildNodes[i].InnerText.ToUpper();
			}
		}


		public bool AllowedRegion(string region)
		{
			// Only an entry that was never loaded, or whose RestrictedRegions was set to null,
			// allows every region.
			if (_RestrictedRegions == null)
			{
				return true;
			}

			// The argument is upper-cased to match the stored codes: "gb" matches a stored "GB".
			return Array.IndexOf<string>(_RestrictedRegions, region.ToUpper()) > -1;
		}


		public bool Valid()
		{
			// ID, Name and the localised Description must all be non-empty; a description missing
			// in both the culture and 'en' fails this check.
			return !string.IsNullOrEmpty(_ID) &&
				   !string.IsNullOrEmpty(_Name) &&
				   !string.IsNullOrEmpty(_Description);
		}

		public override string ToString()
		{
			return string.Format("BDProductKey {0}, {1}, Internal {2}, Parent key = '{3}'", _ID, _Name, _InternalOnly, Parent);
		}

		public override bool Equals(object obj)
		{
			// Determine whether the current BDProductKey
			//is equal to the specified System.Object

			BDProductKey key = obj as BDProductKey;
			if (key == null)
			{
				return false;
			}

			// Entries compare by ID alone, ignoring case: "AbC" equals "abc".
			return (key._ID.ToLower() == this._ID.ToLower());
		}

		public override int GetHashCode()
		{
			// Return a hash code for the current System.Object.
			return this._ID.ToLower().GetHashCode();
		}
	}
}
