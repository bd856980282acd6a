using System;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.Timers;
using System.Threading;
using Calnoza.WinForms;
using QuateLio.Properties;

namespace QuateLio
{

  #region DataFileMgr class

  /// <summary>
  /// Arguments passed into the DataFileMgrSaveEvent event function are DataFileMgr object (self) and
  /// true if recovery file is being saved or false if task file is being saved
  /// </summary>
  public delegate bool DataFileMgrSaveEvent(DataFileMgr sender, bool recoverySave);

  /// <summary>
  /// Provides data file save and recovery file save using zipped XML data files as common data files.
  /// Recovery data saves is enabled by default
  /// </summary>
  public class DataFileMgr
  {
    //---------------------------------------------------------------------------
    // Constants
    //
    public const string PREF_NODENAME = "Recovery";
    public const string PREF_RECOVERY = "RecoveryFiles";
    public const string PREF_RECOVERYINTERVAL = "Interval";
    public const string PREF_MAXCOPIES = "MaxBackupCopies";
    public const string PREF_AUTORECOVERY = "AutoRecovery";
    public const int MIN_RECOVERY_INTERVAL = 5;

    //---------------------------------------------------------------------------
    // Internal data
    //
    private string _Filename = "";
    private bool _ReadOnly;
    private bool _AutoRecovery = true;
    private int _MaxBackupCopies;
    private DataFileMgrSaveEvent _SaveEvent;
    private int _AutoRecoveryPeriod;
    private string _RecoveryFilename;
    private System.Timers.Timer _RecoveryTimer;
    private ZipArchive _ZipFile;
    private FileStream _ZipFileStream;
    private bool _RecoverySave;
    private string _SaveFilename;
    private System.Drawing.Image _Thumbnail;

    //---------------------------------------------------------------------------
    // Public properties
    //
    public string Filename { get { return _Filename; } set { SetFilename(value); } }
    public bool ReadOnly { get { return _ReadOnly; } set { _ReadOnly = value; } }
    public bool AutoRecovery { get { return _AutoRecovery; } set { _AutoRecovery = value; } }
    public int MaxBackupCopies { get { return _MaxBackupCopies; } set { _MaxBackupCopies = value; } }
    public int AutoRecoveryPeriod { get { return _AutoRecoveryPeriod; } set { SetAutoRecoveryPeriod(value); } }
    public DataFileMgrSaveEvent SaveEvent { get { return _SaveEvent; } set { _SaveEvent = value; } }
    public bool RecoverySave { get { return _RecoverySave; } }
    public System.Drawing.Image Thumbnail { get { return _Thumbnail; } set { _Thumbnail = value; } }

