/*
 * Builds the product pick lists that the loading editor's grids choose from, and handles edits to
 * the deck grid (gridExpl) and the initiation grid (gridIS). Most handlers follow the same path:
 * change _Loading, recompute Grade as Length minus _SubDrill where decks change, refresh the grids
 * and loadingChart1, call UpdateControls to reset which buttons are enabled, then set _Changed.
 * Initiation edits go through RefreshGridIS, which takes an action to run before the refresh and a
 * delegate that restores row focus afterwards. _LastISXRID and _LastDRXXRID remember the last
 * initiator and DRX chosen in the grid, so that new initiation points can reuse them.
 * btnAddInit_Click reads _ISPickList and _DrxPickList, so GetPickLists must have filled them
 * before it runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Calnoza;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Galmevo.RMLibrary;
using QuateLio;
using Galmevo.CommonDesign.Controls;
using Calnoza.WinForms;

namespace Galmevo.CommonDesign.Forms
{
    /// <summary>
    /// Summary description for frmEditLoadingDlg.
    /// </summary>
    public partial class frmEditLoadingDlg : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Fills the explosive, primer, cord, DRX and in-hole pick lists from the context's
        /// pick-list manager by OR-ing request flags together. When isWireless is set, the primer,
        /// DRX and initiator lists are then cut down to match the configured blaster model. When
        /// IsDragon is set, the in-hole list is cut down to Dragon detonators.
        /// </summary>
        private void GetPickLists(bool isWireless, bool IsDragon)
        {
            // _CpexOnly adds the GetCpexOnly flag, which narrows the explosive list.
            if (_CpexOnly)
                _ExplPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetExplosives | RMPickListMgr.GetCpexOnly, false, false);
            else
                _ExplPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetExplosives, false, false);
            // Stemming is moved up the explosive list, so the choice the user wants is easy to
            // find.
            _ExplPickList.MoveGRIDToTop(1, ExplResource.GRID_STEMMING);

            // Packaged primers are requested only when the base design data enables them.
            if (BlastContext.Context != null && BlastContext.Context.BaseDesignData.PackagedPrimers == true)
                _PrimerPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetPrimers | RMPickListMgr.GetIncludePackaged, isWireless, false);
            else
                _PrimerPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetPrimers, isWireless, false);
            // For wireless, boosters are kept only when their name matches the blaster model. Any
            // other model value leaves the primer list unfiltered.
            if (isWireless)
            {
                if(BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_100)
                    _PrimerPickList.Items.RemoveAll(x => !Galmevo.RMLibrary.Classes.WirelessResources.WirelessBoosterIs100(x.Name));
                else if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_200)
                    _PrimerPickList.Items.RemoveAll(x => !Galmevo.RMLibrary.Classes.WirelessResources.WirelessBoosterIs200(x.Name));
            }

            // The cord list is fetched with both booleans false, so the wireless and Dragon
            // settings have no effect on it.
            _CordPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetDetCords, false, false);

            _DrxPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetOther, isWireless, false);
            // An item survives this filter if its name matches the model or its SubType equals the
            // model's family, and RemoveAll drops only items that fail both tests.
            if (isWireless)
            {
                if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_100)
                    _DrxPickList.Items.RemoveAll(x => !Galmevo.RMLibrary.Classes.WirelessResources.WirelessDrxIs100(x.Name) && x.SubType != EBSFamily.WebGen100.ToString());
                else if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_200)
                    _DrxPickList.Items.RemoveAll(x => !Galmevo.RMLibrary.Classes.WirelessResources.WirelessDrxIs200(x.Name) && x.SubType != EBSFamily.WebGen200.ToString());
            }
            // Pyrotechnics-only builds ask for GetAnyPyro instead of GetAnyIS and always pass
            // false for the Dragon argument.
            if (QuateLio.SPFeatures.PyrotechnicsOnly)
            {
                // When the EL_INC_TIES bit is set in _Options, cord ties stay in the list;
                // otherwise GetNoCordTies removes them.
                if((_Options & EL_INC_TIES) != 0)
                    _ISPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetInhole | RMPickListMgr.GetAnyPyro | RMPickListMgr.GetNoPackages, isWireless, false);
                else
                    _ISPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetInhole | RMPickListMgr.GetAnyPyro | RMPickListMgr.GetNoPackages | RMPickListMgr.GetNoCordTies, isWireless, false);
            }
            else
            {
                if ((_Options & EL_INC_TIES) != 0)
                    _ISPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetInhole | RMPickListMgr.GetAnyIS | RMPickListMgr.GetNoPackages, isWireless, IsDragon);
                else
                    _ISPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetInhole | RMPickListMgr.GetAnyIS | RMPickListMgr.GetNoPackages | RMPickListMgr.GetNoCordTies, isWireless, IsDragon);
            }
            // Initiators get the same wireless name-or-SubType filter as the DRX list.
            if (isWireless)
            {
                if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_100)
                    _ISPickList.Items.RemoveAll(x => !Galmevo.RMLibrary.Classes.WirelessResources.WirelessInitiatorIs100(x.Name) && x.SubType != EBSFamily.WebGen100.ToString());
                else if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_200)
                    _ISPickList.Items.RemoveAll(x => !Galmevo.RMLibrary.Classes.WirelessResources.WirelessInitiatorIs200(x.Name) && x.SubType != EBSFamily.WebGen200.ToString());
            }
            // This runs after the wireless filter, so when both apply an initiator must pass both
            // filters to remain.
            if (IsDragon)
                _ISPickList.Items.RemoveAll(x => x.SubType != EBSFamily.DragonDet.ToString());

            // The blank first entries let the user choose "no primer" or "no DRX";
            // gridISView_CellValueChanged reads an empty booster value as no primer.
            _PrimerPickList.AddItemAtStart("", "", "", "", true, false);
            _DrxPickList.AddItemAtStart("", "", "", "", true, false);
            // The cord list's first entry is a labelled "no cord upline" item rather than a blank
            // one.
            _CordPickList.AddItemAtStart("< " + Properties.StrResources.stNoCordUpline + " >", "", "", "", true, false);            
        }

        /// <summary>
        /// Bit 1 of _Options puts the dialog in read-only mode: it adds a read-only suffix to the
        /// caption and disables every editing button and both grids. Otherwise each button is
        /// enabled according to how many decks and initiation points the loading holds.
        /// </summary>
        public void UpdateControls(bool refreshGridIS = true)
        {
            if ((_Options & 1) != 0)
            {
                Text = Text + " (" + Properties.StrResources.stReadOnly + ")";
                btnAddDeck.Enabled              = false;
                btnAddDeckBefore.Enabled        = false;
                btnAddInit.Enabled              = false;
                btnDeleteDeck.Enabled           = false;
                btnDeleteInit.Enabled           = false;
                btnVary.Enabled                 = false;
                btnStrata.Enabled               = false;
                btnTopPrime.Enabled             = false;
                btnMidPrime.Enabled             = false;
                btnGradePrime.Enabled           = false;
                btnBotPrime.Enabled             = false;
                cbxFirstIntercept.Enabled       = false;

                gridExplView.OptionsBehavior.Editable   = false;
                gridISView.OptionsBehavior.Editable     = false;

                btnLoad.Enabled                 = false;
                btnApply.Enabled                = false;
                btnTables.Enabled               = false;
                btnProfile.Enabled              = false;
                cbxCordTrace.Enabled            = false;
            }
            else
            {
                btnAddDeck.Enabled          = true;
                btnAddInit.Enabled          = true;
                btnDeleteDeck.Enabled       = true;
                btnAddDeckBefore.Enabled    = true;
                cbxFirstIntercept.Enabled   = true;

                // Deleting an initiation point and the four priming buttons need at least one
                // initiation point; vary, strata and tables need at least two decks.
                btnDeleteInit.Enabled       = (_Loading.NumInitPoints > 0);
                btnVary.Enabled             = (_Loading.NumDecks > 1);
                // A design loading that has been edited by hand and uses strata keeps Vary
                // disabled, even when it has several decks.
                if (_Loading.ManuallyEditted && _Loading.IsStrataLoading && _Loading.LoadingType == HoleLoadingType.Design)
                {
                    btnVary.Enabled         = false;
                }
                btnStrata.Enabled           = (_Loading.NumDecks > 1);
                btnTables.Enabled           = (_Loading.NumDecks > 1);
                btnProfile.Enabled          = true;
                
                btnTopPrime.Enabled         = (_Loading.NumInitPoints > 0);
                btnMidPrime.Enabled         = (_Loading.NumInitPoints > 0);
                btnGradePrime.Enabled       = (_Loading.NumInitPoints > 0);
                btnBotPrime.Enabled         = (_Loading.NumInitPoints > 0);

                gridExplView.OptionsBehavior.Editable   = true;
                btnLoad.Enabled             = true;

                gridISView.OptionsBehavior.Editable     = true;
                cbxCordTrace.Enabled        = true;
            }

            // Column visibility is reset on every call and then rebuilt from what the hole
            // contains, so columns from an earlier state do not stay visible.
            gridISViewVisibilityManager.Hide(colDrx, colDrxID, colBoosterID);
            gridISViewVisibilityManager.Show(colNumber);
            if (_Loading.ContainsEBS())
            {
                // Holes that contain EBS show the Ikon ID, offset and delay columns. Wireless
                // setups also show the DRX and booster ID columns.
                gridISViewVisibilityManager.Show(colIkonID, colOffset);
                gridISViewVisibilityManager.Show(colDelay);
                if (BlastContext.Context.SPDefaultValues.IsWireless())
                {
                    gridISViewVisibilityManager.Show(colDrx, colDrxID, colBoosterID);
                    if (_Loading.ContainsOnlyEBS())
                    {
                        gridISViewVisibilityManager.Hide(colNumber); // Need to hide Number column as it confusing when EBS is only intiator in hole.
                    }
                }
            }
            else
                gridISViewVisibilityManager.Hide(colIkonID, colDelay, colOffset, colDrx, colDrxID, colBoosterID);

            // The column is picked by its position in the view, so this line depends on the view's
            // column order.
            gridExplView.Columns[14].Visible = (_Loading.CordTracing != null);  // Hide(or show) the cord trace column if cord tracing is (or isn't) selected.

            rgpGoldDet.Visible = _Loading.ContainsGoldDet();     // Hide the gold detonator selection if hole contains no gold detonators.
            labelControl2.Visible = rgpGoldDet.Visible;

            btnCopyClipboard.Visible = (_Loading != null);      // Hide the copy to clipboard button if no blast is open.
            // Callers can pass false to skip the repaint of the initiation grid.
            if (refreshGridIS)
                gridIS.Refresh();
        }

        /// <summary>
        /// After any deck cell edit, a fixed hole length is put back, so deck edits cannot change
        /// the hole length, and Grade is recomputed. For example, Length 12.0 with _SubDrill 1.5
        /// gives Grade 10.5. Both grids are refreshed because initiation rows depend on the decks.
        /// </summary>
        private void gridExplView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (_FixedLength > 0.0)
                _Loading.Length = _FixedLength;

            _Loading.Grade = _Loading.Length - _SubDrill;

            gridExplView.RefreshData();
            gridISView.RefreshData();
            loadingChart1.Refresh();
            _Changed = true;
        }

        /// <summary>
        /// PostEditor commits the checkbox value at once, so CellValueChanged fires without the
        /// user leaving the cell.
        /// </summary>
        private void repositoryStdCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            gridExplView.PostEditor();
        }

        /// <summary>
        /// Commits the lookup choice at once for the same reason as the checkbox handler.
        /// </summary>
        private void repositoryItemLookUpEdit1_EditValueChanged(object sender, EventArgs e)
        {
            gridExplView.PostEditor();
        }

        /// <summary>
        /// Entering a grid switches the chart to show the data for that grid.
        /// </summary>
        private void gridExpl_Enter(object sender, EventArgs e)
        {
            UpdateDiagram(true);
        }

        private void gridIS_Enter(object sender, EventArgs e)
        {
            UpdateDiagram(false);
        }
        
        /// <summary>
        /// With vertical holes, only the side for the focused grid is shown: explosives on the
        /// right or initiation on the left. For other holes both sides are always shown.
        /// </summary>
        private void UpdateDiagram(bool showExpl)
        {
            if (loadingChart1.HolesAreVertical())
            {
                if (showExpl)
                {
                    loadingChart1.ISDataPosition = LoadDiaShowPosition.DontShow;
                    loadingChart1.ExplDataPosition = LoadDiaShowPosition.ShowOnRight;
                }
                else
                {
                    loadingChart1.ISDataPosition = LoadDiaShowPosition.ShowOnLeft;
                    loadingChart1.ExplDataPosition = LoadDiaShowPosition.DontShow;
                }
            }
            else
            {
                loadingChart1.ISDataPosition = LoadDiaShowPosition.ShowOnLeft;
                loadingChart1.ExplDataPosition = LoadDiaShowPosition.ShowOnRight;
            }
            loadingChart1.Refresh();
        }

        /// <summary>
        /// Reacts to each initiation column separately. For the booster column, a blank value sets
        /// the primer count to 0, picking a booster while the count is 0 sets it to 1, and any
        /// other count is left as it is. Changes to delay or offset set _TimingChanged.
        /// </summary>
        private void gridISView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            InitiationPoint init;
            if (e.RowHandle != GridControl.InvalidRowHandle)
            {
                init = gridISView.GetRow(e.RowHandle) as InitiationPoint;

                if (e.Column == colInitiator)
                {
                    // The initiator is remembered for the next new point, and UpdateControls runs
                    // because the visible EBS and wireless columns depend on which initiators the
                    // hole holds.
                    _LastISXRID = init.Selector.XRID;
                    UpdateControls();
                }
                else if (e.Column == colDrx)
                {
                    // With no DRX selected, the null-conditional stores null, so the next new
                    // point gets the first DRX in the list.
                    _LastDRXXRID = init.Drx?.GetGRID();
                }
                else if (e.Column == colDepth)
                {
                    // Changing depth can change the sort order, so the grid is rebuilt and focus
                    // is moved back to the edited point by looking up its index in the new data
                    // source.
                    RefreshGridIS(
                        null, // No preEdit action required.
                        delegate { gridISView.FocusedRowHandle = gridISView.GetRowHandle(((IList<InitiationPoint>)(gridIS.DataSource)).IndexOf(init));
                                   gridISView.MakeRowVisible(gridISView.FocusedRowHandle); }, false, false);
                }
                else if (e.Column == colBooster)
                {
                    if ((string)e.Value == "")
                    {
                        init.PrimerCount = 0;
                        gridISView.RefreshRow(e.RowHandle);
                    }
                    else if (init.PrimerCount == 0)
                    {
                        init.PrimerCount = 1;
                        gridISView.RefreshRow(e.RowHandle);
                    }
                }
                else if (e.Column == colDelay || e.Column == colOffset)
                    _TimingChanged = true;
            }
            // The chart refresh and _Changed flag run even when the row handle is invalid.
            loadingChart1.Refresh();
            _Changed = true;
        }

        /// <summary>
        /// CloseEditor commits the lookup choice and ends editing, which raises CellValueChanged.
        /// </summary>
        private void gridISViewLookUpColumns_EditValueChanged(object sender, EventArgs e)
        {
            gridISView.CloseEditor();
        }

        /// <summary>
        /// Makes the focused deck the variable deck of the loading, then refreshes everything and
        /// updates the buttons, since that can change which buttons apply.
        /// </summary>
        private void btnVary_Click(object sender, EventArgs e)
        {
            HoleLoadingDeck deck;

            if (gridExplView.FocusedRowHandle == GridControl.InvalidRowHandle)
                return;
            deck = gridExplView.GetRow(gridExplView.FocusedRowHandle) as HoleLoadingDeck;

            _Loading.SetVariableDeck(deck);

            gridExplView.RefreshData();
            loadingChart1.Refresh();
            UpdateControls();
            _Changed = true;
        }

        /// <summary>
        /// Toggles strata on the focused deck. The top deck (DeckInx 0) is refused with a warning,
        /// and turning strata off is always allowed.
        /// </summary>
        private void btnStrata_Click(object sender, EventArgs e)
        {
            HoleLoadingDeck deck;

            if (gridExplView.FocusedRowHandle == GridControl.InvalidRowHandle)
                return;
            deck = gridExplView.GetRow(gridExplView.FocusedRowHandle) as HoleLoadingDeck;

            if (deck.DeckInx == 0)
            {
                XtraMessageBox.Show(Properties.StrResources.stTopDeckNeverStrata, Properties.StrResources.stLoadingEdit, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (deck.Strata == 0)
            {
                // Adding strata is capped by _MaxStrata and FirstIntercept. For example, with
                // _MaxStrata 4 and FirstIntercept 2 the test is StrataCount < 3, so a fourth
                // stratum is refused.
                if (_Loading.StrataCount < _MaxStrata + 1 - _Loading.FirstIntercept)
                    _Loading.SetStrata(deck, true);

                else
                    XtraMessageBox.Show(Properties.StrResources.stTooManyStrata, Properties.StrResources.stLoadingEdit, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
                _Loading.SetStrata(deck, false);

            gridExplView.RefreshData();
            loadingChart1.Refresh();
            UpdateControls();
            _Changed = true;
        }

        /// <summary>
        /// Inserts a standard deck after the focused one, at DeckInx + 1. Focus then moves down one
        /// row, onto the new deck.
        /// </summary>
        private void btnAddDeck_Click(object sender, EventArgs e)
        {
            HoleLoadingDeck deck;
            int current;

            if (gridExplView.FocusedRowHandle == GridControl.InvalidRowHandle)
                return;
            deck = gridExplView.GetRow(gridExplView.FocusedRowHandle) as HoleLoadingDeck;
            current = gridExplView.FocusedRowHandle;

            // The deck limit is checked before anything changes, so a refused add leaves the
            // loading untouched.
            if (_Loading.NumDecks >= CDDefinitions.MAX_DECKS)
            {
                XtraMessageBox.Show(Properties.StrResources.stTooManyDecks, Properties.StrResources.stLoadingEdit, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            _Loading.AddDeck(deck.DeckInx + 1, HoleDeckType.Standard);
            // Adding a deck can change the hole length, so Grade is recomputed from it.
            _Loading.Grade = _Loading.Length - _SubDrill;

            gridExplView.RefreshData();
            gridExplView.FocusedRowHandle = current + 1;
            loadingChart1.Refresh();
            UpdateControls();
            _Changed = true;
        }

        /// <summary>
        /// Inserts at the focused deck's own index, which pushes that deck down one place. The
        /// focus handle stays the same, so it now lands on the new deck.
        /// </summary>
        private void btnAddDeckBefore_Click(object sender, EventArgs e)
        {
            HoleLoadingDeck deck;
            int current;

            if (gridExplView.FocusedRowHandle == GridControl.InvalidRowHandle)
                return;
            deck = gridExplView.GetRow(gridExplView.FocusedRowHandle) as HoleLoadingDeck;
            current = gridExplView.FocusedRowHandle;

            if (_Loading.NumDecks >= CDDefinitions.MAX_DECKS)
            {
                XtraMessageBox.Show(Properties.StrResources.stTooManyDecks, Properties.StrResources.stLoadingEdit, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            _Loading.AddDeck(deck.DeckInx, HoleDeckType.Standard);
            _Loading.Grade = _Loading.Length - _SubDrill;

            gridExplView.RefreshData();
            gridExplView.FocusedRowHandle = current;
            loadingChart1.Refresh();
            UpdateControls();
            _Changed = true;
        }

        /// <summary>
        /// The last remaining deck cannot be removed. Answering Yes empties it instead, and No or
        /// Cancel leave it as it is. After the change, the length and grade are reset and the
        /// initiation grid is rebound to a new sorted list from the loading.
        /// </summary>
        private void btnDeleteDeck_Click(object sender, EventArgs e)
        {
            HoleLoadingDeck deck;

            if (gridExplView.FocusedRowHandle == GridControl.InvalidRowHandle)
                return;
            deck = gridExplView.GetRow(gridExplView.FocusedRowHandle) as HoleLoadingDeck;

            if (_Loading.NumDecks == 1)
            {
                if (XtraMessageBox.Show(Properties.StrResources.stCantDeleteLastDeck, Properties.StrResources.stLoadingEdit, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) == DialogResult.Yes)
                    deck.Empty();
            }
            else
                _Loading.DeleteDeck(deck);

            if (_FixedLength > 0.0)
                _Loading.Length = _FixedLength;
            _Loading.Grade = _Loading.Length - _SubDrill;

            gridExplView.RefreshData();
            gridIS.DataSource = _Loading.GetSortedInitPoints(true); 
            gridIS.RefreshDataSource();
            loadingChart1.Refresh();
            // FirstIntercept is 1-based and the combo index is 0-based, so a value of 1 selects
            // index 0.
            cbxFirstIntercept.SelectedIndex = _Loading.FirstIntercept - 1;

            UpdateControls();
            _Changed = true;
        }

        /// <summary>
        /// Adds an initiation point to the focused deck. If an initiation row is focused, its
        /// selector, primer, primer count, offset, program time and DRX are copied. Otherwise the
        /// remembered initiator and DRX are reused if they are still in their pick lists, and the
        /// first list entry is used if not.
        /// </summary>
        private void btnAddInit_Click(object sender, EventArgs e)
        {
            InitiationPoint pt;
            HoleLoadingDeck deck;
            InitiationPoint init = null;
            RMISSelector isel = null;
            ISResource drx = null;
            ExplResource expl = null;
            int primcnt = 0;
            double offset = 0.0;
            // EBS_UNDEF_TIME is the program time used when no existing point is copied.
            double time = ISResource.EBS_UNDEF_TIME;

            if (gridExplView.FocusedRowHandle == GridControl.InvalidRowHandle)
                return;

            // An empty initiator list would leave no selector to build the point with, so the add
            // is refused.
            if (_ISPickList.Items.Count == 0)
            {
                XtraMessageBox.Show(this, Properties.StrResources.stThereAreNoInitiationProductsAvailableToSelectFrom, Properties.StrResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            deck = gridExplView.GetRow(gridExplView.FocusedRowHandle) as HoleLoadingDeck;


            if (gridISView.FocusedRowHandle != GridControl.InvalidRowHandle)
                init = gridISView.GetRow(gridISView.FocusedRowHandle) as InitiationPoint;

            if (init != null)
            {
                isel = init.Selector;
                expl = init.Primer;
                primcnt = init.PrimerCount;
                offset = init.DesignOffset;
                time = init.ProgramTime;
                drx = init.Drx;
            }
            else
            {
                try
                {
                    // The following code ensures that a valid initiator is selected for the new initiation point.
                    // The previously selected initiator is retained if it's still valid.
                    if (_ISPickList.ContainsRID(_LastISXRID))
                    {
                        // If the remembered XRID fails to resolve, the inner catch falls back to
                        // the first initiator. The outer catch handles failures in that fallback
                        // or in the DRX lookup by showing a message and adding nothing.
                        try
                        { isel = BlastContext.Context.Resources.GetSelector(_LastISXRID, true); }
                        catch
                        { isel = BlastContext.Context.Resources.GetSelector(_ISPickList.Items[0].XRID, true); }
                    }
                    else if (_ISPickList.Items.Count > 0)
                        isel = BlastContext.Context.Resources.GetSelector(_ISPickList.Items[0].XRID, true);

                    // The following code ensures that a valid DRX is selected for the new initiation point.
                    // The previously selected DRX is retained if it's still valid.
                    if (BlastContext.Context.SPDefaultValues.IsWireless())
                    {
                        if (_DrxPickList.ContainsRID(_LastDRXXRID))
                            drx = (ISResource)BlastContext.Context.Resources.GetResource(_LastDRXXRID);
                        else if (_DrxPickList.Items.Count > 0)
                            drx = (ISResource)BlastContext.Context.Resources.GetResource(_DrxPickList.Items[0].XRID);
                    }
                }
                catch
                {
                    XtraMessageBox.Show(Properties.StrResources.stBadSelectorNewInit);
                    return;
                }
            }
            
            // The point is added to the deck first, and the copied values are then set on it. The
            // primer is copied only when there was a primer with a count above zero.
            pt = new InitiationPoint(isel, InitPointPosition.Bottom);
            _Loading.AddInitPt(pt, deck.DeckInx);
            if (expl != null && primcnt > 0)
            {
                pt.Primer = expl;
                pt.PrimerCount = primcnt;
            }
            pt.DesignOffset = offset;
            pt.ProgramTime = time;
            pt.AutoTime = true;
            pt.Drx = drx;

            // A point in a non-explosive deck gets a custom position, and the four priming buttons
            // are disabled for it below.
            if (deck.IsNonExplosive)
                pt.Position = InitPointPosition.Custom;

            // After the grid is rebuilt, focus goes to the new point, found by its index in the
            // new data source.
            RefreshGridIS(null, delegate { gridISView.FocusedRowHandle = gridISView.GetRowHandle(((IList<InitiationPoint>)(gridIS.DataSource)).IndexOf(pt));
                                           gridISView.MakeRowVisible(gridISView.FocusedRowHandle); }, true, false);

            btnBotPrime.Enabled = !deck.IsNonExplosive;
            btnTopPrime.Enabled = !deck.IsNonExplosive;
            btnGradePrime.Enabled = !deck.IsNonExplosive;
            btnMidPrime.Enabled = !deck.IsNonExplosive;
            
            loadingChart1.Refresh();
            _Changed = true;
        }

        /// <summary>
        /// The deletion runs as the action before the refresh. Focus is then clamped to the last
        /// row; for example, deleting row 2 of 3 leaves RowCount 2, so focus moves to row 1.
        /// </summary>
        private void btnDeleteInit_Click(object sender, EventArgs e)
        {
            InitiationPoint pt;
            int currentSelection;

            if (gridISView.FocusedRowHandle == GridControl.InvalidRowHandle)
                return;
            currentSelection = gridISView.FocusedRowHandle;
            pt = gridISView.GetRow(currentSelection) as InitiationPoint;
            
            RefreshGridIS(delegate { _Loading.DeleteInitPt(pt); },
                delegate { gridISView.FocusedRowHandle = Math.Min(currentSelection, gridISView.RowCount - 1); gridISView.MakeRowVisible(gridISView.FocusedRowHandle); }, true, false);

            loadingChart1.Refresh();
            _Changed = true;
        }

        /// <summary>
        /// Moves the focused point to the top priming position. Each of the four priming buttons
        /// passes its action to RefreshGridIS as the step before the refresh, with no focus
        /// delegate and a final argument of true.
        /// </summary>
        private void btnTopPrime_Click(object sender, EventArgs e)
        {
            InitiationPoint pt;

            if (gridISView.FocusedRowHandle == GridControl.InvalidRowHandle)
                return;
            pt = gridISView.GetRow(gridISView.FocusedRowHandle) as InitiationPoint;
            RefreshGridIS(delegate { pt.TopPrime(); }, null, false, true);
                
            loadingChart1.Refresh();
            _Changed = true;
        }

        /// <summary>
        /// Moves the focused point to the mid priming position, through the same RefreshGridIS call
        /// as the other priming buttons.
        /// </summary>
        private void btnMidPrime_Click(object sender, EventArgs e)
        {
            InitiationPoint pt;

            if (gridISView.FocusedRowHandle == GridControl.InvalidRowHandle)
                return;
            pt = gridISView.GetRow(gridISView.FocusedRowHandle) as InitiationPoint;

            RefreshGridIS(delegate { pt.MidPrime(); }, null, false, true);

            loadingChart1.Refresh();
            _Changed = true;
        }

        /// <summary>
        /// Moves the focused point to the bottom priming position, through the same RefreshGridIS
        /// call.
        /// </summary>
        private void btnBotPrime_Click(object sender, EventArgs e)
        {
            InitiationPoint pt;

            if (gridISView.FocusedRowHandle == GridControl.InvalidRowHandle)
                return;
            pt = gridISView.GetRow(gridISView.FocusedRowHandle) as InitiationPoint;
            RefreshGridIS(delegate { pt.BottomPrime(); }, null, false, true);

            loadingChart1.Refresh();
            _Changed = true;
        }

        /// <summary>
        /// Moves the focused point to the grade priming position, through the same RefreshGridIS
        /// call.
        /// </summary>
        private void btnGradePrime_Click(object sender, EventArgs e)
        {
            InitiationPoint pt;

            if (gridISView.FocusedRowHandle == GridControl.InvalidRowHandle)
                return;
            pt = gridISView.GetRow(gridISView.FocusedRowHandle) as InitiationPoint;
            RefreshGridIS(delegate { pt.GradePrime(); }, null, false, true);

            loadingChart1.Refresh();
            _Changed = true;
        }
    }
}
