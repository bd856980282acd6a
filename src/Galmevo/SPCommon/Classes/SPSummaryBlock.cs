/*
 * Lays out and renders a grid of blast statistics, either over an OpenGL view or onto a printed
 * page. The constructor reads every display option from the blast's user settings once and derives
 * the row and column counts from them, so settings changed later only show up in a new instance.
 * Draw and Print each turn those counts into a pixel rectangle for their target and wrap it in a
 * drawing handler. DoDraw then fills the grid cell by cell through the IDrawHandler interface, so
 * one layout routine serves both the screen and the printer. Exceptions while drawing are caught
 * and logged, throttled through static state shared by all instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Calnoza.WinForms;

using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon.Classes
{
    /// <summary>
    /// Represents a summary block which can be displayed on a blast - that is a block containing key data eg volume,
    /// tonnage etc.
    /// </summary>
    public class SPSummaryBlock
    {
        /// <summary>
        /// Minimum gap between two logged drawing errors; further errors inside this window are
        /// dropped without logging.
        /// </summary>
        private static readonly TimeSpan SUMMARY_ERROR_SAMPLING_PERIOD = TimeSpan.FromMinutes(15);
        /// <summary>
        /// Time of the last logged drawing error, shared by every instance; null means the next
        /// error is logged at once.
        /// </summary>
        private static DateTime? lastSummaryErrorLogged;

        /// <summary>
        /// User settings key for summary block position.
        /// </summary>
        public const string SETTING_POSITION = @"summaryblock/position";

        /// <summary>
        /// User settings key for hole type data columns.
        /// </summary>
        public const string SETTING_HOLE_TYPE = @"summaryblock/holetype";

        /// <summary>
        /// Font size in points for the main data items.
        /// </summary>
        public const int FONT_SIZE = 7;

        /// <summary>
        /// Vertical/horizontal margin from an edge.
        /// </summary>
        private const int MARGIN = 10;

        /// <summary>
        /// Width of each display column in 96dpi pixels.
        /// </summary>
        private const int COL_WIDTH = 90;

        /// <summary>
        /// Height of each data row in 96dpi pixels.
        /// </summary>
        private const int COL_HEIGHT = 16;

        /// <summary>
        /// Width of each display column in 300dpi/inch pixels.
        /// </summary>
        private const int PRINT_COL_WIDTH = 300;

        /// <summary>
        /// Height of each data row in 300dpi/inch pixels.
        /// </summary>
        private const int PRINT_COL_HEIGHT = 40;

        /// <summary>
        /// Vertical/horizontal margin from an edge when printing in 300dpi/inch pixels.
        /// </summary>
        private const float PRINT_MARGIN = 10;

        /// <summary>
        /// Position on the blast where the block can be displayed.
        /// </summary>
        private enum Position
        {
            /// <summary>
            /// Don't display the summary block.
            /// </summary>
            None,

            /// <summary>
            /// Display the summary block at the top of the blast, centred.
            /// </summary>
            Top,

            /// <summary>
            /// Display the summary block at the bottom of the blast, centred.
            /// </summary>
            Bottom
        }

        // Implementation
        private readonly SPBlast _Blast;
        private readonly Position _Position;
        private readonly bool _ShowVolume;
        private readonly bool _ShowTonnage;
        private readonly bool _ManualVolumes;
        private readonly bool _ShowHoleTypeData;
        private readonly bool _ShowDesignChargeWeight;
        private readonly bool _ShowAverageBenchHeight;
        private readonly bool _ShowAverageDesignHoleLength;
        private readonly bool _ShowAverageActualHoleLength;
        private readonly bool _ShowNumHoles;
        private readonly bool _ShowDrilledMetres;
        /// <summary>
        /// Bit flags choosing which per-hole-type columns appear; DoDraw fixes their left-to-right
        /// order.
        /// </summary>
        private readonly SPUserSettings.SummaryBlockHoleTypeDataType _HoleTypeData;
        private bool _ScreenPrint;
        /// <summary>
        /// Grid size in cells; the constructor always overwrites these initial values.
        /// </summary>
        private readonly int _NumRows = 3;
        private readonly int _NumColumns = 9;
        /// <summary>
        /// Indexes into the design data's hole type list for the types shown in the hole type
        /// table.
        /// </summary>
        private readonly int[] _ActiveHoleTypes = new int[] { };

        /// <summary>
        /// Creates a new summary block and uses the block style specified in user settings.
        /// </summary>
        /// <param name="blast">The blast for which this summary block is being created.</param>
        public SPSummaryBlock(SPBlast blast)
        {
            _Blast = blast;
            // The setting is cast straight to Position, so its integer values must line up with
            // None, Top and Bottom in that order.
            _Position = (Position)blast.UserSettings.SummaryBlockPosition;
            _ShowVolume = blast.UserSettings.SummaryBlockShowVolumes;
            _ManualVolumes = blast.UserSettings.SummaryBlockVolumeManualEntry;
            _ShowTonnage = blast.UserSettings.SummaryBlockShowTonnage;
            _ShowHoleTypeData = blast.UserSettings.SummaryBlockShowHoleTypeData;
            _ShowDesignChargeWeight = blast.UserSettings.SummaryBlockShowDesignChargeWeight;
            _ShowAverageBenchHeight = blast.UserSettings.SummaryBlockShowAverageBenchHeight;
            _ShowAverageDesignHoleLength = blast.UserSettings.SummaryBlockShowAverageDesignHoleLength;
            _ShowAverageActualHoleLength = blast.UserSettings.SummaryBlockShowAverageActualHoleLength;
            _ShowNumHoles = blast.UserSettings.SummaryBlockShowNumHoles;
            _ShowDrilledMetres = blast.UserSettings.SummaryBlockShowDrilledMetres;
            _HoleTypeData = blast.UserSettings.SummaryBlockHoleTypeData;

            // Taken once here, so holes added or retyped later do not change the hole type rows
            // until a new block is built.
            _ActiveHoleTypes = blast.NumActiveHoleTypes();

            // Calculate how many rows and columns we need
            int other = 0;
            if (_ShowVolume) other++;
            if (_ShowTonnage) other++;
            if (_ShowVolume || _ShowTonnage) other++;
            if (_ShowDesignChargeWeight) other++;
            if (_ShowAverageBenchHeight) other++;
            if (_ShowAverageDesignHoleLength) other++;
            if (_ShowAverageActualHoleLength) other++;
            if (_ShowNumHoles) other++;
            if (_ShowDrilledMetres) other++;

            // Rows are the headline, the hole type header, one row per active type, then the
            // totals label and value rows, so 2 active types give 6. Columns are the wider of the
            // name column plus one per selected flag, and the totals count.
            if (_ShowHoleTypeData)
            {
                _NumRows = 4 + _ActiveHoleTypes.Length;
                _NumColumns = Math.Max(NumHoleTypeDataColumns + 1, other);
            }
            else
            {
                // Without the hole type table there is only the headline, the totals labels and
                // the totals values.
                _NumRows = 3;
                _NumColumns = other;
            }
        }

        /// <summary>
        /// Counts the set bits in the flags value, i.e. how many hole type columns were selected;
        /// e.g. Diameter and Burden alone give 2.
        /// </summary>
        private int NumHoleTypeDataColumns
        {
            get
            {
                BitArray b = new BitArray(new int[] { (int)_HoleTypeData });
                return b.OfType<bool>().Count(x => x);
            }
        }

        /// <summary>
        /// Clears the throttle so the next drawing error is logged immediately, however recently
        /// the last one was.
        /// </summary>
        public static void ResetErrorSampling()
        {
            lastSummaryErrorLogged = null;
        }

        /// <summary>
        /// Draws this summary block on the screen.
        /// </summary>
        /// <param name="target">The EVOpenGLControl to draw on.</param>
        public void Draw(EVOpenGLControl target)
        {
            // Determine block size
            int width = COL_WIDTH * _NumColumns;
            int height = COL_HEIGHT * _NumRows;

            // Calculate X position
            int left = target.Width / 2 - (width / 2);
            // The block is centred horizontally; Top puts it MARGIN below the top edge, while any
            // other position, None included, puts it MARGIN above the bottom. None is filtered out
            // later in DoDraw.
            int top = _Position == Position.Top ? MARGIN : target.Height - height - MARGIN;

            Rectangle rect = new Rectangle(left, top, width, height);

            // A new handler is built for each call, so no drawing state carries over between
            // frames.
            DoDraw(new ScreenDrawHandler(target, rect, _NumRows, _NumColumns));
        }

        /// <summary>
        /// Prints the block centred horizontally on the page rectangle, at its top or bottom, sized
        /// in 300 dpi pixels.
        /// </summary>
        public void Print(Graphics gr, RectangleF page)
        {
            // This flag goes to both SetFont and the print handler, and stays set on this instance
            // for any later Draw call.
            _ScreenPrint = true;

            // Determine block size
            int width = (int)(COL_WIDTH * _NumColumns * 300f / 96f);
            // The 96 dpi screen sizes are scaled by 300/96; e.g. 4 columns of 90 give 360 px,
            // which becomes 1125, and 3 rows of 16 give 48, which becomes 150.
            int height = (int)(COL_HEIGHT * _NumRows * 300f / 96f);

            // Calculate X position
            Rectangle rect = Rectangle.Round(new RectangleF(page.Left + (page.Right - page.Left) / 2 - width / 2,
                page.Top + (_Position == Position.Top ? PRINT_MARGIN : page.Bottom - page.Top - height - PRINT_MARGIN),
                width, height));

            // The print handler holds its own fixed font, so its SetFont and RestoreFont do
            // nothing.
            DoDraw(new PrintDrawHandler(gr, rect, _NumRows, _NumColumns, _ScreenPrint));
        }

        /// <summary>
        /// Draws this summary block using the supplied drawer.
        /// </summary>
        /// <param name="drawer">The drawer to use.</param>
        private void DoDraw(IDrawHandler drawer)
        {
            // Position None hides the block entirely; Draw and Print have still built their
            // rectangle and handler before this check.
            if (_Position == Position.None) return;

            try
            {
                // On screen this swaps in the summary font size; RestoreFont at the end puts the
                // previous size back.
                drawer.SetFont(_ScreenPrint);
                drawer.DrawBorder();

                int row = 0, column = 0;
                // Row 0 holds the headline, centred across the whole block; row then moves on to
                // 1.
                drawer.DrawCentredString(row++, StrResources.stSummaryBlockHeadline);

                // The table is drawn only when at least one hole type is active. Its header labels
                // follow the same flag order as the value cells below, so the two orders must be
                // changed together.
                if (_ShowHoleTypeData && _ActiveHoleTypes.Length > 0)
                {
                    drawer.DrawString(0, row, StrResources.stSummaryBlockHoleType);
                    column = 1;
                    if (_HoleTypeData.HasFlag(SPUserSettings.SummaryBlockHoleTypeDataType.Diameter))
                    {
                        drawer.DrawString(column, row, StrResources.stSummaryBlockHoleDiameter);
                        column++;
                    }
                    if (_HoleTypeData.HasFlag(SPUserSettings.SummaryBlockHoleTypeDataType.Burden))
                    {
                        drawer.DrawString(column, row, StrResources.stSummaryBlockBurden);
                        column++;
                    }
                    if (_HoleTypeData.HasFlag(SPUserSettings.SummaryBlockHoleTypeDataType.Spacing))
                    {
                        drawer.DrawString(column, row, StrResources.stSummaryBlockSpacing);
                        column++;
                    }
                    if (_HoleTypeData.HasFlag(SPUserSettings.SummaryBlockHoleTypeDataType.Subdrill))
                    {
                        drawer.DrawString(column, row, StrResources.stSummaryBlockSubdrill);
                        column++;
                    }
                    if (_HoleTypeData.HasFlag(SPUserSettings.SummaryBlockHoleTypeDataType.Stemming))
                    {
                        drawer.DrawString(column, row, StrResources.stSummaryBlockStemming);
                        column++;
                    }
                    if (_HoleTypeData.HasFlag(SPUserSettings.SummaryBlockHoleTypeDataType.Angle))
                    {
                        drawer.DrawString(column, row, StrResources.stSummaryBlockAngle);
                        column++;
                    }
                    if (_HoleTypeData.HasFlag(SPUserSettings.SummaryBlockHoleTypeDataType.NumHoles))
                    {
                        drawer.DrawString(column, row, StrResources.stSummaryBlockNumHoles);
                        column++;
                    }
                    if (_HoleTypeData.HasFlag(SPUserSettings.SummaryBlockHoleTypeDataType.DrillMetres))
                    {
                        drawer.DrawString(column, row, StrResources.stSummaryBlockDrillMetres);
                        column++;
                    }

                    // The header is done; each active hole type now gets its own row beneath it.
                    row++;

                    for (int i = 0; i < _ActiveHoleTypes.Length; i++)
                    {
                        // Cell values come from the type's design defaults, except hole count and
                        // drilled length, which are measured from the blast's holes of that type.
                        HoleDesignData data = _Blast.SPDesignData.HoleDefaults.HoleTypes[_ActiveHoleTypes[i]] as HoleDesignData;
                        drawer.DrawString(0, row, data.Name);
                        column = 1;
                        if (_HoleTypeData.HasFlag(SPUserSettings.SummaryBlockHoleTypeDataType.Diameter))
                        {
                            drawer.DrawString(column, row, string.Format(@"{0:0.0}{1}",
                                UnitsMgr.Convert(data.DrillDiameter, UnitType.Diameter), UnitsMgr.UnitStr(UnitType.Diameter)));
                            column++;
                        }
                        if (_HoleTypeData.HasFlag(SPUserSettings.SummaryBlockHoleTypeDataType.Burden))
                        {
                            drawer.DrawString(column, row, string.Format(@"{0:0.0}{1}",
                                UnitsMgr.Convert(data.Burden, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length)));
                            column++;
                        }
                        if (_HoleTypeData.HasFlag(SPUserSettings.SummaryBlockHoleTypeDataType.Spacing))
                        {
                            drawer.DrawString(column, row, string.Format(@"{0:0.0}{1}",
                                UnitsMgr.Convert(data.Spacing, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length)));
                            column++;
                        }
                        if (_HoleTypeData.HasFlag(SPUserSettings.SummaryBlockHoleTypeDataType.Subdrill))
                        {
                            drawer.DrawString(column, row, string.Format(@"{0:0.0}{1}",
                                UnitsMgr.Convert(data.Subdrill, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length)));
                            column++;
                        }
                        if (_HoleTypeData.HasFlag(SPUserSettings.SummaryBlockHoleTypeDataType.Stemming))
                        {
                            drawer.DrawString(column, row, string.Format(@"{0:0.0}{1}",
                                UnitsMgr.Convert(data.Stemming, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length)));
                            column++;
                        }
                        if (_HoleTypeData.HasFlag(SPUserSettings.SummaryBlockHoleTypeDataType.Angle))
                        {
                            // The angle format "0." shows no decimals, so 12.6 prints as 13.
                            drawer.DrawString(column, row, string.Format(@"{0:0.}{1}",
                                UnitsMgr.Convert(data.Angle, UnitType.Angle), UnitsMgr.UnitStr(UnitType.Angle)));
                            column++;
                        }
                        if (_HoleTypeData.HasFlag(SPUserSettings.SummaryBlockHoleTypeDataType.NumHoles))
                        {
                            // Counts the holes whose HoleType equals this type's index.
                            drawer.DrawString(column, row, _Blast.Nodes.OfType<SPHole>().Where(x => x.HoleType == _ActiveHoleTypes[i]).Count().ToString());
                            column++;
                        }
                        if (_HoleTypeData.HasFlag(SPUserSettings.SummaryBlockHoleTypeDataType.DrillMetres))
                        {
                            drawer.DrawString(column, row, string.Format(@"{0:0.0}{1}",
                                UnitsMgr.Convert(_Blast.Nodes.OfType<SPHole>().Where(x => x.HoleType == _ActiveHoleTypes[i]).Sum(x => x.Length), UnitType.Length), UnitsMgr.UnitStr(UnitType.Length)));
                            column++;
                        }

                        row++;
                    }
                }

                // Totals start again at column 0, with labels on the current row and values on the
                // row below.
                column = 0;
                if (_ShowVolume || _ShowTonnage)
                {
                    // Density is printed as stored, with no unit conversion, and is always
                    // labelled g/cc.
                    drawer.DrawString(column, row, StrResources.stSummaryBlockRockDensity);
                    drawer.DrawString(column, row + 1, string.Format(@"{0:0.00}g/cc", _Blast.UserSettings.RockDensity));
                    column++;
                }

                // Volume comes from the manual setting or is computed from the blast, with
                // subdrill included if the setting says so; tonnage below uses it even when volume
                // itself is hidden.
                double vol = _ManualVolumes ? _Blast.UserSettings.ManualBlastVolume : _Blast.CalculateBlastVolume(_Blast.UserSettings.UseSubDrillInVolumes);
                if (_ShowVolume)
                {
                    drawer.DrawString(column, row, StrResources.stSummaryBlockBlastedVolume);
                    drawer.DrawString(column, row + 1, string.Format(@"{0:0.0}{1}",
                        UnitsMgr.Convert(vol, UnitType.Volume), UnitsMgr.UnitStr(UnitType.Volume)));
                    column++;
                }

                if (_ShowTonnage)
                {
                    drawer.DrawString(column, row, StrResources.stSummaryBlockBlastedTonnage);
                    // Tonnage is volume times density times 1000 before conversion; e.g. 1000
                    // volume units at 2.5 g/cc give 2,500,000, shown with thousands separators and
                    // no decimals.
                    drawer.DrawString(column, row + 1, string.Format(@"{0:n0}{1}",
                        UnitsMgr.Convert(vol * _Blast.UserSettings.RockDensity * 1000, UnitType.BulkWeight), UnitsMgr.UnitStr(UnitType.BulkWeight)));
                    column++;
                }

                if (_ShowDesignChargeWeight)
                {
                    drawer.DrawString(column, row, StrResources.stSummaryBlockDesignChargeWeight);
                    // For each hole takes the explosive weight of its last available final
                    // loading, or 0 when it has none, and sums these.
                    drawer.DrawString(column, row + 1, string.Format(@"{0:n0}{1}",
                        UnitsMgr.Convert(_Blast.Holes().OfType<SPHole>().Sum(x => x.AvailableFinalLoadings().LastOrDefault()?.Loading.ExplosiveWeight ?? 0), UnitType.DeckWeight), UnitsMgr.UnitStr(UnitType.DeckWeight)));
                    column++;
                }

                if (_ShowNumHoles)
                {
                    drawer.DrawString(column, row, StrResources.stSummaryBlockNumHoles);
                    // Counts every SPHole node in the blast, not only those of the active types
                    // above.
                    drawer.DrawString(column, row + 1, string.Format(@"{0:0}", _Blast.Nodes.OfType<SPHole>().Count()));
                    column++;
                }

                if (_ShowDrilledMetres)
                {
                    drawer.DrawString(column, row, StrResources.stSummaryBlockTotalDrilled);
                    drawer.DrawString(column, row + 1, string.Format(@"{0:0.0}{1}",
                        UnitsMgr.Convert(_Blast.DrilledLength(), UnitType.Length), UnitsMgr.UnitStr(UnitType.Length)));
                    column++;
                }

                if (_ShowAverageBenchHeight)
                {
                    drawer.DrawString(column, row, StrResources.stSummaryBlockAverageBenchHeight);
                    // These averages run over Holes(); any exception thrown while computing them
                    // goes to the catch block below like any other drawing error.
                    drawer.DrawString(column, row + 1, string.Format(@"{0:n1}{1}",
                        UnitsMgr.Convert(_Blast.Holes().Average(x => x.DesignBenchHeight), UnitType.Length), UnitsMgr.UnitStr(UnitType.Length)));
                    column++;
                }

                if (_ShowAverageDesignHoleLength)
                {
                    drawer.DrawString(column, row, StrResources.stSummaryBlockAverageDesignHoleLength);
                    drawer.DrawString(column, row + 1, string.Format(@"{0:n1}{1}",
                        UnitsMgr.Convert(_Blast.Holes().Average(x => x.DesignLength), UnitType.Length), UnitsMgr.UnitStr(UnitType.Length)));
                    column++;
                }

                if (_ShowAverageActualHoleLength)
                {
                    drawer.DrawString(column, row, StrResources.stSummaryBlockAverageActualHoleLength);
                    drawer.DrawString(column, row + 1, string.Format(@"{0:n1}{1}",
                        UnitsMgr.Convert(_Blast.Holes().OfType<SPHole>().Average(x => x.ActualLength), UnitType.Length), UnitsMgr.UnitStr(UnitType.Length)));
                    column++;
                }

                // Reached only when nothing above threw.
                drawer.RestoreFont();
            }
            catch (Exception ex)
            {
                // Logs at most once per sampling period: errors at minutes 0, 5 and 16 log the
                // first and the third only. The exception is swallowed, so the block may be left
                // part drawn.
                DateTime now = DateTime.Now;
                if (!lastSummaryErrorLogged.HasValue || now.Subtract(lastSummaryErrorLogged.Value) > SUMMARY_ERROR_SAMPLING_PERIOD)
                {
                    AppUtils.LogSession(string.Format("An error occurred drawing the Summary Block:{0}{1}", Environment.NewLine, ex));
                    lastSummaryErrorLogged = now;
                }
            }
        }
    }

    /// <summary>
    /// Defines an interface for drawing a summary block on the screen/to the print queue.
    /// </summary>
    internal interface IDrawHandler
    {
        /// <summary>
        /// Draws the block's outline, and on screen its background as well.
        /// </summary>
        void DrawBorder();
        /// <summary>
        /// Writes s centred horizontally within the given grid cell, with row 0 at the block's top.
        /// </summary>
        void DrawString(int column, int row, string s);
        void DrawCentredString(int row, string s);
        /// <summary>
        /// Called before any drawing and paired with RestoreFont once drawing ends.
        /// </summary>
        void SetFont(bool screen);
        void RestoreFont();
    }

    /// <summary>
    /// Positions text by passing the control height minus the block's top-down offset, which turns
    /// the top-down grid layout into the control's DrawString coordinates.
    /// </summary>
    internal class ScreenDrawHandler : IDrawHandler
    {
        private readonly Color BACKGROUND = Color.Cornsilk;
        private readonly EVOpenGLControl _Target;
        private readonly Rectangle _Rect;
        private float _OldFontSize;
        private readonly int _NumRows;
        private readonly int _NumColumns;

        public ScreenDrawHandler(EVOpenGLControl target, Rectangle rect, int numRows, int numColumns)
        {
            _Target = target;
            _Rect = rect;
            _NumRows = numRows;
            _NumColumns = numColumns;
        }

        public void DrawBorder()
        {
            List<Point> p = new List<Point>();
            p.Add(new Point(_Rect.Left, _Rect.Top));
            p.Add(new Point(_Rect.Left + _Rect.Width, _Rect.Top));
            p.Add(new Point(_Rect.Left + _Rect.Width, _Rect.Top + _Rect.Height));
            p.Add(new Point(_Rect.Left, _Rect.Top + _Rect.Height));

            // Background fill first, then a 2 px black outline over it.
            _Target.FillPolygon(p, BACKGROUND);
            _Target.DrawPolyline(p, 2, Color.Black, BaseLayer.LayerLineStyle.Solid);
        }

        public void DrawString(int column, int row, string s)
        {
            // Cell width uses integer division; e.g. 360 px over 4 columns gives 90, column 2
            // starts 180 px in, and text 40 px wide is shifted right by 25 to centre it.
            float width = _Rect.Width / _NumColumns;
            Point pt = new Point(_Rect.Left + column * _Rect.Width / _NumColumns, _Target.Height - (_Rect.Top + row * _Rect.Height / _NumRows));

            RectangleF sz = _Target.MeasureString(s);
            pt += new Size((int)(width - sz.Width) / 2, 0);
            _Target.DrawString(s, pt, Color.Black);
        }

        public void DrawCentredString(int row, string s)
        {
            RectangleF sz = _Target.MeasureString(s);
            Point pt = new Point(_Rect.Left + (_Rect.Width - (int)sz.Width) / 2, _Target.Height - (_Rect.Top + row * _Rect.Height / _NumRows));
            _Target.DrawString(s, pt, Color.Black);
        }

        /// <summary>
        /// Saves the current size, then sets FONT_SIZE scaled by 96/dpi: 7 at 96 dpi, or about 4.67
        /// at 144 dpi.
        /// </summary>
        public void SetFont(bool screenPrint)
        {
            _OldFontSize = _Target.PrintFontSize;
            _Target.PrintFontSize = SPSummaryBlock.FONT_SIZE * 96.0f / _Target.Dpi();
        }

        public void RestoreFont()
        {
            _Target.PrintFontSize = _OldFontSize;
        }
    }

    /// <summary>
    /// Draws onto a GDI+ Graphics in page coordinates, where y grows downward, so rows map directly
    /// from the rectangle's top.
    /// </summary>
    internal class PrintDrawHandler : IDrawHandler
    {
        private readonly Graphics _gr;
        private readonly Rectangle _Rect;
        private readonly Font _Font;
        private readonly int _NumRows;
        private readonly int _NumColumns;

        public PrintDrawHandler(Graphics gr, Rectangle rect, int numRows, int numColumns, bool screenPrint)
        {
            _gr = gr;
            _Rect = rect;

            // 21.875 is FONT_SIZE scaled by 300/96 (7 × 3.125), the same scaling Print applies to
            // the block size.
            _Font = new Font("Tahoma", 21.875f);
            _NumRows = numRows;
            _NumColumns = numColumns;
        }

        public void DrawBorder()
        {
            _Rect.Inflate(1, 1);

            using (Pen p = new Pen(Color.Black, 2))
            {
                _gr.DrawRectangle(Pens.Black, _Rect);
            }
            _Rect.Inflate(-1, -1);
        }

        public void DrawString(int column, int row, string s)
        {
            // Same cell centring as the screen handler, except that y is measured directly down
            // from the rectangle's top.
            float width = _Rect.Width / _NumColumns;
            Point pt = new Point(_Rect.Left + column * _Rect.Width / _NumColumns, _Rect.Top + row * _Rect.Height / _NumRows);

            SizeF sz = _gr.MeasureString(s, _Font);
            pt += new Size((int)(width - sz.Width) / 2, 0);
            _gr.DrawString(s, _Font, Brushes.Black, pt);
        }

        public void DrawCentredString(int row, string s)
        {
            SizeF sz = _gr.MeasureString(s, _Font);
            Point pt = new Point(_Rect.Left + (_Rect.Width - (int)sz.Width) / 2, _Rect.Top + row * _Rect.Height / _NumRows);
            _gr.DrawString(s, _Font, Brushes.Black, pt);
        }

        /// <summary>
        /// The font is fixed at construction, so there is nothing to swap here.
        /// </summary>
        public void SetFont(bool screen)
        {
        }

        public void RestoreFont()
        {
        }
    }
}