    #region Public interface

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="syncForm">Form object to use for synchronizing threads</param>
    public DataFileMgr(System.Windows.Forms.Form syncForm)
    {
      _Filename = "";
      ReadPreferences();
      _RecoveryFilename = Path.GetTempFileName();
      _ZipFile = null;
      _RecoveryTimer = new System.Timers.Timer(Convert.ToDouble(Math.Max(_AutoRecoveryPeriod, MIN_RECOVERY_INTERVAL) * 60 * 1000));
      _RecoveryTimer.SynchronizingObject = syncForm;
      _RecoveryTimer.Elapsed += new ElapsedEventHandler(RecoveryTimerCallback);
      _RecoveryTimer.Start();
  #if !NivelPadrao
      Calnoza.WinForms.AppUtils.LogSession(string.Format("DataFileMgr started AutoRecovery {0} interval {1} max backup files {2}", 
          _AutoRecovery, _AutoRecoveryPeriod, _MaxBackupCopies));
  #endif
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="syncForm">Form object to use for synchronizing threads</param>
    /// <param name="autoRecovery">Set true to enable periodic recovery files during editing</param>
    /// <param name="recoveryInterval">Time interval between recovery file saves, must be greater than 5 minutes</param>
    /// <param name="maxBackups">Maximum number of backup copies to save, 0 to disable making file backups</param>
    /// <param name="saveFile">Event fired when file is to be saved. Return true if the save was ok</param>
    public DataFileMgr(System.Windows.Forms.Form syncForm, bool autoRecovery, int recoveryInterval, int maxBackups, DataFileMgrSaveEvent saveFile) : this(syncForm)
    {
      _AutoRecovery = autoRecovery;
      _MaxBackupCopies = maxBackups;
      _SaveEvent = saveFile;
      _AutoRecoveryPeriod = recoveryInterval;
      _RecoveryTimer.Interval = Convert.ToDouble(Math.Max(_AutoRecoveryPeriod, MIN_RECOVERY_INTERVAL) * 60 * 1000);
  #if !NivelPadrao
      Calnoza.WinForms.AppUtils.LogSession(string.Format("Updated DataFileMgr AutoRecovery {0} interval {1} max backup files {2}", 
          _AutoRecovery, _AutoRecoveryPeriod, _MaxBackupCopies));
  #endif
    }

    /// <summary>
    /// Constructor with the event fired when the file is to be saved; recovery settings come from
    /// the preferences.
    /// </summary>
    public DataFileMgr(System.Windows.Forms.Form syncForm, DataFileMgrSaveEvent saveFile) : this(syncForm)
    {
      _SaveEvent = saveFile;
    }

    /// <summary>
    /// Saves the document: opens the file, fires the save event and closes the file.
    /// </summary>
    /// <param name="template">True if the file name should not be assigned (template editor)</param>
    public void SaveFile(bool template)
    {
      if (BeginSave(template) && _SaveEvent != null)
        _SaveEvent(this, false);
      EndSave(template);
    }

    /// <summary>
    /// Check for recovery file at application start, to avoid getting multiple notification for the
    /// same file, it is better to check preferences and do this only when there is at least one
    /// file available. It is a static function so it can be called before the DataFileMgr is created.
    /// </summary>
    /// <returns>List of recovery filenames, empty if none available</returns>
    public static List<string> CheckForRecovery()
    {
      return RecoveryFiles();
    }

    /// <summary>
    /// Clear the recoveryfile without tanking to make a copy
    /// </summary>
    public void ClearRecoveryFile()
    {
      RemoveRecoveryFile(_RecoveryFilename);
    }

    /// <summary>
    /// The file is being closed without saving
    /// </summary>
    public void CloseFile()
    {
      StopRecoveryTimer();
      RemoveRecoveryFile(_RecoveryFilename);
    }

    /// <summary>
    /// Force a recovery file save. Used when the shutdown dialog is cancelled by anpother application.
    /// </summary>
    public void ForceRecoveryFileSave()
    {
      DoRecoverySave();
    }

    #endregion

    #region Save processing

    /// <summary>
    /// Begin a save to zip file, this will create a new file or overwrite an existing one. Note that this
    /// will wait for any current recovery file saves to finish before starting the save.
    /// </summary>
    /// <param name="template">True if the file name should not be assigned (template editor)</param>
    /// <returns>True if the file is successfully opened for saving</returns>
    public bool BeginSave(bool template)
    {
      if (_ReadOnly) return false;
      // Stop autosave while saving
      StopRecoveryTimer();

      // Save a backup copy
      if (!template && (_MaxBackupCopies > 0) && File.Exists(_Filename))
      {
        try
        {
          if (File.Exists(_Filename + "." + _MaxBackupCopies.ToString("d3"))) File.Delete(_Filename + "." + _MaxBackupCopies.ToString("d3"));
          for (int c = _MaxBackupCopies - 1; c > 0; c--)
            if (File.Exists(_Filename + "." + c.ToString("d3"))) File.Move(_Filename + "." + c.ToString("d3"), _Filename + "." + (c + 1).ToString("d3"));
          if (File.Exists(_Filename)) File.Move(_Filename, _Filename + ".001");
        }
        catch { /* Ignore errors in saving backup files */ }
      }

      // Just wait here until we are not saving recovery files
      while (_RecoverySave)
      {
        System.Threading.Thread.Sleep(0);
      }

      // Save the file
      _ZipFileStream = new FileStream(_Filename, FileMode.Create, FileAccess.ReadWrite);
      _ZipFile = new ZipArchive(_ZipFileStream, ZipArchiveMode.Update);
      _RecoverySave = false;
      _SaveFilename = _Filename;
      return true;
    }

    /// <summary>
    /// Begin a save to an existing zip file, this will open an existing zip file and add to it.
    /// Note that this will wait for any current recovery file saves to finish before starting the save.
    /// </summary>
    /// <param name="template">True if the file name should not be assigned (template editor)</param>
    /// <returns>True if the file is successfully opened for saving</returns>
    public bool BeginSaveExisting(bool template)
    {
      if (_ReadOnly) return false;
      // Stop autosave while saving
      StopRecoveryTimer();

      // Save a backup copy
      if (!template && (_MaxBackupCopies > 0) && File.Exists(_Filename))
      {
        // Save a backup copy
        if (File.Exists(_Filename + "." + _MaxBackupCopies.ToString("d3"))) File.Delete(_Filename + "." + _MaxBackupCopies.ToString("d3"));
        for (int c = _MaxBackupCopies - 1; c > 0; c--)
          if (File.Exists(_Filename + "." + c.ToString("d3"))) File.Move(_Filename + "." + c.ToString("d3"), _Filename + "." + (c + 1).ToString("d3"));
        if (File.Exists(_Filename)) File.Copy(_Filename, _Filename + ".001");
      }

      // Save the file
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
      _SaveFilename = _Filename;
      return true;
    }

    /// <summary>
    /// Rotate backup copies only
    /// </summary>
    public void PushBackupCopy()
    {
      if ((_MaxBackupCopies > 0) && File.Exists(_Filename))
      {
        // Save a backup copy
        if (File.Exists(_Filename + "." + _MaxBackupCopies.ToString("d3"))) File.Delete(_Filename + "." + _MaxBackupCopies.ToString("d3"));
        for (int c = _MaxBackupCopies - 1; c > 0; c--)
          if (File.Exists(_Filename + "." + c.ToString("d3"))) File.Move(_Filename + "." + c.ToString("d3"), _Filename + "." + (c + 1).ToString("d3"));
        if (File.Exists(_Filename)) File.Copy(_Filename, _Filename + ".001");
      }
    }

    /// <summary>
    /// End the file save and release any resources held
    /// </summary>
    /// <returns>False if the file is read only</returns>
    public bool EndSave(bool template)
    {
      if (_ReadOnly) return false;


      try
      {
        if (_ZipFile != null) _ZipFile.Dispose();
        if (_ZipFileStream != null) _ZipFileStream.Dispose();
      }
      finally
      {
        _ZipFile = null;
        _ZipFileStream = null;
      }

      // This was a successful manual save so there is not an unsaved recovery file anymore
      if (!template) RemoveRecoveryFile(_RecoveryFilename);

      ResetRecoveryTimer();

      return true;
    }

    #endregion

    #region Read processing

    /// <summary>
    /// Begin reading a zip file
    /// </summary>
    public void BeginRead()
    {
      StopRecoveryTimer();
      _ReadOnly = !Calnoza.Utils.CalnozaUtils.IsFileWritable(_Filename);
      _ZipFileStream = new FileStream(_Filename, FileMode.Open, FileAccess.Read);
      _ZipFile = new ZipArchive(_ZipFileStream, ZipArchiveMode.Read);
    }

    /// <summary>
    /// End the read and release any resources held
    /// </summary>
    public void EndRead()
    {
      try
      {
        _ZipFileStream.Close();
        if (_ZipFile != null) _ZipFile.Dispose();
        if (_ZipFileStream != null) _ZipFileStream.Dispose();
      }
      catch { }
      finally
      {
        _ZipFile = null;
        _ZipFileStream = null;
      }
      ResetRecoveryTimer();
    }

    #endregion

    #region File Update processing

    /// <summary>
    /// Begin updating a zip file
    /// </summary>
    /// <returns>True if the file is successfully opened for updating</returns>
    public bool BeginUpdate()
    {
      if (_ReadOnly) return false;
      // Stop autosave while saving
      StopRecoveryTimer();

      // Save the file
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
      _SaveFilename = _Filename;
      return true;
    }

    /// <summary>
    /// End the update and release any resources held
    /// </summary>
    /// <returns>False if the file is read only</returns>
    public bool EndUpdate()
    {
      if (_ReadOnly) return false;
      if (_ZipFile == null) throw new InvalidOperationException("DataFileMgr.GetStream zip file is not open");

      // Close the file
      _ZipFile.Dispose();
      _ZipFile = null;
      ResetRecoveryTimer();

      return true;
    }
    #endregion

    #region Stream functions

    /// <summary>
    /// Get a stream with a specified name from a zip file. The zip file must be opened with BeginSave
    /// </summary>
    /// <param name="aname">Stream name</param>
    /// <returns>Stream contained in the zip file or null if stream is not found</returns>
    public MemoryStream GetStream(string aname)
    {
      if (_ZipFile == null) throw new InvalidOperationException("DataFileMgr.GetStream zip file is not open");
      ZipArchiveEntry e = _ZipFile.GetEntry(aname);
      if (e == null) return null;
      MemoryStream s = new MemoryStream();
      using (Stream f = e.Open())
        f.CopyTo(s);
      s.Position = 0;
      return s;
    }

    public System.Drawing.Bitmap GetBitmapFromFile(string aname)
    {
      using (FileStream zipToOpen = new FileStream(_Filename, FileMode.Open, FileAccess.Read))
      {
        using (ZipArchive z = new ZipArchive(zipToOpen, ZipArchiveMode.Read))
        {
          ZipArchiveEntry e = z.GetEntry(aname);
          if (e == null) return null;

          using (var ms = new System.IO.MemoryStream())
          {
            Stream f = e.Open();
            f.CopyTo(ms);
            ms.Position = 0;
            using (var bmp = new System.Drawing.Bitmap(ms))
              return new System.Drawing.Bitmap(bmp);
          }
        }
      }
    }


    /// <summary>
    /// Get a stream with a specified name from the zip file specified by Filename.
    /// </summary>
    /// <param name="aname">Stream name</param>
    /// <returns>Stream contained in the zip file or null if stream is not found</returns>
    public MemoryStream GetStreamFromFile(string aname)
    {
      return GetStreamFromFile(Filename, aname);
    }

    /// <summary>
    /// Get a stream with a specified name from a named zip file. This is a static method that does not require
    /// a DataFileMgr object to be associated with the zip file.
    /// </summary>
    /// <param name="aname">Stream name</param>
    /// <returns>Stream contained in the zip file or null if stream is not found</returns>
    public static MemoryStream GetStreamFromFile(string filename, string aname)
    {
      using (FileStream zipToOpen = new FileStream(filename, FileMode.Open, FileAccess.Read))
      {
        using (ZipArchive z = new ZipArchive(zipToOpen, ZipArchiveMode.Read))
        {
          ZipArchiveEntry e = z.GetEntry(aname);
          if (e == null) return null;
          MemoryStream s = new MemoryStream();
          Stream f = e.Open();
          f.CopyTo(s);
          s.Position = 0;
          return s;
        }
      }
    }

    /// <summary>
    /// Check for the existance of the file set as the filename for this DataFileMgr
    /// </summary>
    /// <returns></returns>
    public bool FileExists()
    {
      return File.Exists(_Filename);
    }
    public virtual bool IsFileAvailable()
    {
      FileInfo fi = new FileInfo(_Filename);
      FileStream fs = null;

      try
      {
        fs = fi.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
      }
      catch (IOException)
      {
        return false;
      }
      finally
      {
        if (fs != null)
          fs.Close();
      }
      return true;
    }

    /// <summary>
    /// Check for the existance of a named stream in the named zip file.
    /// </summary>
    /// <param name="filename"></param>
    /// <param name="streamName"></param>
    /// <returns></returns>
    public static bool StreamExists(string filename, string streamName)
    {
      try
      {
        using (FileStream zipToOpen = new FileStream(filename, FileMode.Open, FileAccess.Read))
        {
          using (ZipArchive z = new ZipArchive(zipToOpen, ZipArchiveMode.Read))
          {
            ZipArchiveEntry e = z.GetEntry(streamName);
            return (e != null);
          }
        }
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Iterate through files within a given folder withen a zip file for the given matching string.
    /// </summary>
    /// <param name="filename"></param>
    /// <param name="folderName"></param>
    /// <param name="matching"></param>
    /// <returns></returns>
    public IEnumerable<MemoryStream> IterateFolderFiles(string filename, string folderName, string matching)
    {
      using (FileStream zipToOpen = new FileStream(filename, FileMode.Open, FileAccess.Read))
      {
        using (ZipArchive z = new ZipArchive(zipToOpen, ZipArchiveMode.Read))
        {
          foreach (ZipArchiveEntry e in z.Entries)
          {
            if (e.FullName.EndsWith(folderName + "/" + matching))
            {
              Stream stream = e.Open();
              using (var ms = new MemoryStream())
              {
                stream.CopyTo(ms);
                ms.Position = 0;
                yield return ms;
              }
            }
          }
        }
      }
    }

    public FileStream GetFileStream(string aname)
    {
      if (_ZipFile == null) throw new InvalidOperationException("DataFileMgr.GetStream zip file is not open");
      ZipArchiveEntry e = _ZipFile.GetEntry(aname);
      if (e == null) return null;
      FileStream s = new FileStream(Path.GetTempFileName(), FileMode.Create);
      Stream f = e.Open();
      f.CopyTo(s);
      s.Position = 0;
      return s;
    }

    public static void AddEntry(ZipArchive zipFile, string aname, Stream stream)
    {
      ZipArchiveEntry e = zipFile.CreateEntry(aname);
      using (Stream f = e.Open())
      {
        stream.CopyTo(f);
      }
    }

    /// <summary>
    /// Save a named stream to the zip file. BeginSave() or BeginSaveExisting() must have been 
    /// called first.
    /// </summary>
    /// <param name="aname">Stream name</param>
    /// <param name="stream">Stream</param>
    public void SaveStream(string aname, Stream stream)
    {
      if (_ZipFile == null) throw new InvalidOperationException("DataFileMgr.SaveStream zip file is not open");
      ZipArchiveEntry e = _ZipFile.CreateEntry(aname);
      using (Stream f = e.Open())
      {
        stream.CopyTo(f);
      }
    }

    /// <summary>
    /// Update a named stream in the update file. BeginSave() or BeginUpdate() must have been 
    /// called first.
    /// </summary>
    /// <param name="aname">Stream name</param>
    /// <param name="stream">Stream</param>
    public void UpdateStream(string aname, Stream stream)
    {
      if (_ZipFile == null) throw new InvalidOperationException("DataFileMgr.SaveStream zip file is not open");
      ZipArchiveEntry e = _ZipFile.GetEntry(aname);
      while (e != null)
      {
        e?.Delete();
        e = _ZipFile.GetEntry(aname);
      }
      e = _ZipFile.CreateEntry(aname);
      using (Stream f = e.Open())
      {
        stream.CopyTo(f);
      }
    }

    /// <summary>
    /// Update a named stream in the update file. BeginSave() or BeginUpdate() must have been 
    /// called first.
    /// </summary>
    /// <param name="aname">Stream name</param>
    /// <param name="stream">Stream</param>
    public static void UpdateStream(ZipArchive zipFile, string aname, Stream stream)
    {
      ZipArchiveEntry e = zipFile.GetEntry(aname);
      e?.Delete();
      e = zipFile.CreateEntry(aname);
      using (Stream f = e.Open())
      {
        stream.CopyTo(f);
      }
    }

    /// <summary>
    /// Update a named stream in the update file. BeginSave() or BeginUpdate() must have been 
    /// called first.
    /// </summary>
    /// <param name="aname">Stream name</param>
    /// <param name="stream">Stream</param>
    public static void UpdateStream(string filename, string aname, Stream stream)
    {
      using (FileStream zipToOpen = new FileStream(filename, FileMode.Open))
      {
        using (ZipArchive z = new ZipArchive(zipToOpen, ZipArchiveMode.Update))
        {
          ZipArchiveEntry e = z.GetEntry(aname);
          e?.Delete();
          e = z.CreateEntry(aname);
          using (Stream f = e.Open())
          {
            stream.CopyTo(f);
          }
        }
      }
    }

    /// <summary>
    /// Remove a file from the zipped file
    /// </summary>
    /// <param name="aname"></param>
    public void RemoveStream(string aname)
    {
      if (_ZipFile == null) throw new InvalidOperationException("DataFileMgr.SaveStream zip file is not open");
      ZipArchiveEntry e = _ZipFile.GetEntry(aname);
      e?.Delete();
    }

    #endregion

    #region Static functions

    /// <summary>
    /// Remove a recovery file from the recovery file list
    /// </summary>
    /// <param name="filename">Full path and name of the recovery file</param>
    public static void RemoveRecoveryFile(string filename)
    {
      if (filename == "") return;
      List<string> flist = RecoveryFiles();
      if (flist.Contains(filename)) flist.Remove(filename);
      if (File.Exists(filename)) File.Delete(filename);
      SaveRecoveryFiles(flist);
    }

    #endregion

    #region Internal functions


    /// <summary>
    /// Read preferences, called by the constructor
    /// </summary>
    public void ReadPreferences()
    {
      _AutoRecovery = Calnoza.Utils.IO.PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_AUTORECOVERY, true);
      SetAutoRecoveryPeriod(Calnoza.Utils.IO.PreferenceMgr.UserData.asInteger(PREF_NODENAME + "/" + PREF_RECOVERYINTERVAL, MIN_RECOVERY_INTERVAL));
      _MaxBackupCopies = Calnoza.Utils.IO.PreferenceMgr.UserData.asInteger(PREF_NODENAME + "/" + PREF_MAXCOPIES, 5);
    }

    /// <summary>
    /// Setting the filename also sets the recovery file name. Throws an exception if a null string is assigned
    /// </summary>
    /// <param name="filename"></param>
    private void SetFilename(string filename)
    {
      if (filename == null) throw new ArgumentException("DatFileMgr.SetFilename filename is null!");
      _Filename = filename;
      #if !NivelPadrao
        Calnoza.WinForms.AppUtils.LogSession($"DataFileMgr filename {_Filename}");
      #endif
        if (_RecoveryFilename != "") RemoveRecoveryFile(_RecoveryFilename);
      if (_Filename == "") _RecoveryFilename = Path.GetTempFileName();
      else _RecoveryFilename = Path.GetTempPath() + "$" + Path.ChangeExtension(Path.GetFileName(_Filename), ".tmp");
      #if !NivelPadrao
        AppUtils.LogSession($"DataFileMgr recovery filename {_RecoveryFilename}");
      #endif
        _ReadOnly = false;
    }

    /// <summary>
    /// Retrieve list of available recovery files
    /// </summary>
    /// <returns>List of recovery filenames, empty if none available</returns>
    private static List<string> RecoveryFiles()
    {
      string flist = Calnoza.Utils.IO.PreferenceMgr.UserData.asString(PREF_NODENAME + "/" + PREF_RECOVERY, "");
      string[] fnames = flist.Split('|');
      // Only keep files that still exist
      List<string> rf = new List<string>();
      foreach (string f in fnames)
      {
        if (File.Exists(f))
        {
          rf.Add(f);
          #if !NivelPadrao
            AppUtils.LogSession($"DataFileMgr recovery file found {f}");
          #endif
        }
      }
      return rf;
    }

    /// <summary>
    /// Add a recovery file to the recovery file list
    /// </summary>
    /// <param name="filename">Full path and name of the recovery file</param>
    private static void AddRecoveryFile(string filename)
    {
      if ((filename == "") || !File.Exists(filename)) return;
      List<string> flist = RecoveryFiles();
      if (!flist.Contains(filename)) flist.Insert(0, filename);
      SaveRecoveryFiles(flist);
    }

    /// <summary>
    /// Save a list of recovery files
    /// </summary>
    /// <param name="filenames"></param>
    private static void SaveRecoveryFiles(List<string> filenames)
    {
      string flist = "";
      if (filenames.Count > 0)
      {
        flist = filenames[0];
        for (int c = 1; c < filenames.Count; c++)
        {
          flist += "|" + filenames[c];
        }
      }

      Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue(PREF_NODENAME + "/" + PREF_RECOVERY, flist);
      Calnoza.Utils.IO.PreferenceMgr.UpdateStore(Calnoza.Utils.IO.PreferenceMgr.UserData.NavigatePath(PREF_NODENAME).PathString);
    }

    /// <summary>
    /// Set the auto recovery period and start the recovery timer
    /// </summary>
    /// <param name="value"></param>
    private void SetAutoRecoveryPeriod(int value)
    {
      _AutoRecoveryPeriod = value;
      if (_AutoRecoveryPeriod == 0)
      {
        StopRecoveryTimer();
      }
      else
      {
        ResetRecoveryTimer();
      }
    }

    /// <summary>
    /// Reset the recovery timer if recovery is enabled, not called from an elapsed event
    /// </summary>
    private void ResetRecoveryTimer()
    {
      if ((_AutoRecoveryPeriod > 0) && (_RecoveryTimer != null))
      {
        _RecoveryTimer.Interval = Convert.ToDouble(Math.Max(_AutoRecoveryPeriod, MIN_RECOVERY_INTERVAL) * 60 * 1000);
        _RecoveryTimer.Start();
      }
    }

    /// <summary>
    /// Stop the recovery timer, not called from an elapsed event
    /// </summary>
    private void StopRecoveryTimer()
    {
      if (_RecoveryTimer != null) _RecoveryTimer.Stop();
    }

    /// <summary>
    /// Do a save of the recovery file
    /// </summary>
    private void DoRecoverySave()
    {
      if (_ReadOnly || !_AutoRecovery || (_RecoveryFilename == "") || (_SaveEvent == null) || (_ZipFile != null)) return;
      StopRecoveryTimer();
  #if !NivelPadrao
      AppUtils.LogSession($"Begin DoRecoverySave file is {_RecoveryFilename}");
  #endif
      NotificationMgr.PostNotification(new NotificationStatusProgress(-1.0, StrResources.stSavingRecoveryFile));
      DoRecoverySaveInternal();
      ResetRecoveryTimer();
    }

    public void RecoveryFileTest(string filename)
    {
      _RecoveryFilename = filename;
      DoRecoverySaveInternal();
    }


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
  #if !NivelPadrao
          AppUtils.LogSession("Recovery file saved " + _RecoveryFilename);
          NotificationMgr.PostNotification(new NotificationStatusProgress(-1.0, StrResources.stRecoveryFileSaved));
  #endif
        }
      }
      catch (OutOfMemoryException)
      {
  #if !NivelPadrao
        AppUtils.LogError("Not enough memory to save recovery file");
        AppUtils.LogSession("Not enough memory to save recovery file");
  #endif
      }
      catch (IOException e)
      {
  #if !NivelPadrao
        AppUtils.LogError("IO exception: " + e.Message);
        AppUtils.LogSession("IO exception: " + e.Message);
  #endif
      }
      finally
      {
        _RecoverySave = false;
        if (_ZipFile != null) _ZipFile.Dispose();
        _ZipFile = null;
        if (_ZipFileStream != null) _ZipFileStream.Dispose();
        _ZipFileStream = null;
      }
    }

    /// <summary>
    /// Recovery timer elapsed event handler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void RecoveryTimerCallback(object sender, ElapsedEventArgs e)
    {
      // Save a recovery file
      DoRecoverySave();
    }

    #endregion
  }

  #endregion
}
