/*
 * Lets the user choose between site product colours and a custom colour per explosive, and edits
 * that custom list in a grid. SetDataContainer picks the storage: program preferences in
 * AppUtils.UserData, or a DefaultValues object. It then calls SetControlValues, which loads the
 * radio choice and fills _CustomColours. On Load, PopulateGrid filters or extends that list before
 * it is bound to the grid. AcceptChanges writes everything back through GetControlValues. The
 * grid, the load, reset and save steps all share the single _CustomColours list.
 */
using Calnoza.WinForms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Properties;
using Galmevo.RMLibrary;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace Galmevo.CommonDesign.Forms
{
    /// <summary>
    /// Settings page for explosive display colours. Index 0 of the radio group uses the site
    /// product colours, and index 1 uses the editable list in _CustomColours.
    /// </summary>
    public class ucLoadingVisualisationPrefs : XtraUserControl, IModuleAppSettingsPage, IucTranslationCheck
    {
        /// <summary>
        /// Null means the page reads and writes program preferences in AppUtils.UserData. Otherwise
        /// it edits the defaults for new blasts.
        /// </summary>
        private LoadingVisualisationPrefs _Settings = null;
        private IContainer components = null;
        private LabelControl labelHeading;
        private RadioGroup rgColourSource;
        private GridControl gridColours;
        private GridView gridViewColours;
        private GridColumn colExplosive;
        private GridColumn colColour;
        private SimpleButton btnResetToDefaults;
        private RepositoryItemColorEdit repositoryItemColorEdit1;
        /// <summary>
        /// The grid is bound to this one instance, so every load clears and refills it rather than
        /// replacing it. Rows are edited in place through the grid.
        /// </summary>
        private readonly List<LoadingVisualisationRecord> _CustomColours = new List<LoadingVisualisationRecord>();

        #region Constructors
        public ucLoadingVisualisationPrefs()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Events
        /// <summary>
        /// PopulateGrid runs before the list is bound, so the grid's first bind already includes
        /// any added site products.
        /// </summary>
        private void ucLoadingChartPrefs_Load(object sender, EventArgs e)
        {
            // The heading is marked as applying to new blasts when no settings object is attached.
            if (_Settings == null)
                labelHeading.Text += " " + StrResources.stForNewBlasts;
            PopulateGrid();
            gridColours.DataSource = _CustomColours;
            // A missing Cosmos setting or an empty SiteID both count as having no site. The
            // site-colour option is then disabled and the custom list is forced.
            var invalidCosmos = BlastContext.Context?.BlastHeader?.CosmosSettings == null || BlastContext.Context.BlastHeader.CosmosSettings.SiteID == Guid.Empty;
            if (invalidCosmos)
            {
                rgColourSource.Properties.Items[0].Enabled = false;
                rgColourSource.SelectedIndex = 1;
                rgColourSource.ToolTip = StrResources.stLoadingVisualisationNotCosmos;
            }
            // Called directly so the grid and reset button match the radio choice even when no
            // change event fired during load.
            UpdateEnableState();
        }

        private void SetControlValues()
        {
            if (_Settings == null)
            {
                // Starts from the site-colour option, and then switches to 1 only when the stored
                // flag (or DEF_EnableCustomColours if the key is missing) is true.
                rgColourSource.SelectedIndex = 0;

                var enableCustomColours = AppUtils.UserData.asBool(LoadingVisualisationPrefs.PREF_NODENAME + "/" + LoadingVisualisationPrefs.PREF_EnableCustomColours, LoadingVisualisationPrefs.DEF_EnableCustomColours);
                if (enableCustomColours) { rgColourSource.SelectedIndex = 1; }
                // When the PREF_CustomColours2 key exists it is used, and PREF_CustomColours is
                // read only when it is absent. Saving always writes PREF_CustomColours2.
                if (AppUtils.UserData.DoesChildExist(LoadingVisualisationPrefs.PREF_NODENAME + "/" + LoadingVisualisationPrefs.PREF_CustomColours2))
                    CustomColoursFromString(
                        AppUtils.UserData.asString(LoadingVisualisationPrefs.PREF_NODENAME + "/" + LoadingVisualisationPrefs.PREF_CustomColours2, ""));
                else
                    CustomColoursFromString(
                        AppUtils.UserData.asString(LoadingVisualisationPrefs.PREF_NODENAME + "/" + LoadingVisualisationPrefs.PREF_CustomColours, ""));
            }
            else
            {
                rgColourSource.SelectedIndex = _Settings.EnableCustomColours ? 1 : 0;

                _CustomColours.Clear();
                // Clones are listed so grid edits do not touch _Settings until GetControlValues
                // copies them back.
                _CustomColours.AddRange(
                    from x in _Settings.CustomColours.Values.OrderBy(x => x.Explosive)
                    select (LoadingVisualisationRecord)x.Clone());
                // A List<T> raises no change notifications, so the bound grid must be told to
                // reread it.
                gridColours.RefreshDataSource();
            }
        }

        private void GetControlValues()
        {
            if (_Settings == null)
            {
                AppUtils.UserData.SetValue(LoadingVisualisationPrefs.PREF_NODENAME + "/" + LoadingVisualisationPrefs.PREF_EnableCustomColours, rgColourSource.SelectedIndex == 1);
                // The list is saved whether or not the custom option is selected, so switching
                // back later restores the user's colours.
                AppUtils.UserData.SetValue(LoadingVisualisationPrefs.PREF_NODENAME + "/" + LoadingVisualisationPrefs.PREF_CustomColours2, CustomColoursToString());
            }
            else
            {
                _Settings.EnableCustomColours = rgColourSource.SelectedIndex == 1;
                // The stored set is replaced with the current list, not merged into it.
                _Settings.CustomColours.Clear();
                // The records themselves are added, not copies, so after this call _Settings and
                // the grid share the same objects.
                foreach (var item in _CustomColours)
                    _Settings.CustomColours.Add(item.GRID, item);
            }
        }
        private void checkEnableCustomColours_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }

        /// <summary>
        /// Wired to the radio group in InitializeComponent, so every change of colour source
        /// re-evaluates which controls can be used.
        /// </summary>
        private void rgColourSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }
        #endregion

        #region Utility

        private void btnResetToDefaults_Click(object sender, EventArgs e)
        {
            //Reset all colours to default values
            foreach (var item in _CustomColours)
            {
                // Looks the record's GRID up in the current blast resources, which is how the
                // default colour is found even though the record stores only the GRID and name.
                var expl = BlastContext.Context.Resources.GetResource(item.GRID) as ExplResource;
                if (expl != null)
                {
                    bool found;
                    // The Shotplus default is preferred, and the generic explosive colour is used
                    // only when none is found. Records whose resource is not an explosive keep
                    // their current colour.
                    item.DisplayColor = LoadingColourLookup.GetDefaultShotplusColor(expl, out found);
                    if (!found)
                        item.DisplayColor = LoadingColourLookup.GetDefaultExplosiveColor(expl);
                }
            }
            // The colours were changed on existing records, which the grid cannot detect by
            // itself.
            gridColours.RefreshDataSource();
            UpdateEnableState();
        }

        private void UpdateEnableState()
        {
            // The grid and the reset button can be used only while the custom list is selected.
            gridColours.Enabled = rgColourSource.SelectedIndex == 1;
            btnResetToDefaults.Enabled = rgColourSource.SelectedIndex == 1;
        }

        private void PopulateGrid()
        {
            // The two flags are combined, so the list holds only explosives limited to Cosmos
            // products.
            var _ExplPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetExplosives | RMPickListMgr.GetCosmosOnly, false, false);
            if (_Settings != null)
            {
                _CustomColours.Clear();
                // Keeps only stored records whose explosive is still in the site explosive pick
                // list. These are copies, so grid edits do not touch the records in _Settings.
                _CustomColours.AddRange(
                    from x in _Settings.CustomColours.Values
                    where _ExplPickList.ContainsRID(x.GRID)
                    orderby x.Explosive
                    select (LoadingVisualisationRecord)x.Clone());
            }
            // For example, stored records for A and B with a pick list of A and C, where C is a
            // site product, give A with its stored colour followed by C with its default. B is
            // dropped. Added products follow the sorted clones in pick-list order. In program
            // preferences mode the list read from preferences is not cleared here, so it is only
            // extended.
            foreach (var item in _ExplPickList.Items)
            {
                // Adds any site product not already listed, with its default colour. Each GRID
                // therefore appears once.
                if (BlastContext.Context.Resources.ContainsSiteProductGRID(item.XRID) && !_CustomColours.Any(x => x.GRID == item.XRID))
                {
                    var expl = BlastContext.Context.Resources.GetResource(item.XRID) as ExplResource;
                    if (expl != null)
                    {
                        var col = LoadingColourLookup.GetDefaultShotplusColor(expl, out var found);
                        if (!found)
                            col = LoadingColourLookup.GetDefaultExplosiveColor(expl);
                        // The display name comes from the pick list item, while
                        // CustomColoursFromString takes it from the resource.
                        _CustomColours.Add(new LoadingVisualisationRecord() { GRID = item.XRID, Explosive = item.Name, DisplayColor = col });
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds _CustomColours from the saved GRID^colour text and discards what was listed
        /// before. For example, "G1^FF0000FF|G2^xyz" keeps only G1, provided G1 is an explosive
        /// resource.
        /// </summary>
        private void CustomColoursFromString(string source)
        {
            char[] SEPARATOR = new char[] { '|' };
            char[] LABEL_SEPARATOR = new char[] { '^' };

            _CustomColours.Clear();
            string[] data = source.Split(SEPARATOR);
            foreach (string item in data)
            {
                string[] pair = item.Split(LABEL_SEPARATOR);
                // Only entries with exactly one '^' are read. An empty source splits into one
                // empty entry, which is skipped, so the list ends up empty.
                if (pair.Length == 2)
                {
                    // The name shown in the grid is taken from the current resource rather than
                    // from the saved text.
                    var expl = BlastContext.Context.Resources.GetResource(pair[0]) as ExplResource;
                    // Hex is tried first, so text that is valid in both forms is read as hex. For
                    // example "123" becomes 0x123 = 291, not 123. Entries whose GRID is not an
                    // explosive resource, or whose colour fails both parses, are dropped.
                    if (expl != null && (int.TryParse(pair[1], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var argb) || int.TryParse(pair[1], out argb)))
                        _CustomColours.Add(new LoadingVisualisationRecord() { GRID = pair[0], Explosive = expl.Name, DisplayColor = Color.FromArgb(argb) });
                }
            }
        }

        private string CustomColoursToString()
        {
            // An empty list gives an empty string, which CustomColoursFromString turns back into
            // an empty list.
            if (_CustomColours.Count == 0)
                return string.Empty;
            // Each entry is GRID^AARRGGBB with eight hex digits, and entries are joined by '|'.
            // Opaque blue gives "GRID^FF0000FF". This is the format CustomColoursFromString reads
            // back.
            return string.Join("|", _CustomColours.Select(x => string.Format("{0}^{1:X8}", x.GRID, x.DisplayColor.ToArgb())));
        }
        #endregion

        #region IModuleAppSettingsPage Members

        /// <summary>
        /// Always reports success, and restartRequired is never changed.
        /// </summary>
        public bool AcceptChanges(ref bool restartRequired)
        {
            GetControlValues();
            return true;
        }
        public void CopyFromProgramSettings()
        {
            // Only the colour source choice is copied here, and the colour list is left as it is.
            rgColourSource.SelectedIndex = AppUtils.UserData.asBool(LoadingVisualisationPrefs.PREF_NODENAME + "/" + LoadingVisualisationPrefs.PREF_EnableCustomColours, LoadingVisualisationPrefs.DEF_EnableCustomColours) ? 1 : 0;
        }

        public string GetSettingsCaption()
        {
            return StrResources.stLoadingVisualisationOptions;
        }

        public bool ProgramOnly()
        {
            return false;
        }

        public void SetDataContainer(object dataContainer)
        {
            // Any container other than DefaultValues switches the page to program preferences
            // mode.
            _Settings = dataContainer is DefaultValues ? (dataContainer as DefaultValues).LoadingVisualisationPrefs : null;
            // The controls are refreshed as soon as the storage target is known, so they never
            // show values from a previous container.
            SetControlValues();
        }

        #endregion

        #region Properties
        /// <summary>
        /// Reads the stored program preference directly, so it ignores unsaved changes on any open
        /// page and any DefaultValues container.
        /// </summary>
        public static bool EnableCustomColours
        {
            get
            {
                return AppUtils.UserData.asBool(LoadingVisualisationPrefs.PREF_NODENAME + "/" + LoadingVisualisationPrefs.PREF_EnableCustomColours, LoadingVisualisationPrefs.DEF_EnableCustomColours);
            }
        }
        #endregion

        #region IucTranslationCheck Members

        /// <summary>
        /// The page offers one translation view, and ShowTranslationView below does nothing for any
        /// view number.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        /// <summary>
        /// Intentionally empty, because there is only the single normal view to show.
        /// </summary>
        public void ShowTranslationView(int view)
        {
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Explosive column is read-only, so only DisplayColor can be edited, through the
        /// colour editor. The FieldName values bind the columns to the record properties of the
        /// same names, and the radio, button and Load handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ucLoadingVisualisationPrefs));
            this.repositoryItemColorEdit1 = new RepositoryItemColorEdit();
            this.labelHeading = new LabelControl();
            this.rgColourSource = new RadioGroup();
            this.gridColours = new GridControl();
            this.gridViewColours = new GridView();
            this.colExplosive = new GridColumn();
            this.colColour = new GridColumn();
            this.btnResetToDefaults = new SimpleButton();
            ((ISupportInitialize)(this.repositoryItemColorEdit1)).BeginInit();
            ((ISupportInitialize)(this.rgColourSource.Properties)).BeginInit();
            ((ISupportInitialize)(this.gridColours)).BeginInit();
            ((ISupportInitialize)(this.gridViewColours)).BeginInit();
            this.SuspendLayout();
            // 
            // repositoryItemColorEdit1
            // 
            resources.ApplyResources(this.repositoryItemColorEdit1, "repositoryItemColorEdit1");
            this.repositoryItemColorEdit1.Buttons.AddRange(new EditorButton[] {
                new EditorButton((ButtonPredefines)(resources.GetObject("repositoryItemColorEdit1.Buttons")))});
            this.repositoryItemColorEdit1.Name = "repositoryItemColorEdit1";
            // 
            // labelHeading
            // 
            this.labelHeading.Appearance.Font = (Font)(resources.GetObject("labelHeading.Appearance.Font"));
            this.labelHeading.Appearance.Options.UseFont = true;
            this.labelHeading.AutoEllipsis = true;
            resources.ApplyResources(this.labelHeading, "labelHeading");
            this.labelHeading.Name = "labelHeading";
            // 
            // rgColourSource
            // 
            resources.ApplyResources(this.rgColourSource, "rgColourSource");
            this.rgColourSource.Name = "rgColourSource";
            this.rgColourSource.Properties.Appearance.BackColor = Color.Transparent;
            this.rgColourSource.Properties.Appearance.Options.UseBackColor = true;
            this.rgColourSource.Properties.BorderStyle = BorderStyles.NoBorder;
            this.rgColourSource.Properties.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem(resources.GetObject("rgColourSource.Properties.Items"), resources.GetString("rgColourSource.Properties.Items1")),
                new RadioGroupItem(resources.GetObject("rgColourSource.Properties.Items2"), resources.GetString("rgColourSource.Properties.Items3"))});
            this.rgColourSource.SelectedIndexChanged += new EventHandler(this.rgColourSource_SelectedIndexChanged);
            // 
            // gridColours
            // 
            resources.ApplyResources(this.gridColours, "gridColours");
            this.gridColours.MainView = this.gridViewColours;
            this.gridColours.Name = "gridColours";
            this.gridColours.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                this.gridViewColours});
            // 
            // gridViewColours
            // 
            this.gridViewColours.Appearance.EvenRow.BackColor = Color.FromArgb(222, 222, 230);
            this.gridViewColours.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewColours.Appearance.GroupRow.BackColor = Color.FromArgb(192, 255, 255);
            this.gridViewColours.Appearance.GroupRow.Font = (Font)(resources.GetObject("gridViewColours.Appearance.GroupRow.Font"));
            this.gridViewColours.Appearance.GroupRow.Options.UseBackColor = true;
            this.gridViewColours.Appearance.GroupRow.Options.UseFont = true;
            this.gridViewColours.Appearance.HeaderPanel.BackColor = Color.FromArgb(222, 222, 230);
            this.gridViewColours.Appearance.HeaderPanel.Font = (Font)(resources.GetObject("gridViewColours.Appearance.HeaderPanel.Font"));
            this.gridViewColours.Appearance.HeaderPanel.ForeColor = Color.Black;
            this.gridViewColours.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.gridViewColours.Appearance.HeaderPanel.Options.UseFont = true;
            this.gridViewColours.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gridViewColours.Appearance.HeaderPanel.Options.UseTextOptions = true;
            this.gridViewColours.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridViewColours.Appearance.HeaderPanel.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.gridViewColours.Columns.AddRange(new GridColumn[] {
                this.colExplosive,
                this.colColour});
            this.gridViewColours.GridControl = this.gridColours;
            resources.ApplyResources(this.gridViewColours, "gridViewColours");
            this.gridViewColours.GroupSummary.AddRange(new GridSummaryItem[] {
                new GridGroupSummaryItem((DevExpress.Data.SummaryItemType)(resources.GetObject("gridViewColours.GroupSummary")), resources.GetString("gridViewColours.GroupSummary1"), (GridColumn)(resources.GetObject("gridViewColours.GroupSummary2")), resources.GetString("gridViewColours.GroupSummary3"))});
            this.gridViewColours.LevelIndent = 0;
            this.gridViewColours.Name = "gridViewColours";
            this.gridViewColours.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewColours.OptionsCustomization.AllowColumnResizing = false;
            this.gridViewColours.OptionsCustomization.AllowFilter = false;
            this.gridViewColours.OptionsCustomization.AllowGroup = false;
            this.gridViewColours.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewColours.OptionsCustomization.AllowSort = false;
            this.gridViewColours.OptionsMenu.EnableFooterMenu = false;
            this.gridViewColours.OptionsPrint.EnableAppearanceEvenRow = true;
            this.gridViewColours.OptionsPrint.EnableAppearanceOddRow = true;
            this.gridViewColours.OptionsPrint.PrintHeader = false;
            this.gridViewColours.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewColours.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridViewColours.OptionsView.ColumnHeaderAutoHeight = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewColours.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewColours.OptionsView.EnableAppearanceOddRow = true;
            this.gridViewColours.OptionsView.RowAutoHeight = true;
            this.gridViewColours.OptionsView.ShowGroupPanel = false;
            this.gridViewColours.OptionsView.ShowIndicator = false;
            // 
            // colExplosive
            // 
            resources.ApplyResources(this.colExplosive, "colExplosive");
            this.colExplosive.FieldName = "Explosive";
            this.colExplosive.Name = "colExplosive";
            this.colExplosive.OptionsColumn.ReadOnly = true;
            // 
            // colColour
            // 
            resources.ApplyResources(this.colColour, "colColour");
            this.colColour.ColumnEdit = this.repositoryItemColorEdit1;
            this.colColour.FieldName = "DisplayColor";
            this.colColour.Name = "colColour";
            // 
            // btnResetToDefaults
            // 
            resources.ApplyResources(this.btnResetToDefaults, "btnResetToDefaults");
            this.btnResetToDefaults.Name = "btnResetToDefaults";
            this.btnResetToDefaults.Click += new EventHandler(this.btnResetToDefaults_Click);
            // 
            // ucLoadingVisualisationPrefs
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnResetToDefaults);
            this.Controls.Add(this.gridColours);
            this.Controls.Add(this.rgColourSource);
            this.Controls.Add(this.labelHeading);
            this.Name = "ucLoadingVisualisationPrefs";
            this.Load += new EventHandler(this.ucLoadingChartPrefs_Load);
            ((ISupportInitialize)(this.repositoryItemColorEdit1)).EndInit();
            ((ISupportInitialize)(this.rgColourSource.Properties)).EndInit();
            ((ISupportInitialize)(this.gridColours)).EndInit();
            ((ISupportInitialize)(this.gridViewColours)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
