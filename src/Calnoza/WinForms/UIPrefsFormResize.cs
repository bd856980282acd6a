/*
 * Options naming none, position only, size only, or both position and size of a form.
 */
using Calnoza.WinForms;

namespace Calnoza.WinForms
{
    public enum UIPrefsFormResize
    {
        None, PositionOnly, SizeOnly, PositionAndSize
    }
}
