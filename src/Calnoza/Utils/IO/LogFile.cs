/*
 * Appends timestamped lines to a log file and to a separate session file in one folder, each
 * guarded by a named system mutex so that threads and processes writing the same file take turns.
 * Log drops messages above DiagnosticLevel, except errors, and rolls the file into numbered
 * backups once it grows past MaxFileSize. BeginSession moves the previous session file aside so
 * each session starts a new one. A lazily created singleton is reached through the static
 * Initialize, Add and AddSession methods, while separate instances can be built with the public
 * constructors. Helpers open the folder or a file in a viewer and keep an in-memory list of
 * strings.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using System.IO;
using System.Diagnostics;
using Calnoza.Utils.Properties;

namespace Calnoza.Utils.IO
{
  /// <summary>
  /// Dispose always flushes and then calls the base with disposing false, whether it was called
  /// from Dispose or a finalizer.
  /// </summary>
  public class NoCloseStreamWriter : StreamWriter
  {
    public NoCloseStreamWriter(System.IO.Stream stream, System.Text.Encoding encoding)
      : base(stream, encoding)
    {
    }

    protected override void Dispose(bool disposing)
    {
      this.Flush();
      base.Dispose(false);
    }
  }

  public class LogFile
  {
    /// <summary>
    /// Both names are prefixes: the file name is appended, so each log or session file name gets
    /// its own mutex; the Global prefix makes the name visible across all Windows sessions.
    /// </summary>
    public const string LOGFILE_MUTEX = @"Global\{B5C3D04F-C4B6-42fc-A4A1-E214A0611068}";
    public const string SESSION_MUTEX = @"Global\{9DCA573C-C1B9-4990-8031-229837FEECFC}";
    private string _SessionFilename = "Session.log";
    private string _SessionBackup = "Session.prev.log";
    private string _FileName = "";
    private string _FilePath = "";

    private LogLevel _DiagnosticLevel;

    /// <summary>
    /// Threshold in bytes, compared with the file length; zero or a negative value turns rollover
    /// off.
    /// </summary>
    private int _MaxFileSize = 500000;
    /// <summary>
    /// Highest backup number kept: with 5, backups .001 to .005 survive and the one that would
    /// become .006 is deleted.
    /// </summary>
    private int _MaxFiles = 5;
    /// <summary>
    /// Held in memory only; nothing in this class writes it to disk.
    /// </summary>
    List<string> _ActiveLog = new List<string>();

    public static LogFile Instance
    {
      get { return Nested.LogFile; }
    }

    /// <summary>
    /// Used only by Nested for the singleton; path and name stay empty until an Initialize overload
    /// sets them.
    /// </summary>
    private LogFile()
    {
    }

    public LogFile(string aFileName, WindowsConstants.CSIDL SpecialFolder, string company, string product, string version)
    {
      // The trailing separator lets later code join the folder and a file name by plain
      // concatenation.
      _FilePath = CalnozaUtils.ApplicationDataFolderPath((int)SpecialFolder, company, product, version);
      _FileName = Path.GetFileName(aFileName);
      CheckTrailingBackslash();
    }

    public LogFile(string aFileName)
    {
      FileName = aFileName;
    }

    /// <summary>
    /// Copies name, path and level only; size limits return to their defaults and the ActiveLog
    /// list starts empty.
    /// </summary>
    public LogFile(LogFile aLogger)
    {
      _FileName = aLogger._FileName;
      _FilePath = aLogger._FilePath;
      _DiagnosticLevel = aLogger._DiagnosticLevel;
    }

    public string FileName
    {
      get { return _FileName; }
      set { 
        // A relative name resolves against the current directory; for example logs\app.log gives
        // the name app.log and a folder ending in logs plus a separator, which is created at once.
        string _path = Path.GetFullPath(value);
        _FileName = Path.GetFileName(_path);
        _FilePath = Path.GetDirectoryName(_path);
        CheckTrailingBackslash();
        Directory.CreateDirectory(_FilePath);
      }
    }

    public LogLevel DiagnosticLevel
    {
      get { return _DiagnosticLevel; }
      set { _DiagnosticLevel = value; }
    }

    public int MaxFileSize
    {
      get { return _MaxFileSize; }
      set { _MaxFileSize = value; }
    }

    public int MaxFiles
    {
      get { return _MaxFiles; }
      set { _MaxFiles = value; }
    }

    public List<string> ActiveLog
    {
      get { return _ActiveLog; }
    }

    /// <summary>
    /// On a never-configured singleton the path is empty, Directory.Exists returns false, and no
    /// session file is moved.
    /// </summary>
    public static void Initialize()
    {
      Instance.BeginSession();
    }

    public static void Initialize(string aFileName, WindowsConstants.CSIDL specialFolder, string company, string product, string version)
    {
      // Unlike the FileName setter, the folder is not created here; Log and SessionLog create it
      // when they first write.
      Instance._FilePath = CalnozaUtils.ApplicationDataFolderPath((int)specialFolder, company, product, version);
      Instance._FileName = Path.GetFileName(aFileName);
      Instance.CheckTrailingBackslash();
      Instance.BeginSession();
    }

    public static void Initialize(string aFileName, WindowsConstants.CSIDL specialFolder, string company, string product)
    {
      Instance._FilePath = CalnozaUtils.ApplicationDataFolderPath((int)specialFolder, company, product, "");
      Instance._FileName = Path.GetFileName(aFileName);
      Instance.CheckTrailingBackslash();
      Instance.BeginSession();
    }

    public string FullName()
    {
      // Empty only while both parts are unset, which Log and OpenFile treat as "not configured".
      return _FilePath + _FileName;
    }

    public string SessionName()
    {
      return _FilePath + _SessionFilename;
    }

    public static void Add(LogLevel Level, string s)
    {
      Instance.Log(Level, s);
    }

    public static void AddSession(string s)
    {
      Instance.SessionLog(s);
    }

    public static string TypeToStr(LogLevel level)
    {
      switch (level)
      {
        case LogLevel.Debug: return "DEBUG";
        case LogLevel.Error: return "ERROR";
        case LogLevel.Exception: return "EXCEPTION";
        case LogLevel.Information: return "INFO";
        case LogLevel.Warning: return "WARNING";
        // Any other level gives an empty type column.
        default: return "";
      }
    }

    public void Log(LogLevel Level, string s)
    {
      // An unconfigured logger silently ignores messages.
      if (FullName() == "") return;

      // A message is dropped when its enum value is larger than DiagnosticLevel; Error is written
      // at any setting.
      if (Level > DiagnosticLevel && Level != LogLevel.Error) return;

      // Every exception, whether from the mutex, the folder or the rollover, is swallowed, so
      // logging never throws to the caller.
      try
      {
        using (Mutex mutex = new Mutex(false, LOGFILE_MUTEX + _FileName))
        {
          bool result = false;
          try
          {
            try
            {
              // Waits at most five seconds; on timeout the message is lost and nothing is
              // released.
              result = mutex.WaitOne(TimeSpan.FromSeconds(5), false);
            }
            catch (AbandonedMutexException)
            {
              // The mutex was abandoned because the process that owned it exited.
              // We can still proceed.
              result = true;
            }
            if (!result) return;

            // make sure directory exists
            if (!Directory.Exists(_FilePath))
            {
              DirectoryInfo info = Directory.CreateDirectory(_FilePath);
              if (!info.Exists) return;
            }

            // check if we should roll over this file
            if (File.Exists(_FilePath + FileName))
            {
              FileInfo info = new FileInfo(_FilePath + _FileName);
              // The size check runs before the write, so the message that crosses the limit still
              // goes to the old file and the next one starts a new file.
              if (_MaxFileSize > 0 && info != null && info.Length > _MaxFileSize)
                RollOverFile(_FileName);
            }

            WriteToFile(_FileName, TypeToStr(Level), s);
          }
          finally
          {
            if (result) mutex.ReleaseMutex();
          }
        }
      }
      catch (Exception)
      { }
    }

    public void SessionLog(string s)
    {
      try
      {
        // The session file needs only the folder, not a configured log file name.
        if (_FilePath == "") return;
        using (Mutex mutex = new Mutex(false, SESSION_MUTEX + _SessionFilename))
        {
          bool result = false;
          try
          {
            try
            {
              result = mutex.WaitOne(TimeSpan.FromSeconds(5), false);
            }
            catch (AbandonedMutexException)
            {
              // The mutex was abandoned because the process that owned it exited.
              // We can still proceed.
              result = true;
            }
            if (!result) return;

            // make sure directory exists
            if (!Directory.Exists(_FilePath))
            {
              DirectoryInfo info = Directory.CreateDirectory(_FilePath);
              if (!info.Exists) return;
            }

            // An empty type still takes the ten-character padded column, keeping session lines
            // aligned with the log format.
            WriteToFile(_SessionFilename, "", s);
          }
          finally
          {
            if (result) mutex.ReleaseMutex();
          }
        }
      }
      catch (Exception)
      { }
    }
    /// <summary>
    /// Runs while Log holds the file's mutex, so the renames cannot race with another writer of
    /// that file.
    /// </summary>
    private void RollOverFile(string file)
    {
      if (!File.Exists(_FilePath + file)) return;

      string f = Path.GetFileNameWithoutExtension(file);
      // The pattern matches the live file, its numbered backups and any other file sharing the
      // base name; files whose last suffix is not a number are skipped below.
      string[] fileList = Directory.GetFiles(_FilePath, f + ".*");

      string newName;
      // Sorts the paths in descending text order so the highest backup is renamed first; for
      // example .004 moves to .005 before .003 takes .004, avoiding a clash, and three-digit
      // suffixes make text order match numeric order.
      for (int i = 0; i < fileList.Length - 1; i++)
      {
        for (int j = i + 1; j < fileList.Length; j++)
        {
          if (string.Compare(fileList[j], fileList[i]) > 0)
          {
            string lowerPath = fileList[i];
            fileList[i] = fileList[j];
            fileList[j] = lowerPath;
          }
        }
      }
      foreach (string iFile in fileList)
      {
        // Backups replace the extension, so app.003 yields app, and app.log yields app as well.
        newName = Path.GetFileNameWithoutExtension(iFile);
        int index = iFile.LastIndexOf('.');
        if (index >= 0)
        {
          string suffix = iFile.Substring(index + 1);
          int backupNumber = 1;
          if (Int32.TryParse(suffix, out backupNumber))
          {
            if (backupNumber >= _MaxFiles)
              File.Delete(iFile);
            else
            {
              // For example with MaxFiles 5, app.004 becomes app.005, while app.005 was already
              // deleted above.
              suffix = string.Format(".{0:D3}", backupNumber + 1);
              newName += suffix;
              File.Move(iFile, _FilePath + newName);
            }
          }
        }
      }
      newName = Path.GetFileNameWithoutExtension(_FilePath + file);
      // The live file takes the .001 slot freed by the renames, so app.log becomes app.001.
      File.Move(_FilePath + file, _FilePath + newName + ".001");
    }

    private void WriteToFile(string fileName, string logType, string s)
    {
      try
      {
        StreamWriter sw;
        if (!File.Exists(_FilePath + fileName))
          sw = new StreamWriter(_FilePath + fileName);
        else
          sw = File.AppendText(_FilePath + fileName);
        using (sw)
        {
          // Each line holds the local time with milliseconds, the type padded to ten characters,
          // and the message; INFO is followed by six spaces.
          sw.WriteLine(string.Format("{0:yyyy/MM/dd HH:mm:ss.fff} {1,-10} {2}",
            DateTime.Now, logType, s));
          sw.Close();
        }
      }
      catch (Exception)
      { }
    }

    /// <summary>
    /// The folder path itself is started as the process and the argument is passed as given; the
    /// folder is not created first.
    /// </summary>
    public void OpenFolder()
    {
      Process process = new Process();
      process.EnableRaisingEvents = false;
      process.StartInfo.FileName = _FilePath;
      process.StartInfo.Arguments = "OPEN";
      process.Start();
    }

    public void OpenFile()
    {
      // Only checks that a name is configured, not that the file exists.
      if (FullName() == "")
      {
        MessageBox.Show(StrResources.stLogFileNotExist, StrResources.stWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      Process process = new Process();
      process.EnableRaisingEvents = false;
      process.StartInfo.FileName = TextViewer.Program;
      // Quotes keep paths with spaces as one argument.
      process.StartInfo.Arguments = "\"" + FullName() + "\"";
      process.Start();
    }

    public void OpenSessionFile()
    {
      // Unlike OpenFile, only the folder has to be set.
      if (_FilePath == "")
      {
        MessageBox.Show(StrResources.stLogFileNotExist, StrResources.stWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      Process process = new Process();
      process.EnableRaisingEvents = false;
      process.StartInfo.FileName = TextViewer.Program;
      process.StartInfo.Arguments = "\"" + _FilePath + _SessionFilename + "\"";
      process.Start();
    }

    public void ClearActiveLog()
    {
      _ActiveLog.Clear();
    }

    public void AddActiveLog(string s)
    {
      _ActiveLog.Add(s);
    }

    private void CheckTrailingBackslash()
    {
      if (!_FilePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
        _FilePath += System.IO.Path.DirectorySeparatorChar.ToString();
    }

    /// <summary>
    /// Deletes the old backup and renames the current session file to it, so exactly one previous
    /// session is kept; File.Delete does not fail when the backup is missing.
    /// </summary>
    private void BeginSession()
    {
      try
      {
        using (Mutex mutex = new Mutex(false, SESSION_MUTEX + _SessionFilename))
        {
          bool result = false;
          try
          {
            try
            {
              result = mutex.WaitOne(TimeSpan.FromSeconds(5), false);
            }
            catch (AbandonedMutexException)
            {
              // The mutex was abandoned because the process that owned it exited.
              // We can still proceed.
              result = true;
            }
            if (!result) return;

            if (Directory.Exists(_FilePath))
            {
              File.Delete(_FilePath + _SessionBackup);
              if (File.Exists(_FilePath + _SessionFilename))
                File.Move(_FilePath + _SessionFilename, _FilePath + _SessionBackup);
            }
          }
          finally
          {
            if (result) mutex.ReleaseMutex();
          }
        }
      }
      catch (Exception)
      { }
    }

    /// <summary>
    /// The instance is built on first use of Instance; the empty static constructor keeps that
    /// creation lazy, and the runtime runs type initialization once.
    /// </summary>
    private class Nested
    {
      // Explicit static constructor to tell C# compiler
      // not to mark type as beforefieldinit
      #region explicit static constructor
      static Nested()
      {}
      #endregion
      internal static readonly LogFile LogFile = new LogFile();
    }

  }

}
