/*
 * Manages a document stored as a zip archive. Callers bracket their work with a begin/end pair:
 * SaveFile (BeginSave/EndSave), BeginRead/EndRead or BeginUpdate/EndUpdate. The begin call opens
 * the shared archive fields, and in between the caller reads or writes named entries through
 * GetStream, SaveStream, UpdateStream and RemoveStream. Before a non-template save, numbered
 * backup copies of the document are rotated. A timer periodically calls the supplied save callback
 * with its recovery flag set, pointing the same archive fields at a temp recovery file; those
 * paths are kept as a pipe-separated list in user preferences. The begin calls stop the timer and
 * EndSave, EndRead and EndUpdate restart it.
 */
using Calnoza.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Windows.Forms;
using System.Timers;

using Calnoza.WinForms;
using Calnoza.Utils.IO;
using QuateLio.Properties;

namespace QuateLio
{
    public class DataFileMgr
    {
        public const string PREF_NODENAME = "Recovery";
        public const string PREF_RECOVERY = "RecoveryFiles";
        public const string PREF_RECOVERYINTERVAL = "Interval";
        public const string PREF_MAXCOPIES = "MaxBackupCopies";
        public const string PREF_AUTORECOVERY = "AutoRecovery";

        /// <summary>
        /// Lower bound for the timer interval: any configured period below it, including 0, still
        /// gives a five-minute timer.
        /// </summary>
        public const int MIN_RECOVERY_INTERVAL = 5; //minutes

        private string _Filename = "";

        private bool _ReadOnly;
        private bool _AutoRecovery = true;
        private int _MaxBackupCopies;

        /// <summary>
        /// Callback that writes the document's entries into the open archive; its second argument
        /// is true for a recovery save, and its bool result decides whether the recovery file is
        /// registered.
        /// </summary>
        private readonly DataFileMgrSaveEvent _SaveEvent;

        private int _AutoRecoveryPeriod; //minutes (0 = disabled)
        private string _RecoveryFilename;

        private readonly System.Timers.Timer _RecoveryTimer;

        /// <summary>
        /// Shared by every begin/end pair and by the recovery save; a non-null value means an
        /// archive is open, which DoRecoverySave uses to skip its run.
        /// </summary>
        private ZipArchive _ZipFile;
        private FileStream _ZipFileStream;

        /// <summary>
        /// True only while DoRecoverySaveInternal runs; BeginSave spins on it so a normal save does
        /// not take over the shared archive fields during a recovery save.
        /// </summary>
        private bool _RecoverySave;

        private Image _Thumbnail;

        #region Public API

        public string Filename
        {
            get
            {
                return _Filename;
            }

            set
            {
                SetFilename(value);
            }
        }

        public bool ReadOnly
        {
            get
            {
                return _ReadOnly;
            }

            set
            {
                _ReadOnly = value;
            }
        }

        public bool AutoRecovery
        {
            get
            {
                return _AutoRecovery;
            }

            set
            {
                _AutoRecovery = value;
            }
        }

        public bool RecoverySave
        {
            get
            {
                return _RecoverySave;
            }
        }

        public Image Thumbnail
        {
            get
            {
                return _Thumbnail;
            }

            set
            {
                _Thumbnail = value;
            }
        }

        /// <summary>
        /// ReadPreferences runs before _RecoveryTimer exists, so its timer reset is skipped by the
        /// null check in ResetRecoveryTimer; the timer is created afterwards with max(period, 5)
        /// minutes, e.g. period 10 gives 600000 ms.
        /// </summary>
        public DataFileMgr(Form syncForm, DataFileMgrSaveEvent saveFile)
        {
            _SaveEvent = saveFile;

            _Filename = "";

            ReadPreferences();

            // Path.GetTempFileName creates an empty, uniquely named file that serves as the
            // recovery target until a filename is set.
            _RecoveryFilename = Path.GetTempFileName();

            _ZipFile = null;

            _RecoveryTimer = new System.Timers.Timer(Convert.ToDouble(Math.Max(_AutoRecoveryPeriod, MIN_RECOVERY_INTERVAL) * 60 * 1000));
            // Elapsed is marshalled onto the form's thread, so recovery saves run on the same
            // thread as the UI calls into this class.
            _RecoveryTimer.SynchronizingObject = syncForm;
            _RecoveryTimer.Elapsed += new ElapsedEventHandler(RecoveryTimerCallback);
            _RecoveryTimer.Start();

            AppUtils.LogSession($"DataFileMgr started AutoRecovery {_AutoRecovery} interval {_AutoRecoveryPeriod} max backup files {_MaxBackupCopies}");
        }

