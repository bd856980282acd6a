/*
 * Validates blast complexity, upgrades the blaster model, loads designs from XML, SP2 or native
 * files, and converts selected entities into other entity types. ReadFile picks a loading path
 * from the file extension and fills this object through XmlExtendedReader. Every path that reads
 * data then calls AfterLoading, which drops ties, leadins, row entries and hole references that
 * point outside the loaded collections, and rebuilds derived data. The editing commands collect
 * matching items from the current selection before changing anything, and record their changes
 * inside one undo transaction, so a single undo reverts the whole command.
 */
using System;
using System.IO;
using System.Xml;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using Galmevo.EVLibrary;
using Calnoza.Utils.IO;
using Galmevo.RMLibrary;
using QuateLio;
using Galmevo.CommonDesign;
using Galmevo.SPCommon.Forms;
using DevExpress.XtraEditors;
using C5;
using Calnoza.WinForms;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.SPCommon.Cosmos.XApi;
using Galmevo.SPCommon.CountryResources;
using Galmevo.CommonDesign.Classes;
using Galmevo.SPCommon.Fragmentation;
using Galmevo.SPCommon.Vibration;

namespace Galmevo.SPCommon
{
    public partial class SPBlast : Galmevo.SPCommon.SPBaseBlast, ITieOwner, IBlastContext, Galmevo.RMLibrary.IBaseBlastContext, IModuleAppSettings, Galmevo.SPReporting.IReportDataGenerator, ITimingCalculation, IHoleVisibilityOwner, IMSWVibrationProvider
    {
        /// <summary>
        /// Runs its checks in a fixed order and reports only the first one that fails, setting
        /// errorMsg on every return path. Too many nodes is tested before an empty list, so the
        /// message reflects the first limit broken.
        /// </summary>
        public bool CheckBlastComplexitySurface(List<BaseNode> nodes, out string errorMsg)
        {
            if (nodes.Count > LinkedListConstants.MAX_NUM_HOLES)
            {
                errorMsg = string.Format(Properties.StrResources.stVibComplexity2, LinkedListConstants.MAX_NUM_HOLES);
                return false;
            }

            if (nodes.Count == 0)
            {
                errorMsg = Properties.StrResources.stVibComplexity8;
                return false;
            }

            bool hasSurfaceTies = false;
            bool hasHoleTies = false;
            foreach (BaseNode node in nodes)
            {
                // The per-node limit counts every forward tie, including detonator and surface
                // ties that the classification below skips.
                if (node.ForwardTies.Count > LinkedListConstants.MAX_LINK_PERHOLE)
                {
                    errorMsg = string.Format(Properties.StrResources.stVibComplexity3, (node as BaseHole).HoleID, LinkedListConstants.MAX_LINK_PERHOLE);
                    return false;
                }
                foreach (var tie in node.ForwardTies.OfType<SPTie>())
                {
                    // Detonator and Surface ties are not classified here. An Inhole selector sets
                    // hasSurfaceTies, and any other selector type sets hasHoleTies. Both flags
                    // build up over the whole node list.
                    if (tie.Selector.ItemType != SelectorType.Detonator && tie.Selector.ItemType != SelectorType.Surface)
                    { // Hole to hole ties
                        if (tie.Selector.ItemType == SelectorType.Inhole)
                        {
                            hasSurfaceTies = true;
                        }
                        else
                        {
                            hasHoleTies = true;
                        }
                    }
                }

                // Rule : Any node that is not a hole must have a detonator or a surface tie
                if (!(node is BaseHole))
                {
                    // A non-hole node passes if it has at least one detonator or surface forward
                    // tie, or a firing event. HasFiringEvent is only consulted when neither kind
                    // of tie exists.
                    bool hasSurface = node.ForwardTies.OfType<SPTie>().Any(x => x.Selector.ItemType == SelectorType.Detonator || x.Selector.ItemType == SelectorType.Surface);
                    if (!hasSurface)
                    {
                        if (!node.HasFiringEvent())
                        {
                            errorMsg = Properties.StrResources.stVibComplexity14;
                            return false;
                        }
                    }
                }

            }
            // The two kinds of tie may each appear, but not both within the same list of nodes.
            if (hasSurfaceTies && hasHoleTies)
            {
                errorMsg = Properties.StrResources.stVibComplexity6;
                return false;
            }

            // The leadin limit counts every SPLeadin in the blast, not only leadins on the nodes
            // passed in.
            int totalLeadinCount = _Leadins.OfType<SPLeadin>().Count();
            if (totalLeadinCount > LinkedListConstants.MAX_LEADINS)
            {
                errorMsg = string.Format(Properties.StrResources.stVibComplexity7, LinkedListConstants.MAX_LEADINS);
                return false;
            }
            errorMsg = "";
            return true;
        }
        #region Hmi operations

