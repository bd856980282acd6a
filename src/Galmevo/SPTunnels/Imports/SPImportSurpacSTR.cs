namespace Galmevo.SPTunnels.Imports
{
    using Galmevo.CommonDesign;
    using Galmevo.EVLibrary;
    using QuateLio;
    using DevExpress.XtraEditors;
    using Galmevo.SPCommon;
    using Galmevo.SPTunnels.Classes;
    using Galmevo.SPTunnels.Forms;
    using Galmevo.SPTunnels.Properties;
    using Calnoza.WinForms;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;

    public class SPImportSurpacSTR
    {
        /// <summary>
        /// Owner
        /// </summary>
        private SPBaseBlast _Blast;
        /// <summary>
        /// Hole Data
        /// </summary>
        private SPTHoleDesignData _HoleData;
        /// <summary>
        /// Import a surpac drill and blast str file
        /// </summary>
        private bool _DrillBlast;
        /// <summary>
        /// Number of holes inputted
        /// </summary>
        private int _nHoles = 0;
        /// <summary>
        /// Number of points inputted
        /// </summary>
        private int _nPoints = 0;
        /// <summary>
        /// Number of lines inputted
        /// </summary>
        private int _nLines = 0;
        /// <summary>
        /// Number of polygons inputted
        /// </summary>
        private int _nPolygons = 0;
        /// <summary>
        /// Id
        /// </summary>
        private int _id;
        /// <summary>
        /// Hole ID
        /// </summary>
        private string _HoleID = "";
        /// <summary>
        /// Default layer colours for imported entities
        /// </summary>
        public static Color[] LAYER_COLORS = new Color[]
        {
            Color.Black, Color.Red, Color.Blue,
            Color.Lime, Color.Fuchsia, Color.Teal,
            Color.Maroon, Color.Purple
        };
        /// <summary>
        /// Culture info to ensure correct float parsing for numbers in imported string files created on different cultures
        /// </summary>
        private CultureInfo ci = CultureInfo.InvariantCulture;

        private bool _ImportDiam = true;
        public bool ImportDiam { get { return _ImportDiam; } set { _ImportDiam = value; } }

        /// <summary>
        /// Should Surpac Id-string values be imported as holetypes for tunnel designs?
        /// </summary>
        private bool _ImportIDStringsAsHoleTypes = false;
        public bool ImportIDStringsAsHoleTypes { get { return _ImportIDStringsAsHoleTypes; } set { _ImportIDStringsAsHoleTypes = value; } }

        /// <summary>
        /// id value of Surpac Id-string that will become hole-type 1 for tunnel designs.
        /// Id-strings above this value and at or below the 'max id-string' valule will become higher
        /// hole-types in increasing order for tunnel designs
        /// </summary>
        private int _IDStringOfHoleTypeOne = 1;
        public int IDStringOfHoleTypeOne
        {
            get { return _IDStringOfHoleTypeOne; }
            set
            {
                // Hole type one must come from ID 1 or higher, and the range always covers exactly
                // the tunnel hole-type count.
                _IDStringOfHoleTypeOne = Math.Max(1, value);
                _IDStringOfHoleTypeMax = _IDStringOfHoleTypeOne + Galmevo.SPTunnels.Forms.ucSPTHoleTypesPrefs.NUM_HOLE_TYPES - 1;
            }
        }

        /// <summary>
        /// id value of Surpac Id-string that will become the highest (last) available hole-type for tunnel designs.
        /// Id-strings above this value will become ignored for hole-types in tunnel designs
        /// </summary>
        private int _IDStringOfHoleTypeMax = 8;

        public SPImportSurpacSTR()
        {
        }

        public SPImportSurpacSTR(bool importDiam, bool importIDStringsAsHoleTypes, int idStringOfHoleTypeOne)
        {
            _ImportDiam = importDiam;
            _ImportIDStringsAsHoleTypes = importIDStringsAsHoleTypes;
            _IDStringOfHoleTypeOne = Math.Max(1, idStringOfHoleTypeOne);
            _IDStringOfHoleTypeMax = _IDStringOfHoleTypeOne + Galmevo.SPTunnels.Forms.ucSPTHoleTypesPrefs.NUM_HOLE_TYPES - 1;
        }

        /// <summary>
        /// Import STR file into design blast
        /// </summary>
        /// <param name="owner">Owner</param>
        /// <param name="filename">Filename of import file</param>
        /// <param name="nHoles">Number of holes imported</param>
        /// <param name="nPoints">Number of points imported</param>
        /// <param name="nLines">Number of lines imported</param>
        /// <param name="nPolygons">Number of polygons imported</param>
        public void ImportSurpacStrFile(SPBaseBlast owner, string filename, out int nHoles, out int nPoints, out int nLines, out int nPolygons)
        {
            _Blast = owner;
            // Creates the hole data that will be used for all holes
            if (_ImportDiam)
            {
                _HoleData = new SPTHoleDesignData();
                _HoleData.AssignData(_Blast.SPDesignData.HoleDefaults.PrimaryDesignData(), QuateLio.UndoManager.AssignDataType.Clone);
            }
            else
            {
                // If the diameter is not taken from the file, the user picks hole properties.
                // Cancelling returns zero counts before the file is opened.
                if (!frmDefaultSPTHoleProps.Execute(AppUtils.MainForm, out _HoleData))
                {
                    nHoles = 0;
                    nPoints = 0;
                    nLines = 0;
                    nPolygons = 0;
                    return;
                }
            }

            // Imports STR file
            using (TextReader tr = new StreamReader(filename))
            {
                List<T3DVector> ptCol = new List<T3DVector>();
                // Everything added from here on belongs to one transaction, so the whole import
                // can be undone as a single step.
                BlastContext.Context.UndoManager.BeginTransaction(strResources.stImportSurpacFile);
                // The header line is skipped unread.
                tr.ReadLine(); // First line says "COORD"
                bool bEof = false;
                string line = null;
                do
                {
                    line = tr.ReadLine();
                    if (line != null)
                    {
                        // A parse failure shows the error and stops reading. Entities already
                        // added stay in the transaction that is committed below.
                        if (!ParseLine(line, ptCol, out bEof))
                        {
                            XtraMessageBox.Show(strResources.stImportSurpacError);
                            bEof = true;
                        }
                    }
                }
                while (!bEof && line != null);
                tr.Close();
            }
            // The transaction is committed even when parsing stopped early.
            BlastContext.Context.UndoManager.CommitTransaction();

            owner.Invalidate(SPInvalidationSet.INVLD_ALL);
            owner.RefreshViews();
            _Blast.LayerManager.LayerByID(2).Visible = true;

            nHoles = _nHoles;
            nPoints = _nPoints;
            nLines = _nLines;
            nPolygons = _nPolygons;
        }

        /// <summary>
        /// Parse a line from the file.
        /// </summary>
        /// <param name="aLine">Line to parse</param>
        /// <param name="pointCol">Point collection</param>
        /// <param name="eof">true if End of File, false otherwise</param>
        /// <returns>true if file successfully parsed</returns>
        private bool ParseLine(string aLine, List<T3DVector> pointCol, out bool eof)
        {
            char[] t = { ',' };
            string[] coords = aLine.Split(t);
            // Split always returns at least one element, so this check only guards against an
            // unexpected result.
            if (coords.Length == 0)
            {
                throw new Exception(strResources.stInvalidStrFile);
            }

            // Try parse file
            Int32 newId;
            // A row whose first field is not an integer counts as a parse failure and stops the
            // import.
            if (!Int32.TryParse(coords[0], out newId))
            {
                eof = false;
                return false;
            }
            double x, y, z;
            // Survey rows are ID, Y, X, Z, so column 2 is parsed into x and column 1 into y.
            if (coords.Length < 4
                || !double.TryParse(coords[2], NumberStyles.Float, ci, out x)
                || !double.TryParse(coords[1], NumberStyles.Float, ci, out y)
                || !double.TryParse(coords[3], NumberStyles.Float, ci, out z))
            {
                eof = false;
                return false;
            }
            // 0 ,0 ,0 ,0 ,END
            eof = (newId == 0 && x == 0 && y == 0 && z == 0 && coords.Length >= 5 && coords[4].Trim().ToUpper() == "END");
            // A zero ID marks a separator row, so the last non-zero ID is kept as the ID of the
            // string being built.
            if (newId != 0)
            {
                _id = newId;
            }
            if (eof)
            {
                return true;
            }

            // Convert external values
            x = UnitsMgr.ConvertExternal(x, UnitType.Length);
            y = UnitsMgr.ConvertExternal(y, UnitType.Length);
            z = UnitsMgr.ConvertExternal(z, UnitType.Length);

            // The separator check is made after unit conversion, which assumes that a zero stays
            // zero when converted.
            if (newId == 0 && x == 0 && y == 0 && z == 0) // Create Entity
            {
                if (pointCol.Count == 0) // Empty list, can't do anything
                {
                    // Two separators in a row, or a separator before any points, add nothing.
                    return true;
                }
                if (pointCol.Count == 1) // Create a point
                {
                    // Layers are found by the string ID, so every string with the same ID shares
                    // one layer.
                    var layer = _Blast.LayerManager.LayerByName(_id.ToString());
                    if (layer == null)
                    {
                        // Check if group already exists prior to manually creating it; needed to prevent group from auto-collapsing
                        bool bExists = _Blast.LayerManager.GroupByID(101) != null;
                        var group = _Blast.LayerManager.EnsureGroupExists(101, strResources.stImportLayerGroupName, 800);
                        layer = group.CreateLayer(0, _id.ToString());
                        layer.PointStyle = BaseLayer.LayerPointStyle.Cross;
                        layer.ShowLabels = false;
                        // The colour cycles through the palette by the group's count, so the ninth
                        // layer reuses the first colour.
                        layer.LayerColor = LAYER_COLORS[group.Count % LAYER_COLORS.Length];
                        layer.Visible = true;
                        if (!bExists) // group not prev exists, so was just manually created
                        {
                            layer.Group.Visible = true; // auto expand below the 'show' checkbox for layer
                        }
                    }
                    var point = new PointClass(pointCol[0], layer);
                    _Blast.AddEntity(point, false);
                    _Blast.UndoManager.MarkForAddUndo(point);
                    _nPoints++;
                }
                else if (pointCol.Count > 1 &&
                         _DrillBlast &&
                         _HoleData.Diameter != 0 &&
                         !string.IsNullOrEmpty(_HoleID))
                {
                    // Only the first and last points set the hole's collar and toe; any points in
                    // between are ignored.
                    var hole = _Blast.AddHole(pointCol[0], pointCol[pointCol.Count - 1], _HoleData, Guid.NewGuid());
                    hole.HoleID = _HoleID;
                    _nHoles++;
                    if (_ImportDiam)
                    {
                        // The defaults are restored after each hole so that one hole's diameter
                        // does not carry over to the next drill-and-blast string that gives none.
                        _HoleData.AssignData(_Blast.SPDesignData.HoleDefaults.PrimaryDesignData(), QuateLio.UndoManager.AssignDataType.Clone);
                    }
                    // Hole types are zero-based from the ID of hole type one, so with hole type
                    // one at 5, ID 5 gives type 0 and ID 7 gives type 2. IDs outside the range
                    // keep the default type.
                    if (_ImportIDStringsAsHoleTypes && _id >= _IDStringOfHoleTypeOne && _id <= _IDStringOfHoleTypeMax)
                    {
                        hole.HoleType = _id - _IDStringOfHoleTypeOne;
                    }
                    // The ID is cleared so that a later string without an ID cannot reuse it and
                    // create a hole.
                    _HoleID = "";
                }
                else if (pointCol.Count > 1)
                {
                    // Create a line
                    var line = new PolylineClass(PolylineClassType.Polyline);
                    var layer = _Blast.LayerManager.LayerByName(_id.ToString());
                    if (layer == null)
                    {
                        // Check if group already exists prior to manually creating it; needed to prevent group from auto-collapsing
                        bool bExists = _Blast.LayerManager.GroupByID(101) != null;
                        var group = _Blast.LayerManager.EnsureGroupExists(101, strResources.stImportLayerGroupName, 800);
                        layer = group.CreateLayer(0, _id.ToString());
                        layer.PointStyle = BaseLayer.LayerPointStyle.Cross;
                        layer.ShowLabels = false;
                        layer.LayerColor = LAYER_COLORS[group.Count % LAYER_COLORS.Length];
                        layer.Visible = true;
                        if (!bExists) // group not prev exists, so was just manually created
                        {
                            layer.Group.Visible = true; // auto expand below the 'show' checkbox for layer
                        }
                    }
                    line.Layer = layer;
                    line.DisplayText = _id.ToString();
                    line.CoordsList.AddRange(pointCol);
                    _Blast.AddEntity(line, false);
                    _Blast.UndoManager.MarkForAddUndo(line);
                    // A string of three or more points whose first and last points agree within
                    // 0.001 becomes a polygon. The duplicate closing point is removed because the
                    // closed type already joins the ends.
                    if (pointCol.Count > 2 && pointCol[0].Equals(pointCol[pointCol.Count - 1], 0.001))
                    {
                        line.PolylineType = PolylineClassType.Polygon;
                        line.CoordsList.RemoveAt(line.CoordsList.Count - 1);
                        _nPolygons++;
                    }
                    else
                    {
                        _nLines++;
                    }
                }
                pointCol.Clear();
            }
            else // Add Point to pointCol
            {
                // Only the first point of a string carries the string's descriptor fields, so the
                // drill-and-blast flag, diameter and hole ID are read just there.
                if (pointCol.Count == 0)
                {
                    _DrillBlast = false;
                    if (coords.Length >= 5
                        && coords[4].ToLower().Contains("drillblast"))
                    {
                        _DrillBlast = true;
                        // Get diameter
                        if (_ImportDiam && coords.Length >= 9)
                        {
                            if (double.TryParse(coords[8], NumberStyles.Float, ci, out double d))
                            {
                                // The file gives the diameter in metres, so it is scaled to
                                // millimetres before conversion, for example 0.102 becomes 102 mm.
                                _HoleData.Diameter = UnitsMgr.ConvertExternal(d * 1000, UnitType.Diameter);
                            }
                            else
                            {
                                // An unreadable diameter stops the import with the error message
                                // instead of creating the hole with the previous diameter.
                                return false;
                            }
                        }

                        // Get ID
                        if (coords.Length >= 7)
                        {
                            _HoleID = coords[6];
                        }
                        else
                        {
                            _HoleID = "";
                        }
                    }
                }
                pointCol.Add(new T3DVector(x, y, z));
            }
            return true;
        }
    }
}
