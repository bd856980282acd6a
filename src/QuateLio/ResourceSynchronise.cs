/*
 * Brings a local folder of XML resource files in line with a server through a web service.
 * PerformSynchronise checks the connection, downloads and stores a flags file, and only then runs
 * the sync, logging failures rather than throwing them. The sync holds a machine-wide named mutex
 * and sends the server a gzip-compressed list of each cached file's name and CRC. From the reply
 * it writes new or changed files, deletes removed ones, and updates the shared ResourceCache,
 * saving it when anything changed. Every file path is checked to stay inside the resource folder
 * before it is written or deleted.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using System.Xml;

using Calnoza.Utils;
using Calnoza.WinForms;

namespace QuateLio
{
    public class ResourceSynchronise
    {
        /// <summary>
        /// Records each resource file's CRC and metadata. Its entries form the request sent to the
        /// server, and it is saved after changes.
        /// </summary>
        private ResourceCache _Cache;
        private string _ResourceFolder = "";

        public ResourceSynchronise()
        {
            // The trailing backslash is needed because file paths are built by plain string
            // concatenation with this folder.
            _ResourceFolder = CalnozaWinUtils.AppDataFolder("Resources", false) + "\\";
            _Cache = new ResourceCache(_ResourceFolder);
        }

        // Constructor with set folder path
        public ResourceSynchronise(string resourceFolder)
        {
            // Adds the separator if it is missing, so later concatenations such as folder + GUID +
            // ".XML" form valid paths.
            if (!resourceFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                resourceFolder += Path.DirectorySeparatorChar.ToString();
            _ResourceFolder = resourceFolder;
            _Cache = new ResourceCache(_ResourceFolder);
        }

        /// <summary>
        /// Returns true only when the test call succeeds and the reply's response code is 0.
        /// strResult then holds the timestamp line plus a success or reason line. Any exception,
        /// including a malformed reply, replaces that text with "Failed to connect:" and the
        /// message, and returns false.
        /// </summary>
        public bool CheckConnection(out string strResult)
        {
            AppUtils.LogDebug("CheckConnection");

            try
            {
                string strTimeStamp = "";

                // Call test Connection web service
                string response = WebServiceConnector.WebService.TestResourceConnection(Environment.MachineName, Environment.UserName, out strTimeStamp);
                strResult = "Version: " + strTimeStamp + "\r\n";

                XmlElement DataDoc = Utilities.CreateXMLDocument(Utilities.MakeXMLCompliant(response));

                // Get response codes from Xml
                if (!Utilities.GetStandardResponseCodes(DataDoc, out int intResponse, out string strResponse))
                    throw new Exception("Web service response poorly formed");

                if (intResponse == 0) // No failures.
                {
                    strResult = strResult + "Successful!" + "\r\n";
                    return true;
                }
                // Return failure.
                strResult = strResult + "Failed with reason: " + strResponse + "\r\n";
                return false;
            }
            catch (Exception Ex)
            {
                // Return failure.
                strResult = "Failed to connect: " + Ex.Message;
                return false;
            }
        }


        /// <summary>
        /// Runs three steps in order and stops at the first failure: connection check, flags
        /// download, then the sync itself. Nothing is thrown to the caller, and each failure is
        /// written to the info log.
        /// </summary>
        public void PerformSynchronise()
        {
            AppUtils.LogInfo("Perform resource synchronise");
            if (!CheckConnection(out string strResult))
            {
                AppUtils.LogInfo("Failed to connect to resources server.");
                AppUtils.LogInfo(InternetConnection.Instance.ToString());
                AppUtils.LogInfo(strResult);
                return;
            }

            // Get the flags file to determine when to save
            string ErrorMsg = "";
            // The flags file must be saved before resources are synchronised, so a failure here
            // skips the sync.
            if (!GetFlags(ref ErrorMsg))
            {
                AppUtils.LogInfo("Failed to download resource flags.");
                AppUtils.LogInfo(ErrorMsg);
                return;
            }

            try
            {
                InternalResourceSynchronise();
            }
            catch (Exception Ex)
            {
                AppUtils.LogInfo("Failed to synchronise resources.");
                AppUtils.LogInfo(Ex.Message);
            }
        }

        private void InternalResourceSynchronise()
        {
            bool HaveResourceCacheLock = false;
            // The Global\ prefix makes the mutex visible across all sessions on the machine, so
            // only one process updates the folder at a time.
            const string ResourceCacheLock = @"Global\{0583E592-E1AC-4427-9B22-2F8140E5E844}";

            using (Mutex mt = new Mutex(false, ResourceCacheLock))
            {
                try
                {
                    // Throws abandoned mutex exception for WinForm App running multiple times
                    // While another instance occurs the test cannot continue
                    try
                    {
                        // Waits up to 15 seconds. If another process still holds the lock, this
                        // run gives up rather than touching the files at the same time.
                        HaveResourceCacheLock = mt.WaitOne(TimeSpan.FromSeconds(15), false);   // Should be quick
                        if (!HaveResourceCacheLock)
                        {
                            AppUtils.LogSession("Resource updated aborted another app is performing it");
                            AppUtils.LogInfo("Resource updated aborted another app is performing it");
                            return;
                        }
                    }
                    catch (AbandonedMutexException)
                    {
                        AppUtils.LogError("Resource sync mutex abandoned");
                        // When a mutex is abandoned, ownership still passes to this thread, so the
                        // lock is treated as held and is released in the finally block.
                        HaveResourceCacheLock = true;
                    }

                    // Create a Data Request to perform the syncronisation
                    string tempStr = GetWebServiceResponse(BuildDataRequest());

                    // Create and parse of the response
                    XmlElement DataDoc = Utilities.CreateXMLDocument(tempStr);

                    // Get response codes from Xml
                    if (!Utilities.GetStandardResponseCodes(DataDoc, out int intResponse, out string strResponse))
                        throw new Exception("Web service response poorly formed");
                    // Any non-zero code aborts before any file is changed. The exception reaches
                    // PerformSynchronise, which logs it.
                    if (intResponse != 0)
                        throw new Exception("Failed with reason: " + strResponse);

                    // Now save resource changes to file system.
                    AppUtils.SplashStatus = Properties.StrResources.stSavingResourceFiles;

                    // Go through each record saving new and updated, removing deleted
                    XmlNode nodeData = DataDoc.GetElementsByTagName("Data")[0];
                    // Counts the Data records before any are skipped, so even skipped entries
                    // cause the cache to be saved.
                    int changes = nodeData.ChildNodes.Count;

                    foreach (XmlNode Node in nodeData.ChildNodes)
                    {
                        string DataGUID = Node["DataGUID"].InnerText;
                        string DataXML = CalnozaUtils.ParseEscapes(Node["DataXML"].InnerText);
                        // Skips records that have no GUID or whose unescaped XML is null.
                        if (DataXML == null || string.IsNullOrEmpty(DataGUID)) continue;

                        string DataFilePath = _ResourceFolder + DataGUID + ".XML";
                        // Rejects a GUID containing path segments such as "..\" that would resolve
                        // outside the resource folder.
                        if (!IsInResourceFolder(DataFilePath)) continue;

                        MemoryStream msTempIn = new MemoryStream(Encoding.UTF8.GetBytes(DataXML));
                        // FileMode.Create truncates an existing file, so a changed resource
                        // replaces the old copy entirely.
                        FileStream MyFileStream = new FileStream(DataFilePath, FileMode.Create);
                        msTempIn.Position = 0;
                        CopyStream(msTempIn, MyFileStream);
                        MyFileStream.Close();

                        // The cache entry is keyed by file name only, and the CRC and type are
                        // parsed as integers. A non-numeric value throws and ends the sync: files
                        // written so far stay in place and the cache is not saved.
                        _Cache.AddFileToCache(DataGUID + ".XML", Convert.ToInt32(Node["DataXMLCRC"].InnerText), Convert.ToInt32(Node["ResType"].InnerText), Node["ResRegion"].InnerText, Node["ResStatus"].InnerText);
                    }

                    nodeData = DataDoc.GetElementsByTagName("Deleted")[0];
                    changes += nodeData.ChildNodes.Count;
                    foreach (XmlNode Node in nodeData.ChildNodes)
                    {
                        string strFilename = Node.InnerText;
                        // Each deletion is tried separately, and an error on one file is swallowed
                        // so the remaining files are still processed.
                        try
                        {
                            if (!IsInResourceFolder(_ResourceFolder + strFilename + ".XML")) continue;
                            File.Delete(_ResourceFolder + strFilename + ".XML");
                            _Cache.RemoveFileFromCache(_ResourceFolder + strFilename + ".XML");
                        }
                        catch (Exception) { }
                    }

                    // The cache file is rewritten only when the reply listed at least one data or
                    // deleted record.
                    if (changes > 0)
                        _Cache.SaveCache();
                }
                finally
                {
                    // Releases only when the lock was acquired, since ReleaseMutex on a mutex this
                    // thread does not own throws.
                    if (HaveResourceCacheLock)
                        mt.ReleaseMutex();
                }
            }

        }




        private bool PerformSynchroniseFromCache()
        {
            // Create a Data Request to perform the syncronisation
            string tempStr = GetWebServiceResponse(BuildDataRequest());

            // Create and parse of the response
            XmlElement DataDoc = Utilities.CreateXMLDocument(tempStr);

            // Get response codes from Xml
            if (!Utilities.GetStandardResponseCodes(DataDoc, out var intResponse, out var strResponse))
                throw new Exception("Web service response poorly formed");
            if (intResponse != 0)
                throw new Exception("Failed with reason: " + strResponse);

            XmlNode nodeData = DataDoc.GetElementsByTagName("Data")[0];

            foreach (XmlNode Node in nodeData.ChildNodes)
            {
            }

            nodeData = DataDoc.GetElementsByTagName("Deleted")[0];

            foreach (XmlNode Node in nodeData.ChildNodes)
            {
            }

            return true;
        }

        /// <summary>
        /// Resolves both paths to absolute form so ".." segments collapse, then requires the file
        /// path to begin with the folder path plus a separator. The separator stops a sibling
        /// folder such as "Resources2" from matching "Resources". Example: folder C:\App\Resources\
        /// and file C:\App\Resources\..\x.XML resolve to C:\App\x.XML, which gives false. The
        /// comparison ignores case, as Windows paths do.
        /// </summary>
        private bool IsInResourceFolder(string filePath)
        {
            // An empty folder falls back to the current directory.
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(_ResourceFolder) ? "." : _ResourceFolder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFull += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(filePath);
            return fullPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Copies in 4096-byte chunks until Read returns 0, then flushes. Neither stream is closed
        /// here.
        /// </summary>
        private void CopyStream(Stream FromStream, Stream ToStream)
        {
            byte[] bytes = new byte[4096];
            int numBytes;
            while ((numBytes = FromStream.Read(bytes, 0, 4096)) > 0)
                ToStream.Write(bytes, 0, numBytes);
            ToStream.Flush();
        }

        /// <summary>
        /// Builds a Request element with one Record per cache entry, holding the upper-cased file
        /// name without extension as DataGUID and its CRC. Example: abc.xml with CRC 12345 becomes
        /// DataGUID "ABC", DataXMLCRC "12345". An empty cache yields an empty Request element.
        /// </summary>
        private string BuildDataRequest()
        {
            AppUtils.LogDebug("BuildDataRequest");
            AppUtils.SplashStatus = Properties.StrResources.stBuildingResourceDataRequest;

            StringWriter MyStringWriter = new StringWriter();
            XmlTextWriter MyXmlWriter = new XmlTextWriter(MyStringWriter);

            // BEGIN MAIN XML FOR DATA REQUEST '<request>'
            MyXmlWriter.WriteStartElement("Request");
            foreach (BMResFileRec aRes in _Cache)
            {
                // Record item
                MyXmlWriter.WriteStartElement("Record");
                MyXmlWriter.WriteElementString("DataGUID", Path.GetFileNameWithoutExtension(aRes.fFileName).ToUpper());
                MyXmlWriter.WriteElementString("DataXMLCRC", aRes.fFileCRC.ToString());
                MyXmlWriter.WriteEndElement();
            }
            // END MAIN XML FOR DATA REQUEST '</request>'
            MyXmlWriter.WriteEndElement();

            // Return complete data request Xml string
            return MyStringWriter.ToString();
        }

        /// <summary>
        /// Gzips the UTF-8 request and sends the bytes with the machine and user names. It then
        /// gunzips the reply and decodes it as UTF-8.
        /// </summary>
        private string GetWebServiceResponse(string request)
        {
            AppUtils.LogDebug("GetWebServiceResponse");
            AppUtils.SplashStatus = Properties.StrResources.stWaitingForResourceResponse;

            // Compress the request before sending
            byte[] tempBytes = Encoding.UTF8.GetBytes(request);
            MemoryStream MyMem = new MemoryStream();
            // leaveOpen true keeps MyMem usable after the gzip stream is disposed. Disposal is
            // what writes the final gzip block, so the buffer is read only after the using block
            // ends.
            using (GZipStream GZipCompresionStream = new GZipStream(MyMem, CompressionMode.Compress, true))
            {
                GZipCompresionStream.Write(tempBytes, 0, tempBytes.Length);
            }
            byte[] MyCompresionbuffer = new byte[MyMem.Length];
            MyMem.Position = 0;
            MyMem.Read(MyCompresionbuffer, 0, (int)MyMem.Length);

            // Make web service request to server and get response
            byte[] MyDecompresionbuffer = WebServiceConnector.WebService.RequestDataManagerUpdatesCompressed(MyCompresionbuffer, Environment.MachineName, Environment.UserName);

            // Now extract the data buffer
            MemoryStream MyDeMem = new MemoryStream(MyDecompresionbuffer);
            MyDeMem.Position = 0;
            GZipStream GZipDecompressionStream = new GZipStream(MyDeMem, CompressionMode.Decompress);

            MemoryStream uncompressed = new MemoryStream();
            int readSize = 4096;
            int numBytes;
            byte[] bytes = new byte[4096];
            // Reads the decompressed data in 4096-byte chunks, because the output length is not
            // known in advance.
            while ((numBytes = GZipDecompressionStream.Read(bytes, 0, readSize)) > 0)
                uncompressed.Write(bytes, 0, numBytes);
            uncompressed.Position = 0;
            byte[] tempBuffer = new byte[uncompressed.Length];
            uncompressed.Position = 0;
            uncompressed.Read(tempBuffer, 0, (int)uncompressed.Length);
            return Encoding.UTF8.GetString(tempBuffer);
        }

        /// <summary>
        /// Returns false on any failure, with the exception message in ErrorMsg. On success the raw
        /// reply is written unchanged to the flags cache file in the resource folder, overwriting
        /// any earlier copy.
        /// </summary>
        private bool GetFlags(ref string ErrorMsg)
        {
            ErrorMsg = "";
            AppUtils.LogDebug("GetFlags");
            try
            {
                // Make web service request to server and get response
                string Response = WebServiceConnector.WebService.RequestDataManagerFlags(Environment.MachineName, Environment.UserName);

                // Create and parse of the response
                XmlElement ResponseDoc = Utilities.CreateXMLDocument(Response);

                // Get response codes from Xml
                if (!Utilities.GetStandardResponseCodes(ResponseDoc, out var intResponse, out var strResponse))
                    throw new Exception("Web service response poorly formed");
                // The flags file is written only after the response code is 0, so a rejected reply
                // leaves any earlier file untouched.
                if (intResponse != 0)
                    throw new Exception("Failed with reason: " + strResponse);

                // Save the flags file
                StreamWriter MyStream = new StreamWriter(_ResourceFolder + RMDefinitions.RMFlagOffset + RMDefinitions.RMFlagCacheFile);
                MyStream.Write(Response);
                MyStream.Close();
                return true;
            }
            catch (Exception Ex)
            {
                ErrorMsg = Ex.Message;
                return false;
            }
        }

    }
}