        /// <summary>
        /// Chooses a blaster model large enough for the highest EBS leadin ID in use. In the
        /// Unitronic branch the model jumps straight to Wind4x64 above 16, or to Wind2x32 above 12,
        /// and is otherwise left unchanged.
        /// </summary>
        public void UpLiftEBSBlaster()
        {
            int totalUsedLeadin = GetLastEBSLeadinID();
            if (SPDefaultValues.IsUnitronic()) {
                if (totalUsedLeadin > 16) SPDefaultValues.EBSBlasterModel = CDDefinitions.EBSBlasterType.Wind4x64;
                else if (totalUsedLeadin > 12) SPDefaultValues.EBSBlasterModel = CDDefinitions.EBSBlasterType.Wind2x32;
            } else {
                // The tests run in sequence, so one call can move several steps along the chain.
                // For example, Wind4x16 with 13 leadins becomes Wind2x16 (13 > 2), then Wind4x32
                // (13 > 8), then Wind2x32 (13 > 12), and stops there because 13 is not above 16.
                // Each assignment only moves the model forward along this chain.
                if (SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.Wind4x16 && totalUsedLeadin > 2)
                    SPDefaultValues.EBSBlasterModel = CDDefinitions.EBSBlasterType.Wind2x16;
                if (SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.Wind2x16 && totalUsedLeadin > 8)
                    SPDefaultValues.EBSBlasterModel = CDDefinitions.EBSBlasterType.Wind4x32;
                if (SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.Wind4x32 && totalUsedLeadin > 12)
                    SPDefaultValues.EBSBlasterModel = CDDefinitions.EBSBlasterType.Wind2x32;
                if (SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.Wind2x32 && totalUsedLeadin > 16)
                    SPDefaultValues.EBSBlasterModel = CDDefinitions.EBSBlasterType.Wind4x64;
            }
        }
        #endregion
        #region Create items ******************************************

        public int NextSectionNumber()
        {
            // Returns the number of section entities that already exist, so the value depends only
            // on how many sections are present.
            return Entities().OfType<SPSectionClass>().Count();
        }
        #endregion

        public override void Merge(BaseEntityOwner mergeOwner)
        {
            // Expects mergeOwner to be an SPBlast. Its selectors and resources are merged into
            // this blast's selector manager before the base merge brings in the entities.
            _RMSelectorMgr.MergeSelectorsAndResources((mergeOwner as SPBlast)._RMSelectorMgr);
            base.Merge(mergeOwner);
        }

