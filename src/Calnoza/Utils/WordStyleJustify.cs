/*
 * Horizontal alignment options: left, center and right, numbered 0 to 2.
 */
namespace Calnoza.Utils
{
    public enum WordStyleJustify
    {
        left = 0,
        center = 1,
        right = 2,
    }
}
