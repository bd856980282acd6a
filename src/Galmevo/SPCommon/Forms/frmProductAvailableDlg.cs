/*
 * Shows a modal tree in which the user ticks which products stay selectable, and turns every
 * unticked tagged node into an exclusion on the pick list's resource manager. Execute hands over
 * the pick list, site and category flags, and on Shown UpdateTreeList builds one root per
 * requested category from site resources and general resources merged by GRID. Each root gets a
 * header per product name and site, with a child per pack when the GRID has several
 * comma-separated parts. SetList writes the tree to the exclusions before a file save, before a
 * Cosmos refresh and when OK closes the form, and SetFromList runs the reverse after a file load.
 * _LookupGrids is shared by the fill methods and cell drawing, so it is rebuilt together with the
 * tree.
 */
namespace Galmevo.SPCommon.Forms
{
    using Calnoza.Utils;
    using Calnoza.WinForms;
    using global::Cosmos.Authentication;
    using global::Cosmos.HoleLogic.Abstractions;
    using global::Cosmos.Products.Contracts.Get;
    using global::Cosmos.Security.Contracts;
    using global::Cosmos.XApi;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraSplashScreen;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;
    using Galmevo.CommonDesign;
    using Galmevo.RMLibrary;
    using Galmevo.RMLibrary.Classes;
    using RMStrResources = Galmevo.RMLibrary.Properties.StrResources;
    using Galmevo.SPCommon.CountryResources;
    using Galmevo.SPCommon.Cosmos;
    using Galmevo.SPCommon.Cosmos.XApi;
    using Galmevo.SPCommon.Properties;
    using Galmevo.SPCosmos.Services;
    using QuateLio;
    using SHOTPlus.Services;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Exclusions live in _PickList.ResourceMgr rather than in the form, so everything the user
    /// does here only takes effect through SetList.
    /// </summary>
    public class frmProductAvailableDlg : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Passed as the source name to CosmosHandleException when the product refresh in
        /// btnRefresh_Click fails after login.
        /// </summary>
        private const string ExceptionSource = "Cosmos refresh site prodcuts";

        /// <summary>
        /// Values are single bits so callers can combine categories. UpdateTreeList tests
        /// Initiation, Explosives, Boosters and Stemming to decide which roots to build, and
        /// FillTreeWithIS reads NoEBS to drop TruFree and Surelock tie types.
        /// </summary>
        [Flags]
        public enum ShowTypes
        {
            Explosives = 0x1,
            Initiation = 0x2,
            Stemming = 0x4,
            Boosters = 0x8,
            NoEBS = 0x10,
            Accessory = 0x20
        }

        /// <summary>
        /// Both file fields are registered by name with _UIPrefs in the Load handler. Their values
        /// are kept between sessions and reused as the start folder and file name of the save and
        /// open dialogs.
        /// </summary>
        private string _SearchDir = "";
        private string _FileName = "Save.avl2";
        /// <summary>
        /// Owns the remembered form size and the two file fields. FormClosing calls Save on it
        /// whatever the dialog result.
        /// </summary>
        private UserInterfacePrefsMgr _UIPrefs;
        private RMPickListMgr _PickList;
        /// <summary>
        /// Category roots are recreated on every UpdateTreeList, so these references are only valid
        /// until the next rebuild.
        /// </summary>
        private TreeListNode _ISRoot;
        private TreeListNode _ExplRoot;
        private TreeListNode _StemmingRoot;
        private TreeListNode _PrimersRoot;
        /// <summary>
        /// Set once by Execute, and the same flags are reused on every rebuild.
        /// </summary>
        private ShowTypes _ShowTypes;
        /// <summary>
        /// Execute stores this value, but the shown code reads _Blast.SiteCosmosId instead when it
        /// refreshes.
        /// </summary>
        private Guid? _SiteGuid;
        private string _SiteName;
        /// <summary>
        /// Taken from the global blast context. It supplies the Cosmos settings, the
        /// country-or-site switch, and the GRID membership test used for expansion and the red
        /// cross.
        /// </summary>
        private SPBlast _Blast;
        /// <summary>
        /// Maps each GRID shown in the tree to its resource so the cell painter can find a colour.
        /// Entries are added with Add, which throws on a repeated key, so it must be empty before a
        /// rebuild.
        /// </summary>
        private Dictionary<string, BaseResource> _LookupGrids = new Dictionary<string, BaseResource>();

        private IContainer components;
        private TreeList treeList1;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private SimpleButton btnSave;
        private SimpleButton btnLoad;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private TreeListColumn colName;
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private PopupMenu popupMenu1;
        private BarButtonItem barButtonItem1;
        private LabelControl labelControl1;
        private SaveFileDialog saveFile;
        private OpenFileDialog openFile;
        private TreeListColumn colRID;
        private SimpleButton btnRefresh;
        private SimpleButton btnLoadLocal;
        private SimpleButton btnChangeSource;
        private LabelControl labProductListSource;
        private SplashScreenManager splashScreenManager;

        /// <summary>
        /// Returns true only when the user closes with OK. By then FormClosing has already stored
        /// the exclusions, invalidated the pick lists and updated product lengths. The using block
        /// disposes the form after ShowDialog returns.
        /// </summary>
        public static bool Execute(IWin32Window parent, RMPickListMgr pickListMgr, Guid? siteGuid, string siteName, ShowTypes showTypes)
        {
            using (frmProductAvailableDlg dlg = new frmProductAvailableDlg())
            {
                dlg._ShowTypes = showTypes;
                dlg._PickList = pickListMgr;
                dlg._SiteGuid = siteGuid;
                dlg._SiteName = siteName;
                // The cast throws if the current context is not an SPBlast, so this dialog only
                // works while a blast of that type is open.
                dlg._Blast = (SPBlast) BlastContext.Context;

                // The notification is posted before the dialog opens, not after it closes.
                NotificationMgr.PostNotification(new NotificationResourceVisibilityChanged());

                return dlg.ShowDialog(parent) == DialogResult.OK;
            }
        }

        /// <summary>
        /// Only builds the controls and the prefs manager. Execute must set the pick list, blast
        /// and flags before the form is shown, because Shown reads them straight away.
        /// </summary>
        public frmProductAvailableDlg()
        {
            InitializeComponent();

            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// Registers what _UIPrefs should restore and persist: the window size only, plus the
        /// search folder and file name.
        /// </summary>
        private void frmProductAvailableDlg_Load(object sender, EventArgs e)
        {
            _UIPrefs.RememberForm(UIPrefsFormResize.SizeOnly);
            _UIPrefs.RememberProperty(this, nameof(_SearchDir));
            _UIPrefs.RememberProperty(this, nameof(_FileName));
        }

        /// <summary>
        /// The tree is filled on Shown, so the form appears first and the fields set by Execute are
        /// already in place.
        /// </summary>
        private void frmProductAvailableDlg_Shown(object sender, EventArgs e)
        {
            AnalyticsService.Instance.TrackFormView(this);

            // Load treeview
            UpdateTreeList();
        }

        /// <summary>
        /// Rebuilds the whole tree from the resource manager. It is used on first show and after a
        /// refresh, a cache load or a change of source, so any ticks not yet turned into exclusions
        /// are lost.
        /// </summary>
        private void UpdateTreeList()
        {
            // Once the blast has Cosmos settings, their site name replaces the one passed to
            // Execute, so the label follows a source change.
            if (_Blast.BlastHeader.CosmosSettings != null)
                _SiteName = _Blast.BlastHeader.CosmosSettings.SiteName;

            // The nodes and the lookup are cleared before the fill methods run. Otherwise
            // _LookupGrids.Add would throw on the second rebuild with the same GRIDs.
            treeList1.Nodes.Clear();
            treeList1.BeginUpdate();
            _LookupGrids.Clear();

            // Roots are added in this fixed order: initiation, explosives, boosters, then
            // stemming, whatever the order of the flags.
            if ((_ShowTypes & ShowTypes.Initiation) != 0)
            {
                FillTreeWithIS();
            }

            if ((_ShowTypes & ShowTypes.Explosives) != 0)
            {
                FillTreeWithExpl();
            }

            if ((_ShowTypes & ShowTypes.Boosters) != 0)
            {
                FillTreeWithPrimers();
            }

            if ((_ShowTypes & ShowTypes.Stemming) != 0)
            {
                FillTreeWithStemming();
            }

            // EndUpdate pairs with the BeginUpdate above, so the tree repaints once after all
            // categories are filled.
            treeList1.EndUpdate();
            treeList1.Refresh();

            // The label names either the country, when country resources are used, or the site,
            // depending on which list is being managed.
            if (_Blast.Resources.UseCountryResources)
            {
                labProductListSource.Text = string.Format("Manage product selection list for country: {0}", CountrySupport.CountryCodeToName(CountrySupport.CountryCode));
            }
            else
            {
                labProductListSource.Text = string.Format("Manage product selection list for site: {0}", _SiteName);
            }
        }

        /// <summary>
        /// Runs for every close. Only OK commits the tree to the exclusions; Cancel keeps the
        /// earlier exclusions, except those already written by a Save or a Refresh during the
        /// session.
        /// </summary>
        private void frmProductAvailableDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            _UIPrefs.Save();

            // SetList must run before InvalidateLists so the lists are rebuilt from the new
            // exclusions, and both come before the blast recalculates its product lengths.
            if (DialogResult == DialogResult.OK)
            {
                // Save the tree
                SetList();
                _PickList.InvalidateLists();

                // Update the blast now
                _Blast.UpdateProductLengths();
            }
        }

