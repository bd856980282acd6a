/*
 * Mouse actions keyed by their Windows mouse message codes, 0x200 through 0x20D, with Unknown set
 * to 0.
 */
namespace Balloon.NET.Hooks {
	public enum MouseMessages {
		Unknown = 0x0,
		MouseMove = 0x200,
		LButtonDown = 0x201,
		LButtonUp = 0x202,
		LButtonDblClk = 0x203,
		RButtonDown = 0x204,
		RButtonUp = 0x205,
		RButtonDblClk = 0x206,
		MButtonDown = 0x207,
		MButtonUp = 0x208,
		MButtonDblClk = 0x209,
		MouseWheel = 0x20A,
		XButtonDown = 0x20B,
		XButtonUP = 0x20C,
		XButtonDblClk = 0x20D
	}
}
