/*
 * Wraps user32 calls that send messages to other top-level windows, pass strings through
 * WM_COPYDATA, and find a window by a window property. The static helpers take raw int handles and
 * skip any handle that is not positive. GetWindows fills the instance's items collection through
 * an EnumWindows callback, and FindWindow scans that collection.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Calnoza.WinForms
	{
	public class MessageHelper
		{
		// Common
		[StructLayout(LayoutKind.Sequential)]
		public struct COPYDATASTRUCT
			{
			public IntPtr dwData;
			public Int32 cbData;
			[MarshalAs(UnmanagedType.LPStr)]
			public string lpData;
			}

		[DllImport("User32.dll", EntryPoint = "RegisterWindowMessage")]
		private static extern int RegisterWindowMessage(string lpString);

		[DllImport("User32.dll", EntryPoint = "SendMessage")]
		public static extern int SendMessage(int hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam);

		[DllImport("User32.dll", EntryPoint = "PostMessage")]
		public static extern int PostMessage(int hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam);

		[DllImport("User32.dll", EntryPoint = "SendMessage")]
		public static extern int SendMessage(int hWnd, int Msg, int wParam, int lParam);

		[DllImport("User32.dll", EntryPoint = "PostMessage")]
		public static extern int PostMessage(int hWnd, int Msg, int wParam, int lParam);

		[DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
		public static extern bool SetForegroundWindow(int hWnd);


		[DllImport("user32.dll", EntryPoint = "GetClassName")]
		private static extern int GetClassName(int hWnd, [Out] StringBuilder lpClassName, int nMaxCount);

		[DllImport("user32", EntryPoint = "EnumWindows")]
		private static extern int EnumWindows(EnumWindowsProc lpEnumFunc, int lParam);

		[DllImport("user32", EntryPoint = "GetProp", CharSet = CharSet.Auto)]
		private static extern int GetProp(int hwnd, string lpString);

		private delegate int EnumWindowsProc(int hwnd, int lParam);
		EnumWindowsCollection items = null;


		public const int WM_USER = 0x400;
		public const int WM_COPYDATA = 0x4A;

		public static bool bringAppToFront(int hWnd)
			{
			return SetForegroundWindow(hWnd);
			}

		public static int sendWindowsStringMessage(int hWnd, int wParam, string msg)
			{
			// A handle of zero or less skips the send and leaves the result at 0.
			int result = 0;

			// handle is zero, if window not found 
			if (hWnd > 0)
				{
				byte[] sarr = System.Text.Encoding.Default.GetBytes(msg);
				int len = sarr.Length;
				COPYDATASTRUCT cds;
				// dwData is always set to 100.
				cds.dwData = (IntPtr)100;
				cds.lpData = msg;
				// cbData is the byte count of msg in Encoding.Default plus one for the terminating
				// null that LPStr marshalling adds; for example, "abc" gives 3 bytes and a cbData
				// of 4.
				cds.cbData = len + 1;
				result = SendMessage(hWnd, MessageHelper.WM_COPYDATA, wParam, ref cds);
				}
			return result;
			}

		/// <summary>
		/// Same steps as sendWindowsStringMessage, and the message also goes out through
		/// SendMessage.
		/// </summary>
		public static int postWindowsStringMessage(int hWnd, int wParam, string msg)
			{
			int result = 0;

			// handle is zero, if window not found 
			if (hWnd > 0)
				{
				byte[] sarr = System.Text.Encoding.Default.GetBytes(msg);
				int len = sarr.Length;
				COPYDATASTRUCT cds;
				cds.dwData = (IntPtr)100;
				cds.lpData = msg;
				cds.cbData = len + 1;
				result = SendMessage(hWnd, MessageHelper.WM_COPYDATA, wParam, ref cds);
				}
			return result;
			}

		public static int sendWindowsMessage(int hWnd, int Msg, int wParam, int lParam)
			{
			int result = 0;

			// handle is zero, if window not found 
			if (hWnd > 0)
				{
				result = SendMessage(hWnd, Msg, wParam, lParam);
				}
			return result;
			}

		public static string GetClassName(int hWnd)
			{
			// Get the window class name
			StringBuilder className = new StringBuilder(256);
			// Class names longer than the 256-character buffer are truncated.
			GetClassName(hWnd, className, className.Capacity);
			return className.ToString();
			}

		public EnumWindowsCollection GetWindows()
			{
			items = new EnumWindowsCollection();
			// EnumWindows calls WindowEnum synchronously for each top-level window before it
			// returns, so the delegate only needs to live for this call.
			EnumWindows(new EnumWindowsProc(this.WindowEnum), 0);
			return items;
			}

		public int FindWindow(int self, string prop)
			{
			// Rebuilds items, then returns the first handle other than self for which GetProp with
			// prop is nonzero, or 0 if there is none.
			GetWindows();
			foreach (EnumWindowsItem item in items)
				{
				if (item.Handle != self)
					{
					if (GetProp(item.Handle, prop) != 0)
						{
						return item.Handle;
						}
					}
				}

			return 0;
			}

		private int WindowEnum(int hWnd, int lParam)
			{
			// A nonzero return tells EnumWindows to continue, and zero tells it to stop.
			if (OnWindowEnum(hWnd))
				return 1;
			else
				return 0;
			}

		/// <summary>
		/// Subclasses can override this to filter windows; returning false ends the enumeration
		/// early, and GetWindows then returns what was added so far.
		/// </summary>
		protected virtual bool OnWindowEnum(int hWnd)
			{
			this.items.Add(hWnd);
			return true;
			}




		}
	}
