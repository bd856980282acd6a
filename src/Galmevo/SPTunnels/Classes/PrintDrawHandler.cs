/*
 * Draws the summary block onto a System.Drawing Graphics surface for printing, placing text in a
 * grid of SPTSummaryBlock.COLUMNS by ROWS cells inside the given rectangle.
 */
using Galmevo.EVLibrary;
using System.Drawing;

namespace Galmevo.SPTunnels.Classes
{
   class PrintDrawHandler : IDrawHandler
   {
      readonly Graphics _gr;
      Rectangle _Rect;
      readonly Font _Font;

      public PrintDrawHandler(Graphics gr, Rectangle rect)
      {
         _gr = gr;
         _Rect = rect;
         // The font is fixed here, so SetFont and RestoreFont have nothing to switch.
         _Font = new Font("Verdana", SPTSummaryBlock.FONT_SIZE);
      }

      public void DrawBorder()
      {
         _gr.FillRectangle(Brushes.Cornsilk, _Rect);
         _gr.DrawRectangle(Pens.Black, _Rect);
      }

      public void DrawString(int column, int row, string s)
      {
         // Cells use integer division: with a Width of 460 and 3 columns, column 1 starts 153
         // units right of Left.
         Point pos = new Point(_Rect.Left + (column * _Rect.Width) / SPTSummaryBlock.COLUMNS, _Rect.Top + (row * _Rect.Height) / SPTSummaryBlock.ROWS);
         _gr.DrawString(s, _Font, Brushes.Black, pos);
      }

      public void DrawCentredString(int row, string s)
      {
         SizeF size = _gr.MeasureString(s, _Font);
         Point pos = new Point(_Rect.Left + ((_Rect.Width - (int)size.Width) / 2), _Rect.Top + (row * _Rect.Height) / SPTSummaryBlock.ROWS);
         _gr.DrawString(s, _Font, Brushes.Black, pos);
      }

      public void SetFont()
      {
      }

      public void RestoreFont()
      {
      }
   }

}
