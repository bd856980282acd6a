/*
 * Keeps one manager per blast OID and maps each one to its own folder, which holds Sent, Received,
 * Backup and Unmerged subfolders. Fragments are saved as .bmz or .bml files in the main folder or
 * in Received, and each new save is copied to Backup. Fragments are moved to Sent by a move that
 * checks the result afterwards. Every file operation takes one static lock that all managers
 * share. Because C# lock is re-entrant, public methods can call other locked helpers, such as
 * GetFragment calling GetFragmentFileByID. DeleteOrphanedFolders removes any blast folder whose
 * GUID name is no longer in BlastInfoCache.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Galmevo.Common.IO;
using log4net;
using Galmevo.Services.OIDs;

namespace Galmevo.BML
{
    public class FragmentManager
    {
        /// <summary>
        /// Cache of managers keyed by blast OID, so that repeated lookups for the same blast get
        /// the same instance. Access is guarded by _collectionLock.
        /// </summary>
        private static Dictionary<OID, FragmentManager> _managers = new Dictionary<OID, FragmentManager>();
        private static object _collectionLock = new object();
        /// <summary>
        /// Static rather than per instance, so file work for different blasts is also serialised
        /// through this one lock.
        /// </summary>
        private static object _filesLock = new object();
        private static readonly ILog _log = LogManager.GetLogger(typeof(BMLHelper));

        /// <summary>
        /// Each child folder is named by a blast GUID in lower case, and DeleteOrphanedFolders
        /// reads those names back as GUIDs.
        /// </summary>
        internal static string FragmentsParentFolder
        {
            get { return Path.Combine(BMLHelper.RootFolder, "Fragments"); }
        }
        public string FragmentsFolder
        {
            get;
            private set;
        }
        public string BackupFolder
        {
            get;
            private set;
        }
        public string SentFolder
        {
            get;
            private set;
        }
        public string ReceivedFolder
        {
            get;
            private set;
        }
        public string UnmergedFolder
        {
            get;
            private set;
        }

        /// <summary>
        /// Only builds the paths. The folders themselves are created by CreateAllFolders when
        /// GetManager runs.
        /// </summary>
        private FragmentManager(OID blastOID)
        {
            FragmentsFolder = Path.Combine(FragmentsParentFolder, BMLHelper.ToLowerInvariant(blastOID.Guid));
            SentFolder = Path.Combine(FragmentsFolder, "Sent");
            ReceivedFolder = Path.Combine(FragmentsFolder, "Received");
            BackupFolder = Path.Combine(FragmentsFolder, "Backup");
            UnmergedFolder = Path.Combine(FragmentsFolder, "Unmerged");
        }

        /// <summary>
        /// Returns the cached manager or creates and caches a new one. CreateAllFolders runs on
        /// every call, so folders removed by DeleteFragmentFolder come back on the next lookup.
        /// </summary>
        public static FragmentManager GetManager(OID blastOID)
        {
            // for this to work correctly, the OID for a blast must uniquely identify it
            lock (_collectionLock) {
                FragmentManager mgr;
                if (_managers.ContainsKey(blastOID))
                    mgr = _managers[blastOID];
                else {
                    mgr = new FragmentManager(blastOID);
                    _managers.Add(blastOID, mgr);
                }
                mgr.CreateAllFolders();
                return mgr;
            }
        }

        /// <summary>
        /// The .bmz name is searched in every allowed folder before .bml is tried. For example,
        /// with abc.bml in the main folder, abc.bmz in Sent and includeSentAndReceived true, the
        /// result is Sent\abc.bmz. Returns null when neither name is found.
        /// </summary>
        public string GetFragmentFileByID(string fragmentID, bool includeSentAndReceived)
        {
            lock (_filesLock) {
                string fragnmentFile = GetFragmentFile(fragmentID + ".bmz", includeSentAndReceived);
                if (!String.IsNullOrEmpty(fragnmentFile))
                    return fragnmentFile;

                fragnmentFile = GetFragmentFile(fragmentID + ".bml", includeSentAndReceived);
                if (!String.IsNullOrEmpty(fragnmentFile))
                    return fragnmentFile;

                return null;
            }
        }
        public List<string> GetFragmentFiles()
        {
            return GetFragmentFiles(false);
        }
        /// <summary>
        /// Results come in this order: main folder, then Sent, then Received. The same ID can
        /// appear more than once if it exists in several folders or with both extensions.
        /// </summary>
        public List<string> GetFragmentFiles(bool includeSentAndReceived)
        {
            lock (_filesLock) {
                var fragmentFiles = BMLHelper.GetBMLFiles(FragmentsFolder);
                if (includeSentAndReceived) {
                    fragmentFiles.AddRange(BMLHelper.GetBMLFiles(SentFolder));
                    fragmentFiles.AddRange(BMLHelper.GetBMLFiles(ReceivedFolder));
                }
                fragmentFiles.ForEach(f => f.ToLower());
                return fragmentFiles;
            }
        }
        public List<string> GetFragmentIDs()
        {
            return GetFragmentIDs(false);
        }
        /// <summary>
        /// An ID is the file name without its extension, so the list can hold duplicates for the
        /// reasons given for GetFragmentFiles.
        /// </summary>
        public List<string> GetFragmentIDs(bool includeSentAndReceived)
        {
            return GetFragmentFiles(includeSentAndReceived).Select(fragFile => Path.GetFileNameWithoutExtension(fragFile)).ToList();
        }
        /// <summary>
        /// Copies the whole file into a new MemoryStream so that the file handle is closed before
        /// returning. The caller owns the stream. Returns null if no file exists for the ID or if
        /// the read fails.
        /// </summary>
        public Stream GetFragment(string fragmentID)
        {
            // guard against folder changing during method execution
            lock (_filesLock) {
                string fragmentFile = GetFragmentFileByID(fragmentID, true);
                if (String.IsNullOrEmpty(fragmentFile))
                    return null;
                MemoryStream bml = new MemoryStream();
                try {
                    using (var reader = new FileStream(fragmentFile, FileMode.Open, FileAccess.Read)) {
                        BMLHelper.CopyStream(reader, bml);
                    }
                }
                catch (Exception ex) {
                    _log.Warn(String.Format("Failed to open fragment file {0} for reading", fragmentFile), ex);
                    bml.Close();
                    bml = null;
                }
                return bml;
            }
        }
        public void DeleteFragmentFile(string fragmentID)
        {
            DeleteFragmentFile(fragmentID, false);
        }
        /// <summary>
        /// Deletes both the .bml and .bmz name, using the ID in lower case. File.Delete does not
        /// fail when a file is missing, so it does not matter which extension is actually present.
        /// </summary>
        public void DeleteFragmentFile(string fragmentID, bool sentOrReceivedOnly)
        {
            string fileNameBml = fragmentID.ToLower() + ".bml";
            string fileNameBmz = fragmentID.ToLower() + ".bmz";
            lock (_filesLock) {
                if (sentOrReceivedOnly) {
                   File.Delete(Path.Combine(SentFolder, fileNameBml));
                   File.Delete(Path.Combine(SentFolder, fileNameBmz));
                   File.Delete(Path.Combine(ReceivedFolder, fileNameBml));
                   File.Delete(Path.Combine(ReceivedFolder, fileNameBmz));
                }
                else {
                    File.Delete(Path.Combine(FragmentsFolder, fileNameBml));
                    File.Delete(Path.Combine(FragmentsFolder, fileNameBmz));
                }
            }
        }
        /// <summary>
        /// Covers the main, Sent and Received folders only. Backup and Unmerged are left untouched.
        /// </summary>
        public void DeleteAllFragments()
        {
            lock (_filesLock) {
                foreach (var fragmentFile in GetFragmentFiles(true))
                    File.Delete(fragmentFile);
            }
        }
        /// <summary>
        /// Recursive delete. The manager stays cached, and GetManager recreates the folders later.
        /// </summary>
        public void DeleteFragmentFolder()
        {
            Directory.Delete(FragmentsFolder, true);
        }

        /// <summary>
        /// Any failure from the checked move reaches the caller.
        /// </summary>
        public void MoveToSentFolder(string fragmentFile)
        {
            lock (_filesLock) {
                MoveFileWithChecking(fragmentFile, SentFolder);
            }
        }
        /// <summary>
        /// Throws on a null or empty list. IDs with no file in the main folder are skipped without
        /// error. Each failed move is recorded, keyed by file path, and the loop goes on to the
        /// next ID. Returns true when nothing failed, in which case exceptions stays null.
        /// </summary>
        public bool MoveToSentFolder(List<string> fragmentIDs, out Dictionary<string,Exception> exceptions)
        {
            if (fragmentIDs == null)
                throw new ArgumentNullException();
            if (fragmentIDs.Count == 0)
                throw new ArgumentException();

            exceptions = null;
            lock (_filesLock) {
                foreach (string fragmentID in fragmentIDs) {
                    string fragmentFile = GetFragmentFileByID(fragmentID, false);
                    if (fragmentFile == null)
                        continue;
                    try {
                        MoveFileWithChecking(fragmentFile, SentFolder);
                    }
                    catch (Exception ex) {
                        if (exceptions == null)
                            exceptions = new Dictionary<string,Exception>();
                        exceptions.Add(fragmentFile, ex);
                    }
                }
            }
            return exceptions == null;
        }

        /// <summary>
        /// Fragment folders for blasts that have been deleted from the blast cache
        /// should all be deleted at program startup.
        /// </summary>
        internal static void DeleteOrphanedFolders()
        {
            // Each child folder name is treated as a blast GUID. A folder that fails to delete is
            // logged and the loop continues.
            foreach (DirectoryInfo fragmentDirInfo in GetFragmentFolders()) {
                string guid = fragmentDirInfo.Name;
                if (!BlastInfoCache.ContainsBlast(guid)) {
                    _log.DebugFormat("Deleting fragments folder for orphaned blast {0}", guid);
                    try {
                        fragmentDirInfo.Delete(true);
                    }
                    catch (Exception ex) {
                        _log.Warn(String.Format("Failed to delete folder {0}", fragmentDirInfo.FullName), ex);
                    }
                }
            }
        }

        /// <summary>
        /// When no ID is passed, it is read from the document, and null is returned when the
        /// document has none. A file that already exists is neither rewritten nor backed up; its
        /// path is simply returned, so saving the same fragment twice changes nothing.
        /// </summary>
        internal string SaveFragment(MemoryStream bml, string fragmentID, bool receivedFromServer)
        {
            if (fragmentID == null) {
                fragmentID = BMLHelper.GetFragmentID(bml);
                // a null fragment ID will only be returned if the
                // document is older than 2.1.0 which means the bml
                // is most likely an installation bml - don't save it
                if (fragmentID == null)
                    return null;
            }

            // For example, ID f1, received from the server and uncompressed gives Received\f1.bml.
            // The same fragment from this side and compressed gives f1.bmz in the main folder.
            string fragmentFile = MakeFragmentFilePath(fragmentID, receivedFromServer, BMLHelper.IsUncompressed(bml));
            // guard against folder changing during method execution
            lock (_filesLock) {
                if (!File.Exists(fragmentFile)) {
                    // create the fragment file with a tmp extension, write the file, then rename it
                    // this will handle the situation where we save a fragment and at the same time
                    // the blast explorer process tries to read the fragment folder - in that case,
                    // it won't pick up this fragment
                    string tmpFile = Path.ChangeExtension(fragmentFile, "tmp");
                    // A failed write or rename deletes the .tmp file, so CreateNew does not throw
                    // on a later save of the same fragment.
                    try {
                        // CreateNew throws if the .tmp file is already present, which is why the
                        // catch below removes it.
                        using (Stream stream = new FileStream(tmpFile, FileMode.CreateNew, FileAccess.Write)) {
                            bml.WriteTo(stream);
                        }
                        File.Move(tmpFile, fragmentFile);
                    }
                    catch {
                        File.Delete(tmpFile);
                        throw;
                    }

                    // copy the any new fragment to the fragments backup folder
                    CopyToBackupFolder(fragmentFile);
                }
            }
            return fragmentFile;
        }

        /// <summary>
        /// Moves an existing file into place, and the name always gets .bmz. If the target already
        /// exists, the source file is left where it is.
        /// </summary>
        internal string SaveFragment(string bmzFile, string fragmentID, bool receivedFromServer)
        {
            if (fragmentID == null)
                throw new ArgumentNullException("fragmentID");
            if (fragmentID.Length == 0)
                throw new ArgumentException();

            string fragmentFile = MakeFragmentFilePath(fragmentID, receivedFromServer);
            // guard against folder changing during method execution
            lock (_filesLock) {
                if (!File.Exists(fragmentFile)) {
                    File.Move(bmzFile, fragmentFile);

                    // copy the any new fragment to the fragments backup folder
                    CopyToBackupFolder(fragmentFile);
                }
            }
            return fragmentFile;
        }

        private void CreateAllFolders()
        {
            FileSystemUtilities.EnsureDirectoryExists(FragmentsFolder);
            FileSystemUtilities.EnsureDirectoryExists(SentFolder);
            FileSystemUtilities.EnsureDirectoryExists(ReceivedFolder);
            FileSystemUtilities.EnsureDirectoryExists(BackupFolder);
            FileSystemUtilities.EnsureDirectoryExists(UnmergedFolder);
        }
        private string MakeFragmentFilePath(string fragmentID, bool receivedFromServer)
        {
            return MakeFragmentFilePath(fragmentID, receivedFromServer, false);
        }
        /// <summary>
        /// Picks Received for server fragments and the main folder otherwise; Sent is never a save
        /// target. The extension is .bml only for uncompressed content.
        /// </summary>
        private string MakeFragmentFilePath(string fragmentID, bool receivedFromServer, bool isUncompressed)
        {
            string folder = FragmentsFolder;
            if (receivedFromServer)
                folder = ReceivedFolder;
            string ext = (isUncompressed ? ".bml" : ".bmz");
            return Path.Combine(folder, fragmentID + ext);
        }
        /// <summary>
        /// Checks the main folder first, then Sent, then Received, and returns the first path that
        /// exists.
        /// </summary>
        private string GetFragmentFile(string filename, bool includeSentAndReceived)
        {
            string fragmentFile = Path.Combine(FragmentsFolder, filename);
            if (File.Exists(fragmentFile))
                return fragmentFile;
            if (includeSentAndReceived) {
                fragmentFile = Path.Combine(SentFolder, filename);
                if (File.Exists(fragmentFile))
                    return fragmentFile;
                fragmentFile = Path.Combine(ReceivedFolder, filename);
                if (File.Exists(fragmentFile))
                    return fragmentFile;
            }
            return null;
        }
        /// <summary>
        /// Overwrites any earlier backup copy. A failed copy is only logged, so the save that
        /// called this still succeeds.
        /// </summary>
        private void CopyToBackupFolder(string fragmentFile)
        {
            string filename = Path.GetFileName(fragmentFile);
            if (String.IsNullOrEmpty(filename))
                return;
            string backupCopy = Path.Combine(BackupFolder, filename);
            lock (_filesLock) {
                // guard against the backup folder changing during the method execution
                try {
                    File.Copy(fragmentFile, backupCopy, true);
                }
                catch (Exception ex) {
                    _log.Warn(String.Format("Failed to copy fragment {0} to backup folder", filename), ex);
                }
            }
        }

        /// <summary>
        /// Checks the move after it runs: the destination must exist, have the source's original
        /// size, and the source must be gone. A failed check throws ApplicationException after
        /// trying to remove the destination, where the check calls for it. For example, a 1024-byte
        /// source that arrives as 1000 bytes has its copy deleted and then throws.
        /// </summary>
        private void MoveFileWithChecking(string srcFile, string destFolder)
        {
            if (srcFile == null)
                throw new ArgumentNullException();
            if (srcFile.Length == 0)
                throw new ArgumentException();
            if (!File.Exists(srcFile))
                throw new FileNotFoundException();

            FileInfo fileInfo = new FileInfo(srcFile);
            // The size is captured before the move, because the source file is no longer there
            // afterwards to measure.
            long srcLength = fileInfo.Length;

            _log.DebugFormat("Moving {0} to {1}", srcFile, destFolder);

            string filename = Path.GetFileName(srcFile);
            string destFile = Path.Combine(destFolder, filename);
            // If deleting the old destination fails, this is only logged; File.Move below then
            // throws on the existing file.
            if (File.Exists(destFile)) {
                _log.WarnFormat("Destination file exists! {0}", destFile);
                try {
                    File.Delete(destFile);
                    _log.Info("Destination file deleted - proceeding with move");
                }
                catch (Exception ex1) {
                    _log.Warn(String.Format("Failed to delete destination file {0}", destFile), ex1);
                }
            }
            try {
                File.Move(srcFile, destFile);
            }
            catch (Exception ex) {
                _log.Error(String.Format("Failed to move {0}", filename), ex);
                throw;
            }

            // if the file move failed, delete any destination file and throw an exception
            if (!File.Exists(destFile)) {
                _log.ErrorFormat("Destination file does not exist after moving! {0}", destFile);
                throw new ApplicationException("File move failed: destination file was not created");
            }
            fileInfo = new FileInfo(destFile);
            long destLength = fileInfo.Length;
            if (destLength != srcLength) {
                _log.ErrorFormat("Destination file size = {0} but source size = {1}", destLength, srcLength);
                try {
                    File.Delete(destFile);
                    _log.Info("Destination file deleted");
                }
                catch (Exception ex1) {
                    _log.Warn(String.Format("Failed to delete destination file {0}", destFile), ex1);
                }
                throw new ApplicationException("File move failed: destination file had different size");
            }
            // File.Move can leave the source behind. If it cannot be removed, the destination is
            // deleted as well, so the fragment stays in one place only.
            if (File.Exists(srcFile)) {
                _log.ErrorFormat("Source file still exists after moving! {0}", srcFile);
                try {
                    File.Delete(srcFile);
                    _log.Info("Source file deleted");
                }
                catch (Exception exSource) {
                    _log.Error("Failed to delete source file - deleting destination file", exSource);
                    try {
                        File.Delete(destFile);
                        _log.Info("Destination file deleted");
                    }
                    catch (Exception ex1) {
                        _log.Warn(String.Format("Failed to delete destination file {0}", destFile), ex1);
                    }
                    throw new ApplicationException("File move failed: source file was not deleted", exSource);
                }
            }
        }

        /// <summary>
        /// Returns an empty list when the parent folder is missing or cannot be read, so callers
        /// never get null.
        /// </summary>
        private static IEnumerable<DirectoryInfo> GetFragmentFolders()
        {
            List<DirectoryInfo> subDirs = new List<DirectoryInfo>();
            try {
                DirectoryInfo fragmentRootFolder = new DirectoryInfo(FragmentsParentFolder);
                if (fragmentRootFolder.Exists)
                    subDirs = fragmentRootFolder.GetDirectories().ToList();
            }
            catch (Exception ex) {
                _log.Warn("Failed to get directory info for fragment folders", ex);
            }

            return subDirs;
        }
    }
}
