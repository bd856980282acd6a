/*
 * Steps through a blast's holes one at a time, selects the current hole in the blast views and
 * shows its loading in the embedded editor, with buttons to edit the loading or the hole, apply
 * loading rules to one hole or all, and empty one hole or all. The hole combo is the single route
 * for changing holes: Load, SelectHole and the Prev/Next buttons set its index, and its change
 * handler calls MoveToHole, which sets _Hole. Each edit begins an undo transaction, then commits
 * or aborts it, then refreshes the views. The form registers as a notification observer on Load
 * and unregisters only when the owning tool is already closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using Calnoza.WinForms;
using Galmevo.CommonDesign.Forms;
using Galmevo.EVLibrary;
using Galmevo.CommonDesign;
using QuateLio;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels.Forms {
    public partial class frmLoadingTool : XtraForm, INotifyObserver, IFormTranslationCheck {
        /// <summary>
        /// Remembers the form's position and size and two editor properties; they are written back
        /// only by Save in FormClosing.
        /// </summary>
        UserInterfacePrefsMgr _UIPrefs;
        SPTBlast _Blast;
        BaseTool _Tool;
        /// <summary>
        /// The hole on show; null until the combo first selects one, and set only by MoveToHole.
        /// </summary>
        BaseHole _Hole;
        /// <summary>
        /// Set by ShowTranslationView; makes Load and FormClosing return at once, so no prefs, hole
        /// list, observer or tool handling is involved.
        /// </summary>
        bool _TransCheck;

        /// <summary>
        /// Leaves _Blast and _Tool null, so Load and FormClosing return early for a form made this
        /// way.
        /// </summary>
        public frmLoadingTool() {
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        public frmLoadingTool(SPTBlast blast, BaseTool tool) {
            InitializeComponent();
            _Blast = blast;
            _Tool = tool;
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// Falls back to the first item when the hole is not in the list. Setting SelectedIndex
        /// raises the combo's change event, which moves to the hole through MoveToHole.
        /// </summary>
        public void SelectHole(BaseHole hole) {
            int index = ListItemHelperBase<string, BaseHole>.FindInList(cbxHoleID.Properties.Items, hole);
            if (index > -1)
                cbxHoleID.SelectedIndex = index;
            else
                cbxHoleID.SelectedIndex = 0;
        }

        private void MoveToHole(BaseHole hole) {
            // Returns early when the hole is already current, which also stops the reselect in the
            // notification handlers from redrawing. On a units change the same hole is passed in,
            // so nothing here runs again; that handler rebinds the editor itself.
            if (_Hole == hole)
                return;

            _Hole = hole;

            /// select this hole
            _Blast.SelectNone();
            // SelectNone runs first so the current hole ends up as the only selected one before
            // the views redraw.
            _Hole.Selected = true;
            _Blast.RefreshViews();

            ucLoadingEditor1.SetBlasthole(_Hole as Galmevo.CommonDesign.Interfaces.IBlastHoleData);
        }

        private void frmLoadingTool_Load(object sender, EventArgs e) {
            // Without a blast nothing is set up, including observer registration.
            if (_Blast == null)
                return;

            if (_TransCheck)
                return;

            /// record ui state
            _UIPrefs.RememberForm(false);
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);

            // The editor's ExplChoices and ISChoices are remembered along with the form's position
            // and size.
            _UIPrefs.RememberProperty(ucLoadingEditor1, "ExplChoices");
            _UIPrefs.RememberProperty(ucLoadingEditor1, "ISChoices");

            UpdateHoleList();

            // Starts on the first hole already selected in the blast, or on the first hole in the
            // list when none is selected or it is not listed.
            BaseHole hole = _Blast.Selected().FirstOrDefault() as BaseHole;
            if (hole != null) {
                int index = ListItemHelperBase<string, BaseHole>.FindInList(cbxHoleID.Properties.Items, hole);
                if (index > -1)
                    cbxHoleID.SelectedIndex = index;
                else
                    cbxHoleID.SelectedIndex = 0;
            }
            else
                cbxHoleID.SelectedIndex = 0;

            // Registered only after the list is filled and a hole chosen; unregistered in
            // FormClosing.
            NotificationMgr.RegisterObserver(this);
        }

        /// <summary>
        /// Rebuilds the combo from the blast's holes sorted by BaseHoleIDComparison; each item
        /// shows HoleID and carries the hole as its payload. Clearing the items does not change
        /// _Hole, so callers reselect it afterwards.
        /// </summary>
        private void UpdateHoleList() {
            List<BaseHole> list = new List<BaseHole>();
            foreach (BaseHole hole in _Blast.Holes())
                list.Add(hole);

            list.Sort(BaseHole.BaseHoleIDComparison);

            cbxHoleID.Properties.Items.Clear();
            foreach (BaseHole b in list)
                cbxHoleID.Properties.Items.Add(new ListItemHelper<BaseHole>(b.HoleID, b));
        }

        /// <summary>
        /// Wraps to the last item: with 5 items, index 0 goes to 4; index -1 also goes to the last
        /// item.
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e) {
            if (cbxHoleID.SelectedIndex > 0)
                cbxHoleID.SelectedIndex = cbxHoleID.SelectedIndex - 1;
            else
                cbxHoleID.SelectedIndex = cbxHoleID.Properties.Items.Count - 1;
        }

        /// <summary>
        /// Wraps to the first item after the last; with 5 items, index 4 goes to 0.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e) {
            if (cbxHoleID.SelectedIndex < cbxHoleID.Properties.Items.Count - 1)
                cbxHoleID.SelectedIndex = cbxHoleID.SelectedIndex + 1;
            else
                cbxHoleID.SelectedIndex = 0;
        }

        /// <summary>
        /// An index of -1 is ignored, so _Hole keeps the hole it had.
        /// </summary>
        private void cbxHoleID_SelectedIndexChanged(object sender, EventArgs e) {
            if (cbxHoleID.SelectedIndex > -1) {
                ListItemHelper<BaseHole> item = cbxHoleID.SelectedItem as ListItemHelper<BaseHole>;
                MoveToHole(item.Payload);
            }
        }

        private void frmLoadingTool_FormClosing(object sender, FormClosingEventArgs e) {
            if (_Tool == null)
                return;

            if (_TransCheck)
                return;

            // While the tool is still open, closing the form is cancelled: the tool is closed, the
            // form hidden and focus given to the main form. Only once IsClosing is true does the
            // form close, save its prefs and unregister.
            if (!_Tool.IsClosing) {
                _Tool.Close();
                e.Cancel = true;
                Hide();
                AppUtils.MainForm.Focus();
            }
            else {
                /// persist ui state to user settings
                _UIPrefs.Save();
                NotificationMgr.UnRegisterObserver(this);
            }
        }

        #region IFormTranslationCheck Members

        /// <summary>
        /// ShowTranslationView sets _TransCheck before Show so that Load skips its setup.
        /// </summary>
        public int GetNumTranslationViews() {
            return 1;
        }

        void IFormTranslationCheck.Hide() {
            Hide();
        }

        public void ShowTranslationView(int view) {
            _TransCheck = true;
            Show();
        }

        void IFormTranslationCheck.Close() {
            Close();
        }

        Point IFormTranslationCheck.Location {
            get { return Location; }
            set { Location = value; }
        }

        #endregion

        #region INotifyObserver Members

        public void Notification(NotificationMessage anObject) {
            // After the owner refreshes, the list is rebuilt and the current hole reselected, or
            // the first item when it is no longer listed.
            if (anObject is NotifyOwnerRefreshed) {
                UpdateHoleList();
                SelectHole(_Hole);
                ucLoadingEditor1.Invalidate();
            }
            else if (anObject is RMLibraryUnitsChange) {
                MoveToHole(_Hole);
                if (_Hole != null)
                    ucLoadingEditor1.SetBlasthole(_Hole as Galmevo.CommonDesign.Interfaces.IBlastHoleData);
                ucLoadingEditor1.Invalidate();
            }
        }

        #endregion

        private void btnEditLoading_Click(object sender, EventArgs e) {
            if (_Hole == null)
                return;

            if (BlastContext.Context == null)
                return;
            string transTitle = strResources.stEditLoading;
            BlastContext.Context.UndoManager.BeginTransaction(transTitle);

            /// save hole/loading info
            BlastContext.Context.UndoManager.MarkForEditUndo(_Hole.Loading);
            (_Hole as SPTHole).SaveInitiatorTimes();

            List<BaseEntity> holes = new List<BaseEntity>();
            holes.Add(_Hole);

            // Starts at 96 and gets bit 1 added when the context is read-only or the editor is
            // showing actual loading.
            int flags = 96;
            if (BlastContext.Context.Readonly || ucLoadingEditor1.DisplayingActual)
                flags |= 1;

            // Actual loading is shown in the dialog, but the transaction is aborted whatever the
            // dialog returns.
            if (ucLoadingEditor1.DisplayingActual) {
                frmEditLoadingDlg.Execute(this, _Hole.ActualLoading, flags, holes, null, null);
                BlastContext.Context.UndoManager.AbortTransaction();
            }
            else {
                // On OK, the initiator times saved before the dialog are restored onto the hole
                // and the transaction committed; otherwise it is aborted.
                if (frmEditLoadingDlg.Execute(this, _Hole.Loading, flags, holes, null, null)) {
                    (_Hole as SPTHole).RestoreInitiatorTimes();
                    BlastContext.Context.UndoManager.CommitTransaction();
                }
                else
                    BlastContext.Context.UndoManager.AbortTransaction();
            }
        }

        private void btnEditHole_Click(object sender, EventArgs e) {
            _Blast.UndoManager.BeginTransaction(strResources.stEditHole);
            _Blast.UndoManager.MarkForEditUndo(_Hole);

            List<BaseEntity> entities = new List<BaseEntity>();
            entities.Add(_Hole);

            // The views are refreshed whether the edit was committed or aborted.
            if (frmEditHoleDlg.Execute(this, _Hole.Owner, entities)) {
                _Hole.Invalidate(UndoOperation.UndoOperationType.Edit);
                _Blast.UndoManager.CommitTransaction();
            }
            else
                _Blast.UndoManager.AbortTransaction();
            _Blast.RefreshViews();
        }

        private void btnApplyRules_Click(object sender, EventArgs e) {
            _Blast.UndoManager.BeginTransaction(strResources.stUndoApplyRules);
            _Blast.UndoManager.MarkForEditUndo(_Hole);

            // Initiator times are always saved and restored around the rules; the initiators
            // themselves only when the retain-timing box is checked.
            _Hole.SaveInitiatorTimes();
            if (checkRetainExistingTiming.Checked) {
                (_Hole as SPTHole).SaveInitiators();
            }
            // Both extra outputs are discarded. When ApplyRules returns false nothing is restored
            // and the transaction is aborted.
            if (_Blast.LoadingRules.ApplyRules(_Hole.Loading, (Galmevo.CommonDesign.Interfaces.ILoadingRulesHoleData)(_Hole as SPTHole), true, true, out _, out _)) {
                if (checkRetainExistingTiming.Checked) {
                    (_Hole as SPTHole).RestoreInitiators(false);
                }
                _Hole.RestoreInitiatorTimes();

                _Hole.Invalidate(UndoOperation.UndoOperationType.Edit);

                _Blast.UndoManager.CommitTransaction();
            }
            else
                _Blast.UndoManager.AbortTransaction();

            _Blast.RefreshViews();
        }

        void btnLoadAll_Click(object sender, EventArgs e) {
            // Confirmation is asked only when some hole contains timing and the retain box is
            // unchecked; answering No returns before any transaction begins.
            bool confirmed = _Blast.Nodes.OfType<BaseHole>().Any(x => x.ContainsTiming());
            if (confirmed && checkRetainExistingTiming.Checked == false) {
                if (XtraMessageBox.Show(strResources.stLoadHolesWithTiming, strResources.stConfirmation, MessageBoxButtons.YesNo) == DialogResult.No) {
                    return;
                }
            }

            _Blast.UndoManager.BeginTransaction(strResources.stUndoApplyRules);

            int loaded, total, changed;
            // The retain-timing box is passed through so the whole blast keeps or drops timing the
            // same way as the single-hole buttons.
            _Blast.ApplyRules(true, out loaded, out total, out changed, true, checkRetainExistingTiming.Checked);

            _Blast.UndoManager.CommitTransaction();
            _Blast.RefreshViews();

            // Only loaded and total are reported; changed is not shown.
            MessageBoxEnh.Show(string.Format(strResources.stApplyRulesResult, loaded, total));
        }

        private void btnEmptyAll_Click(object sender, EventArgs e) {
            _Blast.UndoManager.BeginTransaction(strResources.stUndoEmptyHoles);
            EmptyHoles(_Blast.Holes());
            _Blast.UndoManager.CommitTransaction();
            _Blast.RefreshViews();
        }

        private void btnEmpty_Click(object sender, EventArgs e) {
            _Blast.UndoManager.BeginTransaction(strResources.stUndoEmptyHole);
            EmptyHoles(new BaseHole[] { _Hole });
            _Blast.UndoManager.CommitTransaction();
            _Blast.RefreshViews();
        }

        /// <summary>
        /// Callers own the undo transaction; each hole is marked for undo before its loading is
        /// emptied. Initiator times are saved and restored around the emptying, and initiators too
        /// when the retain box is checked, after which the hole is updated and invalidated as an
        /// edit.
        /// </summary>
        void EmptyHoles(IEnumerable<BaseHole> holes) {
            foreach (BaseHole hole in holes) {
                _Blast.UndoManager.MarkForEditUndo(hole);

                hole.SaveInitiatorTimes();
                if (checkRetainExistingTiming.Checked) {
                    (hole as SPTHole).SaveInitiators();
                }
                hole.Loading.EmptyHole();
                if (checkRetainExistingTiming.Checked) {
                    (hole as SPTHole).RestoreInitiators(true);
                }
                hole.RestoreInitiatorTimes();

                hole.UpdateGolddetsAfterEdit(true);

                hole.Invalidate(UndoOperation.UndoOperationType.Edit);
            }
        }
    }
}
