/*
 * Shows a modal dialog that collects header fields for a new blast design, a new template, or an
 * edit of an existing header. Execute fills the form from its ref arguments and shows it. On OK it
 * copies back trimmed text and the three length spin values converted by UnitsMgr.ConvertExternal;
 * on any other result it blanks the strings and numbers, while roundType and holesAreVertical keep
 * the caller's values. Load chooses the caption and which groups are enabled from _IsNewProject
 * and _IsTemplate; FormClosing validates, may cancel the close, and resolves _TemplateFile.
 * Choosing a template, from the list or through Browse, refills author, description and location
 * from that file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calnoza.Utils;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.SPCommon;
using QuateLio;
using Galmevo.WinForms;
using Galmevo.SPTunnels.Properties;


namespace Galmevo.SPTunnels.Forms
{
    public partial class frmEditBlastHeader : DevExpress.XtraEditors.XtraForm, Calnoza.WinForms.IFormTranslationCheck
    {
        private bool _IsNewProject = true;
        /// <summary>
        /// Display text of the chosen pick-list entry, remembered through _UIPrefs; it is set to ""
        /// when the first entry or a browsed file is used.
        /// </summary>
        private string _SelectedTemp = "";
        /// <summary>
        /// Template path returned through Execute; only FormClosing sets it, and only for a new,
        /// non-template design.
        /// </summary>
        private string _TemplateFile = "";
        /// <summary>
        /// Remembered author, used to prefill new headers and as the value ClearFields resets the
        /// author to.
        /// </summary>
        private string _Author = "";
        private SPTemplateMgr _TemplateMgr = new SPTemplateMgr();
        /// <summary>
        /// Round type from the caller, held until Load writes it into comboRoundType.
        /// </summary>
        private string _RoundType = "";
        private bool _IsTemplate = false;
        /// <summary>
        /// Set by GetNumTranslationViews; while true, Load and FormClosing return at once and do
        /// none of their work.
        /// </summary>
        private bool _CheckTrans = false;
        private UserInterfacePrefsMgr _UIPrefs;
        private SPTProject _Project;

        public frmEditBlastHeader()
        {
            this.InitializeComponent();
            this._UIPrefs = new UserInterfacePrefsMgr(this);
        }

        public static bool Execute(IWin32Window owner, ref string title, ref string description, ref string author, 
            ref string location, ref string comment, ref string roundType, ref bool holesAreVertical, out string templateFile, 
            out double requiredAdvance, out double maxDrillLength, out double chainage, bool newProject, bool newTemplate,
            SPTProject project)
        {
            using (frmEditBlastHeader frm = new frmEditBlastHeader())
            {
                frm._Project = project;
                frm._IsNewProject = newProject;
                frm._IsTemplate = newTemplate;
                frm.editTitle.Text = title;
                frm.editAuthor.Text = author;
                frm.editLocation.Text = location;
                frm.editDescription.Text = comment;
                frm._RoundType = roundType;
                // Items are added before ShowDialog, so the list is filled when Load sets the
                // combo text.
                frm.FillRoundTypeCombo(project);
                frm.checkHolesAreVertical.Checked = holesAreVertical;

                if (frm.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
                {

                    title = frm.editTitle.Text.Trim();
                    // Description and comment both read editDescription, so they always come back
                    // equal.
                    description = frm.editDescription.Text.Trim();
                    author = frm.editAuthor.Text.Trim();
                    location = frm.editLocation.Text.Trim();
                    comment = frm.editDescription.Text.Trim();
                    templateFile = frm._TemplateFile;
                    // The spin editors show lengths in the unit from
                    // UnitsMgr.UnitStr(UnitType.Length), as their labels show; each value is
                    // passed through ConvertExternal before being returned.
                    requiredAdvance = UnitsMgr.ConvertExternal(Convert.ToDouble(frm.editRequiredAdvance.Value), UnitType.Length);
                    maxDrillLength = UnitsMgr.ConvertExternal(Convert.ToDouble(frm.editMaxDrillLength.Value), UnitType.Length);
                    // The combo hides its text editor, so this is either a list item or the text
                    // Load copied from _RoundType.
                    roundType = frm.comboRoundType.Text;
                    holesAreVertical = frm.checkHolesAreVertical.Checked;
                    chainage = UnitsMgr.ConvertExternal(Convert.ToDouble(frm.editChainage.Value), UnitType.Length);
                    return true;
                }
                else
                {
                    title = "";
                    description = "";
                    author = "";
                    location = "";
                    comment = "";
                    templateFile = "";
                    requiredAdvance = 0;
                    maxDrillLength = 0;
                    chainage = 0;
                    return false;
                }
            }
        }

        public string Title
        {
            // The properties return EditValue untrimmed, unlike Execute, which trims Text.
            get { return (string)editTitle.EditValue; }
            set { editTitle.EditValue = value; }
        }

        public string Description
        {
            get { return (string)editDescription.EditValue; }
            set { editDescription.EditValue = value; }
        }

        public string Author
        {
            get { return (string)editAuthor.EditValue; }
            set { editAuthor.EditValue = value; }
        }

        public string MineLocation
        {
            get { return (string)editLocation.EditValue; }
            set { editLocation.EditValue = value; }
        }

        public bool IsNewProject
        {
            get { return _IsNewProject; }
            set { _IsNewProject = value; }
        }

        private void frmEditProjectHeader_Load(object sender, EventArgs e)
        {
            if (_CheckTrans) return;

            // restore the window size.
            _UIPrefs.RememberForm(UIPrefsFormResize.SizeOnly);
            // These registrations come before the code below reads _SelectedTemp and _Author.
            // Execute never seeds the two spin editors, so their starting values come only from
            // these remembered properties.
            _UIPrefs.RememberProperty(this, "_SelectedTemp");
            _UIPrefs.RememberProperty(this, "_Author");
            _UIPrefs.RememberProperty(this.editRequiredAdvance, "Value");
            _UIPrefs.RememberProperty(this.editMaxDrillLength, "Value");

            if (_IsNewProject)
            {
                if (_IsTemplate)
                {
                    this.Text = strResources.stNewTemplate;
                    groupTemplate.Enabled = false;
                    this.labelControl1.Text = strResources.stName;
                }
                else
                {
                    this.Text = strResources.stNewBlastDesign;
                    _TemplateMgr.FillPickList(cbxTemplate.Properties.Items);
                    // Index 0 is selected first; only a lookup result above 0 replaces it, so a
                    // result of 0 or -1 leaves the first entry selected. Setting SelectedIndex
                    // raises SelectedIndexChanged, which clears or loads the template fields.
                    cbxTemplate.SelectedIndex = 0;
                    int index = ListItemHelper<TemplateItem>.FindStringInList(cbxTemplate.Properties.Items, _SelectedTemp);
                    if (index > 0)
                    {
                        cbxTemplate.SelectedIndex = index;
                    }
                }
                // Runs after the template selection, so the remembered author overrides both the
                // author passed to Execute and any author loaded from the template.
                editAuthor.Text = _Author;
            }
            else
            {
                this.Text = strResources.stEditProjectHeader;
                groupTemplate.Enabled = false; 
            }
            labelUnitStr1.Text = UnitsMgr.UnitStr(UnitType.Length);
            labelUnitStr2.Text = UnitsMgr.UnitStr(UnitType.Length);
            labelUnitStr3.Text = UnitsMgr.UnitStr(UnitType.Length);
            UIEditControlsMgr.SetUIEditors(this);
            comboRoundType.Text = _RoundType;

            // Sets the OK button's state from the title Execute supplied.
            UpdateEnableState();
        }

        private void frmEditProjectHeader_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_CheckTrans) return;

            // The checks run in order: template choice for a new design, author for a new
            // template, title, then duplicate name and file-name validity for templates. Each
            // failure keeps the dialog open and returns before _UIPrefs.Save.
            if (DialogResult != DialogResult.Cancel)
            {
                // Fails only for a new design with no list entry selected and no path left in the
                // combo text by Browse.
                if (cbxTemplate.SelectedIndex < 0 && (_IsNewProject && (!_IsTemplate && cbxTemplate.Text == "")))
                {
                    MessageBoxEnh.Show(strResources.stPleaseSelTemplate);
                    e.Cancel = true;
                    return;
                }

                if (editAuthor.Text.Trim() == "" && (_IsNewProject && _IsTemplate))
                {
                    MessageBoxEnh.Show(strResources.stPleaseEnterAuthor);
                    e.Cancel = true;
                    return;
                }

                if (editTitle.Text.Trim() == "")
                {
                    if (_IsTemplate)
                    {
                        MessageBoxEnh.Show(strResources.stPleaseEnterName);
                    }
                    else
                    {
                        MessageBoxEnh.Show(strResources.stPleaseEnterTitle);
                    }
                    e.Cancel = true;
                    return;
                }

                if (_IsTemplate)
                {
                    if (_TemplateMgr.Indexof(editTitle.Text.Trim()) > -1)
                    {
                        MessageBoxEnh.Show(strResources.stTemplateDuplicate);
                        e.Cancel = true;
                        return;
                    }

                    if (!CalnozaUtils.IsFileNameValid(editTitle.Text.Trim()))
                    {
                        MessageBoxEnh.Show(strResources.stInvalidTemplateName);
                        e.Cancel = true;
                        return;
                    }
                }

                // Only a real list entry is remembered; index 0 or a browsed path stores "".
                if (cbxTemplate.SelectedIndex > 0)
                {
                    _SelectedTemp = cbxTemplate.Properties.Items[cbxTemplate.SelectedIndex].ToString();
                }
                else
                {
                    _SelectedTemp = "";
                }

                // Index 0 leaves _TemplateFile as "", an index above 0 uses the entry's payload
                // filename, and index -1 with text uses the browsed path, for example a file
                // chosen in btnBrowse_Click.
                if (_IsNewProject && !_IsTemplate)
                {
                    if (cbxTemplate.SelectedIndex != 0)
                    {
                        if (cbxTemplate.SelectedIndex > 0)
                        {
                            _TemplateFile = (cbxTemplate.SelectedItem as ListItemHelper<TemplateItem>).Payload.Filename;
                        }
                        else if (cbxTemplate.Text != "")
                        {
                            _TemplateFile = cbxTemplate.Text;
                        }
                    }

                    _Author = editAuthor.Text;
                }
            }

            // Reached on Cancel as well, but _SelectedTemp and _Author change only on an accepted
            // close, so Cancel saves their earlier values.
            _UIPrefs.Save();
        }

        /// <summary>
        /// Chainage is disabled for templates. OK is enabled only while the trimmed title is
        /// non-empty; this runs on Load and on every title edit.
        /// </summary>
        private void UpdateEnableState()
        {
            labelChainage.Enabled = !_IsTemplate;
            editChainage.Enabled = !_IsTemplate;
            labelUnitStr3.Enabled = !_IsTemplate;
            btnOK.Enabled = editTitle.Text.Trim() != "";
        }

        private void FillRoundTypeCombo(SPTProject project)
        {
            // Appends to the existing items; Execute calls it once for each new form.
            comboRoundType.Properties.Items.AddRange(project.RoundTypes.ToArray());
        }

        private void UpdateFromTemplate(string filename)
        {
            // Fields are cleared first, so a missing file or an unreadable header leaves them
            // cleared, with the author reset to _Author.
            ClearFields();

            if (!File.Exists(filename)) return;

            FileHeader header = SPBlast.ReadFileHeader(filename);
            if (header != null)
            {
                editAuthor.Text = header.Author;
                editDescription.Text = header.Description;
                // Location is filled only when the blast header can also be read; author and
                // description come from the file header alone.
                BlastHeader templateHeader = SPBlast.ReadBlastHeader(filename);
                
                if (templateHeader != null)
                {
                    editLocation.Text = templateHeader.Location;
                }
            }
        }

        private void ClearFields()
        {
            // The author reverts to the remembered value, not to an empty string.
            editAuthor.Text = _Author;
            editDescription.Text = "";
            editLocation.Text = "";
        }

        #region IFormTranslationCheck Members

        public int GetNumTranslationViews()
        {
            // Must be called before the form is shown, so Load skips preference restoring and
            // validation during translation viewing.
            _CheckTrans = true;
            return 1; 
        }

        public void ShowTranslationView(int view)
        {
            this.Show();
        }

        void IFormTranslationCheck.Hide()
        {
            this.Hide();
        }

        void IFormTranslationCheck.Close()
        {
            this.Close();
        }

        Point IFormTranslationCheck.Location
        {
            get { return this.Location; }
            set { this.Location  = value; }
        }
        #endregion

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.AddExtension = true;
                ofd.DefaultExt = SPTemplateMgr.FILE_EXT;
                ofd.Filter = Utilities.BuildFilter(strResources.stShotplusTemplateFilter, "*" + SPTemplateMgr.FILE_EXT);
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // The path exists only as the combo text; FormClosing takes it as
                    // _TemplateFile when no list entry is selected.
                    cbxTemplate.Text = ofd.FileName;
                    UpdateFromTemplate(cbxTemplate.Text);            
                }
            }
        }

        private void labelControl3_Click(object sender, EventArgs e)
        {

        }

        private void cbxTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 and -1 (no selection) both clear the template-derived fields instead of
            // loading a file.
            if (cbxTemplate.SelectedIndex < 1) 
            {
                ClearFields();
                return; 
            }

            UpdateFromTemplate((cbxTemplate.SelectedItem as ListItemHelper<TemplateItem>).Payload.Filename);
                   
        }

        private void editTitle_EditValueChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }
    }
}