        /// <summary>
        /// Replaces the preference values read by the chained constructor and recomputes the
        /// interval, e.g. recoveryInterval 2 is raised to 5 minutes, 300000 ms.
        /// </summary>
        public DataFileMgr(Form syncForm, bool autoRecovery, int recoveryInterval, int maxBackups, DataFileMgrSaveEvent saveFile) : this(syncForm, saveFile)
        {
            _AutoRecovery = autoRecovery;
            _MaxBackupCopies = maxBackups;
            _AutoRecoveryPeriod = recoveryInterval;
            _RecoveryTimer.Interval = Convert.ToDouble(Math.Max(_AutoRecoveryPeriod, MIN_RECOVERY_INTERVAL) * 60 * 1000);
            AppUtils.LogSession($"Updated DataFileMgr AutoRecovery {_AutoRecovery} interval {_AutoRecoveryPeriod} max backup files {_MaxBackupCopies}");
        }

        //Save document
        public void SaveFile(bool template)
        {
            // BeginSave returns false when read-only, so the callback is skipped; EndSave still
            // runs to close the archive and restart the timer, though it too returns early when
            // read-only.
            if (BeginSave(template))
                _SaveEvent(this, false);

            EndSave(template);
        }

        /// <summary>
        /// Returns the registered recovery paths that still exist on disk.
        /// </summary>
        public static List<string> CheckForRecovery()
        {
            return RecoveryFiles();
        }

        public void ClearRecoveryFile()
        {
            RemoveRecoveryFile(_RecoveryFilename);
        }

        /// <summary>
        /// Stops the timer first so no later tick writes a new recovery file after this one is
        /// deleted.
        /// </summary>
        public void CloseFile()
        {
            StopRecoveryTimer();
            RemoveRecoveryFile(_RecoveryFilename);
        }

        /// <summary>
        /// Goes through the same guards as a timer tick, so it does nothing while read-only, with
        /// auto recovery off, or while an archive is open.
        /// </summary>
        public void ForceRecoveryFileSave()
        {
            DoRecoverySave();
        }
        #endregion

        #region Private API

        /// <summary>
        /// Rotation example with _MaxBackupCopies 3: name.003 is deleted, name.002 moves to .003
        /// and name.001 to .002, then the document itself moves to name.001, so the newest backup
        /// has the lowest number. Errors during rotation are swallowed and the save continues.
        /// </summary>
        private bool BeginSave(bool template)
        {
            if (_ReadOnly)
                return false;

            StopRecoveryTimer();

            if (!template && _MaxBackupCopies > 0 && File.Exists(_Filename))
            {
                try
                {
                    // The "d3" format pads to three digits, e.g. 7 becomes 007.
                    if (File.Exists(_Filename + "." + _MaxBackupCopies.ToString("d3")))
                        File.Delete(_Filename + "." + _MaxBackupCopies.ToString("d3"));

                    for (var i = _MaxBackupCopies - 1; i > 0; i--)
                    {
                        if (File.Exists(_Filename + "." + i.ToString("d3")))
                            File.Move(_Filename + "." + i.ToString("d3"),
                                _Filename + "." + (i + 1).ToString("d3"));
                    }

                    // Moving leaves no file at _Filename; FileMode.Create below then starts a new,
                    // empty archive there.
                    if (File.Exists(_Filename))
                        File.Move(_Filename, _Filename + ".001");
                }
                catch
                {
                }
            }

            //Wait till auto recovery save complete before starting normal save
            while (_RecoverySave)
            {
                // Sleep(0) yields the rest of the time slice while a recovery save holds the
                // shared archive fields.
                Thread.Sleep(0);
            }

            // Create truncates or creates the file, so the save callback must write every entry
            // again.
            _ZipFileStream = new FileStream(_Filename, FileMode.Create, FileAccess.ReadWrite);
            _ZipFile = new ZipArchive(_ZipFileStream, ZipArchiveMode.Update);

            _RecoverySave = false;

            return true;
        }