        /// <summary>
        /// Builds the initiation branch. Site resources come first, so for a GRID found in both
        /// sets the site record is the one shown, with the Disabled flag of the general record
        /// copied onto it.
        /// </summary>
        private void FillTreeWithIS()
        {
            // ... Setup module header
            _ISRoot = treeList1.AppendNode(new object[] { Galmevo.CommonDesign.Properties.StrResources.stInitiation, null }, null, CheckState.Indeterminate);

            // Only resources with a CosmosID are listed, and the first record seen for a GRID
            // wins.
            var records = _PickList.ResourceMgr.SiteResources().OfType<ISResource>().ToList();
            Dictionary<string, ISResource> linkedSite = new Dictionary<string, ISResource>();
            foreach (var record in records)
            {
                if (record.CosmosID != null)
                {
                    var grid = record.GetGRID();
                    if (!linkedSite.ContainsKey(grid))
                    {
                        linkedSite.Add(grid, record);
                        _LookupGrids.Add(grid, record);
                    }
                }
            }

            // General resources add any GRID the site set lacks, skipping fixed products. For a
            // GRID already taken, a differing Disabled value overwrites the site record's flag,
            // which changes that record itself, not a copy.
            records = _PickList.ResourceMgr.Resources().OfType<ISResource>().ToList();
            foreach (var record in records)
            {
                if (record.CosmosID != null && !record.FixedProduct())
                {
                    var grid = record.GetGRID();
                    if (!linkedSite.ContainsKey(grid))
                    {
                        linkedSite.Add(grid, record);
                        _LookupGrids.Add(grid, record);
                    }
                    else if (record.Disabled != linkedSite[grid].Disabled)
                        linkedSite[grid].Disabled = record.Disabled;
                }
            }

            // The list is reused to hold the merged records. The sort puts records with the same
            // site and name next to each other, which the header check below depends on.
            records.Clear();
            records.AddRange(linkedSite.Values);
            records.Sort(new DynamicComparer<ISResource>("SiteGuid,Name,Nom1,PackName ASC"));

            // Loop through resources
            TreeListNode nodeModuleHdr = null;
            TreeListNode nodeModuleDet = null;
            TreeListNode nodeModuleOldDet = null;
            // prevRec and the two flags follow the current header group. nodeModuleOldDet is the
            // header still waiting for its final check state.
            ISResource prevRec = null;
            bool allChecked = true, allUnchecked = true;
            // Starts empty, so when no records are listed the final check after the loop is
            // skipped.
            string[] splGrid = new string[0];

            foreach (ISResource record in records)
            {
                // With NoEBS set, TruFree and Surelock records are skipped before they can start a
                // header or add a pack.
                if ((_ShowTypes & ShowTypes.NoEBS) != 0 &&
                    (record.TieType == (int) ISTieType.eTruFree ||
                     record.TieType == (int) ISTieType.eSurelock))
                {
                    continue;
                }

                var grid = record.GetGRID();
                // A GRID with one part is one product and lives on the header itself. More parts
                // mean the header gets one child per pack, and the second column holds the GRID
                // only for single-part headers.
                splGrid = grid.Split(',');

                // ... Create module header node?
                if (prevRec == null || !record.Name.Equals(prevRec.Name) || !record.SiteGuid.Equals(prevRec.SiteGuid))
                {
                    // A new header starts whenever the name or site GUID differs from the previous
                    // record. Sorting makes each name and site pair one run.
                    var name = record.Name;
                    if (record.IsDeleted)
                    {
                        name = string.Format("{0} ({1})", name, StrResources.stDeleted);
                    }

                    // Header text is the name plus the bracketed site label from MultiLingualSite,
                    // for example "Name [North]" for site "North".
                    nodeModuleHdr = treeList1.AppendNode(new object[] { string.Format("{0}{1}", name, MultiLingualSite(record.SiteName)), splGrid.Length == 1 ? grid : null }, _ISRoot, CheckState.Indeterminate);

                    // The previous header's state is settled only now, once all its packs are
                    // known. For three packs with Disabled false, true, false, neither flag stays
                    // true, so the header becomes Indeterminate.
                    if (nodeModuleOldDet != null && nodeModuleOldDet.HasChildren)
                    {
                        if (allChecked) nodeModuleOldDet.Checked = true;
                        else if (allUnchecked) nodeModuleOldDet.Checked = false;
                        else nodeModuleOldDet.CheckState = CheckState.Indeterminate;
                    }

                    prevRec = record;
                    nodeModuleOldDet = nodeModuleHdr;
                    allChecked = true;
                    allUnchecked = true;
                }

                // ... Create module detail node
                var detailLen = UnitsMgr.DisplayStrWithUnits(record.UnitLength, UnitType.Length, "F0");
                // Every record in a multi-part group clears the header's GRID column again, and
                // the pack text depends on the tie type.
                if (splGrid.Length > 1)
                {
                    nodeModuleHdr.SetValue(1, null);

                    string detailText;
                    switch ((ISTieType) record.TieType)
                    {
                        case ISTieType.eFuseSplice:
                        case ISTieType.eTruTie:
                        case ISTieType.eHinared:
                            detailText = string.Format(RMStrResources.stDelay + " #{0} {1} ms {2}", record.DelayNum, record.Nom1, detailLen);
                            break;

                        case ISTieType.eEZTrunklineDelay:
                            detailText = string.Format(RMStrResources.stDelay + " #{0} {1}/{2} ms {3}", record.DelayNum, record.Nom1, record.Nom2, detailLen);
                            break;

                        case ISTieType.eTiaFalkErgoTopMini:
                        case ISTieType.eTiaFalkErgoTopMaxi:
                            detailText = string.Format(RMStrResources.stDelay + " #{0} {1} ms {2}", record.DelayNum, record.Nom1, record.PackName);
                            break;

                        case ISTieType.eTruFree:
                        case ISTieType.eSurelock:
                        default:
                            detailText = record.PackName;
                            break;
                    }

                    // Deleted records keep their node but get a suffix, and below they also start
                    // unticked.
                    if (record.IsDeleted)
                    {
                        detailText = string.Format("{0} ({1})", detailText, StrResources.stDeleted);
                    }

                    nodeModuleDet = treeList1.AppendNode(new object[] { detailText, grid }, nodeModuleHdr, CheckState.Indeterminate);
                    nodeModuleDet.Tag = grid;
                    // Only IsDeleted forces a pack off here. The all-checked and all-unchecked
                    // flags follow Disabled alone.
                    nodeModuleDet.Checked = !record.Disabled && !record.IsDeleted;
                    // Each pack overwrites the header's Expanded value, so the last pack of the
                    // group decides: expanded when the blast's resources don't report that GRID.
                    nodeModuleHdr.Expanded = !_Blast.Resources.ContainsSiteProductGRID(grid);

                    if (record.Disabled)
                        allChecked = false;
                    else
                        allUnchecked = false;
                }
                else
                {
                    // A single-part record makes the header itself the tagged product node, ticked
                    // unless Disabled, so SetList reads it directly.
                    nodeModuleHdr.Checked = !record.Disabled;
                    nodeModuleHdr.Tag = grid;
                }
            }

            // The loop only settles a header when the next one starts, so the last group is
            // settled here, and only if the last record seen had a multi-part GRID.
            if (nodeModuleOldDet != null && splGrid.Length > 1)
            {
                if (allChecked) nodeModuleOldDet.Checked = true;
                else if (allUnchecked) nodeModuleOldDet.Checked = false;
                else nodeModuleOldDet.CheckState = CheckState.Indeterminate;
            }

            _ISRoot.Expanded = true;
        }

