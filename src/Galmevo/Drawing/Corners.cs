/*
 * Names four corner positions: top or bottom, each paired with left or right.
 */
namespace Galmevo.Drawing
{
    public enum Corners
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
