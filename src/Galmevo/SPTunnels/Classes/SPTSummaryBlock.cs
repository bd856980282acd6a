/*
 * Draws a fixed summary of a blast: a headline and up to seven labelled values for hole diameter,
 * hole count, void-hole count, drilled length, blasted volume, design advance and face area. The
 * two Draw overloads only compute a centred rectangle, on the OpenGL control or on a printed page,
 * and hand DoDraw a matching IDrawHandler, so the text and layout are shared. Values go into a
 * grid of COLUMNS by ROWS cells, with row 0 for the headline.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;

using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Entities;
using QuateLio;

namespace Galmevo.SPTunnels.Classes
{
   public class SPTSummaryBlock
   {
      public const string SETTING_POSITION = "summaryblock/position";
      public const string SETTING_HOLE_TYPE = "summaryblock/holetype";

      /// <summary>
      /// None turns the block off; DoDraw returns before drawing anything.
      /// </summary>
      public enum Position { None, Top, Bottom };
      public const int ROWS = 4;
      public const int COLUMNS = 3;
      public const int FONT_SIZE = 7;
      
      readonly SPTBlast _Blast;
      readonly Position _Position;

      readonly int SUMMARY_WIDTH = 480;
      readonly int SUMMARY_HEIGHT = 60;
      readonly int MARGIN = 10;
      readonly float PRINT_WIDTH = 460;
      readonly float PRINT_HEIGHT = 54;
      readonly float PRINT_MARGIN = 15;

      public SPTSummaryBlock(SPTBlast blast)
      {
         _Blast = blast;
         // The position comes from the blast's user settings as a number cast to the enum.
         _Position = (Position)(blast.UserSettings.SummaryBlockPosition);
      }

      public void Draw(EVOpenGLControl target)
      {
         // The block is centred horizontally and placed 10 units from the top or bottom. For
         // example, an 800 by 600 control gives left 160 and, for Bottom, top 530.
         int left = target.Width / 2 - SUMMARY_WIDTH / 2;
         int top = _Position == Position.Top ? MARGIN : target.Height - SUMMARY_HEIGHT - MARGIN;
         Rectangle rect = new Rectangle(left, top, SUMMARY_WIDTH, SUMMARY_HEIGHT);
         DoDraw(new ScreenDrawHandler(target, rect));
      }

      public void Draw(Graphics gr, RectangleF page)
      {
         // Uses the same placement on the page with print sizes: a 460 by 54 block, 15 units
         // inside the top or bottom edge.
         Rectangle rect = Rectangle.Round(new RectangleF(page.Left + (page.Right - page.Left) / 2 - PRINT_WIDTH / 2,
            page.Top + (_Position == Position.Top ? PRINT_MARGIN : page.Bottom - page.Top - PRINT_HEIGHT - PRINT_MARGIN),
            PRINT_WIDTH, PRINT_HEIGHT));
         DoDraw(new PrintDrawHandler(gr, rect));
      }

      private void DoDraw(IDrawHandler drawer)
      {
         if (_Position == Position.None)
            return;

         // SetFont and RestoreFont bracket all drawing, so the screen handler can put back the
         // control's font size.
         drawer.SetFont();
         drawer.DrawBorder();
         drawer.DrawCentredString(0, Properties.strResources.stSummaryBlockHeadline);

         Dictionary<CommonDesign.CountHoleTypes, int> counts = _Blast.CountHoles();
         var types = _Blast.CountHolesByType();
 
         int numberOfVoidHoles = 0;

         // HoleTypeVoid and the per-type counts are indexed alike, and the counts of types flagged
         // as void are summed.
         for (int i = 0; i < types.Length; i++)
         {
            if (_Blast.HoleTypeVoid[i])
            {
               numberOfVoidHoles += types[i];
            }
         }
         if (_Blast != null && (_Blast.Holes().OfType<SPTHole>()).Any())
         {
            // Diameters are rounded to whole units before comparing, so 44.8 and 45.2 both become
            // 45 and show as one value; otherwise a min - max range is shown.
            var holeDiaMin = Math.Round((_Blast.Holes().OfType<SPTHole>()).Min(x => x.Diameter),0);
            var holeDiaMax = Math.Round((_Blast.Holes().OfType<SPTHole>()).Max(x => x.Diameter), 0);
            if (Math.Abs(holeDiaMax - holeDiaMin) < 0.1)
            {
               drawer.DrawString(0, 1, String.Format("{0}: {1:0.0}{2}",
                  Properties.strResources.stSummaryBlockHoleDiameter,
                  UnitsMgr.Convert(holeDiaMin, UnitType.Diameter), UnitsMgr.UnitStr(UnitType.Diameter)));
            }
            else
            {
               drawer.DrawString(0, 1, String.Format("{0}: {1:0.0} - {2:0.0}{3}",
                   Properties.strResources.stSummaryBlockHoleDiameter,
                   UnitsMgr.Convert(holeDiaMin, UnitType.Diameter), UnitsMgr.Convert(holeDiaMax, UnitType.Diameter),
                   UnitsMgr.UnitStr(UnitType.Diameter)));
            }
         }
         else
         {
            // With no SPTHole in the blast, its default drill diameter is shown instead.
            if (_Blast != null)
            {
               drawer.DrawString(0, 1, String.Format("{0}: {1:0.0}{2}",
                   Properties.strResources.stSummaryBlockHoleDiameter,
                   UnitsMgr.Convert(_Blast.DefaultDrillDiameter, UnitType.Diameter), UnitsMgr.UnitStr(UnitType.Diameter)));
            }
         }
         drawer.DrawString(1, 1, String.Format("{0}: {1:0}",
             Properties.strResources.stSummaryBlockNumberOfHoles, counts[CommonDesign.CountHoleTypes.nHoles]));

         drawer.DrawString(2, 1, String.Format("{0}: {1:d}",
            Properties.strResources.stSummaryBlockNumVoidHoles, numberOfVoidHoles));

         double blastVol = _Blast.BlastVolume();
         // UnitsMgr converts each stored value to the display unit and supplies the matching
         // suffix.
         drawer.DrawString(0, 2, String.Format("{0}: {1:0.0}{2}",
            Properties.strResources.stSummaryBlockTotalDrilled,
            UnitsMgr.Convert(_Blast.DrilledLength(), UnitType.Length), UnitsMgr.UnitStr(UnitType.Length)));

         drawer.DrawString(1, 2, String.Format("{0}: {1:0.0}{2}",
             Properties.strResources.stSummaryBlockBlastedVolume,
             UnitsMgr.Convert(blastVol, UnitType.Volume), UnitsMgr.UnitStr(UnitType.Volume)));

         drawer.DrawString(2, 2, String.Format("{0}: {1:f2}{2}",
            Properties.strResources.stSummaryBlockDesignAdvance,
            UnitsMgr.Convert(_Blast.RequiredAdvance, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length)));

         // A blast without a profile shows a face area of 0.
         double area = _Blast.Profile == null ? 0 : _Blast.Profile.ProfileArea;
         drawer.DrawString(0, 3, String.Format("{0}: {1:0.0}{2}",
            Properties.strResources.stSummaryBlockFaceArea, UnitsMgr.Convert(area, UnitType.Area),
            UnitsMgr.UnitStr(UnitType.Area)));

         drawer.RestoreFont();
      }
   }
}
