/*
 * Declares a callback receiving a drawing surface, a rectangle and a scale-print viewport.
 */
namespace Galmevo.EVLibrary
{
    using System.Drawing;

    public delegate void AfterBrickPaint(Graphics gr, RectangleF rect, IScalePrintViewport viewport);
}