        /// <summary>
        /// Turns a site name into the bracketed suffix of a header. The two special site constants
        /// are replaced by localized text and any other name is used as it is.
        /// </summary>
        private string MultiLingualSite(string siteName)
        {
            if (siteName == BaseResource.DEFAULT_SITE)
                return " [" + StrResources.stDefaultSite + "]";
            else if (siteName == BaseResource.UNKOWN_SITE)
                return " [" + StrResources.stUnkownSite + "]";
            else
                return " [" + siteName + "]";
        }

        /// <summary>
        /// Works like FillTreeWithIS for explosive products, leaving out stemming and primers. It
        /// doesn't filter fixed products or copy Disabled between duplicates, and a pack's tick
        /// follows Disabled only.
        /// </summary>
        private void FillTreeWithExpl()
        {
            // ... Setup module header
            _ExplRoot = treeList1.AppendNode(new object[] { Galmevo.SPCommon.Properties.StrResources.stExplosives, null }, null, CheckState.Indeterminate);

            var records = _PickList.ResourceMgr.SiteResources().OfType<ExplResource>().ToList();
            Dictionary<string, ExplResource> linkedSite = new Dictionary<string, ExplResource>();
            foreach (var record in records)
            {
                // Stemming and primer records are left out here because FillTreeWithStemming and
                // FillTreeWithPrimers list them under their own roots.
                if (record.CosmosID != null && !record.Stemming && !record.Primer)
                {
                    var grid = record.GetGRID();
                    if (!linkedSite.ContainsKey(grid))
                    {
                        linkedSite.Add(grid, record);
                        _LookupGrids.Add(grid, record);
                    }
                }
            }

            // The general set only adds GRIDs the site set lacks, and the site record always takes
            // precedence.
            records = _PickList.ResourceMgr.Resources().OfType<ExplResource>().ToList();
            foreach (var record in records)
            {
                if (record.CosmosID != null && !record.Stemming && !record.Primer)
                {
                    var grid = record.GetGRID();
                    if (!linkedSite.ContainsKey(grid))
                    {
                        linkedSite.Add(grid, record);
                        _LookupGrids.Add(grid, record);
                    }
                }
            }

            // The sort is by site GUID, name and pack name. Nom1 is not part of it, unlike the
            // initiation branch.
            records.Clear();
            records.AddRange(linkedSite.Values);
            records.Sort(new DynamicComparer<ExplResource>("SiteGuid,Name,PackName ASC"));

            // Loop through resources
            TreeListNode nodeModuleHdr = null;
            TreeListNode nodeModuleDet = null;
            TreeListNode nodeModuleOldDet = null;
            ExplResource prevRec = null;
            bool allChecked = true, allUnchecked = true;
            // Starts with one element, but when no records are listed nodeModuleOldDet stays null,
            // so the final check is skipped either way.
            string[] splGrid = new string[1];

            foreach (ExplResource record in records)
            {
                var grid = record.GetGRID();
                splGrid = grid.Split(',');

                // ... Create module header node?
                if (prevRec == null || !record.Name.Equals(prevRec.Name) || !record.SiteGuid.Equals(prevRec.SiteGuid))
                {
                    string deletedMsg = record.IsDeleted ? $" ({StrResources.stDeleted})" : string.Empty;
                    // The deleted suffix follows the site label here, for example "Name [North]
                    // (deleted)", whereas in the initiation branch it sits before the site label.
                    nodeModuleHdr = treeList1.AppendNode(new object[] { string.Format("{0}{1}", record.Name, MultiLingualSite(record.SiteName) + deletedMsg), splGrid.Length == 1 ? grid : null }, _ExplRoot, CheckState.Indeterminate);

                    if (nodeModuleOldDet != null && nodeModuleOldDet.HasChildren)
                    {
                        if (allChecked) nodeModuleOldDet.Checked = true;
                        else if (allUnchecked) nodeModuleOldDet.Checked = false;
                        else nodeModuleOldDet.CheckState = CheckState.Indeterminate;
                    }

                    prevRec = record;
                    nodeModuleOldDet = nodeModuleHdr;
                    allChecked = true;
                    allUnchecked = true;
                }

                // ... Create module detail node
                if (splGrid.Length > 1)
                {
                    // Pack text is the pack name plus any deleted suffix. Unlike the initiation
                    // branch, a deleted pack stays ticked unless Disabled.
                    nodeModuleHdr.SetValue(1, null);
                    var deletedMsg = record.IsDeleted ? $" ({StrResources.stDeleted})" : string.Empty;
                    nodeModuleDet = treeList1.AppendNode(new object[] { record.PackName + deletedMsg, grid }, nodeModuleHdr, CheckState.Indeterminate);
                    nodeModuleDet.Tag = grid;
                    nodeModuleDet.Checked = !record.Disabled;
                    nodeModuleHdr.Expanded = !_Blast.Resources.ContainsSiteProductGRID(grid);

                    // The flags follow the tick just given, which here equals !Disabled.
                    if (nodeModuleDet.Checked) allUnchecked = false;
                    if (!nodeModuleDet.Checked) allChecked = false;
                }
                else
                {
                    nodeModuleHdr.Checked = !record.Disabled;
                    nodeModuleHdr.Tag = grid;
                }
            }

            // Settles the last header group, which the loop never reaches, exactly as the
            // initiation branch does.
            if (nodeModuleOldDet != null && splGrid.Length > 1)
            {
                if (allChecked) nodeModuleOldDet.Checked = true;
                else if (allUnchecked) nodeModuleOldDet.Checked = false;
                else nodeModuleOldDet.CheckState = CheckState.Indeterminate;
            }

            _ExplRoot.Expanded = true;
        }

