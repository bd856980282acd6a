using System;

namespace Calnoza.Utils.IO
{
  /// <summary>
  /// The machine's text viewer: Notepad on Windows, the desktop's opener elsewhere. The log files
  /// and the Maintenance tool open their files with it.
  /// </summary>
  public static class TextViewer
  {
    public static readonly string Program = Environment.OSVersion.Platform == PlatformID.Win32NT ? "Notepad" : "xdg-open";
  }
}
