/*
 * Runs a modal dialog that reads survey coordinates from a chosen file and returns them to the
 * caller as as-drilled entities or as a plain point list. The static Execute shows the form;
 * closing it saves control settings through GetControls. After OK, ProcessFile routes by the
 * second radio group either to ImportTextFile, which turns each line into one SPTAsDrilled through
 * AddEntity, or to ImportFile, which collects bare points by file extension. Both paths report
 * progress through Echo into _ConsoleOut, and the first radio group decides whether X and Y are
 * swapped as coordinates are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using Calnoza.WinForms;
using static Calnoza.WinForms.AppUtils;
using QuateLio;
using Galmevo.WinForms;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Imports;
using Galmevo.SPTunnels.Imports.DXF;
using Galmevo.EVLibrary;
using SPnetDxfReader = Galmevo.SPCommon.Imports.DXF.SPnetDxfReader;

namespace Galmevo.SPTunnels.Forms
    {
    public partial class frmAsDrilledImportDlg : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
        {
        #region Static Functions

        /// <summary>
        /// Returns true only when the user pressed OK and the chosen import succeeded. On success
        /// both lists are returned, but only one of them is filled by the chosen mode; the other is
        /// the field's empty list.
        /// </summary>
        public static bool Execute(IWin32Window parent, SPTBlast blast, out List<SPTAsDrilled> entities, out List<T3DVector> points)
            {
            using (frmAsDrilledImportDlg f = new frmAsDrilledImportDlg())
                {
                f._Blast = blast;
                if (f.ShowDialog(parent) == DialogResult.OK)
                    {
                    // The file is read after ShowDialog returns, while the closed form is still
                    // undisposed, so its controls can still be read here.
                    f.ProcessFile();
                    if (!f._Processed)
                        {
                        entities = null;
                        points = null;
                        return false;
                        }
                    entities = f._Entities;
                    points = f._Points;

                    return true;
                    }

                entities = null;
                points = null;
                return false;
                }
            }

        #endregion

        #region Properties and Fields

        /// <summary>
        /// Set by ProcessFile and reset to false whenever the filename text changes.
        /// </summary>
        private bool _Processed = false;
        /// <summary>
        /// Supplies RequiredAdvance for the end-plane mode in AddEntity; Execute assigns it before
        /// the dialog is shown.
        /// </summary>
        private SPTBlast _Blast;
        /// <summary>
        /// Receives Echo output and, during ProcessFile, everything written to Console.
        /// </summary>
        private TextBoxStreamWriter _ConsoleOut;
        private TextWriter _StdOut;
        /// <summary>
        /// Filled by the text import path, one entity per valid line.
        /// </summary>
        private List<SPTAsDrilled> _Entities = new List<SPTAsDrilled>();
        /// <summary>
        /// Filled by the extension-based import path, one point per coordinate read.
        /// </summary>
        private List<T3DVector> _Points = new List<T3DVector>();

        private UserInterfacePrefsMgr _UIPrefs;


        #endregion

        #region Constructor

        public frmAsDrilledImportDlg()
            {
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
            }

        private void frmAsDrilledImportDlg_Load(object sender, EventArgs e)
            {
            // Only radioGroup1's selection is remembered here; radioGroup2 keeps its designer
            // default each time the form opens.
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
            _UIPrefs.RememberProperty(radioGroup1, "SelectedIndex");
            // Created here, so Echo and the redirection in ProcessFile have a writer to use.
            _ConsoleOut = new TextBoxStreamWriter((TextBox)null);

            UIEditControlsMgr.SetUIEditors(this);
            // Keeps the spin editors from accepting zero or negative lengths, which AddEntity
            // would otherwise turn into entities.
            editDrillLength.Properties.MinValue = (decimal)0.1;
            editPoleLength.Properties.MinValue = (decimal)0.1;
            // Loads the stored mode and lengths before UpdateEnableState, so the first enable
            // state matches the restored checkboxes.
            SetControls();
            labelUnitStr1.Text = UnitsMgr.UnitStr(UnitType.Length);
            labelUnitStr2.Text = UnitsMgr.UnitStr(UnitType.Length);
            UpdateEnableState();
            }

        private void frmAsDrilledImportDlg_FormClosing(object sender, FormClosingEventArgs e)
            {
            // Runs on every close, including Cancel, so the mode and lengths are stored even when
            // nothing is imported.
            GetControls();
            _UIPrefs.Save();
            }
        #endregion

        private void editFilename_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
            {
            using (OpenFileDialog dlg = new OpenFileDialog())
                {
                dlg.Filter = Utilities.BuildFilter(Properties.strResources.stImportPointsFiles, "*.txt;*.csv;*.str;*.dxf") + "|"
                    + Utilities.BuildFilter(Properties.strResources.stFilterAllFiles, "*.*");
                // The last folder is kept under a shared text-import key, so it is also read
                // wherever else that key is used.
                dlg.InitialDirectory = UserData.asString("TextImport/LastFolder", "");
                dlg.FilterIndex = 1;
                if (dlg.ShowDialog() == DialogResult.OK)
                    {
                    editFilename.Text = dlg.FileName;
                    UserData.SetValue("TextImport/LastFolder", Path.GetDirectoryName(dlg.FileName));
                    }
                }
            // Called whether or not a file was picked, so OK reflects the current filename text.
            UpdateEnableState();
            }


        private void ProcessFile()
            {
            // Console output from the readers is captured into _ConsoleOut while importing; the
            // finally block puts the previous writer back even if an import throws.
            _StdOut = Console.Out;
            if (_ConsoleOut != null)
                Console.SetOut(_ConsoleOut);
            try
                {
                // Index 0 reads a points file chosen by extension; index 1 reads six-value lines
                // into as-drilled entities. Any other index leaves _Processed unchanged.
                switch (radioGroup2.SelectedIndex)
                    {
                    case 0:
                        _Processed = ImportFile(editFilename.Text);
                        break;
                    case 1:
                        _Processed = ImportTextFile(editFilename.Text);
                        break;
                        }
                }
            finally
                {
                Console.SetOut(_StdOut);
                }
            }

        private void UpdateEnableState()
            {
            editDrillLength.Enabled = checkDrillLength.Checked;
            labelUnitStr1.Enabled = checkDrillLength.Checked;
            editPoleLength.Enabled = checkPoleLength.Checked;
            labelUnitStr2.Enabled = checkPoleLength.Checked;
            // OK stays disabled until the text names an existing file.
            btnOK.Enabled = editFilename.Text != "" && File.Exists(editFilename.Text);
            }

        private void SetControls()
            {
            // The stored mode and both lengths default to 0 and 5.0; lengths are kept in stored
            // units and converted to display units for the editors, and GetControls converts them
            // back with ConvertExternal.
            GroupControlDrillingSelectedIndex = UserData.asInteger("AsDrilled/PoleMode", 0);
            editPoleLength.EditValue = UnitsMgr.Convert(UserData.asDouble("AsDrilled/PoleLength", 5.0), UnitType.Length);
            editDrillLength.EditValue = UnitsMgr.Convert(UserData.asDouble("AsDrilled/DrillLength", 5.0), UnitType.Length);
            }

        private void GetControls()
            {
            UserData.SetInteger("AsDrilled/PoleMode", GroupControlDrillingSelectedIndex);
            UserData.SetDouble("AsDrilled/PoleLength", UnitsMgr.ConvertExternal(Convert.ToDouble(editPoleLength.Value), UnitType.Length));
            UserData.SetDouble("AsDrilled/DrillLength", UnitsMgr.ConvertExternal(Convert.ToDouble(editDrillLength.EditValue), UnitType.Length));
            }

        /// <summary>
        /// Maps the three radio-style checkboxes, which share RadioGroupIndex 1 in the designer, to
        /// 0 for pole length, 1 for drill length and 2 for end plane. The setter treats any value
        /// other than 0 or 1 as end plane.
        /// </summary>
        private int GroupControlDrillingSelectedIndex 
            { 
            get => checkPoleLength.Checked ? 0 : checkDrillLength.Checked ? 1 : 2; 
            set 
                { 
                if (value == 0) 
                    checkPoleLength.Checked = true; 
                else if (value == 1) 
                    checkDrillLength.Checked = true; 
                else
                    checkDrillEndPlane.Checked = true;
                } 
            }

        private void Echo(string s)
            {
            _ConsoleOut?.WriteLine(s);
            }


        private bool ImportSurpacFile(string filename)
            {
            _Entities.Clear();
            List<EVPolyline> polylines;
            string message;

            if (!SPSurpacFiles.ReadPolylines(filename, out polylines, out message))
                {
                Echo(Properties.strResources.stErrorReadingFile);
                Echo(message);
                return false;
                }

            if (polylines.Count < 2 || polylines[0].CoordsList.Count != polylines[1].CoordsList.Count)
                {
                Echo(Properties.strResources.stAsDrilledInvalidFileFormat1);
                return false;
                }

            for (int i = 0; i < polylines[0].CoordsList.Count; i++)
                {
                T3DVector pt1 = polylines[0].CoordsList[i];
                T3DVector pt2 = polylines[1].CoordsList[i];

                if (radioGroup1.SelectedIndex == 0)
                    AddEntity(pt1, pt2);
                else
                    AddEntity(new T3DVector(pt1.Y, pt1.X, pt1.Z), new T3DVector(pt2.Y, pt2.X, pt2.Z));
                }

            Echo(string.Format(Properties.strResources.stReadNLines, _Entities.Count));
            return true;
            }



        /// <summary>
        /// Each line needs at least six comma-separated numbers: the first three are the pole end
        /// and the next three the pole collar; extra fields are ignored and shorter lines are
        /// skipped without a message.
        /// </summary>
        private bool ImportTextFile(string filename)
            {
            _Entities.Clear();
            if (!File.Exists(filename))
                {
                Echo(Properties.strResources.stFileDoesNotExist);
                return false;
                }

            try
                {
                // The whole file is read at once; any exception, including a number that does not
                // parse, clears every entity already added and fails the import.
                string[] lines = File.ReadAllLines(filename);
                char[] splitOn = { ',' };

                foreach (string line in lines)
                    {
                    // RemoveEmptyEntries collapses doubled commas, so an empty column shifts the
                    // later values left instead of failing.
                    string[] split = line.Split(splitOn, StringSplitOptions.RemoveEmptyEntries);
                    if (split.Length >= 6)
                        {
                        // Invariant culture means a period is always the decimal separator,
                        // whatever the user's locale.
                        double x1 = double.Parse(split[0], CultureInfo.InvariantCulture);
                        double y1 = double.Parse(split[1], CultureInfo.InvariantCulture);
                        double z1 = double.Parse(split[2], CultureInfo.InvariantCulture);
                        double x2 = double.Parse(split[3], CultureInfo.InvariantCulture);
                        double y2 = double.Parse(split[4], CultureInfo.InvariantCulture);
                        double z2 = double.Parse(split[5], CultureInfo.InvariantCulture);

                        T3DVector pt1 = radioGroup1.SelectedIndex == 0 ? new T3DVector(x1, y1, z1) : new T3DVector(y1, x1, z1);
                        T3DVector pt2 = radioGroup1.SelectedIndex == 0 ? new T3DVector(x2, y2, z2) : new T3DVector(y2, x2, z2);

                        AddEntity(pt1, pt2);
                        }
                    }

                Echo(string.Format(Properties.strResources.stReadNLines, _Entities.Count));
                return true;
                }
            catch (Exception ex)
                {
                Echo(Properties.strResources.stErrorReadingFile);
                Echo(ex.Message);
                _Entities.Clear();
                return false;
                }
            }

        /// <summary>
        /// Picks a reader from the extension, compared in upper case, so .csv and .CSV both go to
        /// the text reader. Each reader fills _Points, not _Entities.
        /// </summary>
        private bool ImportFile(string filename)
            {
            _Entities.Clear();
            if (!File.Exists(filename))
                {
                Echo(Properties.strResources.stFileDoesNotExist);
                return false;
                }

            try
                {
                String fileExt = Path.GetExtension(filename).ToUpper();
                if (fileExt == ".TXT" || fileExt == ".CSV")
                    return GetPointsText(filename);
                else if (fileExt == ".DXF")
                    return GetPointsDXF(filename);
                else if (fileExt == ".STR")
                    return GetPointsSTR(filename);
                else
                    {
                    Echo(Properties.strResources.stFileTypeNotSupported);
                    return false;
                    }
                }
            catch (Exception ex)
                {
                Echo(Properties.strResources.stErrorReadingFile);
                Echo(ex.Message);
                _Entities.Clear();
                return false;
                }
            }

        /// <summary>
        /// Each line with at least three comma-separated numbers adds one point, with the same
        /// optional X/Y swap as the six-value format; shorter lines are skipped.
        /// </summary>
        private bool GetPointsText(string filename)
            {
            _Points.Clear();

            try
                {
                string[] lines = File.ReadAllLines(filename);
                char[] splitOn = { ',' };

                foreach (string line in lines)
                    {
                    string[] split = line.Split(splitOn, StringSplitOptions.RemoveEmptyEntries);
                    if (split.Length >= 3)
                        {
                        double x1 = double.Parse(split[0], CultureInfo.InvariantCulture);
                        double y1 = double.Parse(split[1], CultureInfo.InvariantCulture);
                        double z1 = double.Parse(split[2], CultureInfo.InvariantCulture);
                        T3DVector pt1 = radioGroup1.SelectedIndex == 0 ? new T3DVector(x1, y1, z1) : new T3DVector(y1, x1, z1);

                        _Points.Add(pt1);
                        }
                    }

                Echo(string.Format(Properties.strResources.stReadNLines, _Points.Count));
                return true;
                }
            catch (Exception ex)
                {
                Echo(Properties.strResources.stErrorReadingFile);
                Echo(ex.Message);
                _Points.Clear();
                return false;
                }
            }

        private bool GetPointsDXF(string filename)
            {
            bool useLegacyReader;
            double maxPlanarDeviation;
            // Asks for DXF reader options first; cancelling that dialog fails the import without
            // touching the point list.
            if (!frmDXFImportOptions.Execute(this, out useLegacyReader, out maxPlanarDeviation))
                return false;

            _Points.Clear();

            try
                {
                // The reader loads entities into this owner; afterwards only those exposing a
                // single Coords value contribute a point, and coordinates are taken as read, with
                // no X/Y swap.
                SmallOwner owner = new SmallOwner();

                if (useLegacyReader)
                    {
                    SPDxfReader.ReadDXF(filename, owner, out int _, out int _, out int _, maxPlanarDeviation);
                    }
                else
                    {
                    SPnetDxfReader.ReadDXF(filename, owner, false, false, null, out int _, out int _, out int _, out string _, maxPlanarDeviation);
                    }

                foreach (BaseEntity entity in owner.Entities())
                    {
                    if (entity is ICoordinate)
                        _Points.Add((entity as ICoordinate).Coords);
                    }

                Echo(string.Format(Properties.strResources.stReadNLines, _Points.Count));
                return true;
                }
            catch (Exception ex)
                {
                Echo(Properties.strResources.stErrorReadingFile);
                Echo(ex.Message);
                _Entities.Clear();
                return false;
                }
            }


        /// <summary>
        /// Flattens the vertices of every polyline in the file into one point list, in file order,
        /// swapping X and Y when the second axis option is chosen.
        /// </summary>
        private bool GetPointsSTR(string filename)
            {
            _Points.Clear();

            List<EVPolyline> polylines;
            string message;

            if (!SPSurpacFiles.ReadPolylines(filename, out polylines, out message))
                {
                Echo(Properties.strResources.stErrorReadingFile);
                Echo(message);
                return false;
                }

            if (radioGroup1.SelectedIndex == 0)
                {
                foreach (EVPolyline poly in polylines)
                    _Points.AddRange(poly.CoordsList);
                }
            else
                {
                foreach (EVPolyline poly in polylines)
                    foreach (T3DVector coord in poly.CoordsList)
                        _Points.Add(new T3DVector(coord.Y, coord.X, coord.Z));
                }

            Echo(string.Format(Properties.strResources.stReadNLines, _Points.Count));
            return true;
            }


        /// <summary>
        /// Builds one as-drilled entity from a surveyed pole end and collar, using the length
        /// chosen by the checked mode. Editor values are converted from display units with
        /// ConvertExternal first.
        /// </summary>
        private void AddEntity(T3DVector poleEnd, T3DVector poleCollar)
            {
            if (checkPoleLength.Checked)
                {
                double poleLength = UnitsMgr.ConvertExternal(Convert.ToDouble(editPoleLength.Value), UnitType.Length);
                _Entities.Add(new SPTAsDrilled(SPTAsDrilledClass.FromPoleSurvey(poleEnd, poleCollar, poleLength)));
                }
            else if (checkDrillLength.Checked)
                {
                double drillLength = UnitsMgr.ConvertExternal(Convert.ToDouble(editDrillLength.Value), UnitType.Length);
                // The drill length is added to the measured end-to-collar distance: for an end at
                // (0,0,0), a collar at (3,4,0) and a drill length of 2, the length passed is 5 + 2
                // = 7.
                _Entities.Add(new SPTAsDrilled(SPTAsDrilledClass.FromPoleSurvey(poleEnd, poleCollar, drillLength + T3DVector.Distance3D(poleEnd, poleCollar))));
                }
            else
                {
                // End-plane mode uses the blast's RequiredAdvance in place of a typed length,
                // added to the same end-to-collar distance, and passes true as the extra flag.
                _Entities.Add(new SPTAsDrilled(SPTAsDrilledClass.FromPoleSurvey(poleEnd, poleCollar, _Blast.RequiredAdvance + T3DVector.Distance3D(poleEnd, poleCollar), true)));
                }
            }

        #region Event Handlers
        private void editFilename_EditValueChanged(object sender, EventArgs e)
            {
            // A new filename invalidates any earlier import result.
            _Processed = false;
            UpdateEnableState();
            }
        private void checkPoleLength_CheckedChanged(object sender, EventArgs e)
            {
            UpdateEnableState();
            }

        private void checkDrillLength_CheckedChanged(object sender, EventArgs e)
            {
            UpdateEnableState();
            }

        private void checkDrillEndPlane_CheckedChanged(object sender, EventArgs e)
            {
            UpdateEnableState();
            }
        #endregion

        #region IFormTranslationCheck

        /// <summary>
        /// The form offers a single translation view; the explicit members below forward to the
        /// base Form so the interface can hide, close, show and move it.
        /// </summary>
        public int GetNumTranslationViews() { return 1; }

        void IFormTranslationCheck.Hide() { base.Hide(); }

        void IFormTranslationCheck.Close() { base.Close(); }

        public void ShowTranslationView(int view) { base.Show(); }

        System.Drawing.Point IFormTranslationCheck.Location { get { return base.Location; } set { base.Location = value; } }
        #endregion

        }
    }
