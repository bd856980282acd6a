/*
 * Prints a blast summary report through the DevExpress printing system. When the "Detail" area is
 * requested, it draws a centred title, then an optional table with one row per hole type, then an
 * optional one-row table of blast-wide figures. All bricks are text bricks laid out in millimetres
 * across the client page width. The blast's user settings decide which columns appear, and those
 * same settings drive both the column counts used for cell widths and the cells actually drawn, so
 * the two must stay in step. Each table passes a running y coordinate by reference so the next
 * block starts below the previous one.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using Galmevo.CommonDesign;
using QuateLio;

namespace Galmevo.SPCommon.Reporting
{
    /// <summary>
    /// Implements IPrintable so a printing link can host it. Only area drawing and Initialize do
    /// any work; the other members report no property editor and no help.
    /// </summary>
    public class BlastReportBlastSummaryViewComponentLink : IPrintable
    {
        //---PROPERTIES-----------------------------------------------------------------------

        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        private IPrintingSystem _PrintingSystem;

        /// <summary>
        /// Its user settings and holes are read each time the detail area is drawn, so settings
        /// changed after construction show up in the next generated document.
        /// </summary>
        private readonly SPBlast _Blast;

        //---CONSTRUCTORS + DESTRUCTORS-------------------------------------------------------

        public BlastReportBlastSummaryViewComponentLink( SPBlast blast )
        {
            _Blast = blast;
        }

        //---INTERFACE IPRINTABLE-------------------------------------------------------------

        public UserControl PropertyEditorControl
        {
            // A new empty control is made on each get. HasPropertyEditor returns false, so the
            // control is not used for editing.
            get { return new UserControl(); }
        }

        public bool CreatesIntersectedBricks
        {
            get { return false; }
        }

        public void AcceptChanges()
        {
        }

        public void CreateArea( string areaName, BrickGraphics graph )
        {
            // Only the detail area gets bricks; headers, footers and any other area name the link
            // asks for stay empty.
            if ( areaName.Equals( "Detail" ) )
                CreateDetail( graph );
        }

        public void Initialize( PrintingSystemBase ps, LinkBase link )
        {
            // Stored for CheckIncrementY's page breaks; the link argument is not kept.
            _PrintingSystem = ps;
        }

        public void Finalize( PrintingSystemBase ps, LinkBase link )
        {
        }

        public bool HasPropertyEditor()
        {
            return false;
        }

        public void RejectChanges()
        {
        }

        public void ShowHelp()
        {
        }

        public bool SupportsHelp()
        {
            return false;
        }

        //------------------------------------------------------------------------
        private void CreateDetail( BrickGraphics gr )
        {
            // Once this unit is set, every size read below, including the client page size, is in
            // millimetres.
            gr.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Millimeter;

            var pageSize = gr.ClientPageSize;
            // A rectangle at the origin that spans the printable client area; its left and right
            // edges bound the title centring and the table columns.
            var drawRect = new System.Drawing.RectangleF( new System.Drawing.PointF(), pageSize );

            gr.Font = BlastIqBlastReportManager._FrontPageTableFont;

            var padding = new PaddingInfo(5, 3, 0, 0);

            var rowStart = MM( 30 );
            float xWidth = (float)Math.Floor(drawRect.Width / 4f);
            float xStart = drawRect.Left;
            float titleStart = xStart + xWidth * 2;
            float xEnd = drawRect.Right - xWidth;

            // A fixed 25-pixel gap between blocks, expressed in millimetres to match the page
            // unit.
            var gapHeight = GraphicsUnitConverter.Convert( 25, System.Drawing.GraphicsUnit.Pixel, System.Drawing.GraphicsUnit.Millimeter );

            var y = drawRect.Top;
            var centreX = ( drawRect.Left + drawRect.Right ) / 2;

            //draw a centred text title BlastSummaryReport
            var strOld = gr.StringFormat;
            // Centre alignment for the title. The previous format is kept in strOld and put back
            // at the end so later drawing keeps it.
            var newStrFormat = new BrickStringFormat( System.Drawing.StringAlignment.Center, System.Drawing.StringAlignment.Center );
            gr.StringFormat = newStrFormat;

            // The title is measured in the heading font, and the brick's font is switched to that
            // font after drawing, so the box matches the text. Example: a 60 mm title on a 190 mm
            // page gets a box from 65 to 125 mm.
            var titleSize = gr.MeasureString( Properties.StrResources.stBlastReportBlastSummaryReport, BlastReportManager._MidHeadingFont );
            var tbTitle = gr.DrawString( Properties.StrResources.stBlastReportBlastSummaryReport,
                BlastIqBlastReportManager.COLOR_GALMEVO_NAVY,
                new System.Drawing.RectangleF( centreX - titleSize.Width / 2, y, titleSize.Width, titleSize.Height ),
                BorderSide.None );
            tbTitle.Font = BlastReportManager._MidHeadingFont;
            // Advancing by twice the title height leaves one blank title-height line under the
            // title.
            y += titleSize.Height * 2;

            //Hole Type Summary block
            var activeHoleTypes = _Blast.NumActiveHoleTypes();
            // The table is drawn only when the setting is on and at least one hole type is active,
            // so a lone header row never appears.
            if ( _Blast.UserSettings.SummaryBlockShowHoleTypeData && activeHoleTypes.Length > 0 )
            {
                DrawHoleTypeSummary(gr, activeHoleTypes, ref y);
            }
            // The gap is added even when the hole type table was skipped, so the summary block
            // always sits at least one gap below the title.
            y += gapHeight;

            //Summary Block
            var numCols = NumColumns();
            // With no summary column enabled the block is skipped entirely, and NumColumns is
            // never used as a divisor of zero.
            if ( numCols > 0 )
            {
                DrawSummaryBlock(gr, ref y);
            }

            gr.StringFormat = strOld;
        }

        /// <summary>
        /// Draws a header row and one data row of blast-wide figures, one cell per enabled setting.
        /// Header and data cells are emitted in the same order so each value lands under its label.
        /// On return y points at the top of the data row, not below it.
        /// </summary>
        private void DrawSummaryBlock( BrickGraphics gr, ref float y )
        {
            gr.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Millimeter;
            var pageSize = gr.ClientPageSize;
            var drawRect = new System.Drawing.RectangleF(new System.Drawing.PointF(), pageSize);

            // The page width is split evenly by the number of enabled columns and floored to whole
            // millimetres. Example: 190 mm and 9 columns give 21 mm cells, leaving 1 mm unused at
            // the right.
            var cellWidth = (float)Math.Floor(drawRect.Width / NumColumns());
            // Only the height of one character is used, as the row height of every cell in both
            // rows.
            var titleSize = gr.MeasureString("X", BlastReportManager._FrontPageTableFont);

            bool volume = _Blast.UserSettings.SummaryBlockShowVolumes;
            bool manualVolume = _Blast.UserSettings.SummaryBlockVolumeManualEntry;
            bool tonnes = _Blast.UserSettings.SummaryBlockShowTonnage;
            bool holeTypeData = _Blast.UserSettings.SummaryBlockShowHoleTypeData;
            bool designExplosives = _Blast.UserSettings.SummaryBlockShowDesignChargeWeight;
            bool benchHeight = _Blast.UserSettings.SummaryBlockShowAverageBenchHeight;
            bool designLength = _Blast.UserSettings.SummaryBlockShowAverageDesignHoleLength;
            bool actualLength = _Blast.UserSettings.SummaryBlockShowAverageActualHoleLength;
            bool holeCounts = _Blast.UserSettings.SummaryBlockShowNumHoles;
            bool drilledMetres = _Blast.UserSettings.SummaryBlockShowDrilledMetres;
            TextBrick tbDataOut;

            int iCol = 0;
            //Header Row1-----------
            var vol = manualVolume ? _Blast.UserSettings.ManualBlastVolume : _Blast.CalculateBlastVolume(_Blast.UserSettings.UseSubDrillInVolumes);

            iCol = 0;
            // The rock density column appears whenever volume or tonnage is shown, matching the
            // extra column NumColumns counts for that case.
            if ( volume | tonnes )
            {
                tbDataOut = gr.DrawString( Properties.StrResources.stSummaryBlockRockDensity, GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                tbDataOut.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                iCol++;
            }

            if ( volume )
            {
                tbDataOut = gr.DrawString( Properties.StrResources.stSummaryBlockBlastedVolume, GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                tbDataOut.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                iCol++;
            }

            if ( tonnes )
            {
                tbDataOut = gr.DrawString( Properties.StrResources.stSummaryBlockBlastedTonnage, GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                tbDataOut.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                iCol++;
            }

            if ( designExplosives )
            {
                tbDataOut = gr.DrawString( Properties.StrResources.stSummaryBlockDesignChargeWeight,
                    GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                tbDataOut.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                iCol++;
            }

            if ( holeCounts )
            {
                tbDataOut = gr.DrawString( Properties.StrResources.stSummaryBlockNumHoles,
                    GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                tbDataOut.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                iCol++;
            }

            if ( drilledMetres )
            {
                tbDataOut = gr.DrawString( Properties.StrResources.stSummaryBlockTotalDrilled,
                    GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                tbDataOut.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                iCol++;
            }

            if ( benchHeight )
            {
                tbDataOut = gr.DrawString( Properties.StrResources.stSummaryBlockAverageBenchHeight,
                    GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                tbDataOut.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                iCol++;
            }

            if ( designLength )
            {
                tbDataOut = gr.DrawString( Properties.StrResources.stSummaryBlockAverageDesignHoleLength,
                    GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                tbDataOut.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                iCol++;
            }

            if ( actualLength )
            {
                tbDataOut = gr.DrawString( Properties.StrResources.stSummaryBlockAverageActualHoleLength,
                    GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                tbDataOut.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                iCol++;
            }

            //Data Row----------------
            y += titleSize.Height;
            // The data row sits one row height below the header and restarts at the first column.
            iCol = 0;
            if ( volume | tonnes )
            {
                // Density is printed to two decimals with a fixed g/cc suffix and does not go
                // through the unit converter.
                tbDataOut = gr.DrawString( $"{_Blast.UserSettings.RockDensity:0.00}g/cc",
                    GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                iCol++;
            }

            if ( volume )
            {
                // Volume goes through the unit converter and is shown to one decimal place with
                // the current volume unit suffix.
                tbDataOut = gr.DrawString(
                    $"{UnitsMgr.Convert( vol, UnitType.Volume ):0.0}{UnitsMgr.UnitStr( UnitType.Volume )}",
                    GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                iCol++;
            }

            if ( tonnes )
            {
                // Tonnage is volume times density times 1000, then unit-converted. Example: volume
                // 10000 and density 2.60 give 26,000,000 to the bulk weight converter, printed
                // with thousands separators and no decimals.
                tbDataOut = gr.DrawString(
                    $"{UnitsMgr.Convert( vol * _Blast.UserSettings.RockDensity * 1000, UnitType.BulkWeight ):n0}{UnitsMgr.UnitStr( UnitType.BulkWeight )}",
                    GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                iCol++;
            }

            if ( designExplosives )
            {
                // Sums, over SPHole nodes, the explosive weight of each hole's last available
                // final loading; a hole with no loading adds 0.
                tbDataOut = gr.DrawString(
                    $"{UnitsMgr.Convert( _Blast.Holes().OfType<SPHole>().Sum( x => x.AvailableFinalLoadings().LastOrDefault()?.Loading.ExplosiveWeight ?? 0 ), UnitType.DeckWeight ):n0}{UnitsMgr.UnitStr( UnitType.DeckWeight )}",
                    GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                iCol++;
            }

            if ( holeCounts )
            {
                // Counts the SPHole entries in the blast's node list and prints the count as a
                // whole number.
                tbDataOut = gr.DrawString(
                    $"{_Blast.Nodes.OfType<SPHole>().Count():0}",
                    GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                iCol++;
            }

            if ( drilledMetres )
            {
                tbDataOut = gr.DrawString(
                    $"{UnitsMgr.Convert( _Blast.DrilledLength(), UnitType.Length ):0.0}{UnitsMgr.UnitStr( UnitType.Length )}",
                    GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                iCol++;
            }

            if ( benchHeight )
            {
                // The average of these nullable lengths is null for a blast with no holes, and this
                // cell and the design hole length cell below then show the unit alone.
                tbDataOut = gr.DrawString(
                    $"{UnitsMgr.Convert( _Blast.Holes().Average( x => x.DesignBenchHeight ), UnitType.Length ):n1}{UnitsMgr.UnitStr( UnitType.Length )}",
                    GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                iCol++;
            }

            if ( designLength )
            {
                tbDataOut = gr.DrawString(
                    $"{UnitsMgr.Convert( _Blast.Holes().Average( x => x.DesignLength ), UnitType.Length ):n1}{UnitsMgr.UnitStr( UnitType.Length )}",
                    GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                iCol++;
            }

            if ( actualLength )
            {
                // Only SPHoles that have an actual length take part, so unmeasured holes do not
                // lower the average.
                tbDataOut = gr.DrawString(
                    $"{UnitsMgr.Convert( _Blast.Holes().OfType<SPHole>().Where( x => x.ActualLength.HasValue ).Average( x => x.ActualLength ), UnitType.Length ):n1}{UnitsMgr.UnitStr( UnitType.Length )}",
                    GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                iCol++;
            }
        }

        /// <summary>
        /// Draws one header row plus one row per active hole type: a name column, then one column
        /// per flag set in the hole type data setting. y ends just below the last row.
        /// </summary>
        private void DrawHoleTypeSummary( BrickGraphics gr, int[] activeHoleTypes, ref float y )
        {
            gr.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Millimeter;
            var pageSize = gr.ClientPageSize;
            var drawRect = new System.Drawing.RectangleF( new System.Drawing.PointF(), pageSize );

            // The extra column holds the hole type name. Example: four flags on a 190 mm page give
            // floor(190 / 5) = 38 mm cells.
            var cellWidth = (float)Math.Floor(drawRect.Width / (NumHoleTypeDataColumns + 1));
            var titleSize = gr.MeasureString("X", BlastReportManager._FrontPageTableFont);
            var setting = _Blast.UserSettings.SummaryBlockHoleTypeData;

            TextBrick tbDataOut;

            int iCol = 0;
            //Header Row--------------------------------------------------------
            tbDataOut = gr.DrawString( Properties.StrResources.stSummaryBlockHoleType, GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
            tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
            tbDataOut.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
            iCol++;

            if ( setting.HasFlag( SPUserSettings.SummaryBlockHoleTypeDataType.Diameter ) )
            {
                tbDataOut = gr.DrawString( Properties.StrResources.stSummaryBlockHoleDiameter, GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                tbDataOut.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                iCol++;
            }

            if ( setting.HasFlag( SPUserSettings.SummaryBlockHoleTypeDataType.Burden ) )
            {
                tbDataOut = gr.DrawString( Properties.StrResources.stSummaryBlockBurden, GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                tbDataOut.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                iCol++;
            }

            if ( setting.HasFlag( SPUserSettings.SummaryBlockHoleTypeDataType.Spacing ) )
            {
                tbDataOut = gr.DrawString( Properties.StrResources.stSummaryBlockSpacing, GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                tbDataOut.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                iCol++;
            }

            if ( setting.HasFlag( SPUserSettings.SummaryBlockHoleTypeDataType.Subdrill ) )
            {
                tbDataOut = gr.DrawString( Properties.StrResources.stSummaryBlockSubdrill, GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                tbDataOut.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                iCol++;
            }

            if ( setting.HasFlag( SPUserSettings.SummaryBlockHoleTypeDataType.Stemming ) )
            {
                tbDataOut = gr.DrawString( Properties.StrResources.stSummaryBlockStemming, GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                tbDataOut.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                iCol++;
            }

            if ( setting.HasFlag( SPUserSettings.SummaryBlockHoleTypeDataType.Angle ) )
            {
                tbDataOut = gr.DrawString( Properties.StrResources.stSummaryBlockAngle, GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                tbDataOut.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                iCol++;
            }

            if ( setting.HasFlag( SPUserSettings.SummaryBlockHoleTypeDataType.NumHoles ) )
            {
                tbDataOut = gr.DrawString( Properties.StrResources.stSummaryBlockNumHoles, GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                tbDataOut.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                iCol++;
            }

            if ( setting.HasFlag( SPUserSettings.SummaryBlockHoleTypeDataType.DrillMetres ) )
            {
                tbDataOut = gr.DrawString( Properties.StrResources.stSummaryBlockDrillMetres, GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                tbDataOut.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                iCol++;
            }

            //Data Rows---------------------------------------------------------
            y += titleSize.Height;
            for ( var idx = 0; idx < activeHoleTypes.Length; idx++ )
            {
                // Each entry of activeHoleTypes is an index into the design hole type list; the
                // same index is compared with each hole's HoleType for the count and drill metre
                // cells.
                var holeType = _Blast.SPDesignData.HoleDefaults.HoleTypes[activeHoleTypes[idx]];
                iCol = 0;

                tbDataOut = gr.DrawString( holeType.Name, GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                iCol++;

                if ( setting.HasFlag( SPUserSettings.SummaryBlockHoleTypeDataType.Diameter ) )
                {
                    tbDataOut = gr.DrawString(
                        $"{UnitsMgr.Convert( holeType.DrillDiameter, UnitType.Diameter ):0.0}{UnitsMgr.UnitStr( UnitType.Diameter )}",
                        GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                    tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                    iCol++;
                }

                if ( setting.HasFlag( SPUserSettings.SummaryBlockHoleTypeDataType.Burden ) )
                {
                    tbDataOut = gr.DrawString(
                        $"{UnitsMgr.Convert( holeType.Burden, UnitType.Length ):0.0}{UnitsMgr.UnitStr( UnitType.Length )}",
                        GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                    tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                    iCol++;
                }

                if ( setting.HasFlag( SPUserSettings.SummaryBlockHoleTypeDataType.Spacing ) )
                {
                    tbDataOut = gr.DrawString(
                        $"{UnitsMgr.Convert( holeType.Spacing, UnitType.Length ):0.0}{UnitsMgr.UnitStr( UnitType.Length )}",
                        GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                    tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                    iCol++;
                }

                if ( setting.HasFlag( SPUserSettings.SummaryBlockHoleTypeDataType.Subdrill ) )
                {
                    tbDataOut = gr.DrawString(
                        $"{UnitsMgr.Convert( holeType.Subdrill, UnitType.Length ):0.0}{UnitsMgr.UnitStr( UnitType.Length )}",
                        GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                    tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                    iCol++;
                }

                if ( setting.HasFlag( SPUserSettings.SummaryBlockHoleTypeDataType.Stemming ) )
                {
                    tbDataOut = gr.DrawString(
                        $"{UnitsMgr.Convert( holeType.Stemming, UnitType.Length ):0.0}{UnitsMgr.UnitStr( UnitType.Length )}",
                        GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                    tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                    iCol++;
                }

                if ( setting.HasFlag( SPUserSettings.SummaryBlockHoleTypeDataType.Angle ) )
                {
                    // Angles are shown with no decimal places, unlike the one-decimal lengths.
                    tbDataOut = gr.DrawString(
                        $"{UnitsMgr.Convert( holeType.Angle, UnitType.Angle ):0.}{UnitsMgr.UnitStr( UnitType.Angle )}",
                        GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                    tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                    iCol++;
                }

                if ( setting.HasFlag( SPUserSettings.SummaryBlockHoleTypeDataType.NumHoles ) )
                {
                    // Counts the SPHole nodes whose hole type index matches this row.
                    tbDataOut = gr.DrawString( _Blast.Nodes.OfType<SPHole>().Where( x => x.HoleType == activeHoleTypes[idx] ).Count().ToString(), GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                    tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                    iCol++;
                }

                if ( setting.HasFlag( SPUserSettings.SummaryBlockHoleTypeDataType.DrillMetres ) )
                {
                    // Sums hole lengths for this type only; a type with no holes gets 0.
                    tbDataOut = gr.DrawString(
                        $"{UnitsMgr.Convert( _Blast.Nodes.OfType<SPHole>().Where( x => x.HoleType == activeHoleTypes[idx] ).Sum( x => x.Length ), UnitType.Length ):0.0}{UnitsMgr.UnitStr( UnitType.Length )}",
                        GetRect( drawRect, iCol, cellWidth, y, titleSize ) );
                    tbDataOut.Font = BlastIqBlastReportManager._FrontPageTableFont;
                    iCol++;
                }

                // Each data row moves y down by one row height, so the caller continues below the
                // table.
                y += titleSize.Height;
            }
        }

        /// <summary>
        /// Places column iCol at iCol cell widths from the left edge and trims the width when the
        /// cell would pass the right edge; the height is the measured text height. Example: left 0,
        /// right 190, cell 38 and column 4 give x 152 and width 38, ending exactly at 190.
        /// </summary>
        private System.Drawing.RectangleF GetRect( System.Drawing.RectangleF drawRect, int iCol, float cellWidth, float y, System.Drawing.SizeF textSize )
        {
            var x = drawRect.Left + iCol * cellWidth;
            if ( x + cellWidth > drawRect.Right )
            {
                cellWidth = drawRect.Right - x;
            }

            return new System.Drawing.RectangleF( x, y, cellWidth, textSize.Height );
        }

        private int NumHoleTypeDataColumns
        {
            // Counts the set bits across the 32 bits of the flags value, giving the number of hole
            // type data columns. Example: a value with three bits set gives 3.
            get => new BitArray( new int[] { (int)_Blast.UserSettings.SummaryBlockHoleTypeData } ).OfType<bool>().Count( x => x );
        }

        /// <summary>
        /// Counts the columns DrawSummaryBlock draws: one per enabled setting, plus the rock
        /// density column when volume or tonnage is on. Example: volume and tonnage alone give 3.
        /// </summary>
        private int NumColumns()
        {
            int retVal = 0;

            if ( _Blast.UserSettings.SummaryBlockShowVolumes )
                retVal++;
            if ( _Blast.UserSettings.SummaryBlockShowTonnage )
                retVal++;
            if ( _Blast.UserSettings.SummaryBlockShowVolumes || _Blast.UserSettings.SummaryBlockShowTonnage )
                retVal++;
            if ( _Blast.UserSettings.SummaryBlockShowDesignChargeWeight )
                retVal++;
            if ( _Blast.UserSettings.SummaryBlockShowAverageBenchHeight )
                retVal++;
            if ( _Blast.UserSettings.SummaryBlockShowAverageDesignHoleLength )
                retVal++;
            if ( _Blast.UserSettings.SummaryBlockShowAverageActualHoleLength )
                retVal++;
            if ( _Blast.UserSettings.SummaryBlockShowNumHoles )
                retVal++;
            if ( _Blast.UserSettings.SummaryBlockShowDrilledMetres )
                retVal++;

            return retVal;
        }

        /// <summary>
        /// Converts millimetres to Document units, which are 1/300 inch. Example: 30 mm gives about
        /// 354.3.
        /// </summary>
        public static float MM( float mm )
        {
            return GraphicsUnitConverter.Convert( mm, System.Drawing.GraphicsUnit.Millimeter, System.Drawing.GraphicsUnit.Document );
        }

        /// <summary>
        /// If moving y by inc would pass the bottom of drawRect, inserts a page break at that
        /// bottom, shifts drawRect down one page height, sets y to its new top and returns true;
        /// otherwise returns false and changes nothing. Example: bottom 270, y 265 and inc 10
        /// trigger a break. drawRect is passed by ref, so the caller sees the moved rectangle.
        /// </summary>
        private bool CheckIncrementY( ref float y, float inc, System.Drawing.SizeF pageSize, ref System.Drawing.RectangleF drawRect )
        {
            if ( y + inc > drawRect.Bottom )
            {
                _PrintingSystem.InsertPageBreak( drawRect.Bottom );
                drawRect.Offset( 0, pageSize.Height );
                y = drawRect.Top;
                return true;
            }

            return false;
        }
    }
}
