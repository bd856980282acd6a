/*
 * Draws a blast hole in a section view by adding depth labels along the hole trace to the base
 * hole drawing. Draw returns early when there is no blast or the hole is hidden. Otherwise it lets
 * the base class draw the hole, then labels intercept depths and deck start depths if those
 * options were set at construction. The labels are rotated a quarter turn and placed at points
 * found by interpolating from collar to toe. Intercept depths and intercept labels are pushed to
 * opposite sides along the section line's horizontal direction.
 */
using System;
using System.Drawing;
using System.Text;
using Calnoza.Utils;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// View object for section view hole
    /// </summary>
    public class SPSectionHoleViewObj : SPHoleViewObj, IViewObject
    {
        /// <summary>
        /// Section whose start and end give the sideways label direction. When it is null,
        /// intercept depth numbers are skipped and intercept labels use the base drawing.
        /// </summary>
        private readonly SPSectionClass _Section;
        private readonly bool _ShowInterceptHorizons;
        private readonly bool _ShowDeckHorizons;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="entity">hole object related to this view object</param>
        /// <param name="viewer">interface to viewer</param> 
        /// <param name="section">Section</param>
        /// <param name="showInterceptHorizons">Should draw intercept horizons?</param>
        /// <param name="showDeckHorizons">Should draw deck horizons?</param>
        public SPSectionHoleViewObj(SPHole entity, IDataView viewer, SPSectionClass section, bool showInterceptHorizons, bool showDeckHorizons) 
            : base(entity, viewer) 
        {
            _Section = section;
            _ShowInterceptHorizons = showInterceptHorizons;
            _ShowDeckHorizons = showDeckHorizons;
        }

        /// <summary>
        /// The base hole is drawn first so the labels sit on top. Deck horizons need the flag and
        /// also Charges or ActualChargeTrack visibility on the blast.
        /// </summary>
        public override void Draw(Set<ViewObjectMode> mode) 
        {
            if(Blast == null)
                return;

            if(!_Hole.IsVisible())
                return;

            base.Draw(mode);

            if(_ShowInterceptHorizons) 
            {
                DrawIntercepts();
            }

            if(_ShowDeckHorizons 
                && (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Charges) 
                    || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualChargeTrack))) 
            {
                DrawDeckHorizons();
            }
        }

        private void DrawDeckHorizons() 
        {
            foreach(var deck in _Hole.Loading.Decks) 
            {
                DrawDeck(deck.DeckStart);
            }
        }

        private void DrawIntercepts() 
        {
            // The default is 6. Allow24Intercepts is checked last, so it wins when both feature
            // flags are set. The loop reads Intercepts[0] to Intercepts[count-1], so that array
            // must hold at least count entries.
            int count = 6;

            if(SPFeatures.Allow12Intercepts)
                count = 12;
            if (SPFeatures.Allow24Intercepts)
                count = 24;

            for(int i = 0; i < count; i++) 
            {
                DrawIntercept(_Hole.Intercepts[i]);
            }
        }

        private void DrawIntercept(double depth) 
        {
            // Only depths strictly between -1000 and 1000 are labelled, so a depth of exactly 1000
            // is skipped.
            if(-1000 < depth && depth < 1000) 
            {
                var p = GetPointDownHole(depth);
                if (p != null && _Section != null) 
                {
                    var sectionVector = _Section.EndCoords - _Section.StartCoords;
                    // Dropping Z before normalising makes the 0.5 offset follow the section's plan
                    // direction however steep it is. For example, start (0,0,0) and end (30,40,10)
                    // give (0.6,0.8,0), so the label is placed at p minus (0.3,0.4,0).
                    sectionVector = new T3DVector(sectionVector.X, sectionVector.Y, 0).Normalized();
                    // The depth is shown in display units with one decimal. Far alignment at p
                    // minus the offset puts this text on the opposite side from
                    // DrawInterceptLabel, which uses p plus the offset with Near alignment.
                    glControl.DrawString(UnitsMgr.Convert(depth, UnitType.Depth).ToString("F1"), p - 0.5 * sectionVector, glControl.GetColor(Color.Black), null, Math.PI * 0.5, 
                        Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Far, Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Center);
                }
            }
        }

        /// <summary>
        /// Overrides the base intercept label drawing. With a section, the label is placed half a
        /// unit along the flattened section direction and rotated a quarter turn.
        /// </summary>
        protected override void DrawInterceptLabel(string label, T3DVector p, Color color)
        {
            if(_Section == null) 
            {
                base.DrawInterceptLabel(label, p, color);
                return;
            }

            var sectionVector = _Section.EndCoords - _Section.StartCoords;
            sectionVector = new T3DVector(sectionVector.X, sectionVector.Y, 0).Normalized();
            glControl.DrawString(label, p + 0.5 * sectionVector, glControl.GetColor(color), null, Math.PI * 0.5, 
                Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Near, Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Center);
        }

        private void DrawDeck(double depth) 
        {
            var p = GetPointDownHole(depth);
            if (p != null) 
            {
                // The leading space keeps the text off the point, since deck labels get no
                // sideways offset.
                glControl.DrawString(" " + UnitsMgr.Convert(depth, UnitType.Depth).ToString("F1"), p, glControl.GetColor(Color.Black), null, Math.PI * 0.5, 
                    Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Near, Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Center);
            }
        }

        private T3DVector GetPointDownHole(double depth) 
        {
            // Interpolates along the straight line from Coords to ToePt. Callers check the result
            // for null before drawing.
            return T3DVector.FindIntermediateAtStepFull(_Hole.Coords, _Hole.ToePt, depth);
        }
    }
}
