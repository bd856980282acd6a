namespace Galmevo.BML
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Xml;
	using Enumerations;
	using Common.IO;
	using Common.Utilities;
	using log4net;
	using LiquidTechnologies.Runtime.Net20;
	using Rebex.IO.Compression;
	using Galmevo.Services.OIDs;
	
	
	/// <summary>
	///   Contains all methods for saving/loading/compressing/upgrading fragments
	/// </summary> 
	public static class BMLHelper
	{
		public const int CurrentSchemaVersion = 2;
		public const string BMLFileSuffix = ".bml";
		public const string BMLPattern = "*.bml";
		public const string BMZFileSuffix = ".bmz";
		public const string BMZPattern = "*.bmz";
		private const UInt32 ZipSignature = 0x04034b50; //if the file begins with 0x04034b50 it is zipped
		private static readonly string DefaultAppDataFolder;
	private const int MaxInMemoryDecompressionSize = 250000; // Don't decompress anything larger than this in memory.
		private static readonly ILog _log;
	
		private static string _rootFolder;
	
		private static XmlSerializationContext _context;
	
		private static XmlReaderSettings _bmlReaderSettings;
		private static XmlWriterSettings _bmlWriterSettings;

		
		/// <summary>
		///   Gets/sets the root BMLS folder.
		/// </summary>
		public static string RootFolder
		{
			get
			{
				return _rootFolder;
			}
			set
			{
				// Both null and empty are rejected, and both throw ArgumentNullException.
				if (String.IsNullOrEmpty(value)) throw new ArgumentNullException();
				
				_rootFolder = value;
				_log.InfoFormat("BML root folder = {0}", value);
				
				// Ensure the root folder exists
				FileSystemUtilities.EnsureDirectoryExists(_rootFolder);
			}
		}


		/// <summary>
		///   Gets the merge folder.
		/// </summary>
		public static string MergeFolder
		{
			get
			{
				return Path.Combine(RootFolder, "Merged");
			}
		}


		/// <summary>
		///   Gets the current serialization context.
		/// </summary>
		/// <seealso cref="XmlSerializationContext"/>
		public static XmlSerializationContext SerializationContext
		{
			get
			{
				// These settings are applied once, on the shared XmlSerializationContext.Default
				// instance, and XmlObjectBase.NoBanner is set globally as a side effect.
				if (_context == null)
				{
					_context = XmlSerializationContext.Default;
					_context.IgnoreUnknownAttributes = true;
					_context.IgnoreUnknownElements = true;
					_context.NoOptionalAttributeDefaultOutput = true;
					XmlObjectBase.NoBanner = true;
				}
				return _context;
			}
		}


		/// <summary>
		///   Gets an <see cref="XmlReaderSettings" /> object specifically for reading BML files.
		/// </summary>
		/// <remarks>The reader is configured to skip insignificant whitespace, comments and processing instructions.</remarks>
		internal static XmlReaderSettings BMLReaderSettings
		{
			get
			{
				if (_bmlReaderSettings == null)
					_bmlReaderSettings = new XmlReaderSettings
						{
							IgnoreWhitespace = true, 
							IgnoreComments = true, 
							IgnoreProcessingInstructions = true, 
							CloseInput = false
						};
				return _bmlReaderSettings;
			}
		}


		/// <summary>
		///   Gets an <see cref="XmlWriterSettings" /> object specifically for writing BML files.
		/// </summary>
		private static XmlWriterSettings BMLWriterSettings
		{
			get
			{
				if (_bmlWriterSettings == null)
					_bmlWriterSettings = new XmlWriterSettings
						{
							Indent = true,
							Encoding = System.Text.Encoding.UTF8,
							CloseOutput = false
						};
				return _bmlWriterSettings;
			}
		}
		static BMLHelper()
		{
			DefaultAppDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Galmevo\BML");
			_log = LogManager.GetLogger(typeof(BMLHelper));

			// The static constructor leaves RootFolder pointing at the per-user application data
			// folder and creates that folder.
			ResetRootFolder();
		}
		#region Public methods

		internal static void ResetRootFolder()
		{
			RootFolder = DefaultAppDataFolder;
		}

		/// <summary>
		///   Combines multiple fragments into a single fragment.
		/// </summary>
		/// <param name="fragments"></param>
		/// <returns>The first (null-removed) fragment with all the <see cref="BlastType" />s from the other fragments added to it.</returns>
		/// <remarks>The input list will be modified.</remarks>
		public static Bml CombineFragments(List<Bml> fragments)
		{
			return CombineFragments(fragments, false);
		}
		/// <summary>
		///   Combines multiple fragments into a single fragment.
		/// </summary>
		/// <param name="fragments"></param>
		/// <param name="keepFragmentIDs">Indicates whether to keep the list of fragment IDs for this fragment.  Should only be set to true for fragments from the server.</param>
		/// <returns>The first (null-removed) fragment with all the <see cref="BlastType" />s from the other fragments added to it.</returns>
		/// <remarks>The input list will be modified.</remarks>
		public static Bml CombineFragments(List<Bml> fragments, bool keepFragmentIDs)
		{
			// Remove nulls from the list
			fragments.RemoveAll(f => f == null);

			// Nulls have already been removed here, so an all-null list also returns null.
			if (fragments.Count == 0) return null;

			// Get the first fragment
			var firstFragment = fragments[0];

			// Do nothing if there's only 1 fragment
			if (fragments.Count == 1) return firstFragment;

			// The first fragment should always contain blast data - if not, just return it
			if (firstFragment.Blast != null)
			{
				if (firstFragment.Blast.IsValidFragmentID)
					_log.DebugFormat("Merging {0} fragments, parent ID = {1}", fragments.Count, firstFragment.Blast.FragmentID);

				// Remove the first fragment
				fragments.RemoveAt(0);

				// All remaining fragments should contain blast data.
				foreach (Bml fragment in fragments)
					firstFragment.Blast.SetBlastData(fragment.Blast);

				// The first fragment now contains a combination of all of the fragments' data.
				// Therefore, the list of fragment IDs is no longer applicable - delete it.
				// This can happen if someone manually combines fragments from the server.
				if (!keepFragmentIDs) firstFragment.Blast.Fragments = null;
			}

			// Return the first fragment
			return firstFragment;
		}
		/// <summary>
		///   Combines multiple fragments into a single file.
		/// </summary>
		/// <param name="fragments"></param>
		/// <returns>File name of the saved fragment</returns>
		/// <remarks>The input list will be modified.</remarks>
		public static string SaveFragments(IEnumerable<Bml> fragments)
		{
			return SaveFragments(fragments, false);
		}
		/// <summary>
		///   Combines multiple fragments into a single file.
		/// </summary>
		/// <param name="fragments"></param>
		/// <param name="keepFragmentIDs">Indicates whether to keep the list of fragment IDs for this fragment.  Should only be set to true for fragments from the server.</param>
		/// <returns>File name of the saved fragment</returns>
		/// <remarks>The input list will be modified.</remarks>
		public static string SaveFragments(IEnumerable<Bml> fragments, bool keepFragmentIDs)
		{
			// ToList copies the sequence, so removals made by CombineFragments do not reach the
			// caller's collection.
			Bml compoundFragment = CombineFragments(fragments.ToList(), keepFragmentIDs);
			return SaveFragment(compoundFragment);
		}
		/// <summary>
		///   Saves a <see cref="Bml" /> fragment to a file.
		/// </summary>
		/// <param name="fragment"></param>
		/// <returns>File name of the saved fragment</returns>
		/// <remarks>Input fragment must be properly populated to serialize, for example, a blast name, GUID and fragment ID are required.</remarks>
		public static string SaveFragment(Bml fragment)
		{
			return SaveFragment(fragment, false);
		}
		/// <summary>
		///   Saves a <see cref="Bml" /> fragment to a file.
		/// </summary>
		/// <param name="fragment"></param>
		/// <param name="receivedFromServer"></param>
		/// <returns>File name of the saved fragment</returns>
		/// <remarks>Input fragment must be properly populated to serialize, for example, a blast name, GUID and fragment ID are required.</remarks>
		public static string SaveFragment(Bml fragment, bool receivedFromServer)
		{
			// A null fragment, including one made when every input to SaveFragments was null,
			// returns null without saving anything.
			if (fragment == null) return null;
			if (fragment.Blast == null) throw new ArgumentException("Fragment does not contain any blast data.");
			if (!fragment.Blast.IsValidFragmentID) throw new ArgumentException("Blast fragment does not have a fragment ID.");

			string fileName = GetTempBMZFile();
			if (fileName == null) throw new InvalidOperationException("Failed to create temporary BMZ file");

			// Save it to a temp file.  Can't compress directly from the object because
			// the ToXmlDocument() function encodes characters as HTML entities, which Deflate doesn't do well with.
			// Reading from the temp file will automatically decode the HTML entities.
			fragment.ToXmlFile(fileName);
			return SaveFragment(fileName, fragment.Blast.OID, fragment.Blast.FragmentID, receivedFromServer);
		}
		public static string GetTempBMZFile()
		{
			_log.Debug("Creating temp BMZ file");
			string tempFile;
			int attempts = 0;
			// Up to ten attempts are made. A failed rename or an existing .bmz name gets a new
			// temp name, and null is returned once all ten fail.
			do
			{
				tempFile = FileHelper.GetTempFileName();
				string tempBMZFile = Path.ChangeExtension(tempFile, BMZFileSuffix);
				_log.DebugFormat("Temp BMZ file = {0}", tempBMZFile);

				// Check for existence of .bmz file with same name
				if (File.Exists(tempBMZFile))
				{
					// BMZ file exists - try again
					_log.Warn("Temp BMZ file already exists - trying again");
					// The freshly created temp file is deleted before retrying so it is not left
					// behind.
					try { File.Delete(tempFile); }
					catch (Exception ex) { _log.Warn(String.Format("Failed to delete {0}", tempFile), ex); }
					continue;
				}

				// BMZ file does not already exist - change extension and return path
				try
				{
					// Moving the created temp file onto the .bmz name keeps the unique name
					// reserved on disk.
					File.Move(tempFile, tempBMZFile);
					return tempBMZFile;
				}
				catch (Exception ex) { _log.Warn("Failed to change extension to .bmz - trying again", ex); }
			}
			while (++attempts < 10);
			// Must have tried too many times to create a .bmz file - give up
			_log.Error("Failed to create temp BMZ file after 10 attempts!");
			return null;
		}

		/// <summary>
		///   Saves a base64 blob into a file.
		/// </summary>
		/// <param name="bml">BML data as a base64string</param>
		/// <returns>File name of the saved fragment</returns>
		public static string SaveFragment(string bml)
		{
			return SaveFragment(bml, false);
		}
		/// <summary>
		///   Saves a base64 blob into a file.
		/// </summary>
		/// <param name="bml">BML data as a base64string</param>
		/// <param name="receivedFromServer"></param>
		/// <returns>File name of the saved fragment</returns>
		public static string SaveFragment(string bml, bool receivedFromServer)
		{
			MemoryStream bmlStream = DecodeBase64(bml);
			string output = SaveFragment(bmlStream, receivedFromServer);
			bmlStream.Close();
			return output;
		}
		/// <summary>
		///   Saves a <see cref="MemoryStream" /> fragment to a file.
		/// </summary>
		/// <param name="bml"></param>
		/// <returns>File name of the saved fragment</returns>
		public static string SaveFragment(MemoryStream bml)
		{
			return SaveFragment(bml, false);
		}
		/// <summary>
		///   Saves a <see cref="MemoryStream" /> fragment from blast.
		/// </summary>
		/// <param name="bml"></param>
		/// <param name="blastOID"></param>
		/// <returns>File name of the saved fragment</returns>
		public static string SaveFragment(MemoryStream bml, OID blastOID)
		{
			string fragmentId = GetFragmentID(bml);
			return SaveFragment(bml, blastOID, fragmentId, false);
		}
		/// <summary>
		///   Saves a <see cref="MemoryStream" /> fragment to a file.
		/// </summary>
		/// <param name="bml"></param>
		/// <param name="receivedFromServer"></param>
		/// <returns>File name of the saved fragment</returns>
		public static string SaveFragment(MemoryStream bml, bool receivedFromServer)
		{
			Stream plainText;
			// The blast OID and fragment ID are read from the decompressed copy. The original
			// compressed stream is what gets saved.
			bool closeDecompressedStream = Decompress(bml, out plainText);
			OID blastOID = GetBlastOID(plainText);
			if (blastOID == null) throw new InvalidOperationException("Data does not contain a valid blast identifier.");
			string fragmentID = GetFragmentID(plainText);
			if (closeDecompressedStream) CloseDecompressedStream(plainText);
			return SaveFragment(bml, blastOID, fragmentID, receivedFromServer);
		}
		public static string SaveFragment(MemoryStream bml, OID blastOID, string fragmentID, bool receivedFromServer)
		{
			FragmentManager manager = FragmentManager.GetManager(blastOID);
			string path = manager.SaveFragment(bml, fragmentID, receivedFromServer);
			// The manager may return an empty path, so logging happens only for a real path.
			if (!String.IsNullOrEmpty(path)) _log.InfoFormat("Saved fragment file {0}", path);
			return path;
		}

		/// <summary>
		///   Saves a <see cref="String" /> BMZ file fragment to a file.
		/// </summary>
		/// <param name="bmzFile">Full path to an existing BMZ file containing the new fragment</param>
		/// <param name="blastOID"></param>
		/// <param name="fragmentID">Fragment ID to save the file as</param>
		/// <param name="receivedFromServer"></param>
		/// <returns>File name of the saved fragment</returns>
		/// <remarks>This one is internal use only.  The other SaveFragment() overloads should be used outside of this class.</remarks>
		internal static string SaveFragment(string bmzFile, OID blastOID, string fragmentID, bool receivedFromServer)
		{
			FragmentManager manager = FragmentManager.GetManager(blastOID);
			string path = manager.SaveFragment(bmzFile, fragmentID, receivedFromServer);
			_log.InfoFormat("Saved fragment file {0}", path);
			return path;
		}

		/// <summary>
		///   Returns a collection of BML files in a path.
		/// </summary>
		/// <param name="folder"></param>
		/// <returns></returns>
		/// <remarks>Both compressed and uncompressed files are returned.</remarks>
		public static List<string> GetBMLFiles(string folder)
		{
			return GetBMLFiles(folder, false);
		}
		/// <summary>
		///   Returns a collection of BML files in a path.
		/// </summary>
		/// <param name="folder"></param>
		/// <param name="uncompressedOnly"></param>
		/// <returns></returns>
		/// <remarks>Both compressed and uncompressed files are returned by default.</remarks>
		public static List<string> GetBMLFiles(string folder, bool uncompressedOnly)
		{
			List<string> fileNames = new List<string>();
			if (Directory.Exists(folder))
			{
				fileNames.AddRange(Directory.GetFiles(folder, BMLPattern));
				if (!uncompressedOnly) fileNames.AddRange(Directory.GetFiles(folder, BMZPattern));
			}
			return fileNames;
		}
		
		/// <summary>
		///   Determines whether the specified BML file contains blast info.
		/// </summary>
		/// <param name="file"></param>
		/// <returns></returns>
		public static bool ContainsBlastOID(string file)
		{
			return GetBlastOID(file) != null;
		}
		/// <summary>
		///   Gets the blast OID from the specified BML file.
		/// </summary>
		/// <param name="file"></param>
		/// <returns></returns>
		public static OID GetBlastOID(string file)
		{
			// Check cache first
			OID oid = BlastInfoCache.GetOID(file);
			if (oid != null) return oid;

			// Not in cache - get it from the file
			using (FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read))
			{
				oid = GetBlastOID(fileStream);
			}
			// Only successful lookups are cached, so files without blast info are re-read on each
			// call.
			if (oid != null) BlastInfoCache.SetOID(file, oid);
			return oid;
		}
		/// <summary>
		///   Gets the blast OID from the specified stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static OID GetBlastOID(Stream stream)
		{
			Stream plainText;

			// Decompress if appropriate
			bool closeDecompressedStream;
			// Any failure to decompress or open the archive means "no blast OID" rather than an
			// error.
			try { closeDecompressedStream = Decompress(stream, out plainText); }
			catch { return null; }

			string name = null;
			string guid = null;

			// Set to beginning
			plainText.Position = 0;
			try
			{
				XmlReader reader = XmlReader.Create(plainText, BMLReaderSettings);
				if (reader.ReadToFollowing("blast"))
				{
					name = reader.GetAttribute("name");
					guid = reader.GetAttribute("guid");
				}
				reader.Close();
			}
			catch
			{
			}

			// Close decompressed stream
			if (closeDecompressedStream) CloseDecompressedStream(plainText);

			if (name == null || guid == null) return null;

			try
			{
				// A guid string that is not a valid Guid also yields null, through the catch.
				Guid id = new Guid(guid);
				return new OID(name, id);
			}
			catch
			{
				return null;
			}
		}
		public static string GetFragmentID(Stream stream)
		{
			Stream plainText;

			// Decompress if appropriate
			bool closeDecompressedStream;
			try { closeDecompressedStream = Decompress(stream, out plainText); }
			catch { return null; }

			string fragmentID = null;

			// Set to beginning
			plainText.Position = 0;
			try
			{
				XmlReader reader = XmlReader.Create(plainText, BMLReaderSettings);
				// A blast element without fragmentID makes ToLower throw. The empty catch turns
				// that into a null result.
				if (reader.ReadToFollowing("blast")) fragmentID = reader.GetAttribute("fragmentID").ToLower();
				reader.Close();
			}
			catch
			{
			}

			// Close decompressed stream
			if (closeDecompressedStream) CloseDecompressedStream(plainText);

			return fragmentID;
		}
		
		/// <summary>
		///   Determines whether a BML file string is uncompressed.
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static bool IsUncompressed(string s)
		{
			try
			{
				XmlReader reader = XmlReader.Create(s, BMLReaderSettings);
				reader.MoveToContent();
				reader.Close();
				return true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		///   Determines whether a BML file stream is uncompressed.
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static bool IsUncompressed(Stream s)
		{
			//if the file begins with 0x04034b50 it is zipped
			s.Position = 0;
			// The ZIP local file header signature is read as a little-endian UInt32 from the first
			// four bytes. Streams shorter than four bytes skip the check and fall through to the
			// XML probe.
			if (s.Length >= 4)
			{
				byte[] compTest = new byte[4];
				s.Read(compTest, 0, 4);
				UInt32 test = BitConverter.ToUInt32(compTest, 0);
				if (test == ZipSignature) return false;
			}

			// A stream that is neither ZIP nor well-formed up to its root element reports false
			// here. Decompress will then try to open it as an archive and throw.
			s.Position = 0;
			try
			{
				XmlReader reader = XmlReader.Create(s, BMLReaderSettings);
				reader.MoveToContent();
				reader.Close();
				return true;
			}
			catch
			{
				return false;
			}
		}
		
		/// <summary>
		///   Gets the schema version from a BMS file.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static int GetSchemaVersion(Stream stream)
		{
			stream.Position = 0;
			// The reader is created before the try, so a stream that cannot even be opened throws
			// unchanged.
			XmlReader reader = XmlReader.Create(stream, BMLReaderSettings);
			try
			{
				reader.MoveToContent();
			}
			catch (XmlException ex)
			{
				reader.Close();
				// Get rid of message:
				// "Data at the root level is invalid. Line 1, position 1."
				// And only throw message.
				var message = String.IsNullOrEmpty(ex.Message) ? "" : ex.Message;
				throw new InvalidDataException(message, ex);
			}
			// A missing or non-numeric version attribute on the root element is taken as version
			// 1.
			int version = 1;
			try
			{
				version = Int32.Parse(reader["version"]);
			}
			catch
			{
			}
			finally
			{
				reader.Close();
			}
			return version;
		}

		/// <summary>
		///   Gets the blast info cache file.
		/// </summary>
		/// <returns></returns>
		public static string GetBlastInfoCacheFile()
		{
			return BlastInfoCache.CacheFilePath;
		}
		
		/// <summary>
		///   Refreshes the blast info cache in a given folder.
		/// </summary>
		/// <param name="folder"></param>
		/// <param name="recursive"></param>
		public static void UpdateBlastInfoCache(string folder, bool recursive)
		{
			if (recursive) _log.DebugFormat("Syncing blast info cache with files in and below {0}", folder);
			else _log.DebugFormat("Syncing blast info cache with files in {0}", folder);
			// The steps run in this order: prune stale entries, rescan the files, persist the
			// cache, then remove orphaned fragment folders.
			BlastInfoCache.Prune();
			RefreshBlastInfoCache(folder, recursive);
			SaveBlastInfoCache();
			FragmentManager.DeleteOrphanedFolders();
		}
		/// <summary>
		///   Saves the blast info cache.
		/// </summary>
		public static void SaveBlastInfoCache()
		{
			BlastInfoCache.Save();
		}
		private static void RefreshBlastInfoCache(string folder, bool recursive)
		{
			_log.DebugFormat("Refreshing blast info cache for files in {0}", folder);

			// Update cache with blast info from each file
			foreach (string file in GetBMLFiles(folder))
			{
				try
				{
					GetBlastInfo(file);
				}
				catch (OutOfMemoryException ex)
				{
					_log.Error("Out of memory", ex);
					// Rethrow so that we go no further, because it makes no sense to try more files in this state.
					throw;
				}
				catch (Exception ex)
				{
					_log.Error(String.Format("Failed to get blast info for {0}", file), ex);
				}
			}

if (recursive) {
				// Recurse into subfolders
				DirectoryInfo[] subfolders;
				try
				{
					DirectoryInfo root = new DirectoryInfo(folder);
					subfolders = root.GetDirectories();
				}
				catch (Exception ex)
				{
					_log.Error(String.Format("Failed to get subfolders of {0}", folder), ex);
					return;
				}
				foreach (DirectoryInfo subfolder in subfolders)
					RefreshBlastInfoCache(subfolder.FullName + Path.DirectorySeparatorChar, true);
			}
		}
		public static void CacheBlastInfo(BlastInfo bi)
		{
			BlastInfoCache.SetInfo(bi);
		}
		/// <summary>
		///   Caches the blast info from a BlastInfo object from the specified path (overriding path defined in the object).
		/// </summary>
		/// <param name="bi"></param>
		/// <param name="file"></param>
		public static void CacheBlastInfo(BlastInfo bi, string file)
		{
			if (bi == null) return;
			bi.File = file;
			BlastInfoCache.SetInfo(bi);
		}
		
		// This should be done when it is determined the blast should be deleted, i.e.
		// when it is moved to the Recycle Bin or when the fragment manifest changes.
		public static void CacheBlastInfo(Bml bml, string file)
		{
			BlastInfoCache.SetInfo(bml, file);
		}
		public static void DeleteBlastInfo(string file)
		{
			BlastInfoCache.DeleteInfo(file);
		}

		/// <summary>
		///   Gets a filled BlastInfo object from the cache (for speed) or from a BML file (default).
		/// </summary>
		/// <param name="file"></param>
		/// <returns></returns>
		public static BlastInfo GetBlastInfo(string file)
		{
			return GetBlastInfo(file, true);
		}

		/// <summary>
		///   Gets a filled BlastInfo object from the cache (for speed) or from a BML file (default).
		/// </summary>
		/// <param name="file"></param>
		/// <param name="getFromFileIfNotInCache"></param>
		/// <returns></returns>
		public static BlastInfo GetBlastInfo(string file, bool getFromFileIfNotInCache)
		{
			_log.DebugFormat("Getting cached blast info for {0}", file);

			// Make sure the file exists
			if (!File.Exists(file))
			{
				_log.WarnFormat("File {0} does not exist!", file);
				DeleteBlastInfo(file);
				return null;
			}

			// Attempt to get the cached info
			BlastInfo bi = BlastInfoCache.GetInfo(file);
			// An entry that exists but is not IsComplete is treated like a cache miss and is
			// re-read from the file when allowed. With getFromFileIfNotInCache false, the
			// incomplete entry is returned as it is.
			if (bi != null && bi.IsComplete) return bi;

			// Not in the cache
			if (getFromFileIfNotInCache)
			{
				if (bi == null) _log.Debug("No cached info available - getting info from file");
				else _log.Debug("Cached info incomplete - getting info from file");

				try
				{
					using (FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read))
					{
						bi = GetBlastInfo(fileStream);
					}
				}
				catch (OutOfMemoryException ex)
				{
					_log.Error("Out of memory", ex);
					// Rethrow so that we go no further, because it makes no sense to try more files in this state.
					throw;
				}
				catch (Exception ex)
				{
					_log.Warn(String.Format("Could not read file {0}", file), ex);
					// A file that cannot be read has its cache entry dropped, so stale info is
					// never returned for it.
					DeleteBlastInfo(file);
					return null;
				}
				BlastInfoCache.SetInfo(bi, file);
			}

			return bi;
		}

		/// <summary>
		///   Gets blast information from cache based on its OID.
		/// </summary>
		/// <param name="blastOID"></param>
		/// <returns></returns>
		public static BlastInfo GetBlastInfo(OID blastOID)
		{
			if (blastOID == null) throw new ArgumentNullException();

			// Get the OID of each cached file - if it matches, return that info
			foreach (string file in BlastInfoCache.GetCachedFiles().Where(File.Exists))
			{
				OID cachedFileOID = BlastInfoCache.GetOID(file);
				// OID test should be case insensitive since file paths are case insensitive
				if (cachedFileOID == blastOID) return GetBlastInfo(file);
			}

			// Not in the cache
			return null;
		}

		/// <summary>
		///   Gets blast information from cache based on its OID and path.
		/// </summary>
		/// <param name="blastOID">The OID of the blast to retrieve.</param>
		/// <param name="folder">The path in which to find the blast.</param>
		/// <returns></returns>
		public static BlastInfo GetBlastInfo(OID blastOID, string folder)
		{
			if (blastOID == null) throw new ArgumentNullException("blastOID");
			if (folder == null) throw new ArgumentNullException("folder");
			if (folder.Length == 0) throw new ArgumentException();

			// Check folder exists
			if (!Directory.Exists(folder)) return null;

			// Make sure folder ends with a DirectorySeparator
			if (!folder.EndsWith(new string(Path.DirectorySeparatorChar, 1)))
				folder += Path.DirectorySeparatorChar;
			Uri folderUri = new Uri(folder);

			// Get OID of each cached file under the given folder - if it matches, return that info
			foreach (string cachedFile in BlastInfoCache.GetCachedFiles())
			{
				Uri cachedFileDir = new Uri(cachedFile + Path.DirectorySeparatorChar);
				// Each cached file path is treated as a directory URI so that IsBaseOf matches
				// only files strictly below the folder. The folder itself is excluded by the
				// equality test.
				if (folderUri == cachedFileDir || !folderUri.IsBaseOf(cachedFileDir)) continue;
				BlastInfo bi = GetBlastInfo(cachedFile);
				if (bi != null && bi.OID == blastOID) return bi;
			}

			// Not in the cache
			return null;
		}

		/// <summary>
		///   Gets metadata from a file (vs computing directly).
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static BlastInfo GetBlastInfo(Stream stream)
		{
			// Determine whether the stream is compressed
			Stream plainText;
			var isCompressed = Decompress(stream, out plainText);
			
			// Open the stream with an XmlReader
			OID oid = null;
			int version = 1;
			int count = 0;
			bool inInformation = false;
			int fragments = 0;
			bool containsUnreleasedHoles = false;
			bool isFragment = false;
			string plant = null;

			// Decompressed stream should be XML, so ...
			plainText.Position = 0;
			// ... create a generic XMLReader to parse it ...
			XmlReader reader = XmlReader.Create(plainText, BMLReaderSettings);
			Exception xmlReaderException = null;
			try
			{
				while (reader.Read())
				{
					// This flag is reset on every node, so only the fragments node that parsed its
					// count can end the loop.
					bool fragmentCountFound = false;

					// ... and read it, and ...
					if (reader.Name.EndsWith("bml") && reader.NodeType == XmlNodeType.Element)
					{
						// ... get version of top level element, and ...
						String validationAttribute = reader.GetAttribute("version");
						ParseHelper.TryParseInt(validationAttribute, NumberFormatInfo.InvariantInfo, out version);
					}
					switch (reader.Name)
					{
						case "blast":
							// ... the OID, and ...
							if (reader.NodeType == XmlNodeType.Element)
							{
								String id = reader.GetAttribute("guid");
								String name = reader.GetAttribute("name");
								oid = new OID(name, id);
								var fragmentId = reader.GetAttribute("fragmentID");
								if (!String.IsNullOrEmpty(fragmentId)) isFragment = true;
							}
							break;
						case "blastholes":
							// get the count, and ...
							var countAttribute = reader.GetAttribute("count");
							if (!String.IsNullOrEmpty(countAttribute))
								inInformation = ParseHelper.TryParseInt(countAttribute, CultureInfo.InvariantCulture.NumberFormat, out count);
							else
								inInformation = false;
							break;
						case "information":
							// was this information first?
							if (reader.NodeType == XmlNodeType.Element)
								plant = reader.GetAttribute("plant");
							break;
						case "blasthole":
							// ... the actual count, and ...
							if (!inInformation) count++;

							// If we're already in blast design, skip this hole.
							if (containsUnreleasedHoles)
							{
								SkipToEndElement(reader);
								continue;
							}

							// See if current hole is released.
							if (!reader.ReadToDescendant("properties") || !reader.ReadToDescendant("depth"))
								// Wow, something's seriously wrong here!
								continue;
							// A depth holding an actualValue counts the hole as drilled. The
							// reader is then skipped forward to the next blasthole node.
							if (reader.ReadToDescendant("actualValue"))
							{
								// PPV is not null - we've drilled this hole - see if there are any more
								while (reader.Name != "blasthole") reader.Skip();
								continue;
							}

							// Interrogate this hole to see if it's been linked to design.
							while (reader.Name != "properties") reader.Skip();
							// Find designlink element.
							if (reader.ReadToNextSibling("decks"))
							{
								// Found decks so blast is in design.
								// Note that we don't know which holes have been drilled, so if the blast
								// has been released we must assume at least one hole (being checked) is drilled.
								containsUnreleasedHoles = true;
								// Finish loop by reading all the rest of the holes.
								if (inInformation)
								{
									// this was the first element
									while (reader.Name != "blastholes")
										reader.Skip();
								}
								else
								{
									// the holes came first
									while (reader.Name != "blasthole")
										reader.Skip();
								}
							}
							break;
						case "fragments":
							// ... the fragment count, which ends the scan
							var fragmentCountAttribute = reader.GetAttribute("count");
							if (!String.IsNullOrEmpty(fragmentCountAttribute))
								fragmentCountFound = ParseHelper.TryParseInt(fragmentCountAttribute, CultureInfo.InvariantCulture.NumberFormat, out fragments);
							break;
						case "fragment":
							if (reader.NodeType == XmlNodeType.Element) fragments++;
							break;

					}

					// A valid fragments count stops the scan early, so anything after it, such as
					// later holes, is never read. Without that attribute, each fragment element
					// adds one to the count instead.
					if (fragmentCountFound) break;
				} //EOF (reader.Read())
			}
			catch (XmlException ex)
			{
				// Get rid of message:
				// "Data at the root level is invalid. Line 1, position 1."
				// And only throw message.
				var message = String.IsNullOrEmpty(ex.Message) ? "" : ex.Message;
				xmlReaderException = new InvalidDataException(message, ex);
			}
			reader.Close();

			// CloseDecompressedStream runs only when decompression happened. The caller's own
			// stream is left open.
			if (isCompressed) CloseDecompressedStream(plainText);

			if (xmlReaderException != null) throw xmlReaderException;
			
			BlastInfo bi = new BlastInfo
				{
					OID = oid,
					SchemaVersion = version,
					NumberOfBlastholes = count,
					NumberOfFragments = fragments,
					ContainsUnreleasedHoles = containsUnreleasedHoles,
					IsFragment = isFragment,
					Plant = plant
				};
			return bi;
		}
		
		/// <summary>
		///   Skips the XmlReader past the end of its current element.
		/// </summary>
		/// <param name="reader"></param>
		private static void SkipToEndElement(XmlReader reader)
		{
			if (reader.NodeType != XmlNodeType.Element) throw new InvalidOperationException();

			String elementName = reader.Name;
			int depth = reader.Depth;
			// After this Read the reader is on the first child. With no child, it is already on
			// the end tag at the same depth, so the loop does not run.
			reader.Read();

			while (reader.Depth > depth)
			{
				reader.Skip();
			}
			
			// The reader must end on this element's own end tag. An element read as empty (<x/>)
			// has no end tag, so it fails this check.
			if (reader.Name != elementName || reader.NodeType != XmlNodeType.EndElement)
				throw new ApplicationException();
		}

		/// <summary>
		///   Decompresses a stream of data.
		/// </summary>
		/// <param name="compressed"></param>
		/// <param name="plainText"></param>
		/// <returns>true if the stream was compressed, false if it was uncompressed.</returns>
		public static bool Decompress(Stream compressed, out Stream plainText)
		{
			if (compressed == null) throw new ArgumentNullException("compressed");
			if (!compressed.CanRead) throw new ArgumentException("Compressed stream does not support reading.");

			// IsUncompressed moves the stream position, so every later reader must seek back to 0
			// before reading. When the input is plain XML, the caller's own stream is handed back
			// and false is returned, so the caller must not close it through
			// CloseDecompressedStream.
			if (IsUncompressed(compressed))
			{
				plainText = compressed;
				return false;
			}

			compressed.Position = 0;
			// ArchiveStreamCloseMode.Full hands the input stream's lifetime to the archive, so the
			// compressed stream is closed when this using block ends. The extracted plainText is a
			// separate stream and outlives it.
			using (ZipArchive archive = new ZipArchive(compressed, ArchiveStreamCloseMode.Full))
			{
				ZipItem firstBMLFile = GetFirstBMLFile(archive);
				// An archive with no top-level .bml item is rejected. Only the first .bml item is
				// ever used.
				if (firstBMLFile == null) throw new ZipException("No BML files in archive.", ArchiveProblemType.None);

				try
				{
					// Items whose compressed length exceeds MaxInMemoryDecompressionSize are
					// extracted to a temp file and returned as a FileStream.
					// CloseDecompressedStream relies on that type to know it must delete the temp
					// file afterwards, so callers must close the result through it.
					if (firstBMLFile.CompressedLength > MaxInMemoryDecompressionSize)
					{
						// Too big to decompress in memory - decompress directly to a file
						string tempfile = Path.GetTempFileName();
						_log.InfoFormat("Decompressing stream to {0}", tempfile);
						firstBMLFile.ExtractToFile(tempfile, ActionOnExistingFiles.OverwriteAll);
						plainText = new FileStream(tempfile, FileMode.Open, FileAccess.Read);
					}
					else
					{
						_log.Info("Decompressing stream in memory");
						plainText = new MemoryStream();
						firstBMLFile.ExtractToStream(plainText);
					}
				}
				catch (Exception ex)
				{
					_log.Error("Failed to decompress stream", ex);
					throw;
				}
			}
			return true;
		}
		/// <summary>
		///   Closes and deletes a (possibly decompressed) stream.
		/// </summary>
		/// <param name="plainText"></param>
		public static void CloseDecompressedStream(Stream plainText)
		{
			if (plainText == null) return;

			// Close runs before the delete because Windows will not delete a file that still has
			// an open handle. A MemoryStream is only closed.
			plainText.Close();
			FileStream fs = plainText as FileStream;
			if (fs != null)
			{
				try { File.Delete(fs.Name); }
				catch (Exception ex) { _log.Error(String.Format("Failed to delete {0}", fs.Name), ex); }
			}
		}
		private static ZipItem GetFirstBMLFile(ZipArchive archive)
		{
			ZipItemCollection bmlFiles = archive.GetItems(BMLPattern, TraversalMode.TopLevelOnly);
			if (bmlFiles.Count == 0) return null;
			return bmlFiles[0];
		}

		/// <summary>
		///   Compresses a stream of data.
		/// </summary>
		/// <param name="plainText"></param>
		/// <returns></returns>
		internal static Stream Compress(Stream plainText)
		{
			MemoryStream compressed = new MemoryStream();
			Compress(plainText, compressed, null);
			return new MemoryStream(compressed.ToArray());
		}
		/// <summary>
		///   Compresses a stream of data.
		/// </summary>
		/// <param name="plainText"></param>
		/// <param name="compressed"></param>
		/// <param name="fileName"></param>
		internal static void Compress(Stream plainText, Stream compressed, string fileName)
		{
			if (plainText == null) throw new ArgumentNullException("plainText");
			if (compressed == null) throw new ArgumentNullException("compressed");
			if (!plainText.CanRead) throw new ArgumentException("plainText stream does not support reading.");
			if (!compressed.CanWrite) throw new ArgumentException("Compressed stream does not support writing.");

			// Make sure filename has an extension.
			if (String.IsNullOrEmpty(fileName)) fileName = FileHelper.GetRandomFileName();
			fileName = Path.GetFileName(fileName);
			// Whatever name is given, only its file name part is kept, and the entry is always
			// stored with a .bml extension.
			fileName = Path.ChangeExtension(fileName, BMLFileSuffix);

			plainText.Position = 0;
			// Writing always starts at position 0 of the target stream.
			compressed.Position = 0;

			using (ZipArchive archive = new ZipArchive(compressed, ArchiveStreamCloseMode.Full))
			{
				archive.AddFile(plainText, fileName);
				archive.Save(ArchiveSaveAction.OverwriteAll);
			}
		}

		/// <summary>
		///   Converts a base64 string to a bml stream.
		/// </summary>
		/// <param name="str">base64 string representation</param>
		/// <returns></returns>
		public static MemoryStream DecodeBase64(string str)
		{
			// Raw XML text is tried first. Only when it does not parse as XML is the string
			// treated as base64, so a base64 payload that happens to parse as XML would be kept as
			// text. A string that is neither makes Convert.FromBase64String throw FormatException.
			MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(str));
			if (!IsUncompressed(ms))
			{
				// Reference everything as bytes, rather than UTF-8 string
				byte[] data = Convert.FromBase64String(str);
				ms = new MemoryStream(data);
			}
			return ms;
		}
		/// <summary>
		///   Converts a stream to a base64 string.
		/// </summary>
		/// <param name="stream">bml stream</param>
		/// <returns></returns>
		public static string EncodeBase64(Stream stream)
		{
			// The stream is read in one call, and the length is cast to int, so streams over
			// int.MaxValue bytes are not supported. A short read leaves zero bytes at the tail.
			byte[] bStream = new byte[stream.Length];
			stream.Position = 0;
			stream.Read(bStream, 0, (int) stream.Length);
			return Convert.ToBase64String(bStream);
		}
		/// <summary>
		/// Determines whether the schema in the BML document needs upgrading.
		/// </summary>
		/// <param name="bmlStream">The BML document.</param>
		/// <returns></returns>
		internal static bool IsSchemaUpgradeRequired(Stream bmlStream) 
		{
			int schemaVersion = GetSchemaVersion(bmlStream);
			if (schemaVersion < CurrentSchemaVersion)
			{
				_log.InfoFormat("Schema upgrade is required: doc version = {0}, current schema version = {1}", schemaVersion, CurrentSchemaVersion);
				return true;
			}
			if (schemaVersion > CurrentSchemaVersion)
			{
				_log.WarnFormat("Schema version is newer: doc version = {0}, current schema version = {1}", schemaVersion, CurrentSchemaVersion);
				// Documents newer than this code are refused, not treated as needing no upgrade.
				throw new NewerSchemaFoundException(schemaVersion);
			}
			return false;
		}
		/// <summary>
		/// Upgrades the schema of a BML document if required to the latest version, without modifying the original input.
		/// </summary>
		/// <param name="originalStream">Original BML document.</param>
		/// <returns>The upgraded BML document.</returns>
		internal static Stream UpgradeToLatestSchema(Stream originalStream)
		{
			int originalSchemaVersion = GetSchemaVersion(originalStream);
			if (originalSchemaVersion < CurrentSchemaVersion)
			{
				MemoryStream inStream = new MemoryStream();
				CopyStream(originalStream, inStream);
				// The upgrade goes one version step at a time. For example, a v1 document with
				// CurrentSchemaVersion 2 runs UpgradeBMLStream once, from 1 to 2. Each step closes
				// its input and returns a new stream, and the caller's original stream is never
				// written to.
				while (originalSchemaVersion < CurrentSchemaVersion)
				{
					inStream = UpgradeBMLStream(originalSchemaVersion, inStream); 
					originalSchemaVersion++;
				}
				return inStream;
			}
			else
				return originalStream;
		}
		private static MemoryStream UpgradeBMLStream(int oldVersion, MemoryStream inStream)
		{
			Exception ex = null;

			int newVersion = oldVersion + 1;
			_log.DebugFormat("Upgrading from v{0} to v{1}", oldVersion, newVersion);

			inStream.Position = 0;
			XmlReader reader = XmlReader.Create(inStream, BMLReaderSettings);

			MemoryStream outStream = new MemoryStream();
			XmlWriter writer = XmlWriter.Create(outStream, BMLWriterSettings);

			try
			{
				// The root element is written fresh with the new version, so the reader's own root
				// start tag must not be copied. MoveToContent followed by Read steps past it. The
				// original root end tag is still copied and closes the element written here.
				WriteRootElement(newVersion, writer);
				reader.MoveToContent();

				while (reader.Read())
				{
					// Image.Upgrade is expected to consume the whole image subtree and leave the
					// reader ready for the next Read.
					if (reader.IsStartElement("image"))
						Image.Upgrade(oldVersion, reader, writer);
					else
						WriteShallowNode(reader, writer);
				}
			}
			catch (Exception e)
			{
				ex = e;
			}
			finally
			{
				reader.Close();
				// Closing the writer flushes buffered XML into outStream. BMLWriterSettings sets
				// CloseOutput to false, so outStream stays open and is returned.
				writer.Close();
				inStream.Close();
			}

			// Any failure in a step is wrapped in SchemaUpgradeFailedException only after both
			// reader and writer are closed. The partly written outStream is then discarded.
			if (ex != null) throw new SchemaUpgradeFailedException("", ex);

			return outStream;
		}

		/// <summary>
		/// Returns a query for all topics and all holes in a blast.
		/// </summary>
		/// <param name="blastOID">Blast OID</param>
		/// <returns></returns>
		public static Bml CreateQuery(OID blastOID)
		{
			return CreateQuery(blastOID, null, null);
		}
		/// <summary>
		/// Returns a query for one topic.
		/// </summary>
		/// <param name="blastOID">Blast OID</param>
		/// <param name="topicName">Topic to query</param>
		/// <returns></returns>
		public static Bml CreateQuery(OID blastOID, TopicNamesType topicName)
		{
			return CreateQuery(blastOID, new[] { topicName }, null);
		}
		/// <summary>
		/// Returns a query for the specified hole and specified topic for a blast.
		/// </summary>
		/// <param name="blastOID">Blast OID</param>
		/// <param name="topicName">Topic to query</param>
		/// <param name="holeOID">Hole OID</param>
		/// <returns></returns>
		public static Bml CreateQuery(OID blastOID, TopicNamesType topicName, OID holeOID)
		{
			return CreateQuery(blastOID, new[] { topicName }, new[] { holeOID });
		}
		/// <summary>
		/// Creates a query for the specified hole(s) and specified topic for a blast.
		/// </summary>
		/// <param name="blastOID">Blast OID</param>
		/// <param name="topicName">Topic to query</param>
		/// <param name="holeOIDs">Holes to query</param>
		/// <returns></returns>
		public static Bml CreateQuery(OID blastOID, TopicNamesType topicName, IEnumerable<OID> holeOIDs)
		{
			return CreateQuery(blastOID, new[] { topicName }, holeOIDs);
		}
		/// <summary>
		/// Creates a BML query for the specified hole(s) and specified topic(s) for a blast.
		/// </summary>
		/// <param name="blastOID">Blast OID</param>
		/// <param name="topicNames">Topics to query, or null to query all topics</param>
		/// <param name="holeOIDs">Holes to query, or null to query all holes</param>
		/// <returns></returns>
		public static Bml CreateQuery(OID blastOID, IEnumerable<TopicNamesType> topicNames, IEnumerable<OID> holeOIDs)
		{
			Bml query = QueryType.Create(blastOID);

			// If topicNames is not null, query each topic
			if (topicNames != null)
			{
				foreach (TopicNamesType topic in topicNames)
					query.Query.Topics.Add(new TopicType { Name = topic });
			}

			// If holeOIDs is not null, query each hole
			if (holeOIDs != null)
			{
				foreach (OID hole in holeOIDs)
				{
					// Hole GUIDs are lower-cased before the duplicate check, so case variants of
					// the same GUID are added only once.
					string guid = hole.Guid.ToLowerInvariant();
					if (!query.Query.HoleGUIDs.Contains(guid))
						query.Query.HoleGUIDs.Add(guid);
				}
			}

			return query;
		}
		
		/// <summary>
		/// Writes the root <bml> element to the specified writer.
		/// </summary>
		/// <param name="version"></param>
		/// <param name="writer"></param>
		private static void WriteRootElement(int version, XmlWriter writer)
		{
			if (writer == null) throw new ArgumentNullException("writer");

			writer.WriteStartElement("AA", "bml", "http://www.galmevo.com/namespaces/bml");
			writer.WriteAttributeString("version", version.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("xmlns", "xs", null, "http://www.w3.org/2001/XMLSchema-instance");
		}
		
		/// <summary>
		///   Writes a single node to an XmlWriter.
		/// </summary>
		/// <param name="reader"></param>
		/// <param name="writer"></param>
		/// <remarks>"Shallow": attributes are written, but not descendants or closing tags.</remarks>
		private static void WriteShallowNode(XmlReader reader, XmlWriter writer)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			if (writer == null) throw new ArgumentNullException("writer");

			switch (reader.NodeType)
			{
				case XmlNodeType.Element:
					writer.WriteStartElement(reader.Prefix, reader.LocalName, reader.NamespaceURI);
					// IsEmptyElement is read after WriteAttributes. WriteAttributes moves the
					// reader back to the element, so the check still applies to the element
					// itself.
					writer.WriteAttributes(reader, true);
					if (reader.IsEmptyElement) writer.WriteEndElement();
					break;
				case XmlNodeType.Text:
					writer.WriteString(reader.Value);
					break;
				case XmlNodeType.Whitespace:
				case XmlNodeType.SignificantWhitespace:
					writer.WriteWhitespace(reader.Value);
					break;
				case XmlNodeType.CDATA:
					writer.WriteCData(reader.Value);
					break;
				case XmlNodeType.EntityReference:
					writer.WriteEntityRef(reader.Name);
					break;
				case XmlNodeType.ProcessingInstruction:
				case XmlNodeType.XmlDeclaration:
					writer.WriteProcessingInstruction(reader.Name, reader.Value);
					break;
				case XmlNodeType.DocumentType:
					writer.WriteDocType(reader.Name, reader.GetAttribute("PUBLIC"), reader.GetAttribute("SYSTEM"), reader.Value);
					break;
				case XmlNodeType.Comment:
					writer.WriteComment(reader.Value);
					break;
				case XmlNodeType.EndElement:
					// WriteFullEndElement always writes an explicit closing tag, even for elements
					// with no content.
					writer.WriteFullEndElement();
					break;
			}
		}

	/// <summary>
		/// Copies one stream to another.
		/// </summary>
		/// <param name="src">The source stream.</param>
		/// <param name="dest">The destination stream.</param>
		public static void CopyStream(Stream src, Stream dest)
		{
			if (src == null) throw new ArgumentNullException("src");
			if (dest == null) throw new ArgumentNullException("dest");
			if (!src.CanRead) throw new ArgumentException("Source stream does not support reading.");
			if (!dest.CanWrite) throw new ArgumentException("Destination stream does not support writing.");

			int bytesRead;
			byte[] buffer = new byte[8192];

			// Copying always starts from the beginning of the source, whatever its current
			// position. The destination is written from its current position.
			src.Position = 0;
			while ((bytesRead = src.Read(buffer, 0, buffer.Length)) != 0)
				dest.Write(buffer, 0, bytesRead);
		}
		/// <summary>
		///   Deletes a file and its containing folder if the folder becomes empty.
		/// </summary>
		/// <param name="file"></param>
		public static void DeleteFileAndFolder(string file)
		{
			if (String.IsNullOrEmpty(file)) return;
			try
			{
				// The cache entry is removed only if File.Delete succeeds. Failures are logged and
				// do not stop the folder check below.
				File.Delete(file);
				// For work area support - see BlastInfoCache.DeleteInfo() comments
				DeleteBlastInfo(file);
			}
			catch (Exception ex)
			{
				_log.Warn(String.Format("Failed to delete {0}", file), ex);
			}

			string folder = Path.GetDirectoryName(file);
			if (String.IsNullOrEmpty(folder)) return;
			try
			{
				// The folder is removed only when it has no files and no subfolders left.
				bool isEmpty = Directory.GetDirectories(folder).Length == 0 && Directory.GetFiles(folder).Length == 0;
				if (isEmpty) Directory.Delete(folder);
			}
			catch (Exception ex)
			{
				_log.Warn(String.Format("Failed to delete {0}", folder), ex);
			}
		}

		/// <summary>
		///   Creates a new Guid for use in the BML schema - used because BML follows a different pattern than System.Guid 
		///   from .NET
		/// </summary>
		/// <returns></returns>
		public static String GetNewGuid()
		{
			return Guid.NewGuid().ToLowerInvariant();
		}
		public static string ToLowerInvariant(this Guid g)
		{
			return g.ToString().ToLower(CultureInfo.InvariantCulture);
		}

		#endregion
	}
}
