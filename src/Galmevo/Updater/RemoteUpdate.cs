/*
 * Checks a remote update web service for an application's latest patch, finds which patch files
 * differ from the installed copy, and downloads those files into a temp folder for that
 * application. PerformRemoteUpdate drives the steps in order. TestConnect runs first, then
 * GetLatestPatch, which fills the patch fields and, through GetPatchList, the shared _PatchFiles
 * list. CompareLocalFiles and CompareDownloadedFiles then shrink that list by CRC, and
 * UpdateLocalFiles fetches each remaining file through GetFileByID. The outcome is reported only
 * through _UpdateStatus, which another thread may poll. Applying the files is a separate step:
 * CreateBatchFile and RunBatchFile copy them over the application folder, while UpdateAndRestart
 * hands a folder to an external UpdateAndRestart.exe.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Diagnostics;
using System.Windows.Forms;

using QuateLio;
using QuateLio.GalmevoServices;
using QuateLio.Properties;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using System.ComponentModel;

namespace Galmevo.Updater
{
    /// <summary>
    /// Signals an expected failure of the update steps, such as a path outside the update folder or
    /// a failed download or save. PerformRemoteUpdate's inner handler catches it, so it is always
    /// absorbed, unlike other exceptions.
    /// </summary>
    public class RemoteException : Exception
    {
        public RemoteException() { }
        public RemoteException(string message) : base(message) { }
    }

    /// <summary>
    /// The patch fields and _PatchFiles are shared by the private steps. GetLatestPatch must fill
    /// them before the comparison and download steps use them.
    /// </summary>
    public class RemoteUpdate
    {
        /// <summary>
        /// -1 means no patch is known. GetPatchList leaves _PatchFiles empty while this value is
        /// held.
        /// </summary>
        private int _LatestPatchID = -1;
        private string _AppGUID, _AppPromotion, _AppRegion, _AppPath, _AppName;
        private int _PatchNumber;
        private string _PatchDescription;
        private DateTime _PatchDate;
        /// <summary>
        /// Holds the files of the latest patch. GetPatchList fills it, and the two Compare methods
        /// narrow it in place to the files still to download.
        /// </summary>
        List<RemoteFileInformation> _PatchFiles = new List<RemoteFileInformation>();
        /// <summary>
        /// The update thread writes this and RemoteUpdateThread's timer reads it. It is the only
        /// report of how PerformRemoteUpdate ended.
        /// </summary>
        private UpdateStatus _UpdateStatus;
        /// <summary>
        /// Set by Terminate and checked by UpdateLocalFiles after each saved file, so a stop takes
        /// effect between files, not in the middle of one.
        /// </summary>
        private bool _Terminated = false;
        
        /// <summary>
        /// Ends in a separator, so _BatchFolder + BATCH_FILE_NAME forms a full path by plain
        /// concatenation.
        /// </summary>
        private static string SAVE_PATH_ROOT = @"Galmevo\";
        private static string BATCH_FILE_NAME = "CopyUpdates.BAT";
        private const string SAVE_PATH_OFFSET = @"Galmevo\Updater\";
        
        /// <summary>
        /// When false, PerformRemoteUpdate rethrows exceptions other than RemoteException after
        /// setting usException.
        /// </summary>
        bool _HandleExceptions = true;
        string _UpdateFolder = "", _BatchFolder = "";

        /// <summary>
        /// _AppPath is the directory part of appName with a trailing separator; for example,
        /// C:\Apps\Tool\tool.exe gives C:\Apps\Tool\. FileNeedsUpdate and the batch file both rely
        /// on that trailing separator.
        /// </summary>
        public RemoteUpdate(string appGUID, RemoteUpdatePromotion promotion, string appRegion, string appPath, string appName, bool handleExceptions)
        {
            _AppGUID = appGUID;
            _AppPromotion = PromotionToString(promotion);
            _AppRegion = appRegion;
            _HandleExceptions = handleExceptions;
            _AppPath = Path.GetDirectoryName(appName);
            if (!_AppPath.EndsWith( Path.DirectorySeparatorChar.ToString() ))
                _AppPath += Path.DirectorySeparatorChar;
            _AppName = appName;

            string tempFolder = Path.GetTempPath();

            // Gives each application and channel its own download folder: for example,
            // <temp>\Galmevo\Updater\<appGUID>\Beta\ for RemoteUpdatePromotion.Beta.
            _UpdateFolder = Path.Combine(tempFolder, SAVE_PATH_OFFSET + appGUID + Path.DirectorySeparatorChar + PromotionToString(promotion));
            _UpdateFolder = CalnozaUtils.IncludeTrailingPathDelimiter(_UpdateFolder);

            _BatchFolder = Path.Combine(tempFolder, SAVE_PATH_ROOT);
        }

        public UpdateStatus UpdateStatus
        {
            get { return _UpdateStatus; }
        }

        public string PatchDescription
        {
            get { return _PatchDescription; }
        }

        public string UpdateFolder
        {
            get { return _UpdateFolder; }
        }

        public int PatchNumber
        {
            get { return _PatchNumber; }
        }

        #region Local functions
        /// <summary>
        /// Routes a message to the AppUtils logger for its level, except Warning, which goes
        /// straight to LogFile.Instance. Any other level is dropped.
        /// </summary>
        private void LogProgress(LogLevel alevel, string s)
        {
            switch (alevel)
            {
                case LogLevel.Debug:
                    AppUtils.LogDebug(s);
                    break;
                case LogLevel.Warning:
                    LogFile.Instance.Log(alevel, s);
                    break;
                case LogLevel.Error:
                    AppUtils.LogError(s);
                    break;
                case LogLevel.Information:
                    AppUtils.LogInfo(s);
                    break;
            }
        }

        /// <summary>
        /// Reads the whole stream from position 0 into one array and returns Crc32.Compute of it
        /// cast to int, so it compares directly with the server's FileCRC. The stream is left at
        /// its end, so callers reset Position before reading it again.
        /// </summary>
        private int CalculateCRC(System.IO.Stream s)
        {
            byte[] bytData = new byte[s.Length];
            s.Position = 0;

            s.Read(bytData, 0, System.Convert.ToInt32(s.Length));

            return (int)Crc32.Compute(bytData);
        }

        /// <summary>
        /// Computes the same checksum for a file on disk. FileShare.ReadWrite lets it open a file
        /// that another handle has open for reading or writing.
        /// </summary>
        private int CalculateCRC(string FileName)
        {
            using (FileStream fs =
                new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                byte[] bytData = new byte[fs.Length];
                fs.Position = 0;

                fs.Read(bytData, 0, System.Convert.ToInt32(fs.Length));
                
                fs.Close();

                return (int)Crc32.Compute(bytData);
            };
        }

        /// <summary>
        /// Reads the Result and Reason elements of a service reply. It returns false if either
        /// element is missing, leaving Result at 1. An empty Reason element gives an empty string,
        /// and a non-numeric Result makes Convert.ToInt32 throw.
        /// </summary>
        private bool GetStandardResponseCodes(System.Xml.XmlElement root, out int Result, out string Reason)
        {
            Result = 1;
            Reason = "";
            XmlNode node;

            node = root.GetElementsByTagName("Result")[0];
            if (node == null)
            {
                // Error: No Result found
                return false;
            }
            else
            {
                Result = Convert.ToInt32(node.ChildNodes[0].Value);
            }

            node = root.GetElementsByTagName("Reason")[0];
            if (node == null)
            {
                // Error: No Reason found
                return false;
            }
            else
            {
                if (node.ChildNodes.Count == 0)
                    Reason = "";
                else
                    Reason = node.ChildNodes[0].Value;
            }

            return true;
        }

        /// <summary>
        /// Parses a reply and returns its root element. Because XmlResolver is null, the parser
        /// does not fetch external resources the reply refers to. Malformed text makes LoadXml
        /// throw XmlException.
        /// </summary>
        private XmlElement CreateXMLDocument(string xmlIn)
        {
            XmlDocument xmlUnwrap = new XmlDocument();
            xmlUnwrap.XmlResolver = null;
            xmlUnwrap.LoadXml(xmlIn);
            return xmlUnwrap.DocumentElement;
        }

        /// <summary>
        /// Resolves relativePath under baseFolder and throws RemoteException if the resolved path
        /// does not start with the folder, which keeps server-supplied Location and FileName values
        /// inside the update folder. For example, base C:\T\ with ..\x resolves to C:\x and is
        /// rejected, while sub\a.dll gives C:\T\sub\a.dll.
        /// </summary>
        private string PathInsideFolder(string baseFolder, string relativePath)
        {
            string root = Path.GetFullPath(CalnozaUtils.IncludeTrailingPathDelimiter(baseFolder));
            string full = Path.GetFullPath(CalnozaUtils.IncludeTrailingPathDelimiter(baseFolder) + relativePath);
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                throw new RemoteException("Invalid file path: " + relativePath);
            return full;
        }

        /// <summary>
        /// Every reply passes through this before CreateXMLDocument parses it.
        /// </summary>
        private string MakeXMLCompliant(string xmlIn)
        {
            return @"<?xml version=""1.0"" encoding=""utf-8"" ?> " + xmlIn;
        }

        /// <summary>
        /// Returns the text of the first descendant named FieldName, or an empty string when that
        /// element is missing or empty. Callers treat an empty string as not supplied.
        /// </summary>
        private string GetResponseValue(System.Xml.XmlElement root, string FieldName)
        {
            XmlNode node = root.GetElementsByTagName(FieldName)[0];
            if (node == null) { return ""; }
            if (node.ChildNodes.Count == 0) { return ""; }

            return node.ChildNodes[0].Value;
        }

        /// <summary>
        /// Asks the service for the latest patch and returns a code: 0 means a patch was found, 1 a
        /// service failure, 2 a failure reply that may still carry patch details, 3 a reply without
        /// Result or Reason, and 4 success without a usable PatchID. Other Result values pass
        /// through unchanged. _LatestPatchID is reset to -1 first, so a failed call never leaves an
        /// older ID behind.
        /// </summary>
        private int privateGetLatestPatch()
        {
            LogProgress(LogLevel.Information, "GetLatestPatch");

            string httpResult = WebServiceConnector.WebService.
                    GetLatestPatch(Environment.MachineName, Environment.UserName, _AppGUID, _AppPromotion);

            System.Xml.XmlElement root = CreateXMLDocument(MakeXMLCompliant(httpResult));

            _LatestPatchID = -1;

            int result;
            string reason;
            string str;

            if (!GetStandardResponseCodes(root, out result, out reason))
            {
                LogProgress(LogLevel.Error, StrResources.stUnknownCode);
                return 3;
            }
            
            switch (result)
            {
                case 0:
                    str = GetResponseValue(root, "PatchID");
                    // In a success reply, an empty or -1 PatchID means there is no patch. It is
                    // reported as code 4, and the other patch fields keep their previous values.
                    if ((str != "") && (str != "-1"))
                    {
                        _LatestPatchID = Convert.ToInt32(str);
                        // In a success reply, PatchNumber and PatchDate must be present and valid,
                        // or the conversion throws to the caller.
                        _PatchNumber = Convert.ToInt32(GetResponseValue(root, "PatchNumber"));
                        _PatchDescription = GetResponseValue(root, "PatchDescr");
                        _PatchDate = System.Xml.XmlConvert.ToDateTime(GetResponseValue(root, "PatchDate"),
                            System.Xml.XmlDateTimeSerializationMode.Local);
                    }
                    else
                    {
                        result = 4;
                    }
                    break;

                case 1:
                    LogProgress(LogLevel.Error, StrResources.stProblemLatest+reason);
                    break;

                // Code 2 fills only the fields present in the reply, keeps earlier values for the
                // rest, and always logs the reason as an error.
                case 2:
                    str = GetResponseValue(root, "PatchID");
                    if (str != "")
                    {
                        _LatestPatchID = Convert.ToInt32(str);
                        
                        if (GetResponseValue(root, "PatchNumber") != "")
                            _PatchNumber = Convert.ToInt32(GetResponseValue(root, "PatchNumber"));
                        if (GetResponseValue(root, "PatchDescr") != "")
                            _PatchDescription = GetResponseValue(root, "PatchDescr");
                        if (GetResponseValue(root, "PatchDate") != "")
                            _PatchDate = System.Xml.XmlConvert.ToDateTime(GetResponseValue(root, "PatchDate"),
                                System.Xml.XmlDateTimeSerializationMode.Local);
                    }

                    LogProgress(LogLevel.Error, "**** " + reason);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Wraps privateGetLatestPatch and decides whether to continue. Code 1 stops here with an
        /// empty file list, and so does code 2 unless the /updatenow switch is given. Every other
        /// code, including 3 and 4, becomes 0. In those cases _LatestPatchID is still -1, so
        /// GetPatchList leaves the list empty and PerformRemoteUpdate reports usFilesUpToDate.
        /// </summary>
        private int GetLatestPatch()
        {
            LogProgress(LogLevel.Information, StrResources.stRetrievingPatch);
            int result = privateGetLatestPatch();

            if ((result == 1) ||
                ((result == 2) && !AppUtils.HasCmdSwitch("/updatenow")))
            {
                _PatchFiles.Clear();
                return result;                
            }

            result = 0;

            LogProgress(LogLevel.Information, string.Format("Patch ID: {0:d}", _LatestPatchID));
            LogProgress(LogLevel.Information, string.Format("Patch Number: {0:d}", _PatchNumber));
            LogProgress(LogLevel.Information, string.Format("Patch Description: {0}", _PatchDescription));
            LogProgress(LogLevel.Information, string.Format("Patch Date: {0}", _PatchDate.ToString("hh:mm:ss dd/MM/yyyy")));

            GetPatchList();

            return result;
        }

        /// <summary>
        /// Fetches the file list for _LatestPatchID and _AppRegion, then rebuilds _PatchFiles from
        /// the children of the first Files element. Each child needs numeric FileID, FileCRC and
        /// FileSize values and a valid FileDate, or conversion throws. A missing Location,
        /// FileName, FileVer or Regions becomes an empty string.
        /// </summary>
        private void GetPatchList()
        {
            LogProgress(LogLevel.Information, "GetPatchList");
            _PatchFiles.Clear();

            if (_LatestPatchID == -1)
            {
                LogProgress(LogLevel.Information, "Latest patch not defined");
                return;
            }

            string httpResult = WebServiceConnector.WebService.
                GetPatchList(Environment.MachineName, Environment.UserName, _LatestPatchID, _AppRegion);

            System.Xml.XmlElement root = CreateXMLDocument(MakeXMLCompliant(httpResult));

            System.Xml.XmlNode node = root.GetElementsByTagName("Files")[0];

            foreach (System.Xml.XmlElement n in node.ChildNodes)
            {
                RemoteFileInformation file = new RemoteFileInformation();

                file.FileID = System.Convert.ToInt32(GetResponseValue(n, "FileID"));
                file.FileName = GetResponseValue(n, "FileName");
                file.FileVer = GetResponseValue(n, "FileVer");
                file.FileDate = System.Xml.XmlConvert.ToDateTime(GetResponseValue(n, "FileDate"),
                    System.Xml.XmlDateTimeSerializationMode.Local);
                file.FileCRC = Convert.ToInt32(GetResponseValue(n, "FileCRC"));
                file.FileSize = Convert.ToInt32(GetResponseValue(n, "FileSize"));
                file.Location = GetResponseValue(n, "Location");
                file.Regions = GetResponseValue(n, "Regions");

                _PatchFiles.Add(file);
            }

            foreach (RemoteFileInformation file in _PatchFiles)
            {
                LogProgress(LogLevel.Debug, file.FileID.ToString() + ": " + file.FileName);
            }
        }

        /// <summary>
        /// Copies in 4096-byte blocks until Read returns 0, then flushes. Neither stream is rewound
        /// or closed here.
        /// </summary>
        private void CopyStream(System.IO.Stream FromStream, System.IO.Stream ToStream)
        {
            byte[] Buffer = new byte[4096];
            int BytesRead;

            while ((BytesRead = FromStream.Read(Buffer, 0, 4096)) > 0)
            {
                ToStream.Write(Buffer, 0, BytesRead);
            }
            ToStream.Flush();
        }

        /// <summary>
        /// Downloads one file by ID, decompresses it with gzip in memory, and checks its length and
        /// CRC against the metadata the server returns with it. Returns the uncompressed stream at
        /// position 0, or null when the service reports an error or sends no data. A size or CRC
        /// mismatch throws a plain Exception, which PerformRemoteUpdate's inner RemoteException
        /// handler does not catch.
        /// </summary>
        private MemoryStream GetFileByID(int id)
        {
            LogProgress(LogLevel.Debug, "GetFileByID " + id.ToString());
            RemoteFileInformation fileInfo;
            Byte[] fileData = null;
            string result;

            result = WebServiceConnector.WebService.DownloadFileCompressedDirect(Environment.MachineName, Environment.UserName, id, out fileInfo, out fileData);
            // A non-empty result string holds the service's error text.
            if (result != "")
            {
                LogProgress(LogLevel.Error, "Failed to read file " + fileInfo.FileName + ": " + result);
                return null;
            }

            if (fileData != null)
            {
                // Location and FileName from the reply must stay under _UpdateFolder, or
                // RemoteException is thrown. This method only creates the directory;
                // UpdateLocalFiles writes the file.
                string fullPath = PathInsideFolder(_UpdateFolder, fileInfo.Location);

                if (!fullPath.EndsWith( Path.DirectorySeparatorChar.ToString() ))
                    fullPath += Path.DirectorySeparatorChar;

                string saveFile = PathInsideFolder(fullPath, fileInfo.FileName);

                if (!Directory.Exists(fullPath))
                    Directory.CreateDirectory(fullPath);

                LogProgress(LogLevel.Debug, "Saving to " + saveFile);

                // Decompress and check CRC
                System.IO.MemoryStream msCompressed = new System.IO.MemoryStream(fileData);
                System.IO.Compression.GZipStream zipByDATA =
                    new System.IO.Compression.GZipStream(msCompressed, System.IO.Compression.CompressionMode.Decompress);
                System.IO.MemoryStream msUncompressed = new System.IO.MemoryStream();

                CopyStream(zipByDATA, msUncompressed);
                msUncompressed.Position = 0;

                // The check runs on the decompressed data: for example, a FileSize of 1024
                // requires exactly 1024 bytes after decompression.
                if (msUncompressed.Length != fileInfo.FileSize)
                    throw new Exception("File size error");

                if (CalculateCRC(msUncompressed) != fileInfo.FileCRC)
                    throw new Exception("File CRC error"); // CRC check fails

                msUncompressed.Position = 0;
                return msUncompressed;
            }

            return null;
        }

        private void GetFiles()
        {
            LogProgress(LogLevel.Information, "GetFiles");
            
            foreach (RemoteFileInformation fileInfo in _PatchFiles)
            {
                RemoteFileInformation f;
                Byte[] fileData = null;
                string result;

                result = WebServiceConnector.WebService.DownloadFileCompressedDirect(Environment.MachineName, Environment.UserName, fileInfo.FileID, out f, out fileData);
                if (result != "")
                {
                    LogProgress(LogLevel.Error, "Failed to read file " + fileInfo.FileName + ": " + result);
                }

                if (fileData != null)
                {
                    // Create directory
                    string saveFolder = PathInsideFolder(this._UpdateFolder, fileInfo.Location + "\\");
                    string saveFile = PathInsideFolder(saveFolder, fileInfo.FileName);

                    if (!Directory.Exists(saveFolder))
                        Directory.CreateDirectory(saveFolder);

                    LogProgress(LogLevel.Information, "Saving to " + saveFile);

                    // Decompress and check CRC
                    System.IO.MemoryStream msCompressed = new System.IO.MemoryStream(fileData);
                    System.IO.Compression.GZipStream zipByDATA =
                        new System.IO.Compression.GZipStream(msCompressed, CompressionMode.Decompress);
                    System.IO.MemoryStream msUncompressed = new System.IO.MemoryStream();

                    CopyStream(zipByDATA, msUncompressed);
                    msUncompressed.Position = 0;

                    if (msUncompressed.Length != fileInfo.FileSize)
                        throw new Exception("File size error");

                    if (CalculateCRC(msUncompressed) != fileInfo.FileCRC)
                        throw new Exception("File CRC error"); // CRC check fails

                    // Save to temp file
                    msUncompressed.Position = 0;
                    
                    FileStream fs = new FileStream(saveFile, FileMode.Create);
                    CopyStream(msUncompressed, fs);
                    
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// A file needs an update when PathRoot + Location + FileName does not exist or its CRC
        /// differs from FileCRC. The parts are joined by concatenation, so PathRoot must end in a
        /// separator and Location must be empty or end in one. For example, C:\App\ + bin\ + a.dll
        /// checks C:\App\bin\a.dll. Both CRCs are logged in hex on a mismatch.
        /// </summary>
        private bool FileNeedsUpdate(string PathRoot, RemoteFileInformation aFile)
        {
            int local_CRC;
            bool result;

            if (System.IO.File.Exists(PathRoot + aFile.Location + aFile.FileName))
            {
                local_CRC = CalculateCRC(PathRoot + aFile.Location + aFile.FileName);

                result = aFile.FileCRC != local_CRC;
                if (result == true)
                    LogProgress(LogLevel.Information, string.Format(StrResources.stFileDiffCRC + " ({1:X},{2:X})", 
                        aFile.Location + aFile.FileName, aFile.FileCRC, local_CRC));
            }
            else
                result = true;

            return result;
        }
        
        /// <summary>
        /// Removes from _PatchFiles every file whose installed copy under _AppPath already matches.
        /// The index advances only when an entry is kept, because RemoveAt shifts the next entry
        /// into the current slot. For example, with [a matching, b differing], a is removed, b
        /// moves to index 0, and b is kept.
        /// </summary>
        private void CompareLocalFiles()
        {
            int i = 0;
            while (i < _PatchFiles.Count)
            {
                if (FileNeedsUpdate(_AppPath, _PatchFiles[i]))
                {
                    LogProgress(LogLevel.Debug, StrResources.stFoundLocalFile + _PatchFiles[i].FileName);
                    i++;
                }
                else
                    _PatchFiles.RemoveAt(i);
            }
        }

        /// <summary>
        /// Filters the same way against _UpdateFolder, so files an earlier run already fetched are
        /// not downloaded again. If all of them were fetched, the list empties and
        /// PerformRemoteUpdate still reports usAllFilesCopied.
        /// </summary>
        private void CompareDownloadedFiles()
        {
            int i = 0;
            while (i < _PatchFiles.Count)
            {
                if (FileNeedsUpdate(_UpdateFolder, _PatchFiles[i]))
                {
                    LogProgress(LogLevel.Debug, StrResources.stFoundDownloadedFile + _PatchFiles[i].FileName);
                    i++;
                }
                else
                    _PatchFiles.RemoveAt(i);
            }
        }
        #endregion

        /// <summary>
        /// Clearing the read-only flag lets FileMode.Create overwrite a file left from an earlier
        /// download.
        /// </summary>
        private void FileSetReadOnly(string Filename, bool ReadOnly)
        {
            FileInfo fi = new FileInfo(Filename);
            fi.IsReadOnly = ReadOnly;
        }
        
        /// <summary>
        /// Downloads every file left in _PatchFiles into _UpdateFolder, using each Location as a
        /// subfolder. A failed download or save throws RemoteException naming the file and skips
        /// the remaining files; files already written stay in place. Returns false if Terminate was
        /// called, which is checked after each saved file, and true once all files are written.
        /// </summary>
        private bool UpdateLocalFiles()
        {
            LogProgress(LogLevel.Information, StrResources.stDownloadingFile);

            if (!Directory.Exists(_UpdateFolder))
                Directory.CreateDirectory(_UpdateFolder);

            for (int i = 0; i < _PatchFiles.Count; i++ )
            {
                RemoteFileInformation file = _PatchFiles[i];

                LogProgress(LogLevel.Debug, string.Format(StrResources.stDownloading, file.Location + file.FileName));

                string targetFolder = PathInsideFolder(_UpdateFolder, file.Location);
                // Both paths must stay inside _UpdateFolder. An empty Location means the folder
                // root, which the method has already created.
                string targetFile = PathInsideFolder(_UpdateFolder, file.Location + file.FileName);

                if ((file.Location != "") && (!Directory.Exists(targetFolder)))
                    Directory.CreateDirectory(targetFolder);

                MemoryStream ms = GetFileByID(file.FileID);
                if (ms == null)
                {
                    // File download error
                    LogProgress(LogLevel.Error, string.Format(StrResources.stErrorDownloading, file.Location + file.FileName));
                    throw new RemoteException(string.Format(StrResources.stErrorDownloading, file.FileName));
                }

                try
                {
                    // Copy temp file to update folder
                    if (System.IO.File.Exists(targetFile))
                        FileSetReadOnly(targetFile, false);

                    FileStream fs = new FileStream(targetFile, FileMode.Create);
                    ms.Position = 0;
                    CopyStream(ms, fs);
                    fs.Close();
                }
                catch (Exception)
                {
                    // Any error while writing is logged and rethrown as RemoteException, so
                    // PerformRemoteUpdate sets usException without rethrowing.
                    LogProgress(LogLevel.Error, string.Format(StrResources.stErrorSavingFile, file.Location + file.FileName));
                    throw new RemoteException(string.Format(StrResources.stErrorSavingFile, file.FileName));
                }

                if (_Terminated)
                {
                    LogProgress(LogLevel.Information, StrResources.stTerminated);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks that the service is reachable by having it echo a fixed string. Returns true only
        /// if the string comes back unchanged; any exception is logged and gives false.
        /// </summary>
        private bool TestConnect()
        {
            LogProgress(LogLevel.Information, string.Format(StrResources.stTestingConnection, WebServiceConnector.Instance.ServerAddress));
            LogProgress(LogLevel.Information, InternetConnection.Instance.ProxyCredentials.ProxyLongDescription());

            try
            {
                bool result = WebServiceConnector.WebService.echoString("test connect") == "test connect";
                if (result)
                    LogProgress(LogLevel.Information, StrResources.stConnectionSuccess);

                return result;
            }
            catch (Exception e)
            {
                LogProgress(LogLevel.Error, string.Format(StrResources.stCantConnect, e.Message));
                return false;
            }
        }

        /// <summary>
        /// Writes a batch script into _BatchFolder that copies the whole update folder over
        /// _AppPath, then empties the update folder and deletes the script. For XCopy, /E includes
        /// subfolders, /Y overwrites without asking, /R overwrites read-only files and /C continues
        /// after errors. The folder paths already end in separators, so *.* and the script name
        /// join correctly. An existing script is replaced.
        /// </summary>
        public void CreateBatchFile()
        {
            LogProgress(LogLevel.Information, StrResources.stCreatingBatchFile);

            string fileName = Path.GetFileName(_AppName);

            StreamWriter sw = File.CreateText(_BatchFolder + BATCH_FILE_NAME);
            sw.WriteLine(@"XCopy """ + _UpdateFolder + @"*.*"" """ + _AppPath + @""" /E/Y/R/C");
            sw.WriteLine(@"Del """ + _UpdateFolder + @"*.*"" /S/Q");
            sw.WriteLine(@"Del """ + _BatchFolder + BATCH_FILE_NAME + @""" /Q");
            sw.Close();
        }
        /// <summary>
        /// Starts the script through the shell and does not wait for it to finish. On Windows
        /// version 6 and up, the runas verb requests elevation. Failures, including a declined
        /// elevation, are only logged.
        /// </summary>
        public void RunBatchFile()
        {
            LogProgress(LogLevel.Information, StrResources.stRunningBatchFile);

            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(_BatchFolder + BATCH_FILE_NAME);
                Process myProcess = new Process();
                myProcess.StartInfo = startInfo;
                myProcess.StartInfo.UseShellExecute = true;

                // Is this Vista or up?
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    myProcess.StartInfo.Verb = "runas";
                }
                myProcess.Start();
            }
            catch (Exception ex)
            {
                LogProgress(LogLevel.Error, ex.Message);
            }
        }

        /// <summary>
        /// Any value other than Development or Beta maps to Production. The same string is used
        /// both in service calls and in the update folder path.
        /// </summary>
        private string PromotionToString(RemoteUpdatePromotion promotion)
        {
            switch (promotion)
            {
                case RemoteUpdatePromotion.Development: return "Development";
                case RemoteUpdatePromotion.Beta: return "Beta";
                default: return "Production";
            }
        }

        /// <summary>
        /// Perform a simple test call to the remote update service.
        /// </summary>
        /// <returns>True if successful</returns>
        public bool RemoteConnectTest(string Server, string Proxy, string User, string Password, bool UseProxy)
        {
            // Unlike TestConnect, this calls TestConnection and parses the standard reply. It
            // returns true only when Result is 0. A reply missing Result or Reason, a non-zero
            // code, or any exception gives false, and an exception also sets usException.
            LogProgress(LogLevel.Information, "Remote Connect Test");
            try
            {
                string BuildVersion = "";
                string httpResult = WebServiceConnector.WebService.TestConnection(Environment.MachineName, Environment.UserName, out BuildVersion);
                LogProgress(LogLevel.Information, "Web service version: " + BuildVersion);

                System.Xml.XmlElement root = CreateXMLDocument(MakeXMLCompliant(httpResult));

                int replyCode;
                string reason;

                if (!GetStandardResponseCodes(root, out replyCode, out reason))
                {
                    LogProgress(LogLevel.Error, "Web service response poorly formed");
                    return false;
                }

                if (replyCode == 0)
                {
                    LogProgress(LogLevel.Information, "Successful!");
                    return true;
                }
                else
                {
                    LogProgress(LogLevel.Information, "Failed with reason: " + reason);
                    return false;
                }
            }
            catch (System.Exception e)
            {
                _UpdateStatus = UpdateStatus.usException;
                LogProgress(LogLevel.Error, StrResources.stUnableComplete + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Runs the whole check-and-download sequence and records the outcome in _UpdateStatus
        /// instead of returning it. Possible outcomes: usCantConnect when the connection test or
        /// patch query fails, usFilesUpToDate when nothing differs locally, usTerminated when
        /// stopped, usAllFilesCopied when the update folder holds every needed file, and
        /// usException on errors.
        /// </summary>
        public void PerformRemoteUpdate()
        {
            try
            {
                if (!TestConnect())
                {
                    _UpdateStatus = UpdateStatus.usCantConnect;
                    LogProgress(LogLevel.Error, StrResources.stCantConnect);
                    return;
                }

                try
                {
                    if (GetLatestPatch() != 0)
                    {
                        _UpdateStatus = UpdateStatus.usCantConnect;
                        LogProgress(LogLevel.Error, StrResources.stProblemLatest);
                        return;
                    }

                    // Check patch against local files
                    CompareLocalFiles();

                    // Nothing differs from the installed copy; this also covers an empty patch
                    // list.
                    if (_PatchFiles.Count == 0)
                    {
                        _UpdateStatus = UpdateStatus.usFilesUpToDate;
                        LogProgress(LogLevel.Error, StrResources.stNoDetectedFiles);
                        return;
                    }

                    // Check previously downloaded patches to see what remains
                    CompareDownloadedFiles();

                    // The update folder is compared only after the installed copy. A file that
                    // already matches locally is therefore not fetched, even if an old download of
                    // it remains.
                    if (_PatchFiles.Count != 0)
                    {
                        LogProgress(LogLevel.Information, StrResources.stDetectedFiles);
                        // Set before downloading, so the polling timer can report a found update
                        // while files are still copying.
                        _UpdateStatus = UpdateStatus.usCopyingFiles;

                        if (!UpdateLocalFiles())
                        {
                            _UpdateStatus = UpdateStatus.usTerminated;
                            LogProgress(LogLevel.Information, StrResources.stTerminated);
                            return;
                        }
                    }
                }
                catch (RemoteException e)
                {
                    _UpdateStatus = UpdateStatus.usException;
                    LogProgress(LogLevel.Error, StrResources.stUnableComplete + e.Message);
                    return;
                }

                _UpdateStatus = UpdateStatus.usAllFilesCopied;
                LogProgress(LogLevel.Information, StrResources.stCompletedDownload);
            }
            catch (System.Exception e)
            {
                _UpdateStatus = UpdateStatus.usException;
                LogProgress(LogLevel.Error, StrResources.stUnableComplete+e.Message);
                if (!_HandleExceptions)
                    throw e;
            }
        }

        /// <summary>
        /// Only requests a stop; UpdateLocalFiles sees the flag after it finishes its current file.
        /// </summary>
        public void Terminate()
        {
            _Terminated = true;
        }

        #region Static functions
        /// <summary>
        /// Count the number of processes running on this computer
        /// for the same application
        /// </summary>
        static int CountProcesses()
        {
            // Counts processes whose name contains the current process name, including this one,
            // so a result above 1 means another match is running. Matching is by substring: for
            // example, a process named ToolHelper counts when this one is named Tool.
            int nCount = 0;
            
            string appName = Process.GetCurrentProcess().ProcessName;

            Process[] processes = Process.GetProcesses();
            foreach (Process p in processes)
            {
                if (p.ProcessName.Contains(appName))
                {
                    nCount++;
                }
            }

            return nCount;
        }

        /// <summary>
        /// Hands updateDirectory to the external UpdateAndRestart.exe in the executable's folder
        /// and can exit the application afterwards. If updateDirectory contains a newer
        /// UpdateAndRestart.exe, it first replaces the installed one, which needs administrator
        /// rights. Without those rights, the user is told to rerun as administrator and nothing is
        /// started. The helper is also not started when it is missing or when more than one
        /// matching process is running.
        /// </summary>
        public static void UpdateAndRestart(string updateDirectory, bool restart, bool applicationExit)
        {
            AppUtils.LogDebug(string.Format("UpdateAndRestart( {0} )", updateDirectory));

            string updaterFileFromAppData = Path.Combine(updateDirectory, @"UpdateAndRestart.exe");
            string updaterFileFromExeDir = Path.GetDirectoryName(Application.ExecutablePath) + @"\UpdateAndRestart.exe";

            // The else below belongs to the administrator check, not to File.Exists: a
            // non-administrator is stopped only when a new helper is waiting.
            if (File.Exists(updaterFileFromAppData)) // copy the updated updater first if provided
                if (CalnozaWinUtils.IsAnAdministrator())
                {
                    if (File.Exists(updaterFileFromExeDir))
                        File.Delete(updaterFileFromExeDir);

                    File.Copy(updaterFileFromAppData, updaterFileFromExeDir);
                    // The source copy is deleted, so a later call finds no pending helper and
                    // skips this step.
                    File.Delete(updaterFileFromAppData);
                }
                else
                {
                    MessageBoxEnh.Show(StrResources.stReRunAsAdmin);
                    if (applicationExit)
                        Application.Exit();

                    return;
                }

            if (!File.Exists(updaterFileFromExeDir))
            {
                MessageBoxEnh.Show(StrResources.stRestartMissing);
                AppUtils.LogError("UpdateAndRestart.exe missing");
                return;
            }

            if (CountProcesses() > 1)
            {
                MessageBoxEnh.Show(StrResources.stMultipleInstances);
                AppUtils.LogError("Multiple processes are running");
                return;
            }

            Process FixerProc = new Process();
            FixerProc.StartInfo.FileName = updaterFileFromExeDir;

            // The arguments are separated by pipes: this process ID, the update folder with a
            // trailing separator, and the executable path only when restart is true. For example,
            // "1234|C:\Temp\U\|C:\App\tool.exe|", with the whole string in quotes.
            string arguments = Process.GetCurrentProcess().Id.ToString() + "|";
            arguments += CalnozaUtils.IncludeTrailingPathDelimiter(updateDirectory) + "|";
            if (restart)
                arguments += Application.ExecutablePath + "|";

            // Surround in quotes so path with spaces doesn't get broken up on startup
            arguments = "\"" + arguments + "\"";

            AppUtils.LogInfo("Arguments: " + arguments);
            FixerProc.StartInfo.Arguments = arguments;

            // On version 6 and up, the helper starts through the shell with a request for
            // elevation. Otherwise the start settings keep their defaults.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                FixerProc.StartInfo.UseShellExecute = true;
                FixerProc.StartInfo.Verb = "runas";
            }

            try
            {
                FixerProc.Start();
            }
            catch (Win32Exception e)
            {
                // A Win32Exception, for example when elevation is declined, is only logged, and
                // the application still exits if applicationExit is set.
                AppUtils.LogError(string.Format("UpdateAndRestart Win32Exception {0}", e.ToString()));
            }

            if (applicationExit)
                Application.Exit();
        }
        #endregion
    }
}
