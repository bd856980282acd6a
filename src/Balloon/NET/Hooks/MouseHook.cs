/*
 * MouseHook turns each hook callback into a MouseHookEventArgs and hands it to its Parent's
 * OnMouseHook. The args constructor reads the message id from wparam and copies the position,
 * window handle, hit-test code and extra info out of the structure that lparam points to.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Balloon.NET.Hooks
{
	/// <summary>
	/// Contains the event arguments for a <see cref="MouseHook"/>
	/// </summary>
	public class MouseHookEventArgs
	{
		private MouseMessages message;
		private Point point;
		private IntPtr hwnd;
		private HitTestCodes hitTestCode;
		private IntPtr extraInfo;

		internal MouseHookEventArgs(IntPtr wparam, IntPtr lparam)
		{
			// Message ids that MouseMessages does not define become Unknown rather than an
			// undefined enum value.
			if (!Enum.IsDefined(typeof(MouseMessages), wparam.ToInt32()))
				message = MouseMessages.Unknown;
			else
				message = (MouseMessages)wparam.ToInt32();

			// The structure is copied into managed fields here, so the args stay usable after the
			// callback returns.
			MOUSEHOOKSTRUCT mousehookstruct = (MOUSEHOOKSTRUCT)Marshal.PtrToStructure(lparam
															, typeof(MOUSEHOOKSTRUCT));
			point = new Point(mousehookstruct.pt.x, mousehookstruct.pt.y);
			hwnd = mousehookstruct.hwnd;
			hitTestCode = (HitTestCodes)mousehookstruct.hitTestCode;
			extraInfo = mousehookstruct.extraInfo;
		}

		public MouseMessages Message => message;

		public Point Point => point;

		public IntPtr Hwnd => hwnd;

		public HitTestCodes HitTestCode => hitTestCode;

		public IntPtr ExtraInfo => extraInfo;


		/// <summary>
		/// Sequential layout keeps the fields in the native order: point, window handle, hit-test
		/// code, extra info.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private class MOUSEHOOKSTRUCT
		{
			public POINT pt;
			public IntPtr hwnd;
			public int hitTestCode;
			public IntPtr extraInfo;
		}

		private struct POINT
		{
			public int x;
			public int y;
		}
	}

	/// <summary>
	/// Represents the low-level Mouse Hook.
	/// </summary>
	internal class MouseHook : BaseHook
	{
		public MouseHook() : base() { }

		protected override void InvokeHookEvent(int code, IntPtr wparam, IntPtr lparam)
		{
			// The code argument is not passed on.
			Parent.OnMouseHook(this, new MouseHookEventArgs(wparam, lparam));
		}

		internal override HookType Type => HookType.Mouse;
	}
}
