/*
 * Wraps user32 calls for talking to other top-level windows: sending strings through WM_COPYDATA,
 * sending plain messages, raising a window, reading class names and finding a window by a window
 * property. FindWindow calls GetWindows, which enumerates top-level windows through EnumWindows
 * and the WindowEnum callback into the items field. Subclasses can override OnWindowEnum to filter
 * what is collected.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Calnoza.WinForms
{
  public class MessageHelper
  {
    public const int WM_USER = 1024;
    public const int WM_COPYDATA = 0x4A;

    [DllImport("User32.dll", EntryPoint = "RegisterWindowMessage")]
    private static extern int RegisterWindowMessage(string lpString);

    [DllImport("User32.dll", EntryPoint = "SendMessage")]
    public static extern Int32 SendMessage(Int32 hWnd, Int32 Msg, Int32 wParam, ref COPYDATASTRUCT lParam);

    [DllImport("User32.dll", EntryPoint = "PostMessage")]
    public static extern Int32 PostMessage(Int32 hWnd, Int32 Msg, Int32 wParam, ref COPYDATASTRUCT lParam);

    [DllImport("User32.dll", EntryPoint = "SendMessage")]
    public static extern Int32 SendMessage(Int32 hWnd, Int32 Msg, Int32 wParam, Int32 lParam);

    [DllImport("User32.dll", EntryPoint = "PostMessage")]
    public static extern Int32 PostMessage(Int32 hWnd, Int32 Msg, Int32 wParam, Int32 lParam);

    [DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
    public static extern bool SetForegroundWindow(Int32 hWnd);

    [DllImport("user32.dll", EntryPoint = "GetClassName")]
    private static extern Int32 GetClassName(int hWnd, [Out] StringBuilder lpClassName, int nMaxCount);

    [DllImport("user32", EntryPoint = "EnumWindows")]
    private static extern int EnumWindows(EnumWindowsProc lpEnumFunc, int lParam);

    [DllImport("user32", EntryPoint = "GetProp", CharSet = CharSet.Auto)]
    private static extern int GetProp(int hwnd, string lpString);

    public static bool bringAppToFront(Int32 hWnd)
    {
      return SetForegroundWindow(hWnd);
    }

    /// <summary>
    /// Returns 0 without sending when hWnd is not positive. cbData is the byte count of msg in the
    /// default ANSI encoding plus one for the terminating null that LPStr marshalling adds, so
    /// "abc" gives 3 + 1 = 4.
    /// </summary>
    public static Int32 sendWindowsStringMessage(Int32 hWnd, Int32 wParam, string msg)
    {
      Int32 result = 0;

      if (hWnd > 0)
      {
        byte[] sarr = Encoding.Default.GetBytes(msg);
        Int32 len = sarr.Length;              // length of string in bytes
        COPYDATASTRUCT cds;
        cds.dwData = (IntPtr)100;
        cds.lpData = msg;
        cds.cbData = len + 1;
        result = SendMessage(hWnd, WM_COPYDATA, wParam, ref cds);
      }
      return result;
    }

    /// <summary>
    /// Builds the same COPYDATASTRUCT and also calls SendMessage, so it returns only after the
    /// target window has handled the message.
    /// </summary>
    public static Int32 postWindowsStringMessage(Int32 hWnd, Int32 wParam, string msg)
    {
      Int32 result = 0;

      if (hWnd > 0)
      {
        byte[] sarr = Encoding.Default.GetBytes(msg);
        Int32 len = sarr.Length;              // length of string in bytes
        COPYDATASTRUCT cds;
        cds.dwData = (IntPtr)100;
        cds.lpData = msg;
        cds.cbData = len + 1;
        result = SendMessage(hWnd, WM_COPYDATA, wParam, ref cds);
      }
      return result;
    }

    public static Int32 sendWindowsMessage(Int32 hWnd, Int32 Msg, Int32 wParam, Int32 lParam)
    {
      Int32 result = 0;

      if (hWnd > 0)
      {
        result = SendMessage(hWnd, Msg, wParam, lParam);
      }
      return result;
    }

    public static string GetClassName(Int32 hWnd)
    {
      // Pre-allocate 256 characters, since this is the maximum class name length.
      StringBuilder ClassName = new StringBuilder(256);
      //Get the window class name
      GetClassName(hWnd, ClassName, ClassName.Capacity);
      return ClassName.ToString();
    }

    /// <summary>
    /// The field order and the LPStr marshalling of lpData give the native layout WM_COPYDATA
    /// expects.
    /// </summary>
    public struct COPYDATASTRUCT
    {
      public IntPtr dwData;
      public int cbData;
      [MarshalAs(UnmanagedType.LPStr)]
      public string lpData;
    }

    /// <summary>
    /// Replaces the items field with a new collection on each call, so FindWindow always scans a
    /// fresh list.
    /// </summary>
    public EnumWindowsCollection GetWindows()
    {
      items = new EnumWindowsCollection();
      EnumWindows(new EnumWindowsProc(this.WindowEnum), 0);
      return items;
    }

    /// <summary>
    /// Returns the first enumerated window other than self that has a nonzero value for the named
    /// property, or 0 if none does.
    /// </summary>
    public Int32 FindWindow(Int32 self, string prop)
    {
      GetWindows();
      foreach (EnumWindowsItem i in items)
      {
        if ((i.Handle != self) && (GetProp(i.Handle, prop) != 0))
        {
          return i.Handle;
        }
      }
      return 0;
    }

    /// <summary>
    /// Returning 1 tells EnumWindows to continue and 0 stops it, so an OnWindowEnum override that
    /// returns false ends the enumeration early.
    /// </summary>
    private int WindowEnum(int hWnd, int lParam)
    {
      if (OnWindowEnum(hWnd))
      {
        return 1;
      }
      return 0;
    }

    #region Delegates

    private delegate int EnumWindowsProc(int hwnd, int lParam);

    #endregion

    /// <summary>
    /// By default collects every handle; overrides may skip windows or stop the scan by returning
    /// false.
    /// </summary>
    protected virtual bool OnWindowEnum(Int32 hWnd)
    {
      items.Add(hWnd);
      return true;
    }

    private EnumWindowsCollection items = null;


  }

  #region Collection Class

  /// <summary>
  /// Adds a public Add to the read-only base so the enumeration can fill it; each handle is wrapped
  /// in an EnumWindowsItem and read back by index.
  /// </summary>
  public class EnumWindowsCollection : System.Collections.ReadOnlyCollectionBase
  {
    public void Add(Int32 hWnd)
    {
      EnumWindowsItem newItem = new EnumWindowsItem(hWnd);
      InnerList.Add(newItem);
    }

    public EnumWindowsItem this[Int32 index]
    {
      get { return ((EnumWindowsItem)(InnerList[index])); }
    }
  }

  #endregion


}
