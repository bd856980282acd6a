/*
 * Reads a pen-submission XML file into an AnotoDocSubmission and turns a page's strokes into
 * polylines in a blast. Paper coordinates map onto an unfolded tunnel section laid out as left
 * wall, roof and right wall side by side. ReadFile supplies the page. AddEntities then passes
 * every point through PaperToWorld, keeps only points on the sheet, and wraps all additions in one
 * undo transaction before invalidating and refreshing the views.
 */
#region Using Directives

using DevExpress.XtraEditors;
using System;
using System.Xml.Serialization;
using Galmevo.EVLibrary;
using AnotoXml;
using System.IO;

#endregion

namespace Galmevo.SPTunnels.Classes
{
    public class AnotoConvert
    {
        private enum Segment
        {
            Outside,
            LeftWall,
            Roof,
            RightWall
        };

        /// <summary>
        /// Paper layout in paper units: the pane widths sum to 70+100+70 = 240, matching
        /// _RightMargin, so the panes span the sheet; the last three fields give the section's
        /// world size.
        /// </summary>
        private double _LeftMargin = 0;
        private double _TopMargin = 0;
        private double _RightMargin = 240;
        private double _BottomMargin = 300;
        private double _LeftPaneWidth = 70;
        private double _MiddlePaneWidth = 100;
        private double _RightPaneWidth = 70;
        private double _TunnelSectionLength = 30;
        private double _TunnelHeight = 7;
        private double _TunnelWidth = 10;


        public AnotoConvert()
        {
        }

        #region XML Read
        public static AnotoDocSubmission ReadFile(string filename)
        {
            // A missing file gives null with no message; a read or deserialize failure shows the
            // error and also returns null, so callers need only a null check.
            if (!File.Exists(filename))
            {
                return null;
            }
            try
            {
                string xml_text = File.ReadAllText(filename);

                XmlSerializer serializer = new XmlSerializer(typeof(AnotoDocSubmission));

                using (TextReader reader = new StringReader(xml_text))
                    return (AnotoDocSubmission)serializer.Deserialize(reader);
            }
            catch (Exception er)
            {
                XtraMessageBox.Show(string.Join(" ", Properties.strResources.stFailedFileImport, er.Message));
            }

            return null;
        }
        #endregion

        #region Add Entities
        public void AddEntities(AnotoDocSubmissionPage page, Classes.SPTBlast _Blast)
        {
            _Blast.UndoManager.BeginTransaction(Properties.strResources.stImportAnoto);
            ILayer anotoLayer = _Blast.LayerManager.LayerByID(20);
            foreach (AnotoDocSubmissionPageStroke stroke in page.Stroke)
            {
                PolylineClass iPoly = new PolylineClass(PolylineClassType.LineString, anotoLayer);
                foreach (AnotoDocSubmissionPageStrokePoint point in stroke.Point)
                {
                    Segment seg;
                    T3DVector tm = PaperToWorld(point.x, point.y, out seg);
                    // Off-sheet points are dropped, not clipped, so a stroke leaving the sheet
                    // joins straight to its next inside point.
                    if (seg != Segment.Outside)
                    {
                        iPoly.CoordsList.Add(tm);
                    }
                }
                // Strokes with fewer than two kept points are discarded and never registered for
                // undo.
                if (iPoly.Count > 1)
                {
                    _Blast.AddEntity(iPoly, false);
                    _Blast.UndoManager.MarkForAddUndo(iPoly);
                }
            }
            _Blast.UndoManager.CommitTransaction();
            _Blast.Invalidate(SPInvalidationSet.INVLD_ALL);
            _Blast.RefreshViews();
        }

        private T3DVector PaperToWorld(double paperX, double paperY, out Segment segment)
        {
            // Comparisons are strict, so a point exactly on a margin is inside; paperX = 240 falls
            // into the right wall and maps to height 0.
            if (paperX < _LeftMargin || paperY < _TopMargin || paperX > _RightMargin || paperY > _BottomMargin)
            {
                segment = Segment.Outside;
                return null;
            }
            double tmpX;
            double tmpY;
            // Depth runs down the page: paperY 0 gives z 0, paperY 150 gives -15, paperY 300 gives
            // -30.
            double tmpZ = -(paperY - _TopMargin) * _TunnelSectionLength / (_BottomMargin - _TopMargin);
            if (paperX < _LeftMargin + _LeftPaneWidth)
            {
                segment = Segment.LeftWall;
                // The left wall rises with paperX: paperX 35 gives height 35*7/70 = 3.5 at x = -5.
                tmpY = (paperX - _LeftMargin) * _TunnelHeight / _LeftPaneWidth;
                tmpX = -_TunnelWidth / 2;
            }
            else if (paperX < _LeftMargin + _LeftPaneWidth + _MiddlePaneWidth)
            {
                segment = Segment.Roof;
                // The roof pane is scaled by the tunnel width, so the 100 units of
                // pane width cover x from -5 to 5 for a width of 10.
                tmpX = -_TunnelWidth / 2 + (paperX - _LeftMargin - _LeftPaneWidth) * _TunnelWidth / _MiddlePaneWidth;
                tmpY = _TunnelHeight;
            }
            else
            {
                segment = Segment.RightWall;
                // The right wall descends, mirroring the left: paperX 205 is 35 into the pane,
                // giving 7 - 35*7/70 = 3.5 at x = 5.
                tmpY = _TunnelHeight - (paperX - _LeftMargin - _LeftPaneWidth - _MiddlePaneWidth) * _TunnelHeight / _RightPaneWidth;
                tmpX = _TunnelWidth / 2;
            }
            return new T3DVector(tmpX, tmpY, tmpZ);
        }
        #endregion
    }
}
