/*
 * Win32 window style bits as a uint flag set that can be combined.
 */
using System;

namespace Calnoza.WinForms
{
	/// <summary>
	/// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winui/winui/windowsuserinterface/windowing/windows/windowreference/windowstyles.asp
	/// </summary>
	[Flags]
	public enum WindowStyleFlags : uint
	{
		/// <summary>
		/// Zero, so it sets no bit of its own and only means none of the other bits are set.
		/// </summary>
		WS_OVERLAPPED = 0x00000000U,
		WS_POPUP = 0x80000000U,
		WS_CHILD = 0x40000000U,
		WS_MINIMIZE = 0x20000000U,
		WS_VISIBLE = 0x10000000U,
		WS_DISABLED = 0x08000000U,
		WS_CLIPSIBLINGS = 0x04000000U,
		WS_CLIPCHILDREN = 0x02000000U,
		WS_MAXIMIZE = 0x01000000U,
		WS_BORDER = 0x00800000U,
		WS_DLGFRAME = 0x00400000U,
		WS_VSCROLL = 0x00200000U,
		WS_HSCROLL = 0x00100000U,
		WS_SYSMENU = 0x00080000U,
		WS_THICKFRAME = 0x00040000U,
		WS_GROUP = 0x00020000U,
		WS_TABSTOP = 0x00010000U,
		/// <summary>
		/// Shares its value with WS_GROUP, as WS_MAXIMIZEBOX does with WS_TABSTOP, so flag tests
		/// and ToString cannot tell them apart.
		/// </summary>
		WS_MINIMIZEBOX = 0x00020000U,
		WS_MAXIMIZEBOX = 0x00010000U
	}
}
