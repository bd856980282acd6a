namespace Calnoza.Utils
{
  /// <summary>
  /// Windows constants the utilities pass to the shell API.
  /// </summary>
  public static class WindowsConstants
  {
    /// <summary>
    /// Shell special folder ids (CSIDL values) for SHGetSpecialFolderPath.
    /// </summary>
    public enum CSIDL
    {
      CSIDL_PERSONAL = 0x0005,
      CSIDL_LOCAL_APPDATA = 0x001C,
      CSIDL_COMMON_APPDATA = 0x0023,
      CSIDL_PROGRAM_FILES = 0x0026,

      LOCAL_APPDATA = CSIDL_LOCAL_APPDATA,
      COMMON_APPDATA = CSIDL_COMMON_APPDATA,
      PROGRAM_FILES = CSIDL_PROGRAM_FILES,

      /// <summary>Data shared by all users of the machine (ProgramData).</summary>
      CSIDL_WINDOWS_DATA = CSIDL_COMMON_APPDATA,
      /// <summary>The user's own application data.</summary>
      CSIDL_USER_APP_DATA = CSIDL_LOCAL_APPDATA,
      /// <summary>The user's documents.</summary>
      CSIDL_USER_DOC_DATA = CSIDL_PERSONAL,
    }
  }
}