        /// <summary>
        /// Same build as FillTreeWithExpl, but it keeps only records flagged Stemming, under the
        /// stemming root.
        /// </summary>
        private void FillTreeWithStemming()
        {
            // ... Setup module header
            _StemmingRoot = treeList1.AppendNode(new object[] { RMStrResources.stStemming, null }, null, CheckState.Indeterminate);

            var records = _PickList.ResourceMgr.SiteResources().OfType<ExplResource>().ToList();
            Dictionary<string, ExplResource> linkedSite = new Dictionary<string, ExplResource>();
            foreach (var record in records)
            {
                // The Stemming flag alone selects a record. Primer and fixed-product flags are not
                // checked in this branch.
                if (record.CosmosID != null && record.Stemming)
                {
                    var grid = record.GetGRID();
                    if (!linkedSite.ContainsKey(grid))
                    {
                        linkedSite.Add(grid, record);
                        _LookupGrids.Add(grid, record);
                    }
                }
            }

            records = _PickList.ResourceMgr.Resources().OfType<ExplResource>().ToList();
            foreach (var record in records)
            {
                if (record.CosmosID != null && record.Stemming)
                {
                    var grid = record.GetGRID();
                    if (!linkedSite.ContainsKey(grid))
                    {
                        linkedSite.Add(grid, record);
                        _LookupGrids.Add(grid, record);
                    }
                }
            }

            records.Clear();
            records.AddRange(linkedSite.Values);
            records.Sort(new DynamicComparer<ExplResource>("SiteGuid,Name,PackName ASC"));

            TreeListNode nodeModuleHdr = null;
            TreeListNode nodeModuleDet = null;
            TreeListNode nodeModuleOldDet = null;
            ExplResource prevRec = null;
            bool allChecked = true, allUnchecked = true;
            string[] splGrid = new string[1];

            foreach (ExplResource record in records)
            {
                var grid = record.GetGRID();
                splGrid = grid.Split(',');

                // ... Create module header node?
                if (prevRec == null || !record.Name.Equals(prevRec.Name) || !record.SiteGuid.Equals(prevRec.SiteGuid))
                {
                    string deletedMsg = record.IsDeleted ? $" ({StrResources.stDeleted})" : string.Empty;
                    nodeModuleHdr = treeList1.AppendNode(new object[] { string.Format("{0}{1}", record.Name, MultiLingualSite(record.SiteName) + deletedMsg), splGrid.Length == 1 ? grid : null }, _StemmingRoot, CheckState.Indeterminate);

                    if (nodeModuleOldDet != null && nodeModuleOldDet.HasChildren)
                    {
                        if (allChecked) nodeModuleOldDet.Checked = true;
                        else if (allUnchecked) nodeModuleOldDet.Checked = false;
                        else nodeModuleOldDet.CheckState = CheckState.Indeterminate;
                    }

                    prevRec = record;
                    nodeModuleOldDet = nodeModuleHdr;
                    allChecked = true;
                    allUnchecked = true;
                }

                // ... Create module detail node
                if (splGrid.Length > 1)
                {
                    nodeModuleHdr.SetValue(1, null);
                    var deletedMsg = record.IsDeleted ? $" ({StrResources.stDeleted})" : string.Empty;
                    nodeModuleDet = treeList1.AppendNode(new object[] { record.PackName + deletedMsg, grid }, nodeModuleHdr, CheckState.Indeterminate);
                    nodeModuleDet.Tag = grid;
                    nodeModuleDet.Checked = !record.Disabled;
                    nodeModuleHdr.Expanded = !_Blast.Resources.ContainsSiteProductGRID(grid);

                    if (nodeModuleDet.Checked) allUnchecked = false;
                    if (!nodeModuleDet.Checked) allChecked = false;
                }
                else
                {
                    nodeModuleHdr.Checked = !record.Disabled;
                    nodeModuleHdr.Tag = grid;
                }
            }

            if (nodeModuleOldDet != null && splGrid.Length > 1)
            {
                if (allChecked) nodeModuleOldDet.Checked = true;
                else if (allUnchecked) nodeModuleOldDet.Checked = false;
                else nodeModuleOldDet.CheckState = CheckState.Indeterminate;
            }

            _StemmingRoot.Expanded = true;
        }

        /// <summary>
        /// Same build as FillTreeWithExpl for primer records that are not fixed products, under the
        /// boosters root.
        /// </summary>
        private void FillTreeWithPrimers()
        {
            // ... Setup module header
            _PrimersRoot = treeList1.AppendNode(new object[] { Galmevo.SPCommon.Properties.StrResources.stBoosters, null }, null, CheckState.Indeterminate);

            var records = _PickList.ResourceMgr.SiteResources().OfType<ExplResource>().ToList();
            Dictionary<string, ExplResource> linkedSite = new Dictionary<string, ExplResource>();
            foreach (var record in records)
            {
                // Both the site and the general pass apply the same filter, so a fixed primer
                // never appears in this branch.
                if (record.CosmosID != null && !record.FixedProduct() && record.Primer)
                {
                    var grid = record.GetGRID();
                    if (!linkedSite.ContainsKey(grid))
                    {
                        linkedSite.Add(grid, record);
                        _LookupGrids.Add(grid, record);
                    }
                }
            }

            records = _PickList.ResourceMgr.Resources().OfType<ExplResource>().ToList();
            foreach (var record in records)
            {
                if (record.CosmosID != null && !record.FixedProduct() && record.Primer)
                {
                    var grid = record.GetGRID();
                    if (!linkedSite.ContainsKey(grid))
                    {
                        linkedSite.Add(grid, record);
                        _LookupGrids.Add(grid, record);
                    }
                }
            }

            records.Clear();
            records.AddRange(linkedSite.Values);
            records.Sort(new DynamicComparer<ExplResource>("SiteGuid,Name,PackName ASC"));

            // Loop through resources
            TreeListNode nodeModuleHdr = null;
            TreeListNode nodeModuleDet = null;
            TreeListNode nodeModuleOldDet = null;
            ExplResource prevRec = null;
            bool allChecked = true, allUnchecked = true;
            string[] splGrid = new string[1];

            foreach (ExplResource record in records)
            {
                var grid = record.GetGRID();
                splGrid = grid.Split(',');

                // ... Create module header node?
                if (prevRec == null || !record.Name.Equals(prevRec.Name) || !record.SiteGuid.Equals(prevRec.SiteGuid))
                {
                    string deletedMsg = record.IsDeleted ? $" ({StrResources.stDeleted})" : string.Empty;
                    nodeModuleHdr = treeList1.AppendNode(new object[] { string.Format("{0}{1}", record.Name, MultiLingualSite(record.SiteName) + deletedMsg), splGrid.Length == 1 ? grid : null }, _PrimersRoot, CheckState.Indeterminate);
                    // Primer headers get the GRID as Tag immediately only for a single product; for
                    // multi-part products the header stays untagged, so SetList reads the packs.
                    nodeModuleHdr.Tag = splGrid.Length == 1 ? grid : null;

                    if (nodeModuleOldDet != null && nodeModuleOldDet.HasChildren)
                    {
                        if (allChecked) nodeModuleOldDet.Checked = true;
                        else if (allUnchecked) nodeModuleOldDet.Checked = false;
                        else nodeModuleOldDet.CheckState = CheckState.Indeterminate;
                    }

                    prevRec = record;
                    nodeModuleOldDet = nodeModuleHdr;
                    allChecked = true;
                    allUnchecked = true;
                }

                // ... Create module detail node
                if (splGrid.Length > 1)
                {
                    nodeModuleHdr.SetValue(1, null);
                    var deletedMsg = record.IsDeleted ? $" ({StrResources.stDeleted})" : string.Empty;
                    nodeModuleDet = treeList1.AppendNode(new object[] { record.PackName + deletedMsg, grid }, nodeModuleHdr, CheckState.Indeterminate);
                    nodeModuleDet.Tag = grid;
                    nodeModuleDet.Checked = !record.Disabled;
                    nodeModuleHdr.Expanded = !_Blast.Resources.ContainsSiteProductGRID(grid);

                    if (nodeModuleDet.Checked) allUnchecked = false;
                    if (!nodeModuleDet.Checked) allChecked = false;
                }
                else
                {
                    nodeModuleHdr.Checked = !record.Disabled;
                    nodeModuleHdr.Tag = grid;
                }
            }

            if (nodeModuleOldDet != null && splGrid.Length > 1)
            {
                if (allChecked) nodeModuleOldDet.Checked = true;
                else if (allUnchecked) nodeModuleOldDet.Checked = false;
                else nodeModuleOldDet.CheckState = CheckState.Indeterminate;
            }

            _PrimersRoot.Expanded = true;
        }