        /// <summary>
        /// Unlike BeginSave, the newest backup is a copy, leaving the document in place so its
        /// existing entries can be updated; errors during rotation are not caught here and reach
        /// the caller.
        /// </summary>
        public bool BeginSaveExisting(bool template)
        {
            if (_ReadOnly)
                return false;

            StopRecoveryTimer();

            if (!template && _MaxBackupCopies > 0 && File.Exists(_Filename))
            {
                if (File.Exists(_Filename + "." + _MaxBackupCopies.ToString("d3")))
                    File.Delete(_Filename + "." + _MaxBackupCopies.ToString("d3"));

                for (var i = _MaxBackupCopies - 1; i > 0; i--)
                {
                    if (File.Exists(_Filename + "." + i.ToString("d3")))
                        File.Move(_Filename + "." + i.ToString("d3"),
                            _Filename + "." + (i + 1).ToString("d3"));
                }

                if (File.Exists(_Filename))
                    File.Copy(_Filename, _Filename + ".001");
            }

            // An existing file is opened for in-place update; otherwise OpenOrCreate makes an
            // empty file and the archive starts with no entries.
            if (File.Exists(_Filename))
            {
                _ZipFileStream = new FileStream(_Filename, FileMode.Open, FileAccess.ReadWrite);
                _ZipFile = new ZipArchive(_ZipFileStream, ZipArchiveMode.Update);
            }
            else
            {
                _ZipFileStream = new FileStream(_Filename, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                _ZipFile = new ZipArchive(_ZipFileStream, ZipArchiveMode.Update);
            }

            _RecoverySave = false;

            return true;
        }

        /// <summary>
        /// Same rotation as BeginSaveExisting without opening an archive or touching the timer,
        /// e.g. with 2 copies name.002 is deleted, name.001 moves to name.002 and the document is
        /// copied to name.001.
        /// </summary>
        public void PushBackupCopy()
        {
            if (_MaxBackupCopies > 0 && File.Exists(_Filename))
            {
                if (File.Exists(_Filename + "." + _MaxBackupCopies.ToString("d3")))
                    File.Delete(_Filename + "." + _MaxBackupCopies.ToString("d3"));

                for (var i = _MaxBackupCopies - 1; i > 0; i--)
                {
                    if (File.Exists(_Filename + "." + i.ToString("d3")))
                        File.Move(_Filename + "." + i.ToString("d3"),
                            _Filename + "." + (i + 1).ToString("d3"));
                }

                if (File.Exists(_Filename))
                    File.Copy(_Filename, _Filename + ".001");
            }
        }

        /// <summary>
        /// Disposing the archive before its stream writes the updated entries to the file; the
        /// finally block clears both fields even if disposal throws, so the recovery save's null
        /// check sees no open archive.
        /// </summary>
        private bool EndSave(bool template)
        {
            if (_ReadOnly)
                return false;

            try
            {
                _ZipFile?.Dispose();
                _ZipFileStream?.Dispose();
            }
            finally
            {
                _ZipFile = null;
                _ZipFileStream = null;
            }

            // After a non-template save, the recovery file is deleted and dropped from the
            // preferences list; template saves leave it in place.
            if (!template)
                RemoveRecoveryFile(_RecoveryFilename);

            ResetRecoveryTimer();

            return true;
        }

        /// <summary>
        /// _ReadOnly is taken from the file's writability and then gates saves, updates and
        /// recovery saves until SetFilename clears it; the read stream stays open until EndRead.
        /// </summary>
        public void BeginRead()
        {
            StopRecoveryTimer();
            //Check if file is read only
            _ReadOnly = !CalnozaUtils.IsFileWritable(_Filename);
            //Open the Zip file (Keep file locked)
            _ZipFileStream = new FileStream(_Filename, FileMode.Open, FileAccess.Read);
            _ZipFile = new ZipArchive(_ZipFileStream, ZipArchiveMode.Read);
        }

        /// <summary>
        /// Failures while closing are swallowed, and both fields are cleared regardless before the
        /// timer restarts.
        /// </summary>
        public void EndRead()
        {
            try
            {
                _ZipFileStream.Close();
                _ZipFile?.Dispose();
                _ZipFileStream?.Dispose();
            }
            catch { }
            finally
            {
                _ZipFile = null;
                _ZipFileStream = null;
            }

            ResetRecoveryTimer();
        }

        /// <summary>
        /// Opens the document for in-place edits without any backup rotation; CreateNew makes an
        /// empty file when none exists.
        /// </summary>
        public bool BeginUpdate()
        {
            if (_ReadOnly)
                return false;

            StopRecoveryTimer();

            if (File.Exists(_Filename))
            {
                _ZipFileStream = new FileStream(_Filename, FileMode.Open, FileAccess.ReadWrite);
                _ZipFile = new ZipArchive(_ZipFileStream, ZipArchiveMode.Update);
            }
            else
            {
                _ZipFileStream = new FileStream(_Filename, FileMode.CreateNew, FileAccess.ReadWrite);
                _ZipFile = new ZipArchive(_ZipFileStream, ZipArchiveMode.Update);
            }

            _RecoverySave = false;

            return true;
        }

        /// <summary>
        /// Disposing the archive commits the edits; throws if no archive is open, e.g. when
        /// BeginUpdate was not called first.
        /// </summary>
        public bool EndUpdate()
        {
            if (_ReadOnly)
                return false;

            if (_ZipFile == null)
                throw new InvalidOperationException("DataFileMgr.GetStream zip file is not open");

            _ZipFile.Dispose();
            _ZipFile = null;

            ResetRecoveryTimer();

            return true;
        }

        /// <summary>
        /// Copies the entry into memory so the result stays usable after the archive closes;
        /// returns null for an unknown name and throws when no begin call has opened an archive.
        /// </summary>
        public MemoryStream GetStream(string aname)
        {
            if (_ZipFile == null)
                throw new InvalidOperationException("DataFileMgr.GetStream zip file is not open");

            var anEntry = _ZipFile.GetEntry(aname);

            if (anEntry == null)
                return null;

            var ms = new MemoryStream();

            using (var st = anEntry.Open())
                st.CopyTo(ms);

            // Rewinds so the caller reads from the start.
            ms.Position = 0;

            return ms;
        }

        /// <summary>
        /// A Bitmap loaded from a stream needs that stream alive, so a copy is returned and the
        /// memory stream can be disposed.
        /// </summary>
        public Bitmap GetBitmapFromFile(string aname)
        {
            var anEntry = _ZipFile.GetEntry(aname);

            if (anEntry == null)
                return null;

            using (var ms = new MemoryStream())
            {
                var st = anEntry.Open();
                st.CopyTo(ms);
                ms.Position = 0;
                using (var bmp = new Bitmap(ms))
                    return new Bitmap(bmp);
            }
        }

        /// <summary>
        /// Reads from the file on disk by name, independent of the instance's open archive.
        /// </summary>
        public MemoryStream GetStreamFromFile(string aname)
        {
            return GetStreamFromFile(Filename, aname);
        }

        /// <summary>
        /// Opens its own read-only archive on the given path and copies one entry into memory,
        /// rewound; returns null when the entry is absent.
        /// </summary>
        public static MemoryStream GetStreamFromFile(string filename, string aname)
        {
            using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read))
            using (var anArchive = new ZipArchive(file, ZipArchiveMode.Read))
            {
                var anEntry = anArchive.GetEntry(aname);

                if (anEntry == null)
                    return null;

                var ms = new MemoryStream();

                var st = anEntry.Open();

                st.CopyTo(ms);

                ms.Position = 0;

                return ms;
            }
        }

