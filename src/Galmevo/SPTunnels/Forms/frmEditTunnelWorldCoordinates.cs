/*
 * Edits a cloned copy of a project's tunnel coordinates, which holds a 3D project line shown in a
 * grid, a local-coordinates switch and a starting chainage. Execute fills the clone, shows it
 * modally and, only on OK, copies the control values into the clone, then into the project, and
 * sets the project line. The CSV, DXF, Surpac and XML importers, when they get that far, clear the
 * line and refill it in place, then refresh the grid, the length label and the enabled controls. A
 * translation-check mode shows the form without loading data or saving preferences.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using Calnoza.WinForms;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Imports;
using Galmevo.SPTunnels.Imports.DXF;
using Galmevo.SPTunnels.Properties;
using QuateLio;
using Galmevo.WinForms;
using SPnetDxfReader = Galmevo.SPCommon.Imports.DXF.SPnetDxfReader;

namespace Galmevo.SPTunnels.Forms
{
    public partial class frmEditWorldCoordinates : XtraForm, IFormTranslationCheck
    {
        #region Public Methods

        /// <summary>
        /// Returns true only when the dialog closes with OK. On Cancel the project is untouched
        /// because every edit went to the clone. The form is still alive after ShowDialog returns,
        /// so GetControls can read its controls before the using block disposes it.
        /// </summary>
        public static bool Execute(IWin32Window owner, SPTProject project)
        {
            using (frmEditWorldCoordinates dlgTunnel = new frmEditWorldCoordinates())
            {
                // The clone lets the import and reverse handlers change the line freely until the
                // user confirms.
                dlgTunnel._Tunnel = (SPTTunnelCoordinates)project.TunnelCoordinates.Clone();

                if (dlgTunnel.ShowDialog(owner) == DialogResult.OK)
                {
                    // This must run before AssignData so the local-coordinates flag and the
                    // chainage reach the clone. With local coordinates checked it also empties the
                    // line, so the project then receives an empty project line.
                    dlgTunnel.GetControls();
                    project.TunnelCoordinates.AssignData(dlgTunnel._Tunnel);
                    project.SetProjectLine(dlgTunnel._Tunnel.ProjectLine);

                    if (project.CurrentBlast != null)
                    {
                        project.TunnelCoordinates.GetValidTransform(project.CurrentBlast.BlastCoordinates);
                    }

                    return true;
                }

                return false;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Working copy assigned by Execute before the form loads. Load binds the grid to its
        /// ProjectLine, so it must be set first.
        /// </summary>
        private SPTTunnelCoordinates _Tunnel;
        /// <summary>
        /// Last computed 3D length of the project line. It only feeds the length label.
        /// </summary>
        private double _LineLength = 0.0;
        private UserInterfacePrefsMgr _UIPrefs;
        /// <summary>
        /// Set by ShowTranslationView. In that path _Tunnel is never assigned, so Load and
        /// FormClosing return early instead of touching it or saving preferences.
        /// </summary>
        private bool _TransCheck;

        public frmEditWorldCoordinates()
        {
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        private void frmEditWorldCoordinates_Load(object sender, EventArgs e)
        {
            if (_TransCheck)
            {
                return;
            }

            _UIPrefs.RememberForm(UIPrefsFormResize.SizeOnly);
            UIEditControlsMgr.SetUIEditors(this);
            labelUnitStr1.Text = UnitsMgr.UnitStr(UnitType.Length);

            // The grid is bound straight to the list. Every in-place change below therefore needs
            // RefreshDataSource to show.
            gridControl1.DataSource = _Tunnel.ProjectLine;

            // SetControls runs before UpdateEnableState because the enable logic reads the
            // checkbox that SetControls sets.
            SetControls();
            CalculateLineLength();
            UpdateEnableState();
        }

        private void frmEditWorldCoordinates_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_TransCheck)
            {
                return;
            }

            _UIPrefs.Save();
        }

        /// <summary>
        /// Converts the spinner value from display units back to internal units with
        /// ConvertExternal, the inverse of SetControls. Checking local coordinates discards the
        /// project line.
        /// </summary>
        private void GetControls()
        {
            _Tunnel.UseLocalCoordinates = checkUseLocalCoordinates.Checked;
            if (_Tunnel.UseLocalCoordinates) _Tunnel.ProjectLine.Clear();
            _Tunnel.StartingChainage = UnitsMgr.ConvertExternal(Convert.ToDouble(editStartingChainage.Value), UnitType.Length);
        }

        private void SetControls()
        {
            checkUseLocalCoordinates.Checked = _Tunnel.UseLocalCoordinates;
            // The internal chainage is converted to display units and cast to decimal for the
            // SpinEdit.
            editStartingChainage.Value = (decimal)UnitsMgr.Convert(_Tunnel.StartingChainage, UnitType.Length);
        }

        private void CalculateLineLength()
        {
            // Length is measured in 3D along the point sequence and shown with one decimal plus
            // the unit string.
            _LineLength = EVGeometricAlgor.Get3DLength(_Tunnel.ProjectLine);
            labelProjectLineLength.Text = UnitsMgr.DisplayStrWithUnits(_LineLength, UnitType.Length, "f1");
        }

        /// <summary>
        /// With local coordinates checked, every import/export button and the chainage editor are
        /// disabled. OK needs either that box checked or at least one point; for example, unchecked
        /// with an empty line leaves OK disabled.
        /// </summary>
        private void UpdateEnableState()
        {
            btnImportBever.Enabled = !checkUseLocalCoordinates.Checked;
            btnImportCsv.Enabled = !checkUseLocalCoordinates.Checked;
            btnImportDxf.Enabled = !checkUseLocalCoordinates.Checked;
            btnImportSurpac.Enabled = !checkUseLocalCoordinates.Checked;
            btnExportCsv.Enabled = !checkUseLocalCoordinates.Checked;

            labelControl1.Enabled = !checkUseLocalCoordinates.Checked;
            labelControl4.Enabled = !checkUseLocalCoordinates.Checked;
            labelProjectLineLength.Enabled = !checkUseLocalCoordinates.Checked;
            labelControl2.Enabled = !checkUseLocalCoordinates.Checked;
            editStartingChainage.Enabled = !checkUseLocalCoordinates.Checked;
            labelUnitStr1.Enabled = !checkUseLocalCoordinates.Checked;

            btnOK.Enabled = checkUseLocalCoordinates.Checked || _Tunnel.ProjectLine.Count > 0;
        }

        public int GetNumTranslationViews()
        {
            return 1;
        }

        /// <summary>
        /// The view index is not used because GetNumTranslationViews reports a single view. The
        /// form is shown modelessly.
        /// </summary>
        public void ShowTranslationView(int view)
        {
            _TransCheck = true;
            Show();
        }

        private void checkUseLocalCoordinates_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }

        private void btnImportCsv_Click(object sender, EventArgs e)
        {
            // If the text import dialog returns false, the existing line is kept unchanged.
            if (frmTextImportDialog.Execute(this, Utilities.BuildFilterAllFiles(strResources.stTextFiles, "*.csv", "*.txt", "*.dat", "*.tl8"), out List<T3DVector> coords))
            {
                _Tunnel.ProjectLine.Clear();
                _Tunnel.ProjectLine.AddRange(coords);
                gridControl1.RefreshDataSource();
                CalculateLineLength();
                UpdateEnableState();
            }
        }

        private void btnImportDxf_Click(object sender, EventArgs e)
        {
            string filename;
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.DefaultExt = "DXF";
                dlg.Filter = Utilities.BuildFilter(strResources.stDxfFiles, "*.dxf");
                dlg.InitialDirectory = AppUtils.UserData.asString("Files/LastFilePath", System.IO.Path.GetDirectoryName(Application.ExecutablePath));
                if (dlg.ShowDialog(this) == DialogResult.Cancel)
                    return;

                filename = dlg.FileName;
            }

            // Collects the entities read by whichever DXF reader is chosen, so they can be scanned
            // afterwards.
            SmallOwner Owner = new SmallOwner();

            // The options dialog picks the reader and an entity scale. Cancelling leaves the line
            // as it was.
            if (!frmDXFImportOptions.Execute(this, out bool useSpDxf, out double entityScale))
                return;

            int numPoints;
            int numLines;
            int numPolylines;
            if (useSpDxf)
            {
                SPDxfReader.ReadDXF(filename, Owner, out numPoints, out numLines, out numPolylines, entityScale);
            }
            else
            {
                SPnetDxfReader.ReadDXF(filename, Owner, false, false, null, out numPoints, out numLines, out numPolylines, out string about, entityScale);
            }

            // The line is cleared even if the file holds no tunnel polyline. In that case the
            // message below is shown and OK becomes disabled.
            _Tunnel.ProjectLine.Clear();

            foreach (BaseEntity ent in Owner.Entities())
            {
                if (ent is PolylineClass)
                {
                    PolylineClass polyline = (ent as PolylineClass);
                    // Only the first polyline of type Tunnel is taken; the break ignores any later
                    // ones.
                    if (polyline.PolylineType == PolylineClassType.Tunnel)
                    {
                        _Tunnel.ProjectLine.AddRange(polyline.CoordsList);
                        break;
                    }
                }
            }

            if (_Tunnel.ProjectLine.Count == 0) { XtraMessageBox.Show(strResources.stNoPolylinesInDxf); }
            gridControl1.RefreshDataSource();
            CalculateLineLength();
            UpdateEnableState();
        }

        private void btnImportSurpac_Click(object sender, EventArgs e)
        {
            string filename;
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.DefaultExt = "STR";
                dlg.Filter = Utilities.BuildFilter(strResources.stSurpacFiles, "*.str");
                dlg.InitialDirectory = AppUtils.UserData.asString("Files/LastFilePath", System.IO.Path.GetDirectoryName(Application.ExecutablePath));
                if (dlg.ShowDialog(this) == DialogResult.Cancel)
                    return;

                filename = dlg.FileName;
            }

            // On failure the reader's status text is shown and the current line is kept.
            if (SPSurpacFiles.ReadPolyline(filename, out List<T3DVector> polylineVectors, out string readStatus))
            {
                _Tunnel.ProjectLine.Clear();
                _Tunnel.ProjectLine.AddRange(polylineVectors);
                gridControl1.RefreshDataSource();
                CalculateLineLength();
                UpdateEnableState();
                return;
            }

            XtraMessageBox.Show(readStatus);
        }

        private void btnImportBever_Click(object sender, EventArgs e)
        {
            string filename = "";
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.DefaultExt = "XML";
                dlg.Filter = Utilities.BuildFilter(strResources.stXmlFiles, "*.xml");
                dlg.InitialDirectory = AppUtils.UserData.asString("Files/LastFilePath", System.IO.Path.GetDirectoryName(Application.ExecutablePath));
                if (dlg.ShowDialog(this) == DialogResult.Cancel)
                    return;

                filename = dlg.FileName;
            }

            // Any exception while loading or walking the XML clears the line and reports a bad
            // format. For example, a missing name attribute or a Line without staStart, Start or
            // End ends up here.
            try
            {
                var culture = new System.Globalization.CultureInfo("en-us");
                var doc = new System.Xml.XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched during Load.
                doc.XmlResolver = null;
                doc.Load(filename);

                System.Xml.XmlElement rootNode = doc.DocumentElement;

                // The root must contain an Application element whose name attribute contains the
                // expected text. Otherwise the import stops before clearing the line.
                if (rootNode["Application"] == null || !rootNode["Application"].Attributes["name"].Value.Contains("Bever Team"))
                {
                    XtraMessageBox.Show(strResources.stXMLFileISNotBever);
                    return;
                }

                System.Xml.XmlElement alignments = rootNode["Alignments"];

                if (alignments == null)
                {
                    XtraMessageBox.Show(strResources.stXMLBeverFileBadFormat);
                    return;
                }

                // Clearing happens only after the header checks pass, so a non-matching file
                // leaves the old line intact.
                _Tunnel.ProjectLine.Clear();
                System.Xml.XmlNode lastNode = null;

                // Walks Alignments/Alignment/CoordGeom/Line and appends the Start point of each
                // Line. The staStart station goes into Z; for example, staStart "12" with Start
                // "100.5 200.25" gives (100.5, 200.25, 12).
                foreach (System.Xml.XmlNode node in alignments.ChildNodes)
                {
                    if (node.Name != "Alignment" || !node.HasChildNodes)
                        continue;

                    foreach (System.Xml.XmlNode childNode in node.ChildNodes)
                    {
                        if (childNode.Name != "CoordGeom" || !childNode.HasChildNodes)
                            continue;

                        foreach (System.Xml.XmlNode grandNode in childNode.ChildNodes)
                        {
                            if (grandNode.Name != "Line" || !grandNode.HasChildNodes)
                                continue;

                            double ax, az, chainage;
                            // A fixed en-us culture makes '.' the decimal separator whatever the
                            // user's locale. A point that fails to parse is skipped silently.
                            if (double.TryParse(grandNode.Attributes["staStart"].Value, System.Globalization.NumberStyles.Any, culture, out chainage))
                            {
                                string strCoord = grandNode["Start"].InnerText;
                                string ptr = Utilities.GetToken(ref strCoord, ' ');
                                if (double.TryParse(ptr, System.Globalization.NumberStyles.Any, culture, out ax)
                                 && double.TryParse(strCoord, System.Globalization.NumberStyles.Any, culture, out az))
                                {
                                    _Tunnel.ProjectLine.Add(new T3DVector(ax, az, chainage));
                                }
                            }

                            // Recorded even when its Start point failed to parse, so the closing
                            // End point still comes from the last Line element.
                            lastNode = grandNode;
                        }
                    }
                }

                // Appending the last Line's End makes N lines yield N+1 points. That point reuses
                // the last Line's staStart as its chainage.
                if (lastNode != null)
                {
                    double ax, az, chainage;
                    if (double.TryParse(lastNode.Attributes["staStart"].Value, System.Globalization.NumberStyles.Any, culture, out chainage))
                    {
                        string strCoord = lastNode["End"].InnerText;
                        string ptr = Utilities.GetToken(ref strCoord, ' ');
                        if (double.TryParse(ptr, System.Globalization.NumberStyles.Any, culture, out ax)
                         && double.TryParse(strCoord, System.Globalization.NumberStyles.Any, culture, out az))
                        {
                            _Tunnel.ProjectLine.Add(new T3DVector(ax, az, chainage));
                        }
                    }
                }

                if (_Tunnel.ProjectLine.Count == 0) { XtraMessageBox.Show(strResources.stNoPolygonsInXML); }
            }
            catch (Exception)
            {
                _Tunnel.ProjectLine.Clear();

                XtraMessageBox.Show(strResources.stXMLBeverFileBadFormat);
            }

            gridControl1.RefreshDataSource();
            CalculateLineLength();
            UpdateEnableState();

        }

        private void btnExportCsv_Click(object sender, EventArgs e)
        {
            // Writes X, Y and Z with three decimals each, using en-us culture and ", " separators,
            // with no header row. An existing file is overwritten.
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.DefaultExt = "CSV";
                dlg.Filter = Utilities.BuildFilterAllFiles(strResources.stCsvFiles, "*.csv");
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;

                var culture = new System.Globalization.CultureInfo("en-us");
                StringBuilder buf = new StringBuilder();
                foreach (T3DVector V in _Tunnel.ProjectLine)
                {
                    buf.AppendLine(string.Format(culture, "{0:f3}, {1:f3}, {2:f3}", V.X, V.Y, V.Z));
                }
                System.IO.File.WriteAllText(dlg.FileName, buf.ToString());
            }
        }

        private void btnReverseLine_Click(object sender, EventArgs e)
        {
            // Reversing in place does not change the 3D length, so the length is not recalculated.
            _Tunnel.ProjectLine.Reverse();
            gridControl1.RefreshDataSource();
            UpdateEnableState();
        }
        #endregion
    }

    /// <summary>
    /// Entity owner used only by the DXF import. Each added entity is also recorded in
    /// SurveyEntities after the base class handles it.
    /// </summary>
    internal class SmallOwner : BaseEntityOwner
    {
        public override void AddEntity(BaseEntity entity, bool silent = false)
        {
            base.AddEntity(entity, silent);
            SurveyEntities.Add(entity);
        }
    }
}