        public void ReadFile(bool attach, bool checkForOldVersions = false)
        {
            // The extension is lower-cased so that ".XML", ".Sp2" and similar forms match. An
            // extension that matches no branch reads nothing and only reaches the Invalidate call
            // at the end.
            string extension = Path.GetExtension(_DataFileMgr.Filename).ToLower();

            if (extension == ".xml")
            { //XML as the outer data container not usual
                using (Stream stream = new FileStream(_DataFileMgr.Filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    XmlExtendedReader xReader = new XmlExtendedReader(stream);
                    xReader.AddDefaultClasses(CheckAssemblyForLoad);

                    xReader.ReadRoot(this);

                    xReader.Close();

                    // Clearing the filename leaves the design loaded from plain XML with no
                    // filename in the data file manager.
                    _DataFileMgr.Filename = "";
                }
                AfterLoading(attach);
            }
            else if (extension == ".sp2")
            { //SP 2 files (will be converted from SP3 code)
                // GetTempFileName creates an empty temporary file. The external converter receives
                // the source path and this temporary path, both quoted so paths containing spaces
                // survive.
                var tempFilename = System.IO.Path.GetTempFileName();
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                proc.StartInfo.FileName = AppUtils.ExePath() + "SP2Converter.exe";
                proc.StartInfo.Arguments = "\"" + _DataFileMgr.Filename + "\" \"" + tempFilename + "\"";
                proc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                proc.Start();
                // The method blocks until the converter exits, because the temporary file is read
                // straight afterwards as plain XML.
                proc.WaitForExit();
                var exitCode = proc.ExitCode;
                proc.Close();

                using (Stream stream = new FileStream(tempFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    XmlExtendedReader xReader = new XmlExtendedReader(stream);
                    xReader.AddDefaultClasses(CheckAssemblyForLoad);

                    xReader.ReadRoot(this);

                    xReader.Close();

                    _DataFileMgr.Filename = "";
                }
                // The temporary file is deleted only after its stream has been disposed by the
                // using block.
                System.IO.File.Delete(tempFilename);

                AfterLoading(attach);
            }
            else if (extension == DEFAULT_EXTENSION_WITHDOT || extension == ".tmp")
            {
                try
                {
                    // BeginRead opens the packed file and EndRead in the finally block closes it,
                    // even if a read throws or the version check below throws.
                    _DataFileMgr.BeginRead();

                    using (FileStream stream = _DataFileMgr.GetFileStream("SPNETData.Xml"))
                    {
                        if (stream != null)
                        {
                            XmlExtendedReader xReader = new XmlExtendedReader(stream);
                            xReader.AddDefaultClasses(CheckAssemblyForLoad);
                            xReader.ReadRoot(this);
                            xReader.Close();
                            stream.Close();
                        }
                    }
                    // Reset first, so a file whose header has no parseable version keeps
                    // OldFileFormat false and leaves ReadOnly as it was.
                    OldFileFormat = false; //Until we read file version
                    Version version;
                    if (Version.TryParse((FileHeader as FileHeader)?.ApplicationVersion, out version))
                    {
                        // The version check is skipped entirely on 16.7.x builds, and when
                        // checkForOldVersions is false. Otherwise, with an application at major
                        // 16: a file at major 17 throws, a file at major 5 opens read-only with a
                        // warning, and a file at major 12 opens editable.
                        if (!Application.ProductVersion.StartsWith("16.7.") && checkForOldVersions)
                        {
                            Version v = new Version(Application.ProductVersion);
                            // A file whose major version is newer than the running application is
                            // refused by throwing. A major version below 6 opens read-only, with
                            // a warning.
                            if (version.Major > v.Major)
                            { //Future version from beta 16.7 - don't open 
                                // Throwing from here skips the UIDefaults read and AfterLoading,
                                // but the finally block still calls EndRead.
                                throw new FileSavedByAMoreRecentVersionException(version);
                            }
                            else if (version.Major < 6) //Old version from 5
                            {
                                DataFileMgr.ReadOnly = true;
                                OldFileFormat = true;
                                XtraMessageBox.Show(AppUtils.MainForm, Properties.StrResources.stVer5SaveDisabled, Properties.StrResources.stWarnReadOnly);
                            }
                            else
                            {
                                DataFileMgr.ReadOnly = false;
                                OldFileFormat = false;
                            }
                        }
                    }
                    // UIDefaults are stored as a separate entry in the same file and are read into
                    // the UIDefaults object rather than into the blast. A missing entry is
                    // skipped.
                    using (MemoryStream stream = _DataFileMgr.GetStream("UIDefaults.Xml"))
                    {
                        if (stream != null)
                        {
                            XmlExtendedReader xReader = new XmlExtendedReader(stream);
                            xReader.AddDefaultClasses(CheckAssemblyForLoad);
                            xReader.ReadRoot(UIDefaults);
                            xReader.Close();
                            stream.Close();
                        }
                    }
                }
                finally
                {
                    _DataFileMgr.EndRead();
                }
                AfterLoading(attach);
            }
            Invalidate(SPInvalidationSet.INVLD_ALL);
            return;

        }

        /// <summary>
        /// Unlike ReadFile, this method has no try/finally, and it reads the SPNETData.Xml entry
        /// without checking for null.
        /// </summary>
        public void ReadTemplate(string filename)
        {
            // This is basically identical to ReadFile(), except that it does not keep the filename

            _DataFileMgr.Filename = filename;
            _DataFileMgr.BeginRead();

            MemoryStream stream = _DataFileMgr.GetStream("SPNETData.Xml");
            XmlExtendedReader xReader = new XmlExtendedReader(stream);
            xReader.AddDefaultClasses(CheckAssemblyForLoad);
            xReader.ReadRoot(this);
            xReader.Close();
            stream.Close();

            _DataFileMgr.EndRead();
            _DataFileMgr.Filename = "";
            // Set that the Template is a New design
            _BlastHeader.Guid = Guid.NewGuid();
            _FileHeader.Revision = 0;
            AfterLoading(true);
        }

        /// <summary>
        /// Swaps in the template filename only for the duration of the save. The finally block
        /// restores the previous filename even if SaveFile throws.
        /// </summary>
        public void SaveTemplate(string filename)
        {
            string oldFilename = _DataFileMgr.Filename;
            try
            {
                _DataFileMgr.Filename = filename;
                _DataFileMgr.SaveFile(true);
            }
            finally
            {
                _DataFileMgr.Filename = oldFilename;
            }
        }

        public override void AfterLoading(bool attach)
        {
            // Every node, tie and leadin finishes its own load step before the cross-reference
            // checks below look at those links.
            foreach (BaseNode node in _Nodes) { node.AfterLoad(); }
            foreach (BaseTie tie in _Ties) { tie.AfterLoad(); }
            foreach (BaseLeadin leadin in _Leadins) { leadin.AfterLoad(); }

            // Loops run from the last index down, so indices stay valid if deleting an item
            // removes it from the list being walked.
            for (int i = _Ties.Count - 1; i >= 0; i--)
            { // remove any bad Ties
                bool deleteTie = false;
                // A tie is deleted if it is an SPTie with an empty selector, or if either end is a
                // node that is not in _Nodes. A null end is not treated as bad here.
                if (_Ties[i] is SPTie && (_Ties[i] as SPTie).Selector.IsEmpty()) { deleteTie = true; } //No SPTie with Empty selector
                if (_Ties[i].Node1 != null && !_Nodes.Contains(_Ties[i].Node1)) { deleteTie = true; } // patch a bad tie
                if (_Ties[i].Node2 != null && !_Nodes.Contains(_Ties[i].Node2)) { deleteTie = true; }
                if (deleteTie)
                {
                    _Ties[i].Delete(false, false);
                }
            }
            for (int i = _Leadins.Count - 1; i >= 0; i--)
            { // remove any bad Leadins
                if (_Leadins[i].Node != null && !_Nodes.Contains(_Leadins[i].Node))
                {
                    _Leadins[i].Delete(false, false);
                }
            }

            for (int i = 0; i < _Baselines.Count; i++)
            {
                for (int ind = _Baselines[i].Rows.Count - 1; ind >= 0; ind--)
                {
                    // Only SPRow entries are checked. A baseline row that is not in _Rows is
                    // removed from the baseline, not deleted as an entity.
                    if (_Baselines[i].Rows[ind] is SPRow && !_Rows.Contains((_Baselines[i].Rows[ind] as SPRow)))
                    { // patch bad Grid
                        _Baselines[i].Rows.RemoveAt(ind);
                    }
                }
            }
            // Regenerate product properties as they can't be serialized (no need)
            UpdateProductLengths();

            // Row hole lists are pruned after UpdateProductLengths, so the product lengths are
            // regenerated before any stale hole entries are removed from the rows.
            for (int i = 0; i < _Rows.Count; i++)
            {
                for (int ind = _Rows[i].Holes.Count - 1; ind >= 0; ind--)
                {
                    if (!_Nodes.Contains(_Rows[i].Holes[ind]))
                    {
                        _Rows[i].Holes.RemoveAt(ind);
                    }
                }
            }

            for (int i = 0; i < _Nodes.Count; i++)
            {
                for (int iTie = _Nodes[i].ForwardTies.Count - 1; iTie >= 0; iTie--)
                { // check for any bad connections
                    // Unlike the earlier tie loop, this check does not allow for null ends: a
                    // forward tie whose Node1 or Node2 is not in _Nodes is deleted.
                    if (!_Nodes.Contains(_Nodes[i].ForwardTies[iTie].Node1) || !_Nodes.Contains(_Nodes[i].ForwardTies[iTie].Node2))
                    {
                        _Nodes[i].ForwardTies[iTie].Delete(false, false);
                    }
                }
            }
            // Convert Redrill old Guid to hole reference
            foreach (BaseHole hole in Holes())
            {
                // Only holes that have no RedrillOf yet and still carry an old redrill GUID are
                // resolved. If no hole has that GUID, FirstOrDefault leaves RedrillOf null.
                if (hole.RedrillOf == null && hole._OldRedrill.HasValue)
                {
                    hole.RedrillOf = Holes().Where(x => x.HoleGuid == hole._OldRedrill.Value).FirstOrDefault();
                }
            }

            _Defaults.LoadingVisualisationPrefs.AfterLoad();
            _FragmentationModelling.AfterLoad();
            _DesignData.AfterLoad();
            _RMSelectorMgr.Pack();
            _SurfaceMgr.RegisterSurfaces(this);

            // attach controls whether the loaded defaults, design data, loading rules and user
            // settings are registered with the application settings manager. Loading steps that
            // run without attach skip this registration.
            if (attach)
            {
                AppSettingsMgr.RegisterModule(_Defaults);
                AppSettingsMgr.RegisterModule(_DesignData);
                AppSettingsMgr.RegisterModule(LoadingRules); ;
                AppSettingsMgr.RegisterModule(_UserSettings);
            }
            // The hole target radius is set to zero on every load and is not restored from the
            // file.
            this.HoleTargetRadius = 0;

            if (_RMSelectorMgr.UseCountryResources)
            {
                // A null parent together with showResults left false means no result dialogs
                // appear while loading.
                LoadCountryResources(null);
            }
            // This runs last, after LoadingRules may have been registered above.
            FixLegacyMaterialTypeRules();
        }

        /// <summary>
        /// Rewrites material-type rule conditions whose value is a name rather than a number into
        /// the index of that name in SPDefaultValues.MaterialTypes. For example, a name found at
        /// position 3 becomes "3". Values that already parse as integers, and names not in the
        /// list, are left as they are.
        /// </summary>
        private void FixLegacyMaterialTypeRules()
        {
            // Fix rules that may have legacy rock types as search string (this is stored as an index of the Rock material type)
            foreach (HoleLoadingRule rule in LoadingRules.Rules)
            {
                foreach (HoleLoadingRuleTest test in rule.Conditions)
                {
                    int outval;
                    if (test.DataValueType == RuleDataValue.MaterialType && !int.TryParse(test.Value, out outval))
                    { // Value is not an in, so should be a string
                        int iPos = SPDefaultValues.MaterialTypes.IndexOf(test.Value);
                        if (iPos != -1) { test.Value = iPos.ToString(); }
                    }
                }
            }
        }

        /// <summary>
        /// Returns without doing anything when country resources are disabled or no country code is
        /// set. Products are loaded from the cache into the selector manager, and warnings are
        /// collected into a list.
        /// </summary>
        public void LoadCountryResources(IWin32Window parent, bool showResults = false)
        {
            if (!Resources.UseCountryResources || string.IsNullOrEmpty(CountrySupport.CountryCode)) { return; }

            var warningMessages = new List<string>();
            var cosmosProductsCount = 0;
            string errorMsg;
            CosmosProductMgr.LoadCountryProductsFromCache(CountrySupport.CountryCode, _RMSelectorMgr, warningMessages, ref cosmosProductsCount, out errorMsg);

            // Display results to user
            if (showResults && parent != null)
            {
                // At most the first 20 warnings are shown, in an error box. A summary box follows,
                // so the user sees two dialogs when there are warnings.
                if (warningMessages.Count > 0) //Warnings
                {
                    var message = new StringBuilder();
                    for (int i = 0; i < Math.Min(warningMessages.Count, 20); i++)
                    {
                        message.AppendLine(warningMessages[i]);
                    }
                    XtraMessageBox.Show(parent, message.ToString(), Properties.StrResources.stCosmosProductValidation, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Two different summary formats are used, chosen by whether there were any
                // warnings. Both receive the product count, the warning count and the country
                // name.
                if (warningMessages.Count == 0)
                {
                    XtraMessageBox.Show(parent, string.Format(Properties.StrResources.stCosmosProductImported4, cosmosProductsCount, warningMessages.Count, CountrySupport.CountryName), Properties.StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    XtraMessageBox.Show(parent, string.Format(Properties.StrResources.stCosmosProductImported3, cosmosProductsCount, warningMessages.Count, CountrySupport.CountryName), Properties.StrResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Returns the number of connection points replaced by holes. Selected items that are not
        /// connection points are ignored, and the whole selection is cleared before the
        /// hole-properties dialog opens.
        /// </summary>
        public override int ConvertToHole()
        {
            int count = 0;

            if (SelectionCount == 0)
            {
                XtraMessageBox.Show(Properties.StrResources.stNoneSelected);
                return 0;
            }

            List<SPConnectionPoint> points = new List<SPConnectionPoint>();
            foreach (BaseEntity item in Selected())
            {
                if (item is SPConnectionPoint) { points.Add(item as SPConnectionPoint); }
            }
            SelectNone();
            if (points.Count == 0)
            {
                XtraMessageBox.Show(Properties.StrResources.stNoneSelected);
                return 0;
            }

            HoleDesignData holeData;
            // Nothing is created when the dialog is cancelled.
            if (!frmDefaultHoleProps.Execute(AppUtils.MainForm, out holeData, false))
            {
                // When the dialog is cancelled, 0 is returned, but the selection has already been
                // cleared.
                return 0;
            }

            UndoManager.BeginTransaction(Properties.StrResources.stConvertDummyHoles);
            foreach (SPConnectionPoint point in points)
            {
                SPHole hole = new SPHole(point.Coords, holeData);
                // The hole's Z is taken from the RL entered in the dialog, not from the connection
                // point's elevation.
                hole.Coords.Z = holeData.RL;

                // Takes the next hole ID, then advances the stored counter by one with
                // ChangeHoleIDHole, so the holes in one conversion get consecutive IDs.
                hole.HoleID = BlastContext.Context.SPDesignData.NextHoleID;

                BlastContext.Context.SPDesignData.NextHoleID = BaseHole.ChangeHoleIDHole(hole.HoleID, 1);

                hole.Layer = LayerManager.LayerByID(2); // Hole layer
                AddEntity(hole, false);
                hole.DrillHole();
                hole.Invalidate(UndoOperation.UndoOperationType.Add);
                UndoManager.MarkForAddUndo(hole);
                hole.Selected = true;
                hole.MakeSnapshot(HoleUpdateSource.User);
                // If the point sat in a row, the hole takes the same position in that row.
                if (point.Row != null)
                {
                    (hole as BaseNode).SetPlaceInRow(point.Row, point.RowIndex);
                }

                // Now move the forward ties and leadins etc
                foreach (BaseTie tie in point.ForwardTies)
                {
                    // Forward ties are cloned with Node1 moved to the new hole. Clones whose type
                    // is Backward are discarded; Forward and Both are kept. Backward ties below
                    // mirror this on Node2.
                    SPTie newTie = (SPTie)tie.Clone();
                    if (newTie.TieType != BaseTie.InholeTieType.Backward)
                    {//Forward or Both
                        newTie.Node1 = hole;
                        newTie.Link();
                        AddEntity(newTie, false);
                        UndoManager.MarkForAddUndo(newTie);
                        newTie.UpdatePosition();
                        newTie.InvalidateDisplay();
                    }
                }
                foreach (BaseTie tie in point.BackwardTies)
                {
                    SPTie newTie = (SPTie)tie.Clone();
                    if (newTie.TieType != BaseTie.InholeTieType.Forward)
                    { //Backward or Both
                        newTie.Node2 = hole;
                        newTie.Link();
                        AddEntity(newTie, false);
                        UndoManager.MarkForAddUndo(newTie);
                        newTie.UpdatePosition();
                        newTie.InvalidateDisplay();
                    }
                }
                // Leadins
                if (point.Leadin != null)
                {
                    BaseLeadin newLeadin = (BaseLeadin)((BaseLeadin)point.Leadin).Clone();
                    newLeadin.Node = hole;
                    newLeadin.Link();
                    AddEntity(newLeadin, false);
                    UndoManager.MarkForAddUndo(newLeadin);
                    newLeadin.InvalidateDisplay();
                }
                // The point is deleted only after its ties and leadin have been cloned onto the
                // hole.
                point.Delete(true, false);
                count++;
            }

            // The transaction is committed when at least one point was converted and aborted
            // otherwise.
            if (count > 0)
            { UndoManager.CommitTransaction(); }
            else
            {
                UndoManager.AbortTransaction();
            }

            return count;
        }

        /// <summary>
        /// Only selected polygons are switched to polylines. Each one is marked for edit undo
        /// before its type changes. With no polygons selected, no undo transaction is opened.
        /// </summary>
        public void ConvertPolygonsToPolylines()
        {
            List<PolylineClass> polylines = new List<PolylineClass>();
            foreach (BaseEntity item in Selected())
            {
                if (item is PolylineClass && (item as PolylineClass).PolylineType == PolylineClassType.Polygon)
                {
                    polylines.Add(item as PolylineClass);
                }
            }

            if (polylines.Count > 0)
            {
                UndoManager.BeginTransaction(Properties.StrResources.stUndoConvertToPolylines);
                foreach (PolylineClass polyline in polylines)
                {
                    UndoManager.MarkForEditUndo(polyline);
                    polyline.PolylineType = PolylineClassType.Polyline;
                    polyline.Invalidate(UndoOperation.UndoOperationType.Edit);
                }
                UndoManager.CommitTransaction();
            }
        }

        /// <summary>
        /// Mirror of ConvertPolygonsToPolylines: selected polylines become polygons, inside one
        /// undo transaction, and nothing happens if none are selected.
        /// </summary>
        public void ConvertPolylinesToPolygons()
        {
            List<PolylineClass> polylines = new List<PolylineClass>();
            foreach (BaseEntity item in Selected())
            {
                if (item is PolylineClass && (item as PolylineClass).PolylineType == PolylineClassType.Polyline)
                {
                    polylines.Add(item as PolylineClass);
                }
            }

            if (polylines.Count > 0)
            {
                UndoManager.BeginTransaction(Properties.StrResources.stUndoConvertToPolygons);
                foreach (PolylineClass polyline in polylines)
                {
                    UndoManager.MarkForEditUndo(polyline);
                    polyline.PolylineType = PolylineClassType.Polygon;
                    polyline.Invalidate(UndoOperation.UndoOperationType.Edit);
                }
                UndoManager.CommitTransaction();
            }
        }

        /// <summary>
        /// Each selected point is replaced by a new monitoring point at its coordinates on layer
        /// 29. The new point gets the next free letter ID, and the original point is deleted.
        /// </summary>
        public void ConvertPointsToMonitoring()
        {
            List<PointClass> pointList = new List<PointClass>();
            foreach (BaseEntity item in Selected())
            {
                if (item is PointClass)
                {
                    pointList.Add(item as PointClass);
                }
            }
            if (pointList.Count > 0)
            {
                UndoManager.BeginTransaction(Properties.StrResources.stUndoConvertToMonitorPts);
                foreach (PointClass point in pointList)
                {
                    SPMonitorPointClass monPoint = new SPMonitorPointClass();
                    monPoint.Coords = point.Coords;
                    monPoint.ID = GetNextMonitorPtID();
                    point.Delete(true, false);
                    monPoint.Layer = LayerManager.LayerByID(29);
                    AddEntity(monPoint, false);
                    UndoManager.MarkForAddUndo(monPoint);
                    monPoint.Invalidate(UndoOperation.UndoOperationType.Add);
                }
                UndoManager.CommitTransaction();
            }
        }

        /// <summary>
        /// Tries single letters from A to Y (25 letters) and returns the first one not used by an
        /// existing monitoring point, comparing IDs in upper case. If all 25 are taken, the empty
        /// initial value is returned.
        /// </summary>
        public string GetNextMonitorPtID()
        {
            string nextID = "";
            for (int letter = 0; letter < 25; letter++)
            {
                string testID = Convert.ToString(Convert.ToChar((Convert.ToInt32('A') + letter)));
                bool isExist = false;
                foreach (SPMonitorPointClass mpt in _MonitorPoints)
                {
                    if (mpt.ID.ToUpper() == testID)
                    {
                        isExist = true;
                        break;
                    }
                }
                if (!isExist)
                {
                    nextID = testID;
                    break;
                }
            }
            return nextID;
        }

        /// <summary>
        /// Unlike CreateHole, this method also assigns the hole layer and the next hole ID and
        /// drills the hole.
        /// </summary>
        protected override BaseHole MakeHoleAtPoint(T3DVector p, object holeData)
        {
            SPHole hole = new SPHole(p, holeData as HoleDesignData);
            hole.Layer = LayerManager.LayerByID(2); // Hole layer

            hole.HoleID = BlastContext.Context.SPDesignData.NextHoleID;
            BlastContext.Context.SPDesignData.NextHoleID = BaseHole.ChangeHoleIDHole(hole.HoleID, 1);

            bool oldTrack = hole.MaintainTrack;
            // MaintainTrack is switched off only for the DrillHole call and then restored to its
            // previous value.
            hole.MaintainTrack = false;
            hole.DrillHole();
            hole.MaintainTrack = oldTrack;
            return hole;
        }

        public override BaseHole CreateHole(T3DVector p, IHoleDesignData holeData)
        {
            return new SPHole(p, holeData as HoleDesignData);
        }

        public void CreateSurface()
        {
            if (SelectionCount == 0)
            {
                XtraMessageBox.Show(Properties.StrResources.stNoneSelected);
                return;
            }

            // Only the point entities in the selection are used, and each one's coordinates are
            // copied into a new vector.
            List<T3DVector> points = new List<T3DVector>();
            foreach (BasePoint item in Selected().OfType<BasePoint>())
            {
                points.Add(new T3DVector(item.Coords));
            }

            if (points.Count == 0)
            {
                XtraMessageBox.Show(Properties.StrResources.stNoPointsSelected);
                return;
            }

            // The surface is built from the collected points and added inside one undo
            // transaction. It is selected after the commit.
            UndoManager.BeginTransaction(Properties.StrResources.stCreateSurface);

            SPSurfaceClass surface = new SPSurfaceClass();
            surface.Layer = LayerManager.DefaultLayer;
            surface.CreateSurfaceFromPoints(points);
            AddEntity(surface, false);
            UndoManager.MarkForAddUndo(surface);

            UndoManager.CommitTransaction();

            surface.Selected = true;
        }

        /// <summary>
        /// Wraps the hole-properties dialog. On cancel it returns false and sets holeDataObject to
        /// null.
        /// </summary>
        public override bool GetHoleDesignData(out IHoleDesignData holeDataObject, bool useRules)
        {
            HoleDesignData holeData;
            if (frmDefaultHoleProps.Execute(AppUtils.MainForm, out holeData, useRules))
            {
                holeDataObject = holeData;
                return true;
            }
            else { holeDataObject = null; return false; }
        }

    }
}
