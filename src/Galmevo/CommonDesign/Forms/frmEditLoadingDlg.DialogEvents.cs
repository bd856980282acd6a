/*
 * Wires up the loading edit dialog's events: grid refreshes, close checks, loading files in and
 * out, and per-cell editors and drawing for the deck grid (gridExplView) and the initiation-point
 * grid (gridIS). Every edit is written straight into _Loading and sets _Changed. On a Cancel
 * close, FormClosed restores _Loading from _SaveLoading; if Apply had already pushed edits out, it
 * invalidates _UpdateObjs again so they pick up the restored data. On any other close, FormClosing
 * clears the wireless-only fields, verifies the loading and may keep the form open. Most edit
 * handlers end by refreshing gridExplView and loadingChart1 so the grid and the chart show the
 * same state.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using DevExpress.XtraLayout;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

using Calnoza.Utils;
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using QuateLio;
using Galmevo.CommonDesign.Properties;

namespace Galmevo.CommonDesign.Forms {
    public partial class frmEditLoadingDlg : XtraForm, IFormTranslationCheck {

        /// <summary>
        /// Rebinds gridIS to a freshly sorted list of init points between BeginUpdate and
        /// EndUpdate, so beforeRefresh runs while painting is suspended and afterRefresh runs after
        /// it resumes. When retainCurrentSelection is set, the focused InitiationPoint object is
        /// captured first and found again in the new list. Focus therefore follows the object, not
        /// its old row position.
        /// </summary>
        private void RefreshGridIS(System.Action beforeRefresh = null, System.Action afterRefresh = null, bool updateControls = true,
            bool retainCurrentSelection = true) {
            // int.MinValue is the grid's invalid row handle. If no row is focused, or retention is
            // off, iSelInit stays null and the grid decides where focus lands.
            InitiationPoint iSelInit = (retainCurrentSelection && gridISView.FocusedRowHandle != int.MinValue
                                     ? gridISView.GetRow(gridISView.FocusedRowHandle) as InitiationPoint
                                     : null
                                       );
            // start update
            gridISView.BeginUpdate();
            // optional pre-refresh
            beforeRefresh?.Invoke();
            // get the data source
            var init = _Loading.GetSortedInitPoints();

            // assign to grid
            gridIS.DataSource = init;
            // optionally update controls
            if (updateControls) { UpdateControls(false); }
            // release update
            gridISView.EndUpdate();
            // optional post-refresh
            afterRefresh?.Invoke();
            // set current position
            if (iSelInit != null) {
                // IndexOf gives a data-source index, and GetRowHandle turns it into a row handle.
                // Example: if the focused point was third and sorts to first, IndexOf returns 0
                // and focus moves to that row.
                gridISView.FocusedRowHandle = gridISView.GetRowHandle(init.IndexOf(iSelInit));
                gridISView.MakeRowVisible(gridISView.FocusedRowHandle);
            }
        }

        /// <summary>
        /// Reports one view of this form to the analytics service when the form is first shown.
        /// </summary>
        private void frmEditLoadingDlg_Shown(object sender, EventArgs e) {
            SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);
        }


        /// <summary>
        /// Runs only after FormClosing has let the close go ahead. A Cancel result means the edits
        /// are discarded.
        /// </summary>
        private void frmEditLoadingDlg_FormClosed(object sender, FormClosedEventArgs e) {
            if (DialogResult == DialogResult.Cancel) {
                // Puts back the state held in _SaveLoading, undoing every edit made in the dialog,
                // including edits already applied.
                _Loading.AssignData(_SaveLoading);
                // invalidate hole objs if the apply button had been pressed
                if (_UpdateObjs != null && _UpdateObjs.Count > 0 && _Applied) {
                    // Apply had already invalidated these entities with the edited data, so they
                    // must be invalidated again to reflect the restored loading. Only the first
                    // entry's Owner is refreshed, so this relies on every entry sharing that
                    // owner.
                    foreach (BaseEntity be in _UpdateObjs) { be.Invalidate(UndoOperation.UndoOperationType.Edit); }
                    _UpdateObjs[0].Owner.RefreshViews();
                }
            }
        }

        /// <summary>
        /// A negative delay means "undefined" and is shown as text. Only the display text changes;
        /// the stored value stays negative.
        /// </summary>
        private void repositoryEditDelay_CustomDisplayText(object sender, CustomDisplayTextEventArgs e) {
            if ((double)e.Value < 0.0) { e.DisplayText = StrResources.stUndefined; }
        }

        /// <summary>
        /// Before the Delay cell opens for editing, a negative (undefined) delay is replaced with
        /// 0.0, so the editor starts from a real number.
        /// </summary>
        private void gridISView_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e) {
            if (gridISView.FocusedColumn == colDelay && (double)gridISView.FocusedValue < 0.0) {
                gridISView.SetRowCellValue(gridISView.FocusedRowHandle, colDelay, 0.0);
            }
            // don't allow to edit the number of the last init point (don't allow it to be moved)
            if (gridISView.FocusedRowHandle != int.MinValue) {
                InitiationPoint init = gridISView.GetRow(gridISView.FocusedRowHandle) as InitiationPoint;
                // A point whose Primer is null counts as the last one. Only its Number column is
                // blocked; its other columns stay editable.
                if (init != null && gridISView.FocusedColumn == colNumber && init.Primer == null) { e.Cancel = true; }
            }
        }


        private void frmEditLoadingDlg_FormClosing(object sender, FormClosingEventArgs e) {
            // if loading is null, form aparently got ready-to-close event but isn't shown - no need to do anything
            if (_Loading == null) { return; }
            // On Cancel, the user is asked only if something changed. Any answer but OK keeps the
            // form open; otherwise FormClosed restores the saved loading.
            if (DialogResult == DialogResult.Cancel) {
                // if changes were made, ask the user for confirmation
                if (_Changed && XtraMessageBox.Show(this, StrResources.YouAreClosing, Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) {
                    e.Cancel = true;
                }
            }
            else if (DialogResult != DialogResult.Cancel) {
                // check for mixed EBS initiation and warn if mixed
                if (_Loading.ContainsMixedInitModes()) { NotificationMgr.PostNotification(new NotificationInformWarning(StrResources.stMixedEBSWarn)); }
                // don't allow to cancel if mixed dets unless no longer wireless
                if (BlastContext.Context.SPDefaultValues.IsWireless() && _Loading.ContainsMixedDrx()) {
                    XtraMessageBox.Show(StrResources.stMixedDRXWarn);
                    // Setting e.Cancel keeps the dialog open, but this method carries on. The
                    // clearing and verification below still run during this close attempt.
                    e.Cancel = true;
                }
                bool isWireless = BlastContext.Context.SPDefaultValues.IsWireless();
                string strVMsg;
                // if not wireless or not EBS clear booster ids/drxids
                foreach (InitiationPoint init in _Loading.InitPoints) {
                    // BoosterID, Drx and DrxID survive only in a wireless context on a point whose
                    // Selector is EBS; a null Selector counts as non-EBS. Example: in a wired
                    // context every init point loses all three values.
                    if (!isWireless || init.Selector == null || !init.Selector.IsEBS()) {
                        init.BoosterID = null;
                        init.Drx = null;
                        init.DrxID = null;
                    }
                }
                // show warning if not same as assigned
                if (_Changed) { _Loading.DeleteZeroDecks(CDDefinitions.SMALL_DIFF); }
                if (!_Loading.VerifyLoading(out strVMsg)) {
                    // MessageBoxEnh returns the number of the pressed button: Ignore (1) lets the
                    // close continue and Cancel (0) keeps the form open.
                    if (MessageBoxEnh.Show(StrResources.stDeckWarning + " " + strVMsg, StrResources.stLoadingWarning,
                        icon: MessageBoxIcon.Exclamation,
                        buttons: null, customButtons: new MessageBoxEnhButton[] {
                            new MessageBoxEnhButton(StrResources.stIgnore, 1, StrResources.stIgnoreLoadWarnHint, true, false),
                            new MessageBoxEnhButton(StrResources.stCancel, 0, StrResources.stCancelLoadWarnHint, false, true),
                        }
                    ) == 0) { e.Cancel = true; }
                    // Either way the method returns here, so template clearing, limit confirmation
                    // and _UIPrefs.Save are skipped when verification fails.
                    return;
                }
                // if all OK then ensure that the loading is no longer from a template
                if (_Changed) {
                    // Runs only when something changed, so a loading closed untouched keeps its
                    // template link and manual-loading flag.
                    _Loading.ClearTemplate();
                    _Loading.SetManualLoading(false);
                    // if we have just confirmed the loading then also confirm the limits
                    _Loading.ConfirmLimits();
                }
                // even if we don't change the value we will save it
                _UIPrefs.Save();
            }
        }

        private void cbxFirstIntercept_SelectedIndexChanged(object sender, EventArgs e) {
            // FirstIntercept is one-based and the combo index is zero-based. Example: with
            // StrataCount 4 and _MaxStrata 6, index 3 gives 7 > 6, so the warning shows and the
            // choice is reverted. Index 2 gives 6, which is accepted and stores FirstIntercept =
            // 3.
            if (_Loading.StrataCount + cbxFirstIntercept.SelectedIndex > _MaxStrata) {
              XtraMessageBox.Show(StrResources.stTooManyStrataOffset, StrResources.stLoadingEdit, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // This restores the index that FirstIntercept was stored from, which is one lower
                // than FirstIntercept itself.
                cbxFirstIntercept.SelectedIndex = _Loading.FirstIntercept - 1;
            }
            else {
              _Loading.FirstIntercept = cbxFirstIntercept.SelectedIndex + 1;
              gridExplView.RefreshData();
              loadingChart1.Refresh();
              _Changed = true;
            }
        }

        private void btnTables_Click(object sender, EventArgs e) {
            // Table decks are checked before the tables dialog opens. The dialog is read-only when
            // bit 0 of _Options is set.
            _Loading.CheckTableDecks();
            using (frmLoadingTablesDlg lsEdit = new frmLoadingTablesDlg()) {
                lsEdit.Loading = _Loading;
                lsEdit.Readonly = (_Options & 1) != 0;
                // On OK, target PF is turned off for tables and a positive _FixedLength overrides
                // the length the tables produced. Grade is then recomputed from that length:
                // Length 12 with _SubDrill 1.5 gives Grade 10.5.
                if (lsEdit.ShowDialog(this) == DialogResult.OK) {
                    _Loading.DisablePFOnTables();
                    if (_FixedLength > 0.0) { _Loading.Length = _FixedLength; }
                    _Loading.Grade = _Loading.Length - _SubDrill;
                    _Changed = true;
                }
            }
            // The grid and chart are refreshed whether or not the tables dialog returned OK.
            gridExplView.RefreshData();
            loadingChart1.Refresh();
        }

        /// <summary>
        /// Edits the focused deck's minimum deck length and trigger distance through ref
        /// parameters. The deck is only updated, and _Changed only set, when the rules dialog
        /// returns true.
        /// </summary>
        private void btnProfile_Click(object sender, EventArgs e) {
                if (gridExplView.FocusedRowHandle == int.MinValue) { return; }
                HoleLoadingDeck deck = gridExplView.GetRow(gridExplView.FocusedRowHandle) as HoleLoadingDeck;
                // get the min deck length
                double minLen = deck.MinDeckLength;
                double trigDist = deck.TriggerDist;
                if (frmDeckProfileRulesDlg.Execute(this, deck.Explosive, ref trigDist, ref minLen, deck.AlternateRuleLoadings)) {
                    deck.MinDeckLength = minLen;
                    deck.TriggerDist = trigDist;
                  _Changed = true;
                }
                
                gridExplView.RefreshData();
                loadingChart1.Refresh();
        }


        private void btnLoad_Click(object sender, EventArgs e) {
          // The last used folder and file name are reused so the next load or save starts where
          // the previous one finished.
          if (!string.IsNullOrEmpty(_SearchDir)) { openFileLoading.InitialDirectory = _SearchDir; }
          openFileLoading.FileName = _FileName;
          // get the EBS loading type as attaching the loading from a file can change it
          var saveEBSloadingType = _Loading.LoadingType;
          if (openFileLoading.ShowDialog(this) == DialogResult.OK) {
            // save the search path
            _SearchDir = Path.GetDirectoryName(openFileLoading.FileName);
            _FileName  = Path.GetFileName(openFileLoading.FileName);
            // Loading from a file replaces the decks and init points. The pick lists are then
            // rebuilt and every lookup editor, both grids and the chart are rebound or refreshed
            // so they show the new content.
            _Loading.LoadFromFile(openFileLoading.FileName, BlastContext.Context.Resources);
            _Loading.LoadingType = saveEBSloadingType;
            // isWireless and isDragon need to be passed in as this EntityLoad is inherited and not linked to those classes
            GetPickLists(BlastContext.Context.SPDefaultValues.IsWireless(), BlastContext.Context.SPDefaultValues.IsDragonDet());
            _CordPickList.FillList(cbxCordTrace.Properties.Items);
            repositoryExplLookup.DataSource = _ExplPickList.Items;
            repositoryInitiatorLookUp.DataSource = _ISPickList.Items;
            repositoryLookUpPrimer.DataSource = _PrimerPickList.Items;
            repositoryDrxLookup.DataSource = _DrxPickList.Items;
            gridExpl.DataSource = _Loading.Decks;
            // Rebinds gridIS directly instead of through RefreshGridIS, so the focused init point
            // is not kept.
            gridIS.DataSource = _Loading.GetSortedInitPoints();
            gridExpl.RefreshDataSource();
            gridIS.RefreshDataSource();
            loadingChart1.Refresh();
            UpdateControls(true);
            _Changed = true;
          }
        }

        /// <summary>
        /// Writes the current loading to the chosen file and remembers its folder and name for the
        /// next dialog. _Changed is not touched.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e) {
            if (!string.IsNullOrEmpty(_SearchDir)) { saveFileLoading.InitialDirectory = _SearchDir; }
            saveFileLoading.FileName = _FileName;
            if (saveFileLoading.ShowDialog(this) == DialogResult.OK) {
                // save the search path
                _SearchDir = Path.GetDirectoryName(saveFileLoading.FileName);
                _FileName  = Path.GetFileName(saveFileLoading.FileName);
                _Loading.SaveToFile(saveFileLoading.FileName, BlastContext.Context.Resources);
            }
        }


        private void gridExplView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
            if (e.FocusedRowHandle == int.MinValue) { return; }
            HoleLoadingDeck deck = gridExplView.GetRow(e.FocusedRowHandle) as HoleLoadingDeck;
        }

        private void btnSetDiam_Click(object sender, EventArgs e) {
            string strVal = "";
            if (InputBoxEnh.Show(string.Format(StrResources.stEnterNewDia, UnitsMgr.UnitStr(UnitType.Diameter)),
                                 StrResources.stSetTemplateDia, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, out strVal) == DialogResult.OK) {
                double dVal;
                // The value is entered in the external diameter unit. It is accepted only when it
                // parses and lies strictly between SMALL_DIFF and 1000 in that unit; for example
                // 165 passes, while 0, 1200 or text show the invalid-diameter message. It is
                // converted to internal units before being stored.
                if (double.TryParse(strVal, out dVal) && dVal > CDDefinitions.SMALL_DIFF && dVal < 1000.0) {
                    _Loading.Diameter = UnitsMgr.ConvertExternal(dVal, UnitType.Diameter);
                    gridExpl.RefreshDataSource();
                    loadingChart1.Refresh();
                }
                else { XtraMessageBox.Show(StrResources.stInvalidDiameter); }
            }
        }

        /// <summary>
        /// Pushes the current edits to the entities in _UpdateObjs without closing the dialog.
        /// _Applied records this so that a later Cancel close invalidates them again after
        /// restoring the snapshot.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e) {
            if (_Changed) {
                // Zero-deck cleanup and the refreshes run only when edits exist. The entities
                // below are invalidated even if nothing changed.
                _Loading.DeleteZeroDecks(CDDefinitions.SMALL_DIFF);
                gridExpl.RefreshDataSource();
                gridExplView.RefreshData();
                gridExpl.Refresh();
                loadingChart1.Refresh();
                UpdateControls(true);
            }
            if (_UpdateObjs != null && _UpdateObjs.Count > 0) {
              foreach (BaseEntity be in _UpdateObjs) { be.Invalidate(UndoOperation.UndoOperationType.Edit); }
              _UpdateObjs[0].Owner.RefreshViews();
              _Applied = true;
            }
        }

        private void rgpGoldDet_SelectedIndexChanged(object sender, EventArgs e) {
            // The radio group index is cast straight to CollarTieMethod, so the order of its items
            // must match the enum values.
            _Loading.CollarTieUp = (CollarTieMethod)rgpGoldDet.SelectedIndex;
            _Changed = true;
        }

        // copy the chart to the clipboard
        private void btnCopyClipboard_Click(object sender, EventArgs e) {
            // Tries the metafile copy first; any exception falls back to the plain clipboard copy.
            try { loadingChart1.CopyMetafileToClipboard(); }
            catch (Exception) { loadingChart1.CopyToClipboard(); }
        }

        private void cbxCordTrace_SelectedIndexChanged(object sender, EventArgs e) {
            // for some reason gets fired twice during form initialization, once with a blast here null. Probably because the blastcontext creation is in progress, which means what gets set in
            // cbxCordTrace is incorrect. Can't take the blastcontext out or the loading here null, because not certain whether they always get initialized before the form is shown.
            if (BlastContext.Context == null || _Loading == null) {
                return;
            }

            // The selected item's XRID is looked up among the resources. If it is not an
            // ISResource, as yields null, CordTracing becomes null and column 14 is hidden.
            _Loading.CordTracing = BlastContext.Context.Resources.GetResource((cbxCordTrace.SelectedItem as PickListItem).XRID) as ISResource;
            gridExplView.Columns[14].Visible = (_Loading.CordTracing != null); // Value along detonating cord
            UpdateDiagram(true);
            _Changed = true;
        }


        /// <summary>
        /// Chooses the editor for each cell. Cells whose value doesn't apply to the deck get
        /// EmptyEditor. Out-of-range handles are skipped first, so only data rows are resolved.
        /// </summary>
        private void gridExplView_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e) {
            if (e.RowHandle == int.MinValue || e.RowHandle < 0 || e.RowHandle > gridExplView.RowCount - 1) { return; }
            if (e.Column.FieldName == "DisplayMaxWeight") {
                if (NeedToExplTolerances(e.RowHandle)) { e.RepositoryItem = (RepositoryItem)EmptyEditor; }
                else { e.RepositoryItem = (RepositoryItem)repositoryEditMaxWeight; }
            }
            if (e.Column.FieldName == "DisplayWeightTolerance") {
                if (NeedToExplTolerances(e.RowHandle)) { e.RepositoryItem = (RepositoryItem)EmptyEditor; }
                else { e.RepositoryItem = (RepositoryItem)repositoryEditWTol; }
            }
            if (e.Column.FieldName == "Decoupled") {
                if (NeedToHideDecoupledCheckbox(e.RowHandle)) { e.RepositoryItem = (RepositoryItem)EmptyEditor; }
                else { e.RepositoryItem = (RepositoryItem)repositoryStdCheckEdit; }
            }
            if (e.Column.FieldName == "TargetPF") {
                if (NeedToHidePF(e.RowHandle)) { e.RepositoryItem = (RepositoryItem)EmptyEditor; }
                else { e.RepositoryItem = (RepositoryItem)repositoryEditPF; }
            }
            // Column 11 is the density column. Compressible explosives get the button editor that
            // opens the density curve; all others get the plain density editor.
            if (e.Column.AbsoluteIndex == 11) {
                // GetDataSourceRowIndex maps the view's row handle to an index into
                // _Loading.Decks, which stays correct when the view order differs from the list
                // order.
                if (_Loading.Decks[gridExplView.GetDataSourceRowIndex(e.RowHandle)].Explosive.IsCompressible()) {
                    e.RepositoryItem = (RepositoryItem)repositoryItemDensityBtn;
                }
                else {
                    e.RepositoryItem = (RepositoryItem)repositoryItemDensity;
                }
            }
        }


        /// <summary>
        /// The Decoupled checkbox applies only to packaged explosives that are not stemming. An
        /// invalid handle hides it.
        /// </summary>
        private bool NeedToHideDecoupledCheckbox(int row) {
            if (row == int.MinValue) { return true; }

            HoleLoadingDeck deck = gridExplView.GetRow(row) as HoleLoadingDeck;
            return (!deck.Explosive.Packaged || deck.Explosive.Stemming);
        }

        /// <summary>
        /// Weight tolerance and max weight are hidden for non-explosive decks.
        /// </summary>
        private bool NeedToExplTolerances(int row) {
            if (row == int.MinValue) { return true; }

            HoleLoadingDeck deck = gridExplView.GetRow(row) as HoleLoadingDeck;
            return (deck.IsNonExplosive);
        }

        /// <summary>
        /// Target PF applies only to variable decks that are explosive.
        /// </summary>
        private bool NeedToHidePF(int row) {
            if (row == int.MinValue) { return true; }
            HoleLoadingDeck deck = gridExplView.GetRow(row) as HoleLoadingDeck;
            return (!deck.Variable || deck.IsNonExplosive);
        }

        /// <summary>
        /// IFormTranslationCheck Interface
        /// </summary>
        public int GetNumTranslationViews() { return 1; }
        /// <summary>
        /// IFormTranslationCheck Interface
        /// </summary>
        public void ShowTranslationView(int view) { Show(); }

        /// <summary>
        /// Colours the density cell red when a compressible explosive's deck is deeper than its
        /// MaxDepth, or narrower than the deckPD value returned by AverageDensity. Example: a deck
        /// with Diameter 100 and deckPD 110 is drawn red.
        /// </summary>
        private void gridExplView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e) {
            if (e.RowHandle == int.MinValue || e.RowHandle < 0 || e.RowHandle > gridExplView.RowCount - 1) { return; }
            if (e.Column.AbsoluteIndex == 11 && _Loading.Decks[gridExplView.GetDataSourceRowIndex(e.RowHandle)].Explosive.IsCompressible()) {
                double deckPD;
                double deckAVCD = _Loading.Decks[gridExplView.GetDataSourceRowIndex(e.RowHandle)].Explosive.AverageDensity(_Loading.Decks[gridExplView.GetDataSourceRowIndex(e.RowHandle)].Depth, out deckPD);
                if (_Loading.Decks[gridExplView.GetDataSourceRowIndex(e.RowHandle)].Depth > _Loading.Decks[gridExplView.GetDataSourceRowIndex(e.RowHandle)].Explosive.MaxDepth ||
                    _Loading.Decks[gridExplView.GetDataSourceRowIndex(e.RowHandle)].Diameter < deckPD) {
                    e.Appearance.ForeColor = System.Drawing.Color.Red;
                }
            }
            // draw a cross over explosive select cell for explosives that aren't valid cosmos
            if (e.Column.AbsoluteIndex == 3 && !_Loading.Decks[gridExplView.GetDataSourceRowIndex(e.RowHandle)].Explosive.IsValidCosmos) {
                // Alpha 31 out of 255 keeps the tint light enough for the text to stay readable.
                Brush brushInstructive = new SolidBrush(System.Drawing.Color.FromArgb(31, 255, 0, 0));
                e.Graphics.FillRectangle(brushInstructive, e.Bounds);
                e.Graphics.DrawString(e.DisplayText, Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
                e.Graphics.DrawString("X", new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold), Brushes.Red,
                    e.Bounds.X + e.Graphics.MeasureString(e.DisplayText, Font).Width + 1, e.Bounds.Y);
                e.Handled = true;
            }
        }

        private void repositoryItemDensityBtn_ButtonClick(object sender, ButtonPressedEventArgs e) {
            if (_Loading == null || gridExplView.FocusedRowHandle == int.MinValue || gridExplView.FocusedRowHandle < 0 || gridExplView.FocusedRowHandle > gridExplView.RowCount - 1) { return; }
            // Only the focused row's explosive and deck depth are used to draw the curve.
            ExplResource expl = _Loading.Decks[gridExplView.GetDataSourceRowIndex(gridExplView.FocusedRowHandle)].Explosive;
            string strVMsg;
            // show warning if not same as assigned
            _Loading.VerifyLoading(out strVMsg); // don't care if not verify since we only need to draw the compressibility curve
            // The verification message is passed on so the curve dialog can show it alongside the
            // curve.
            frmExplDensityCurve.Execute(this, expl, _Loading.Decks[gridExplView.GetDataSourceRowIndex(gridExplView.FocusedRowHandle)].Depth, strVMsg);
        }

        private void checkOnlyCpexIdexExplosives_CheckedChanged(object sender, EventArgs e) {
            // The filter flags are combined with a bitwise OR to request the CPEX-only list. Only
            // the lookup's item list changes; explosives already chosen on decks are not altered.
            _CpexOnly = checkOnlyCpexExplosives.Checked;
            if (_CpexOnly) { _ExplPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetExplosives | RMPickListMgr.GetCpexOnly); }
            else { _ExplPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetExplosives); }
            repositoryExplLookup.DataSource = _ExplPickList.Items;
        }

      /// <summary>
      /// Hides the initiation grid together with its add, delete and priming buttons, the collar
      /// tie-up group and the cord trace selector, with their labels.
      /// </summary>
      private void HideISControls() {
        gridIS.Visible = false;
        btnAddInit.Visible = false;
        btnDeleteInit.Visible = false;
        btnTopPrime.Visible = false;
        btnMidPrime.Visible = false;
        btnBotPrime.Visible = false;
        btnGradePrime.Visible = false;
        labelControl2.Visible = false;
        rgpGoldDet.Visible = false;
        labelControl1.Visible = false;
        cbxCordTrace.Visible = false;
      }

        private void gridISView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
            if (e.FocusedRowHandle != int.MinValue) {
                InitiationPoint focusedInitPoint = gridISView.GetRow(e.FocusedRowHandle) as InitiationPoint;
                // disable prime controls if inert
                bool bIsInert = _Loading.Decks[focusedInitPoint.DeckInx].IsNonExplosive;
                btnBotPrime.Enabled = !bIsInert;
                btnTopPrime.Enabled = !bIsInert;
                btnGradePrime.Enabled = !bIsInert;
                btnMidPrime.Enabled = !bIsInert;
                // ensure position doesn't get set for inert holes
                if (bIsInert) { focusedInitPoint.Position = InitPointPosition.Custom; }
            }
        }

        private void repositoryExplLookup_CustomDrawCell(object sender, LookUpCustomDrawCellArgs e) {
            // For anything that is not a PickListItem, ?. gives null and null == false is false,
            // so only items known not to come from Cosmos get the tint and the red X.
            if ((e.Row as PickListItem)?.FromCosmos == false) {
                Brush brushInstructive = new SolidBrush(System.Drawing.Color.FromArgb(31, 25, 255, 0));
                e.Graphics.FillRectangle(brushInstructive, e.Bounds);
                e.Graphics.DrawString(e.DisplayText, Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
                e.Graphics.DrawString("X", new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold), Brushes.Red,
                    e.Bounds.X + e.Graphics.MeasureString(e.DisplayText, Font).Width + 1, e.Bounds.Y);
                e.Handled = true;
            }
        }

        private void repositoryInitiatorLookUp_CustomDrawCell(object sender, LookUpCustomDrawCellArgs e) {
            // The explicit type check returns early, so non-PickListItem rows draw normally, the
            // same as in the explosives lookup.
            if (!(e.Row is PickListItem)) { return; }
            if ((e.Row as PickListItem)?.FromCosmos == false) {
                Brush brushInstructive = new SolidBrush(System.Drawing.Color.FromArgb(31, 25, 255, 0));
                e.Graphics.FillRectangle(brushInstructive, e.Bounds);
                e.Graphics.DrawString(e.DisplayText, Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
                e.Graphics.DrawString("X", new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold), Brushes.Red,
                    e.Bounds.X + e.Graphics.MeasureString(e.DisplayText, Font).Width + 1, e.Bounds.Y);
                e.Handled = true;
            }
        }
    }
}