        #region DevExpress treeview related functions

        /// <summary>
        /// Builds a brush for the tree-line style when the tree has none cached. None gives a brush
        /// of empty colour, Solid gives the back colour, and any other style is cast by its numeric
        /// value to a HatchStyle.
        /// </summary>
        public static Brush ForceCreateLineBrush(AppearanceObject foreAppearance, LineStyle lineStyle)
        {
            if (lineStyle == LineStyle.None)
                return new SolidBrush(System.Drawing.Color.Empty);
            if (lineStyle == LineStyle.Solid)
                return new SolidBrush(foreAppearance.BackColor);
            return new HatchBrush((HatchStyle) lineStyle, foreAppearance.BackColor, System.Drawing.Color.Empty);
        }

        /// <summary>
        /// Root nodes get tree-line strokes instead of a check box. e.Handled stops the default
        /// box, so category roots cannot be ticked by clicking.
        /// </summary>
        private void treeList1_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            if (e.Node.Level == 0)
            {
                // The vertical stroke sits half a level width in from the left, in line with where
                // child tree lines start.
                int lx = e.Bounds.Left + this.treeList1.ViewInfo.RC.LevelWidth / 2;
                int ty = e.Bounds.Top + e.Bounds.Height / 2;
                // For bounds with Top 20 and Height 18, the horizontal line sits at y 29 and the
                // vertical one runs 10 pixels down from there.
                int ybottom = e.Bounds.Height / 2 + 1;
                Rectangle horizontal = new Rectangle(e.Bounds.Left, ty, e.Bounds.Width, 1);
                Rectangle vertical = new Rectangle(lx, ty, 1, ybottom);
                // A brush created by ForceCreateLineBrush is used only when the view has no
                // tree-line brush of its own.
                Brush brush = treeList1.ViewInfo.RC.TreeLineBrush ?? ForceCreateLineBrush(e.Appearance, treeList1.TreeLineStyle);
                e.Graphics.FillRectangle(brush, horizontal);
                if (e.Node.Expanded)
                    e.Graphics.FillRectangle(brush, vertical);
                // The vertical stroke is drawn only for expanded roots, so it joins the lines of
                // the visible children.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Recursively expands a node and any of its descendants that are ticked. Unticked branches
        /// keep their current state.
        /// </summary>
        private void ExpandNode(TreeListNode node)
        {
            node.Expanded = true;

            foreach (TreeListNode child in node.Nodes)
            {
                if (child.Checked)
                    ExpandNode(child);
            }
        }

        /// <summary>
        /// Root nodes are never collapsed. Below them it recurses into unticked children, or into
        /// all of them when mustDo is true, as Collapse All requests.
        /// </summary>
        private void CollapseNode(TreeListNode node, bool mustDo)
        {
            if (node.Level != 0)
                node.Expanded = false;

            foreach (TreeListNode child in node.Nodes)
            {
                // With mustDo false, ticked children are skipped entirely, so they and their
                // subtrees stay expanded.
                if (!child.Checked || mustDo)
                    CollapseNode(child, mustDo);
            }
        }

        /// <summary>
        /// Keeps the tree consistent after the user ticks a node. Ticking a root only expands or
        /// collapses it, and the category's children are left as they are.
        /// </summary>
        private void treeList1_AfterCheckNode(object sender, NodeEventArgs e)
        {
            // Root nodes have no drawn check box, so this branch covers ticks set some other way,
            // such as from AdjustAll.
            if (e.Node.Level == 0)
            {
                // ... Expand nodes
                e.Node.Expanded = e.Node.Checked;
            }
            else
            {
                // ... Expand nodes
                if (e.Node.Checked)
                    ExpandNode(e.Node);
                else
                    CollapseNode(e.Node, false);

                // ... Check or Uncheck children
                foreach (TreeListNode node in e.Node.Nodes)
                {
                    node.Checked = e.Node.Checked;
                    foreach (TreeListNode node1 in node.Nodes)
                    {
                        node1.Checked = e.Node.Checked;
                    }
                }

                // ... Check parent node
                if (e.Node.Checked)
                {
                    // Ticking a node ticks its parent, and its grandparent too when the node is
                    // below level two, so a ticked pack never sits under an unticked header.
                    if (e.Node.Level > 1)
                        e.Node.ParentNode.Checked = true;
                    if (e.Node.Level > 2)
                        e.Node.ParentNode.ParentNode.Checked = true;
                }

                // ... Determin node check state for all its siblings
                var allUnchecked = true;
                // After the cascade, the parent's state is recomputed from all of its children:
                // all ticked, none ticked, or Indeterminate for a mix.
                foreach (TreeListNode node in e.Node.ParentNode.Nodes)
                {
                    allUnchecked = allUnchecked && !node.Checked;
                }
                var allChecked = true;
                foreach (TreeListNode node in e.Node.ParentNode.Nodes)
                {
                    allChecked = allChecked && node.Checked;
                }
                // For a level-one node the parent is a category root, so the root's hidden state
                // is recomputed as well.
                if (allUnchecked)
                {
                    e.Node.ParentNode.Checked = false;
                }
                else if (allChecked)
                {
                    e.Node.ParentNode.Checked = true;
                }
                else
                {
                    e.Node.ParentNode.CheckState = CheckState.Indeterminate;
                }
            }
        }

        /// <summary>
        /// Root category rows are drawn in a bold 10-point font in the tree's font family. Other
        /// rows keep the default style.
        /// </summary>
        private void treeList1_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            if (e.Node.Level == 0)
            {
                e.Appearance.Font = new Font(this.treeList1.Font.FontFamily, 10, FontStyle.Bold);
            }
        }

        /// <summary>
        /// Right-click without modifiers on a cell opens a menu whose items are created again on
        /// every click. MouseDown has already focused the node under the cursor, and the menu acts
        /// on that node.
        /// </summary>
        private void treeList1_MouseUp(object sender, MouseEventArgs e)
        {
            TreeList tree = sender as TreeList;

            if (e.Button == MouseButtons.Right && ModifierKeys == Keys.None && tree.State == TreeListState.Regular)
            {
                // Mimic selecting a node
                TreeListHitInfo hitInfo = tree.CalcHitInfo(e.Location);
                if (hitInfo.HitInfoType == HitInfoType.Cell)
                {
                    // Old links are cleared first; without this, items from earlier clicks would
                    // pile up in the menu.
                    popupMenu1.ClearLinks();

                    BarItem item = new BarButtonItem(barManager1, RMStrResources.stExpandAll);
                    item.ItemClick += mnuExpandAll_Click;
                    popupMenu1.AddItem(item);

                    item = new BarButtonItem(barManager1, RMStrResources.stCollapseAll);
                    item.ItemClick += mnuCollapseAll_Click;
                    popupMenu1.AddItem(item);

                    item = new BarButtonItem(barManager1, RMStrResources.stEnableAll);
                    // Tag -1 makes AdjustAll tick or untick the focused node, its children and its
                    // grandchildren.
                    item.Tag = -1;
                    item.ItemClick += mnuShowAll_Click;
                    popupMenu1.AddItem(item);

                    item = new BarButtonItem(barManager1, RMStrResources.stDisableAll);
                    item.Tag = -1;
                    item.ItemClick += mnuHideAll_Click;
                    popupMenu1.AddItem(item);

                    // The popup is placed by converting the tree-relative click point with the
                    // form's PointToScreen.
                    popupMenu1.ShowPopup(this.PointToScreen(e.Location));
                }
            }
        }

