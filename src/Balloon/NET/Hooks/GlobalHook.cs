/*
 * Hook kinds whose values match Windows hook ids, plus the native hook callback signature.
 */
using System;

namespace Balloon.NET.Hooks {
	internal enum HookType {
		Keyboard = 2,
		CallWndProc = 4,
		Mouse = 7,
		CallWndProcRet = 12
	}

	
	internal delegate IntPtr HookProc(Int32 code, IntPtr wparam, IntPtr lparam);
}
