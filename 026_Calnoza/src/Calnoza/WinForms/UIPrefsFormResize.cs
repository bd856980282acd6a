/*
 * Options naming which form geometry applies: none, position, size or both.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Calnoza.WinForms {
	public enum UIPrefsFormResize { None, PositionOnly, SizeOnly, PositionAndSize }
}
