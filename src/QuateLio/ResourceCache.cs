/*
 * Keeps an in-memory index of the XML resource files in one folder, keyed by upper-cased file
 * name, holding each file's write time, CRC, type, region and status, and persists that index as
 * an XML file in a cache subfolder. The constructor normalises the folder, creates the cache
 * subfolder and loads the index, falling back to a full rescan when the persisted file is missing,
 * unreadable or holds duplicate names. Loading, populating and saving all wait on one machine-wide
 * named mutex for up to 15 seconds, and a process that times out skips the work instead of
 * blocking. AddFileToCache and RemoveFileFromCache change memory only; their changes reach disk at
 * the next SaveCache or full rescan.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Calnoza.Utils;
using System.Threading;
using System.IO;
using Calnoza.WinForms;

namespace QuateLio
{
    public class ResourceCache
    {
        /// <summary>
        /// Appended to the resource folder to form the cache folder, so "C:\Res\" gives
        /// "C:\Res\cache\".
        /// </summary>
        public static string CACHEOFFSET = @"cache\";
        private static string BMResourceFileCache = "BMResFileCache.xml";
        /// <summary>
        /// The Global prefix makes this one mutex shared by every session on the machine; each path
        /// that reads or writes the cache file waits on it.
        /// </summary>
        public const string RESCACHE_MUTEX = @"Global\{0583E592-E1AC-4427-9B22-2F8140E5E844}";

        private string _ResourceFolder;
        private string _CacheFolder;
        /// <summary>
        /// Keys are always upper-cased before use, so lookups ignore the case of the file name
        /// passed in.
        /// </summary>
        Dictionary<string, BMResFileRec> _Cache = new Dictionary<string, BMResFileRec>();

        
        public ResourceCache(string aFolder)
        {            
            // Paths below are built by plain concatenation, so a trailing separator is required;
            // "D:\Res" becomes "D:\Res\" and the cache folder "D:\Res\cache\".
            if (!aFolder.EndsWith("" + Path.DirectorySeparatorChar))
                aFolder += Path.DirectorySeparatorChar;
            _ResourceFolder = aFolder;
            _CacheFolder = _ResourceFolder + CACHEOFFSET;
            // Must exist before LoadCache, which may write the cache file; an existing folder is
            // left as it is.
            Directory.CreateDirectory(_CacheFolder);
            LoadCache();
        }

        /// <summary>
        /// Yields the BMResFileRec values rather than key/value pairs; changing the dictionary
        /// while a caller is still enumerating throws.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            foreach (var rec in _Cache)
            {
                yield return rec.Value;
            }
        }

        public int Count
        {
            get
            {
                return _Cache.Count;
            }
        }

        /// <summary>
        ///     This procedure is supposed to run outside of the main thread - as it may take a while to perform
        /// </summary>
        public void PopulateCache()
        {
            // Tracks ownership so the finally block releases only a mutex this thread holds, since
            // releasing an unowned mutex throws.
            bool aMutexAcquired = false;
            using (Mutex synccache = new Mutex(false, RESCACHE_MUTEX))
            {
                try
                {
                    try
                    {
                        // If another process holds the mutex longer than 15 seconds, the rescan is
                        // skipped and the in-memory index is left unchanged.
                        aMutexAcquired = synccache.WaitOne(TimeSpan.FromSeconds(15));
                        if (!aMutexAcquired)
                        {
                            AppUtils.LogSession("Resource populate cache aborted another app is performing it");
                            AppUtils.LogInfo("Resource populatae cache aborted another app is performing it");
                            return; //Abort!
                        }
                    }
                    catch (AbandonedMutexException)
                    {
                        // When this exception is raised the waiting thread does own the mutex,
                        // which is why ownership is recorded and later released.
                        AppUtils.LogError("Resource sync mutex abandoned");
                        aMutexAcquired = true; //This can still happen when another process terminates while holding the mutex
                    }
                    InternalPopulateCache();

                }
                finally
                {
                    if (aMutexAcquired)
                        synccache.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Rebuilds the index from scratch and overwrites the cache file; callers must already hold
        /// the mutex, because neither this method nor InternalSaveCache takes it.
        /// </summary>
        private void InternalPopulateCache()
        {
            _Cache.Clear();
            DirectoryInfo aDirInfo = new DirectoryInfo(_ResourceFolder);
            // Only the top folder is searched, so the cache file in the cache subfolder is never
            // indexed as a resource.
            FileInfo[] resfiles = aDirInfo.GetFiles("*.xml");
            foreach (FileInfo fi in resfiles)
            {
                BMResFileRec cacheRec = new BMResFileRec();
                cacheRec.fFileName = fi.Name.ToUpper();
                cacheRec.fFileDate = fi.LastWriteTimeUtc;

                cacheRec.fFileCRC = Crc32.CalculateCRC(fi.FullName);
                try
                {
                    using (XmlTextReader tr = new XmlTextReader(fi.FullName))
                    {
                        tr.MoveToContent();
                        // A missing REC_TYPE gives 0, while a non-numeric one throws and the file
                        // is logged and left out of the index.
                        cacheRec.fResType = Convert.ToInt32(tr.GetAttribute("REC_TYPE"));

                        // Scans from FLAGS until the first end-element node;
                        // ReadElementContentAsString already moves past Region or Status, so only
                        // other nodes need an explicit Read, and without FLAGS the reader is at
                        // EOF and the loop is skipped.
                        tr.ReadToFollowing("FLAGS");
                        while (tr.NodeType != XmlNodeType.EndElement && !tr.EOF)
                        {
                            if (tr.Name == "Region")
                                cacheRec.fResRegion = tr.ReadElementContentAsString();
                            else if (tr.Name == "Status")
                                cacheRec.fResStatus = tr.ReadElementContentAsString();
                            else
                            {
                                tr.Read();
                            }
                        }
                        // Added only after parsing succeeds, so a file that throws never appears
                        // in the index even though its CRC was computed.
                        _Cache.Add(fi.Name.ToUpper(), cacheRec);
                        tr.Close();
                    }
                }
                catch (Exception)
                {
                    AppUtils.LogError("Error in resource file: " + fi.Name);
                }                
            }
            // Written without taking the mutex because every caller already holds it.
            InternalSaveCache();
        }

        private void LoadCache()
        {
            bool aMutexAcquired = false;
            using (Mutex synccache = new Mutex(false, RESCACHE_MUTEX))
            {                
                try
                {
                    try
                    {
                        aMutexAcquired = synccache.WaitOne(TimeSpan.FromSeconds(15));
                        if (!aMutexAcquired)
                        {
                            AppUtils.LogSession("Resource load cache aborted another app is performing it");
                            AppUtils.LogInfo("Resource load cache aborted another app is performing it");
                            return; //Abort!
                        }
                    }
                    catch (AbandonedMutexException)
                    {
                        AppUtils.LogError("Resource sync mutex abandoned");
                        aMutexAcquired = true; //This can still happen when another process terminates while holding the mutex
                    }

                    // With no cache file yet, a full rescan builds the index and writes the file
                    // in one step.
                    if (!File.Exists(_CacheFolder + BMResourceFileCache))
                    {
                        InternalPopulateCache();
                        return;
                    }

                    // An unreadable file or one with duplicate names is replaced by a fresh
                    // rescan.
                    if (!InternalReadCacheFile())
                        InternalPopulateCache();
                }
                finally
                {
                    if (aMutexAcquired)
                        synccache.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Returns false on malformed XML, any other read error, or a duplicate name; items whose
        /// numbers or date fail to parse are dropped silently and the result can still be true.
        /// </summary>
        private bool InternalReadCacheFile()
        {
            bool aDup = false;
            _Cache.Clear(); //Clear the cache, we are reading it from file
            try
            {
                using (XmlTextReader tr = new XmlTextReader(_CacheFolder + BMResourceFileCache))
                {
                    tr.MoveToContent();
                    tr.ReadStartElement("items");
                    while (!tr.EOF)
                    {
                        BMResFileRec cacheRec = new BMResFileRec();
                        // Moves to the next item; after the last one the reader reaches EOF,
                        // HasAttributes is false and the loop ends.
                        tr.ReadToFollowing("item");
                        if (tr.HasAttributes)
                        {
                            try
                            {
                                // A missing filename attribute makes ToUpper throw, which the
                                // general handler turns into a failed read and hence a rescan,
                                // unlike a bad number, which skips only this item.
                                cacheRec.fFileName = tr.GetAttribute("filename").ToUpper();
                                // Parsed in UTC mode to match how InternalSaveCache writes it, so
                                // the stored instant round-trips unchanged.
                                cacheRec.fFileDate = XmlConvert.ToDateTime(tr.GetAttribute("filedate"), XmlDateTimeSerializationMode.Utc);
                                cacheRec.fFileCRC = Convert.ToInt32(tr.GetAttribute("filecrc"));
                                cacheRec.fResType = Convert.ToInt32(tr.GetAttribute("restype"));
                                cacheRec.fResRegion = tr.GetAttribute("resregion");
                                cacheRec.fResStatus = tr.GetAttribute("resstatus");
                                // The first record for a name is kept, but the whole read is
                                // reported as failed so the caller rebuilds the index.
                                if (_Cache.ContainsKey(cacheRec.fFileName))
                                    aDup = true;
                                else
                                    _Cache.Add(cacheRec.fFileName, cacheRec);
                            }
                            catch (FormatException)
                            {
                                ;
                            }
                        }            
                    }
                    tr.Close();
                }
                return !aDup;
            }
            catch (XmlException)
            {
                return false;
            }
            catch (Exception ex)
            {
                AppUtils.LogError("Error reading resource cache: " + ex.Message);
                return false;
            }
        }
        
        /// <summary>
        /// Overwrites the cache file with one item element per record; a null encoding writes
        /// UTF-8, and I/O errors are not caught and reach the caller, including the constructor.
        /// </summary>
        private void InternalSaveCache()
        {
            using (XmlTextWriter tw = new XmlTextWriter(_CacheFolder + BMResourceFileCache, null))
            {
                tw.Formatting = Formatting.Indented;
                tw.WriteStartElement("items");
                foreach (var entry in _Cache)
                {
                    tw.WriteStartElement("item");
                    tw.WriteAttributeString("filename", entry.Key);
                    // UTC serialisation pairs with the UTC parse in InternalReadCacheFile.
                    tw.WriteAttributeString("filedate", XmlConvert.ToString(entry.Value.fFileDate, XmlDateTimeSerializationMode.Utc));              
                    tw.WriteAttributeString("filecrc", entry.Value.fFileCRC.ToString());
                    tw.WriteAttributeString("restype", entry.Value.fResType.ToString());
                    tw.WriteAttributeString("resregion", entry.Value.fResRegion);
                    tw.WriteAttributeString("resstatus", entry.Value.fResStatus);                    
                    tw.WriteEndElement(); //item
                }
                tw.WriteEndElement(); //items
                tw.Flush();
                tw.Close();
            }
        }

        /// <summary>
        /// Public save that takes the mutex first, for writing changes made through AddFileToCache
        /// or RemoveFileFromCache.
        /// </summary>
        public void SaveCache()
        {
            bool aMutexAcquired = false;
            using (Mutex synccache = new Mutex(false, RESCACHE_MUTEX))
            {
                try
                {
                    try
                    {
                        aMutexAcquired = synccache.WaitOne(TimeSpan.FromSeconds(15));
                        if (!aMutexAcquired)
                        {
                            AppUtils.LogSession("Resource save cache aborted another app is performing it");
                            AppUtils.LogInfo("Resource save cache aborted another app is performing it");
                            return; //Abort!
                        }
                    }
                    catch (AbandonedMutexException)
                    {
                        AppUtils.LogError("Resource sync mutex abandoned");
                        aMutexAcquired = true; //This can still happen when another process terminates while holding the mutex
                    }
                    InternalSaveCache();
                }
                finally
                {
                    if (aMutexAcquired)
                        synccache.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Inserts or updates a record in memory only; a new record takes its date from the file on
        /// disk, while an existing one keeps its stored date and gets new CRC, type, region and
        /// status.
        /// </summary>
        public void AddFileToCache(string filename, int DataXMLCRC, int ResType, string ResRegion, string ResStatus)
        {
            bool isNew = !_Cache.ContainsKey(filename.ToUpper());
            BMResFileRec rec;
            if (isNew)
            {
                rec = new BMResFileRec();
                rec.fFileName = filename.ToUpper();
                rec.fFileDate = File.GetLastWriteTimeUtc(_ResourceFolder + filename);
            }
            else
                rec = _Cache[filename.ToUpper()];

            rec.fFileCRC = DataXMLCRC;
            rec.fResType = ResType;
            rec.fResRegion = ResRegion;
            rec.fResStatus = ResStatus;

            if (isNew)
            {
                _Cache.Add(filename.ToUpper(), rec);
            }
        }

        /// <summary>
        /// Names not in the index are ignored; the comparison is on the upper-cased name.
        /// </summary>
        public void RemoveFileFromCache(string filename)
        {
            if (_Cache.ContainsKey(filename.ToUpper()))
                _Cache.Remove(filename.ToUpper());
        }
    }

    /// <summary>
    /// Mutable record shared by reference, so updates made through AddFileToCache are seen by
    /// anyone already holding the instance from the enumerator.
    /// </summary>
    public class BMResFileRec
    {
        public string fFileName;
        public DateTime fFileDate;
        public int fFileCRC;

        public int fResType;
        public string fResRegion;
        public string fResStatus;
    }

    public class RMDefinitions
    {
        /// <summary>
        /// Holds the same relative subfolder as ResourceCache.CACHEOFFSET.
        /// </summary>
        public static string RMFlagOffset = @"cache\";
        public static string RMFlagCacheFile = @"FlagCache.xml";

        public static string COMMON_RESOURCES_BASE_FOLDER = @"Galmevo\BMAS\Resources\";
    }
}