        public bool FileExists()
        {
            return File.Exists(_Filename);
        }

        /// <summary>
        /// Tries an exclusive read-write open; only an IOException yields false, which covers a
        /// sharing violation or a missing file, while other exceptions propagate.
        /// </summary>
        public virtual bool IsFileAvailable()
        {
            var fi = new FileInfo(_Filename);
            FileStream stream = null;

            try
            {
                stream = fi.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                return false;
            }
            finally
            {
                stream?.Close();
            }

            return true;
        }

        /// <summary>
        /// Any failure, including a missing file or one that is not a zip archive, reports false.
        /// </summary>
        public static bool StreamExists(string filename, string streamName)
        {
            try
            {
                using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read))
                using (var anArchive = new ZipArchive(file, ZipArchiveMode.Read))
                {
                    var anEntry = anArchive.GetEntry(streamName);

                    return anEntry != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Lazily yields each entry whose full name ends with folderName + "/" + matching; matching
        /// is a literal suffix, so folder "Img" with "a.png" matches "doc/Img/a.png". The archive
        /// stays open until enumeration ends.
        /// </summary>
        public IEnumerable<MemoryStream> IterateFolderFiles(string filename, string folderName, string matching)
        {
            using (var zipToOpen = new FileStream(filename, FileMode.Open, FileAccess.Read))
            using (var z = new ZipArchive(zipToOpen, ZipArchiveMode.Read))
            {
                foreach (var e in z.Entries)
                {
                    if (e.FullName.EndsWith(folderName + "/" + matching))
                    {
                        var fs = e.Open();
                        using (var ms = new MemoryStream())
                        {
                            fs.CopyTo(ms);
                            ms.Position = 0;
                            yield return ms;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the entry into a new temporary file and returns that stream rewound to the start;
        /// returns null for an unknown name.
        /// </summary>
        public FileStream GetFileStream(string aname)
        {
            if (_ZipFile == null)
                throw new InvalidOperationException("DataFileMgr.GetStream zip file is not open");

            var anEntry = _ZipFile.GetEntry(aname);

            if (anEntry == null)
                return null;

            var ms = new FileStream(Path.GetTempFileName(), FileMode.Create);

            var st = anEntry.Open();

            st.CopyTo(ms);

            ms.Position = 0;

            return ms;
        }

        /// <summary>
        /// CreateEntry appends a new entry even if the name exists, so two calls with one name
        /// leave two entries; the source is copied from its current position.
        /// </summary>
        public static void AddEntry(ZipArchive zipFile, string aname, Stream stream)
        {
            var anEntry = zipFile.CreateEntry(aname);

            using (var zipStream = anEntry.Open())
                stream.CopyTo(zipStream);
        }

        /// <summary>
        /// Same as AddEntry on the open archive; UpdateStream is the variant that replaces an
        /// existing name.
        /// </summary>
        public void SaveStream(string aname, Stream stream)
        {
            if (_ZipFile == null)
                throw new InvalidOperationException("DataFileMgr.SaveStream zip file is not open");

            var anEntry = _ZipFile.CreateEntry(aname);

            using (var zipStream = anEntry.Open())
                stream.CopyTo(zipStream);
        }

        /// <summary>
        /// Deletes any entry of that name before adding, so the archive keeps one entry per name.
        /// </summary>
        public void UpdateStream(string aname, Stream stream)
        {
            if (_ZipFile == null)
                throw new InvalidOperationException("DataFileMgr.SaveStream zip file is not open");

            var anEntry = _ZipFile.GetEntry(aname);
            if (anEntry != null)
                anEntry.Delete();

            anEntry = _ZipFile.CreateEntry(aname);

            using (var zipStream = anEntry.Open())
                stream.CopyTo(zipStream);
        }

        /// <summary>
        /// Opens the file directly in update mode, so the file must already exist; no instance
        /// state, timer or backup rotation is involved.
        /// </summary>
        public static void UpdateStream(string filename, string aname, Stream stream)
        {
            using (var file = new FileStream(filename, FileMode.Open))
            using (var anArchive = new ZipArchive(file, ZipArchiveMode.Update))
            {
                var anEntry = anArchive.GetEntry(aname);
                if (anEntry != null)
                    anEntry.Delete();

                anEntry = anArchive.CreateEntry(aname);

                using (var zipStream = anEntry.Open())
                    stream.CopyTo(zipStream);
            }
        }

        /// <summary>
        /// Unknown names are ignored.
        /// </summary>
        public void RemoveStream(string aname)
        {
            if (_ZipFile == null)
                throw new InvalidOperationException("DataFileMgr.SaveStream zip file is not open");

            var anEntry = _ZipFile.GetEntry(aname);

            if (anEntry != null)
                anEntry.Delete();
        }

        /// <summary>
        /// Empty names are ignored; otherwise the path is dropped from the list, its file deleted
        /// and the list rewritten, which also discards listed paths whose files no longer exist.
        /// </summary>
        public static void RemoveRecoveryFile(string filename)
        {
            if (filename == "")
                return;

            var rFiles = RecoveryFiles();
            if (rFiles.Contains(filename))
                rFiles.Remove(filename);

            if (File.Exists(filename))
                File.Delete(filename);

            SaveRecoveryFiles(rFiles);
        }

        /// <summary>
        /// When settings are missing, auto recovery defaults to on and the period to five minutes;
        /// the period goes through SetAutoRecoveryPeriod, so 0 stops the timer.
        /// </summary>
        public void ReadPreferences()
        {
            //Getting the auto recovery settings
            //if node not found assume auto recovery is true, using default timing
            _AutoRecovery = PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_AUTORECOVERY, true);
            SetAutoRecoveryPeriod(PreferenceMgr.UserData.asInteger(PREF_NODENAME + "/" + PREF_RECOVERYINTERVAL, MIN_RECOVERY_INTERVAL));
            _MaxBackupCopies = PreferenceMgr.UserData.asInteger(PREF_NODENAME + "/" + PREF_MAXCOPIES, MIN_RECOVERY_INTERVAL);
        }

        /// <summary>
        /// Deletes the old recovery file and then derives a new name: an empty filename gets a
        /// fresh unique temp file, otherwise the temp folder plus "$" plus the file name with a
        /// .tmp extension, e.g. "Report.dat" gives "$Report.tmp". Read-only is cleared until the
        /// next BeginRead decides it again.
        /// </summary>
        private void SetFilename(string filename)
        {
            if (filename == null)
                throw new ArgumentException("DatFileMgr.SetFilename filename is null!");

            _Filename = filename;

            AppUtils.LogSession($"DataFileMgr filename {_Filename}");

            if (_RecoveryFilename != "")
                RemoveRecoveryFile(_RecoveryFilename);

            if (_Filename == "")
                _RecoveryFilename = Path.GetTempFileName();
            else
                _RecoveryFilename = Path.GetTempPath() + "$" + Path.ChangeExtension(Path.GetFileName(_Filename), ".tmp");

            AppUtils.LogSession($"DataFileMgr recovery filename {_RecoveryFilename}");

            _ReadOnly = false;
        }

        /// <summary>
        /// Splits the stored pipe-separated list and keeps only the paths that exist; an empty
        /// setting splits into one empty string, which File.Exists rejects, giving an empty list.
        /// </summary>
        private static List<string> RecoveryFiles()
        {
            var pathStr = PREF_NODENAME + "/" + PREF_RECOVERY;
            var recFilenames = PreferenceMgr.UserData.asString(pathStr, "");
            var ls = recFilenames.Split('|');

            var result = new List<string>();
            foreach (var s in ls)
            {
                if (File.Exists(s))
                {
                    result.Add(s);
                    AppUtils.LogSession($"DataFileMgr recovery file found {s}");
                }
            }
            return result;
        }

        /// <summary>
        /// New paths go to the front so the latest is first; a path already listed keeps its place,
        /// and rewriting the list also prunes missing files.
        /// </summary>
        private static void AddRecoveryFile(string filename)
        {
            if (filename == "" || !File.Exists(filename))
                return;

            var recFiles = RecoveryFiles();

            if (!recFiles.Contains(filename))
                recFiles.Insert(0, filename);

            SaveRecoveryFiles(recFiles);
        }

        /// <summary>
        /// Joins with '|', e.g. "a" and "b" become "a|b" and an empty list becomes an empty string,
        /// then persists the Recovery node.
        /// </summary>
        private static void SaveRecoveryFiles(List<string> filenames)
        {
            var recFilenames = "";

            if (filenames.Count > 0)
            {
                recFilenames = filenames[0];
                for (var j = 1; j < filenames.Count; j++)
                    recFilenames += "|" + filenames[j];
            }

            PreferenceMgr.UserData.SetValue(PREF_NODENAME + "/" + PREF_RECOVERY, recFilenames);
            PreferenceMgr.UpdateStore(PreferenceMgr.UserData.NavigatePath(PREF_NODENAME).PathString);
        }

        /// <summary>
        /// 0 stops the timer; any other value restarts it with the period raised to at least five
        /// minutes.
        /// </summary>
        private void SetAutoRecoveryPeriod(int value)
        {
            _AutoRecoveryPeriod = value;
            if (_AutoRecoveryPeriod == 0)
                StopRecoveryTimer();
            else
                ResetRecoveryTimer();
        }

        /// <summary>
        /// Setting Interval and calling Start restarts the countdown, e.g. period 8 gives 480000
        /// ms; the null check covers the call made during construction.
        /// </summary>
        private void ResetRecoveryTimer()
        {
            if (_AutoRecoveryPeriod > 0 && _RecoveryTimer != null)
            {
                _RecoveryTimer.Interval = Convert.ToDouble(Math.Max(_AutoRecoveryPeriod, MIN_RECOVERY_INTERVAL) * 60 * 1000);
                _RecoveryTimer.Start();
            }
        }

        private void StopRecoveryTimer()
        {
            _RecoveryTimer?.Stop();
        }

        /// <summary>
        /// The _ZipFile check matters because the recovery save reuses the same archive fields;
        /// running during a normal save, read or update would replace and then dispose the caller's
        /// archive.
        /// </summary>
        private void DoRecoverySave()
        {
            //Do not do recovery save if in read only mode, auto recovery is off, recovery file name is empty,
            //there is no save/load event, or if a normal dat file save/load is in progress
            if (_ReadOnly || !_AutoRecovery || _RecoveryFilename == "" || _SaveEvent == null || _ZipFile != null)
                return;
            // Stopped while saving so another tick cannot start during a long save.
            StopRecoveryTimer();

            AppUtils.LogSession("Begin DoRecoverySave file is " + _RecoveryFilename);
            NotificationMgr.PostNotification(new NotificationStatusProgress(-1, StrResources.stSavingRecoveryFile));

            DoRecoverySaveInternal();

            ResetRecoveryTimer();
        }

        /// <summary>
        /// Sets the recovery path and saves to it directly, skipping the guards and the timer
        /// handling of DoRecoverySave.
        /// </summary>
        public void RecoveryFileTest(string filename)
        {
            _RecoveryFilename = filename;
            DoRecoverySaveInternal();
        }

        /// <summary>
        /// Points the shared archive fields at the recovery file so the callback's entry writes go
        /// there; the path is registered only when the callback returns true. Out-of-memory and IO
        /// failures are logged, not rethrown, and finally clears the flag and disposes the archive,
        /// which writes it out.
        /// </summary>
        private void DoRecoverySaveInternal()
        {
            _RecoverySave = true;
            try
            {
                _ZipFileStream = new FileStream(_RecoveryFilename, FileMode.Create);
                _ZipFile = new ZipArchive(_ZipFileStream, ZipArchiveMode.Update);
                if (_SaveEvent(this, true))
                {
                    AddRecoveryFile(_RecoveryFilename);
                    AppUtils.LogSession("Recovery file saved " + _RecoveryFilename);
                    NotificationMgr.PostNotification(new NotificationStatusProgress(-1, StrResources.stRecoveryFileSaved));
                }
            }
            catch (OutOfMemoryException)
            {
                AppUtils.LogError("Not enough memory to save recovery file");
                AppUtils.LogSession("Not enough memory to save recovery file");
            }
            catch (IOException ex)
            {
                AppUtils.LogError("IO exception: " + ex.Message);
                AppUtils.LogSession("IO exception: " + ex.Message);
            }
            finally
            {
                _RecoverySave = false;
                _ZipFile?.Dispose();
                _ZipFile = null;
                _ZipFileStream?.Dispose();
                _ZipFileStream = null;
            }
        }

        /// <summary>
        /// Runs on the form's thread through SynchronizingObject.
        /// </summary>
        private void RecoveryTimerCallback(object sender, ElapsedEventArgs e)
        {
            DoRecoverySave();
        }

        #endregion
    }
}
