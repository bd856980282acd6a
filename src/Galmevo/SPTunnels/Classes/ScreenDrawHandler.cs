/*
 * Draws the summary block on an OpenGL control, using the control's own polygon, polyline and text
 * calls inside the given rectangle, with text grid cells of SPTSummaryBlock.COLUMNS by ROWS.
 */
using Galmevo.EVLibrary;
using System.Collections.Generic;
using System.Drawing;

namespace Galmevo.SPTunnels.Classes
{
   class ScreenDrawHandler : IDrawHandler
   {
      private EVOpenGLControl _Target;
      private Rectangle _Rect;
      private float _OldFontSize;
      private readonly int MARGIN = 5;

      public ScreenDrawHandler(EVOpenGLControl target, Rectangle rect)
      {
         _Target = target;
         _Rect = rect;
      }

      public void DrawBorder()
      {
         List<Point> poly = new List<Point>();

         poly.Add(new Point(_Rect.Left, _Rect.Top));
         poly.Add(new Point(_Rect.Left + _Rect.Width, _Rect.Top));
         poly.Add(new Point(_Rect.Left + _Rect.Width, _Rect.Top + _Rect.Height));
         poly.Add(new Point(_Rect.Left, _Rect.Top + _Rect.Height));
         _Target.FillPolygon(poly, Color.Cornsilk);
         _Target.DrawPolyline(poly, 2, Color.Black, BaseLayer.LayerLineStyle.Solid);
      }

      public void DrawString(int column, int row, string s)
      {
         // Text Y is the control height minus the rectangle offset. For example, Height 600, Top
         // 530, rectangle height 60 and row 1 give 600 - 545 = 55. Text also starts MARGIN units
         // right of the cell.
         Point pos = new Point(_Rect.Left + MARGIN + (column * _Rect.Width) / SPTSummaryBlock.COLUMNS, _Target.Height - (_Rect.Top + (row * _Rect.Height) / SPTSummaryBlock.ROWS));
         _Target.DrawString(s, pos, Color.Black);
      }

      public void DrawCentredString(int row, string s)
      {
         RectangleF size = _Target.MeasureString(s);
         // Centring uses the measured text width, then shifts the text by the same MARGIN as the
         // other strings.
         Point pos = new Point(_Rect.Left + MARGIN + ((_Rect.Width - (int)size.Width) / 2), _Target.Height - (_Rect.Top + (row * _Rect.Height) / SPTSummaryBlock.ROWS));
         _Target.DrawString(s, pos, Color.Black);
      }

      public void SetFont()
      {
         // Saves the control's size so RestoreFont can put it back; call the two in pairs, because
         // a second SetFont would overwrite the saved size.
         _OldFontSize = _Target.PrintFontSize;
         _Target.PrintFontSize = SPTSummaryBlock.FONT_SIZE;
      }

      public void RestoreFont()
      {
         _Target.PrintFontSize = _OldFontSize;
      }
   }
}
