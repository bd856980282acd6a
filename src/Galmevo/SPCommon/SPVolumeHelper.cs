/*
 * Renders a blast plan to PNG tile images at two zoom levels and holds the view defaults stored
 * with a document. TileGenerator gets its blast, view mode and viewport at construction and works
 * out the plan-view extent of the blast's nodes there. Its Render method draws the whole blast
 * once into a 1024-pixel square image and then cuts that image into tiles. UIDefaultValues writes
 * and reads its viewport state, hole visibility and grid under fixed keys through the extended XML
 * writer and reader.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;
using OpenTK;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Calnoza.Utils.IO;
using DevExpress.XtraEditors;
using DevExpress.Utils;

namespace Galmevo.SPCommon
{
    public class TileGenerator
    {
        private bool _BlastViewMode = false;
        private IScalePrintViewport _ViewPort;
        /// <summary>
        /// Plan-view bounding box of the blast nodes, filled by GetExtent. The values mean
        /// something only when _Valid is true.
        /// </summary>
        private double _XMin, _YMin, _XMax, _YMax;
        private bool _Valid;

        public SPBlast Blast { get; private set; }

        public TileGenerator(SPBlast blast, bool blastViewMode, IScalePrintViewport viewport)
        {
            Blast = blast;
            _BlastViewMode = blastViewMode;
            _ViewPort = viewport;
            // The extent is taken once, here. Nodes added to the blast later do not change it.
            GetExtent();
        }

        public void Render(string filename)
        {
            using (var mapImage = new Bitmap(1024, 1024))
            {
                using (var gMap = Graphics.FromImage(mapImage))
                {
                    gMap.Clear(Color.Transparent);
                    // The blast is drawn a single time on a transparent 1024×1024 canvas, and
                    // every tile is cut from this one image.
                    Blast.PrintRender(gMap, new Rectangle(0, 0, 1024, 1024), _ViewPort, 0);
                }

                using (var tileImage = new Bitmap(256, 256))
                {
                    using (var gTile = Graphics.FromImage(tileImage))
                    {
                        // Level i splits the image into a 2(i+1) by 2(i+1) grid. Level 0 gives 2×2
                        // cells of 512 pixels scaled down to 256; level 1 gives 4×4 cells of 256
                        // pixels copied at full size. That makes 20 files per call.
                        for (var i = 0; i < 2; ++i)
                        {
                            for (var col = 0; (col < (2 * (i + 1))); ++col)
                            {
                                for (var row = 0; (row < (2 * (i + 1))); ++row)
                                {
                                    var n = 1024 / (2 * (i + 1));

                                    // The one tile bitmap is reused for every cell, so it is
                                    // cleared first. Otherwise pixels from the previous cell would
                                    // show through transparent areas.
                                    gTile.Clear(Color.Transparent);
                                    gTile.DrawImage(mapImage, new Rectangle(0, 0, 256, 256), new Rectangle(n * col, n * row, n, n), GraphicsUnit.Pixel);
                                    // Tiles are named filename_CO_level_col_row.png. For example,
                                    // level 1, column 3, row 0 gives a name ending in
                                    // _CO_1_3_0.png.
                                    tileImage.Save(string.Format("{0}_CO_{1}_{2}_{3}.png", filename, i, col, row), ImageFormat.Png);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seeds all four bounds from the first node and widens them with each later node. With no
        /// nodes, _Valid is false and the bounds keep their earlier values, which are zero just
        /// after construction.
        /// </summary>
        private void GetExtent()
        {
            _Valid = Blast.Nodes.Count > 0;
            if (!_Valid)
            {
                return;
            }

            _XMin = Blast.Nodes[0].Coords.X;
            _XMax = Blast.Nodes[0].Coords.X;
            _YMin = Blast.Nodes[0].Coords.Y;
            _YMax = Blast.Nodes[0].Coords.Y;

            for (var i = 1; i < Blast.Nodes.Count; ++i)
            {
                if (Blast.Nodes[i].Coords.X > _XMax)
                {
                    _XMax = Blast.Nodes[i].Coords.X;
                }
                if (Blast.Nodes[i].Coords.X < _XMin)
                {
                    _XMin = Blast.Nodes[i].Coords.X;
                }
                if (Blast.Nodes[i].Coords.Y > _YMax)
                {
                    _YMax = Blast.Nodes[i].Coords.Y;
                }
                if (Blast.Nodes[i].Coords.Y < _YMin)
                {
                    _YMin = Blast.Nodes[i].Coords.Y;
                }
            }
        }
    }

    [XSerializable]
    public class UIDefaultValues : IXmlSerializable
    {
        // view state
        private EVOpenGLControlState _ViewportState;
        private SPHoleVisibility _HoleVisibility;
        private EVGridObject _GridObject;

        public EVOpenGLControlState MainWindowState { get { return _ViewportState; } set { _ViewportState = value; } }
        public SPHoleVisibility HoleVisibility { get { return _HoleVisibility; } set { _HoleVisibility = value; } }
        public EVGridObject GridObject { get { return _GridObject;} set {_GridObject = value;} }
        /// <summary>The grade line of the view, kept while the program runs (not written to the file).</summary>
        public EVGradeLineObject GradeLineObject { get; set; }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // The reader has to be an XmlExtendedReader, because the values come back through its
            // ReadObjectValue by key.
            var xreader = reader as XmlExtendedReader;

            // The keys read here must match the keys WriteXml uses, or the stored values are not
            // found.
            _ViewportState = (EVOpenGLControlState)xreader.ReadObjectValue("ViewportState");
            _HoleVisibility = (SPHoleVisibility)xreader.ReadObjectValue("HoleVisibility");
            _GridObject = (EVGridObject)xreader.ReadObjectValue("GridObject");
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Needs the extended writer's keyed WriteValue. The three keys mirror those in
            // ReadXml.
            var xwriter = writer as XmlExtendedWriter;

            xwriter.WriteValue("ViewportState", _ViewportState);
            xwriter.WriteValue("HoleVisibility", _HoleVisibility);
            xwriter.WriteValue("GridObject", _GridObject);
        }
    }
}