        /// <summary>
        /// Right mouse-down does not move focus by default. Setting FocusedNode here makes the menu
        /// commands act on the node under the cursor.
        /// </summary>
        private void treeList1_MouseDown(object sender, MouseEventArgs e)
        {
            TreeList tree = sender as TreeList;

            if (e.Button == MouseButtons.Right && ModifierKeys == Keys.None && tree.State == TreeListState.Regular)
            {
                TreeListHitInfo hitInfo = tree.CalcHitInfo(e.Location);
                if (hitInfo.HitInfoType == HitInfoType.Cell)
                {
                    tree.FocusedNode = hitInfo.Node;
                }
            }
        }

        /// <summary>
        /// Expands the focused node and only its ticked descendants, because ExpandNode skips
        /// unticked branches.
        /// </summary>
        protected void mnuExpandAll_Click(object sender, EventArgs e)
        {
            ExpandNode(treeList1.FocusedNode);
        }

        /// <summary>
        /// Passing mustDo true collapses every descendant whether ticked or not. A category root
        /// itself stays open.
        /// </summary>
        protected void mnuCollapseAll_Click(object sender, EventArgs e)
        {
            CollapseNode(treeList1.FocusedNode, true);
        }

        #endregion

        /// <summary>
        /// Shows the RID column when the sender is a ticked BarCheckItem. Any other sender hides
        /// it.
        /// </summary>
        private void mnuShowResourceIDs_CheckedChanged(object sender, EventArgs e)
        {
            colRID.Visible = (sender as BarCheckItem)?.Checked ?? false;
        }

        /// <summary>
        /// Sets ticks below the focused node. Level 0 covers the children, 1 the grandchildren, and
        /// -1 the focused node with both of those levels. The context menu only sends -1, and every
        /// branch ends by expanding the whole focused subtree.
        /// </summary>
        private void AdjustAll(int level, bool val)
        {
            if (level == 0)
            {
                foreach (var nodeModuleHdr in treeList1.FocusedNode.Nodes)
                {
                    nodeModuleHdr.Checked = val;
                }
                treeList1.FocusedNode.Expanded = true;
            }
            else if (level == 1)
            {
                foreach (var nodeDelay in treeList1.FocusedNode.Nodes)
                {
                    foreach (var nodeModuleDet in nodeDelay.Nodes)
                    {
                        nodeModuleDet.Checked = val;
                    }
                    nodeDelay.Expanded = true;
                }
                treeList1.FocusedNode.Expanded = true;
            }
            else if (level == -1)
            {
                // Packs are set before their headers and the focused node last, so each level ends
                // with the same value.
                foreach (var nodeDelay in treeList1.FocusedNode.Nodes)
                {
                    foreach (var nodeModuleDet in nodeDelay.Nodes)
                    {
                        nodeModuleDet.Checked = val;
                    }
                    nodeDelay.Checked = val;
                }
                treeList1.FocusedNode.Checked = val;
            }

            treeList1.FocusedNode.ExpandAll();
        }

        /// <summary>
        /// The menu item's Tag holds a boxed int, and unboxing it throws if an item without an int
        /// Tag is wired to this handler.
        /// </summary>
        private void mnuShowAll_Click(object sender, ItemClickEventArgs e)
        {
            int level = (int) e.Item.Tag;
            AdjustAll(level, true);
        }

        private void mnuHideAll_Click(object sender, ItemClickEventArgs e)
        {
            int level = (int) e.Item.Tag;
            AdjustAll(level, false);
        }

        /// <summary>
        /// The start folder is restored only when one is remembered. The chosen folder and name are
        /// stored back so the next dialog starts there.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(_SearchDir))
                saveFile.InitialDirectory = _SearchDir;

            saveFile.FileName = _FileName;

            if (saveFile.ShowDialog(this) == DialogResult.OK)
            {
                _SearchDir = Path.GetDirectoryName(saveFile.FileName);
                _FileName = Path.GetFileName(saveFile.FileName);

                // Save the tree
                SetList();
                // SetList runs first so the saved file reflects the current ticks, not the
                // exclusions from before this dialog.
                _PickList.ResourceMgr.SaveExclusions(saveFile.FileName);
            }
        }

        /// <summary>
        /// Loads exclusions from a file into the resource manager, replacing what it holds, then
        /// sets the tree's ticks to match through SetFromList.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(_SearchDir))
                openFile.InitialDirectory = _SearchDir;

            openFile.FileName = _FileName;

            if (openFile.ShowDialog(this) == DialogResult.OK)
            {
                _SearchDir = Path.GetDirectoryName(openFile.FileName);
                _FileName = Path.GetFileName(openFile.FileName);

                // Soad the exclusions in the resource manager
                _PickList.ResourceMgr.LoadExclusions(openFile.FileName);
                // SetFromList only changes ticks. The nodes stay the same, so GRIDs in the file
                // that are not in the tree have no visible effect.
                SetFromList();
                treeList1.Refresh();
            }
        }

        #region IFormTranslationCheck Members

        /// <summary>
        /// Explicit interface members forward to the form. The form offers a single translation
        /// view, which is the form itself.
        /// </summary>
        Point IFormTranslationCheck.Location { get => base.Location; set => base.Location = value; }

        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            Show();
        }

        void IFormTranslationCheck.Hide()
        {
            Hide();
        }

        void IFormTranslationCheck.Close()
        {
            Close();
        }

        #endregion
        /// <summary>
        /// Paints a colour swatch after the text of each non-root node whose Tag is a GRID in
        /// _LookupGrids. Headers of multi-part products have no Tag, so only their packs get a
        /// swatch.
        /// </summary>
        private void treeList1_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            if (e.Node.Level > 0 && e.Column.AbsoluteIndex == 0 && e.Node.Tag != null && _LookupGrids.ContainsKey((string) e.Node.Tag))
            {
                var resource = _LookupGrids[(string) e.Node.Tag];
                System.Drawing.Color colour = System.Drawing.Color.Transparent;

                // For explosives the loading-colour lookup comes first, and the Cosmos colour
                // replaces it only when the lookup reports a current colour and a Cosmos colour is
                // set. Initiation products use only the Cosmos colour and otherwise stay
                // transparent.
                if (resource is ExplResource resE)
                {
                    colour = Galmevo.CommonDesign.Classes.LoadingColourLookup.GetExplosiveColor(resE, out bool isOld);
                    if (!isOld)
                        if (resE.CosmosColor.HasValue)
                            colour = resE.CosmosColor.Value;
                }
                else if (resource is ISResource resIS)
                {
                    if (resIS.CosmosColor.HasValue)
                        colour = resIS.CosmosColor.Value;
                }
                // The swatch starts 10 pixels after the measured text, so a width of 84.6 gives an
                // x of Left + 94. It is 20 pixels wide, 2 pixels down, and as tall as the text.
                var measure = e.Graphics.MeasureString(e.CellText, treeList1.Font);

                Brush brush = new SolidBrush(colour);
                e.Graphics.FillRectangle(brush, new Rectangle(e.Bounds.Left + (int)measure.Width + 10, e.Bounds.Top + 2, 20, (int)measure.Height));

                e.Graphics.DrawRectangle(Pens.Black, new Rectangle(e.Bounds.Left + (int)measure.Width + 10, e.Bounds.Top + 2, 20, (int)measure.Height));

                // Draw a red cross on resource not in use
                var penRed = new Pen(Brushes.Red, 2);
                // The cross is drawn 20 to 30 pixels left of the cell, in the check-box area, when
                // the blast's resources don't report this GRID.
                if (!_Blast.Resources.ContainsSiteProductGRID((string) e.Node.Tag))
                {
                    e.Graphics.DrawLine(penRed, e.Bounds.Left - 30, e.Bounds.Top + 4, e.Bounds.Left - 20, e.Bounds.Bottom - 4);
                    e.Graphics.DrawLine(penRed, e.Bounds.Left - 30, e.Bounds.Bottom - 4, e.Bounds.Left - 20, e.Bounds.Top + 4);
                }
            }
        }

        /// <summary>
        /// Reloads products from Cosmos for the current country or site, then rebuilds the tree.
        /// OK, Cancel and Refresh stay disabled until the outer finally, which also runs on the
        /// early return after a failed login.
        /// </summary>
        private async void btnRefresh_Click(object sender, EventArgs e)
        {
            btnRefresh.Enabled = false;
            btnOK.Enabled = false;
            btnCancel.Enabled = false;
            // to update the cosmos refresh when refresh button is pressed.
            try
            {
                // Current ticks are written to the exclusions first, so the rebuild at the end
                // doesn't lose them.
                SetList();

                // ... Show splashscreen
                splashScreenManager.ShowWaitForm();
                // The wait form is shown before any network call. Every path that leaves the
                // reachable branch closes it once, and SplashClosed tracks whether that has
                // happened.
                splashScreenManager.SetWaitFormDescription(StrResources.stRetrievingData);
                splashScreenManager.Invalidate();

                // Guards against closing the wait form twice when the catch or the success path
                // has already closed it.
                bool SplashClosed = false;

                // ... Login to Cosmos
                if (await CosmosAuthenticator.Instance.CosmosReachable())
                {
                    // Only a Success status triggers the silent licence renewal. Other statuses
                    // fall through to the refresh below without an error.
                    LoginResult loginResult;
                    try
                    {
                        // Try and login
                        loginResult = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(this, true);
                        if (loginResult.Status == LoginResultStatus.Success)
                        {
                            CosmosLicenceMgr.SilentRenewActivation(false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // On a login exception the wait form closes before the error handling and
                        // the message box, so neither is hidden behind it.
                        splashScreenManager.CloseWaitForm();
                        SplashClosed = true;
                        CosmosHandleException.HandleException(ex, true, "RefreshProucts", this,
                           siteName: _Blast.BlastHeader.CosmosSettings?.SiteName, planName: _Blast.BlastHeader.CosmosSettings?.PlanName);
                        XtraMessageBox.Show(this, StrResources.stUnableToLogin, StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return; // Unable to login
                    }

                    try
                    {
                        // Country mode saves the country resources first and reloads them into the
                        // blast only when that save reports success.
                        if (_Blast.Resources.UseCountryResources)
                        {
                            var ok = await CountrySupport.TrySaveCountryResources(this);
                            if (ok)
                            {
                                splashScreenManager.CloseWaitForm();
                                SplashClosed = true;
                                _Blast.LoadCountryResources(this);
                            }
                        }
                        else
                        {
                            // Get the nominated site and refresh it
                            if (_Blast.SiteCosmosId != null)
                            {
                                var SiteName = _Blast.BlastHeader.CosmosSettings?.SiteName;
                                // Site mode needs a site Cosmos id. Without one, nothing is
                                // fetched, but the resources are still updated and the blast is
                                // marked dirty below.
                                SiteProductsArray siteprods = await ProductService.GetProducts(_Blast.SiteCosmosId);
                                var skippedProducts = new List<string>();
                                int numProducts = 0;
                                // The refresh fills skippedProducts with messages and sets
                                // numProducts through the ref argument. Both feed the messages
                                // that follow.
                                CosmosProductMgr.RefreshProducts(_Blast.SiteCosmosId.Value, SiteName, CountrySupport.CountryCode, siteprods, skippedProducts, ref numProducts);

                                // ... Hide splash screen
                                splashScreenManager.CloseWaitForm();
                                SplashClosed = true;

                                if (skippedProducts.Count > 0)
                                {
                                    var build = new StringBuilder();
                                    // At most 20 skipped entries are listed, so 35 skipped
                                    // products show the first 20 in one error box.
                                    var max = System.Math.Min(skippedProducts.Count, 20);
                                    for (var i = 0; i < max; i++)
                                    {
                                        build.AppendLine(skippedProducts[i]);
                                    }
                                    XtraMessageBox.Show(this, build.ToString(), StrResources.stCosmosProductValidation, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }

                                // The summary uses a different resource string depending on
                                // whether any products were skipped. Both get the imported count,
                                // the skipped count and the site name.
                                if (skippedProducts.Count > 0)
                                    XtraMessageBox.Show(
                                        this,
                                        string.Format(StrResources.stCosmosProductImported, numProducts, skippedProducts.Count, SiteName),
                                        StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                else
                                    XtraMessageBox.Show(
                                        this,
                                        string.Format(StrResources.stCosmosProductImported2, numProducts, skippedProducts.Count, SiteName),
                                        StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }

                        // Runs after both the country and the site path, so the resource lists are
                        // rebuilt and the blast flagged as changed.
                        _Blast.Resources.UpdateResources();
                        _Blast.IsDirty = true;
                    }
                    catch (Exception ex)
                    {
                        // Errors after login are reported without returning early, so the tree is
                        // still rebuilt below.
                        if (!SplashClosed)
                            splashScreenManager.CloseWaitForm();
                        SplashClosed = true;

                        // ... Show error, log error, send notifcation
                        CosmosHandleException.HandleException(ex, true, ExceptionSource, this);
                    }
                    finally
                    {
                        // ... Hide splash screen
                        if (!SplashClosed)
                            splashScreenManager.CloseWaitForm();
                        SplashClosed = true;
                    }
                    // Update the tree list to reflect the caches settings
                    Application.DoEvents();
                    // Rebuilding the tree here picks up the refreshed products, and the GRID
                    // lookup is rebuilt along with it.
                    UpdateTreeList();
                }
                else
                {
                    // Cosmos not reachable...
                    splashScreenManager.CloseWaitForm();
                    // When Cosmos cannot be reached, the wait form closes before the message, and
                    // the tree is left as it was.
                    SplashClosed = true;
                    XtraMessageBox.Show(this, StrResources.stCosmosUnreachable, StrResources.stError);
                }
            }
            finally
            {
                // Buttons are re-enabled in finally so an error or early return cannot leave the
                // dialog without a working OK or Cancel.
                btnRefresh.Enabled = true;
                btnOK.Enabled = true;
                btnCancel.Enabled = true;
            }

        }

        /// <summary>
        /// Offers cached products only when at least one site is cached. The tree is rebuilt after
        /// the cache dialog whatever the user chose there.
        /// </summary>
        private void btnLoadLocal_Click(object sender, EventArgs e)
        {
            if (CosmosProductMgr.GetSiteCount() == 0)
            {
                XtraMessageBox.Show(this, StrResources.stNoCachedSites, StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            frmGetAvailableResourcesFromCache.Execute(this, _Blast);
            // Update the tree list to reflect the caches settings
            Application.DoEvents();
            UpdateTreeList();
        }
        /// <summary>
        /// Every tagged node that is unticked becomes an exclusion; nodes with no Tag are ignored,
        /// such as category roots and the headers of multi-part initiation, explosive, stemming and
        /// booster products. The manager's list is replaced, not added to.
        /// </summary>
        private void SetList()
        {
            // Tags are cast to string. Every Tag set in this class is a GRID string or null.
            var items = treeList1.GetNodeList().Where(x => !string.IsNullOrEmpty((string) x.Tag) && !x.Checked).Select(x => (string) x.Tag).ToList();
            _PickList.ResourceMgr.SetExclusions(items);
        }

        /// <summary>
        /// Ticks each tagged node unless its GRID is excluded, then sets each level-one node that
        /// has children to ticked when any child is ticked.
        /// </summary>
        private void SetFromList()
        {
            treeList1.BeginUpdate();
            // BeginUpdate and EndUpdate keep the many tick changes to a single repaint.
            foreach (var node in treeList1.GetNodeList())
            {
                if (!string.IsNullOrEmpty((string)node.Tag))
                {
                    node.Checked = !_PickList.ResourceMgr.CheckForExclusion((string)node.Tag);
                }
            }

            // Unlike the fill methods, this pass never sets Indeterminate. A header with two of
            // its three packs excluded ends up fully ticked.
            foreach (TreeListNode node in treeList1.Nodes)
            {
                foreach (TreeListNode node1 in node.Nodes)
                {
                    if (node1.HasChildren)
                    {
                        node1.Checked = node1.Nodes.Any(x => x.Checked);
                    }
                }
            }
            treeList1.EndUpdate();
        }

        /// <summary>
        /// When Cosmos is unreachable, the user is told and can only pick from cached countries or
        /// sites. Otherwise the online picker is used. The tree is rebuilt only when the chosen
        /// picker returns true.
        /// </summary>
        private async void btnChangeSource_Click(object sender, EventArgs e)
        {
            // Check if BlastIQ is available
            if (!await CosmosAuthenticator.Instance.CosmosReachable())
            {
                // Update only based on cache info
                XtraMessageBox.Show(this, StrResources.stBlastIQNotAvail, StrResources.stProductAvailability, MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (frmPickCachedCountrySite.Execute(this, _Blast))
                {
                    // Update the tree list to reflect the caches settings
                    UpdateTreeList();
                }
                // Stops here so the online picker isn't opened after the cached one.
                return;
            }

            // Allow selection of new country / site
            if (frmPickCountrySite.Execute(this, _Blast))
            {
                //  refereshing the treelist to update the changes
                UpdateTreeList();
            }
        }

        /// <summary>
        /// Disposes the designer components container, which holds the bar manager and popup menu,
        /// before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the controls and wires every tree, button and form event handler used above. OK
        /// and Cancel set the DialogResult that FormClosing checks. The wait form uses
        /// frmWaitDialog and closes after a 500 ms delay, and ControlBox is off, so the dialog is
        /// normally closed with OK or Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmProductAvailableDlg));
            this.treeList1 = new TreeList();
            this.colName = new TreeListColumn();
            this.colRID = new TreeListColumn();
            this.repositoryItemCheckEdit1 = new RepositoryItemCheckEdit();
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.btnSave = new SimpleButton();
            this.btnLoad = new SimpleButton();
            this.barManager1 = new BarManager(this.components);
            this.barDockControlTop = new BarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlLeft = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            this.barButtonItem1 = new BarButtonItem();
            this.popupMenu1 = new PopupMenu(this.components);
            this.labelControl1 = new LabelControl();
            this.saveFile = new SaveFileDialog();
            this.openFile = new OpenFileDialog();
            this.btnRefresh = new SimpleButton();
            this.btnLoadLocal = new SimpleButton();
            this.labProductListSource = new LabelControl();
            this.btnChangeSource = new SimpleButton();
            this.splashScreenManager = new SplashScreenManager(this, typeof(frmWaitDialog), true, true);
            ((ISupportInitialize)(this.treeList1)).BeginInit();
            ((ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((ISupportInitialize)(this.barManager1)).BeginInit();
            ((ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            //
            // treeList1
            //
            resources.ApplyResources(this.treeList1, "treeList1");
            this.treeList1.Columns.AddRange(new TreeListColumn[] {
                this.colName,
                this.colRID});
            this.treeList1.MinWidth = 17;
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsBehavior.AllowExpandOnDblClick = false;
            this.treeList1.OptionsView.CheckBoxStyle = DefaultNodeCheckBoxStyle.Check;
            this.treeList1.OptionsView.ShowColumns = false;
            this.treeList1.OptionsView.ShowIndicator = false;
            this.treeList1.RepositoryItems.AddRange(new RepositoryItem[] {
                this.repositoryItemCheckEdit1});
            this.treeList1.TreeLevelWidth = 15;
            this.treeList1.NodeCellStyle += new GetCustomNodeCellStyleEventHandler(this.treeList1_NodeCellStyle);
            this.treeList1.AfterCheckNode += new NodeEventHandler(this.treeList1_AfterCheckNode);
            this.treeList1.CustomDrawNodeCell += new CustomDrawNodeCellEventHandler(this.treeList1_CustomDrawNodeCell);
            this.treeList1.CustomDrawNodeCheckBox += new CustomDrawNodeCheckBoxEventHandler(this.treeList1_CustomDrawNodeCheckBox);
            this.treeList1.MouseDown += new MouseEventHandler(this.treeList1_MouseDown);
            this.treeList1.MouseUp += new MouseEventHandler(this.treeList1_MouseUp);
            //
            // colName
            //
            resources.ApplyResources(this.colName, "colName");
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.OptionsColumn.AllowFocus = false;
            this.colName.OptionsColumn.AllowMove = false;
            this.colName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colName.OptionsColumn.AllowSize = false;
            this.colName.OptionsColumn.AllowSort = false;
            //
            // colRID
            //
            resources.ApplyResources(this.colRID, "colRID");
            this.colRID.FieldName = "RID";
            this.colRID.Name = "colRID";
            this.colRID.OptionsColumn.AllowEdit = false;
            this.colRID.OptionsColumn.AllowMove = false;
            this.colRID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colRID.OptionsColumn.AllowSize = false;
            this.colRID.OptionsColumn.AllowSort = false;
            //
            // repositoryItemCheckEdit1
            //
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            //
            // btnOK
            //
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Name = "btnOK";
            //
            // btnCancel
            //
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            //
            // btnSave
            //
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            //
            // btnLoad
            //
            resources.ApplyResources(this.btnLoad, "btnLoad");
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Click += new EventHandler(this.btnLoad_Click);
            //
            // barManager1
            //
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new BarItem[] {
                this.barButtonItem1});
            this.barManager1.MaxItemId = 1;
            //
            // barDockControlTop
            //
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager1;
            //
            // barDockControlBottom
            //
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager1;
            //
            // barDockControlLeft
            //
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager1;
            //
            // barDockControlRight
            //
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager1;
            //
            // barButtonItem1
            //
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 0;
            this.barButtonItem1.Name = "barButtonItem1";
            //
            // popupMenu1
            //
            this.popupMenu1.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
                new LinkPersistInfo(this.barButtonItem1)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            //
            // labelControl1
            //
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            //
            // saveFile
            //
            this.saveFile.DefaultExt = "avl2";
            resources.ApplyResources(this.saveFile, "saveFile");
            //
            // openFile
            //
            this.openFile.DefaultExt = "avl2";
            resources.ApplyResources(this.openFile, "openFile");
            //
            // btnRefresh
            //
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            //
            // btnLoadLocal
            //
            resources.ApplyResources(this.btnLoadLocal, "btnLoadLocal");
            this.btnLoadLocal.Name = "btnLoadLocal";
            this.btnLoadLocal.Click += new EventHandler(this.btnLoadLocal_Click);
            //
            // labProductListSource
            //
            resources.ApplyResources(this.labProductListSource, "labProductListSource");
            this.labProductListSource.Name = "labProductListSource";
            //
            // btnChangeSource
            //
            resources.ApplyResources(this.btnChangeSource, "btnChangeSource");
            this.btnChangeSource.Name = "btnChangeSource";
            this.btnChangeSource.Click += new EventHandler(this.btnChangeSource_Click);
            //
            // splashScreenManager
            //
            this.splashScreenManager.ClosingDelay = 500;
            //
            // frmProductAvailableDlg
            //
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ControlBox = false;
            this.Controls.Add(this.btnChangeSource);
            this.Controls.Add(this.labProductListSource);
            this.Controls.Add(this.btnLoadLocal);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.treeList1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProductAvailableDlg";
            this.ShowInTaskbar = false;
            this.FormClosing += new FormClosingEventHandler(this.frmProductAvailableDlg_FormClosing);
            this.Load += new EventHandler(this.frmProductAvailableDlg_Load);
            this.Shown += new EventHandler(this.frmProductAvailableDlg_Shown);
            ((ISupportInitialize)(this.treeList1)).EndInit();
            ((ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((ISupportInitialize)(this.barManager1)).EndInit();
            ((ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
