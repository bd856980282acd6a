using System;
using System.Windows.Forms;
using Galmevo.CommonDesign;

using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Forms;
using Calnoza.WinForms;
using QuateLio;

namespace Galmevo.SPTunnels
{
    /// <summary>
    /// Handles loading electronic devices into holes
    /// </summary>
    public class SPTInholeEdevLoadingTool : BaseTool
    {
        #region enums

        /// <summary>
        /// Result of one click, used only to choose which sound plays. Ignore plays no sound.
        /// </summary>
        enum AddModeResult
        {
            Success = 0,
            Failure = 1,
            Ignore = 2
        }

        #endregion enums

        #region Fields

        private Form _Workbox = null;
        /// <summary>
        /// While true, each click on the same hole adds another device in a sequence, numbered by
        /// _ReorderMinor.
        /// </summary>
        private bool _ReorderMode = false;
        private int _ReorderMinor = 0;
        /// <summary>
        /// Delay limits for the two device families, in the same units as HighestLoadedDelay. A
        /// product whose XRID contains "EDEV II" gets the larger limit.
        /// </summary>
        private const int MAX_TIME_EDEV_I = 10000;
        private const int MAX_TIME_EDEV_II = 20000;

        #endregion Fields

        #region properties

        /// <summary>
        /// Gets the EdevManger interface
        /// </summary>
        private SPTEdevManager EdevManager
        {
            // The entity owner must implement IEdevOwner; otherwise this throws a
            // NullReferenceException.
            get { return (_Manager.EntityOwner as IEdevOwner).EdevManager; }
        }

        /// <summary>
        /// Gets the workbox as an SPT Workbox
        /// </summary>
        private Forms.frmInholeEdevLoadingWorkbox Workbox
        {
            get { return (_Workbox as Forms.frmInholeEdevLoadingWorkbox); }
        }

        #endregion properties

        #region Constructors and initialisation

        /// <summary>
        /// Constructor
        /// </summary>
        public SPTInholeEdevLoadingTool()
            : base()
        {
            // Tool Mode
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stInholeEdevLoadingTool;
            _ToolHint = Properties.strResources.stInholeEdevLoadingToolHint;
        }

        /// <summary>
        /// Constructor 2 - could be used to initialise the button used to activate this tool
        /// </summary>
        /// <param name="button">The button for which this tool is controlling</param>
        public SPTInholeEdevLoadingTool(DevExpress.XtraBars.BarButtonItem button)
            : base(button)
        {
            // Tool Mode
            _ToolType = ToolMode.Design;
            _ToolName = Properties.strResources.stInholeEdevLoadingTool;
            _ToolHint = Properties.strResources.stInholeEdevLoadingToolHint;
        }

        #endregion Constructors and initialisation

        #region methods

        /// <summary>
        /// Overridden cursor. By default tools use a cross hair cursor.  Tools need to implement this to implement a custom cursor.
        /// </summary>
        public override Cursor Cursor
        {
            get
            {
                System.IO.Stream ms = new System.IO.MemoryStream(Properties.Resources.InholeDetLoading);
                return new Cursor(ms);
            }
        }

        /// <summary>
        /// Implements right click popup behaviour.
        /// </summary>
        /// <param name="popup">Popup menu context to build up.</param>
        public override void PopulatePopupMenu(DevExpress.XtraBars.PopupMenu popup)
        {
            popup.ClearLinks();

            // Close
            DevExpress.XtraBars.BarItem menuItem = new DevExpress.XtraBars.BarButtonItem(_Manager._BarManager, Properties.strResources.stCloseTool);
            popup.AddItem(menuItem);
            menuItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuClose_Click);

            // Shared Menu Items

            // ViewAll
            popup.AddItem(_Manager._BarManager.Items["mnuViewAll"]);
            // Zoom + 
            popup.AddItem(_Manager._BarManager.Items["mnuViewZoomIn"]);
            // Zoom -
            popup.AddItem(_Manager._BarManager.Items["mnuViewZoomOut"]);
            // Last
            popup.AddItem(_Manager._BarManager.Items["mnuViewUndoZoom"]);

            // Close
            menuItem = new DevExpress.XtraBars.BarButtonItem(_Manager._BarManager, Properties.strResources.stCloseMenu);
            popup.AddItem(menuItem).BeginGroup = true;
        }

        #endregion methods

        #region overrides

        /// <summary>
        /// A virtual member: when implemented, this is called when the user activated the tool
        /// </summary>
        public override void OnClick()
        {
            // Explicitly turn the snap to grid off
            _Manager.EditView.SnapToGrid = false;

            // Create the top form a singleton - only create if it doesn't exist
            if (_Workbox == null)
            {
                // The workbox is created once and kept across activations, so its selections
                // survive between uses. ClearProject drops it.
                _Workbox = new Forms.frmInholeEdevLoadingWorkbox();
                // Falls back to the main form when the manager has no parent form, so the workbox
                // always has an owner window.
                _Workbox.Owner = _Manager._ParentForm ?? AppUtils.MainForm;
                this.Workbox.EdevOwner = _Manager.EntityOwner as SPTunnels.Classes.IEdevOwner;
                this.Workbox.Tool = this;
            }
            _Workbox.Show();

            if (_Manager.EntityOwner is SPCommon.IHoleVisibilityOwner)
            {
                (_Manager.EntityOwner as SPCommon.IHoleVisibilityOwner).HoleVisibilityMgr.SetVisible(SPCommon.SPHoleVisibilityType.Edevs, true);
            }
        }

        /// <summary>
        /// A virtual member: close. Called when the tool is closed.
        /// </summary>
        /// <returns>Return true - which means it's is safe to close.</returns>
        public override bool CanClose()
        {
            // No, if we are editing
            return this.Workbox.Editing == false;

        }

        /// <summary>
        /// A virtual member: when implemented, this is called when the tool is closed.
        /// 
        /// Should include any functionality that must take place when the tool closes.
        /// </summary>
        public override void Closing()
        {
            // Hide the tool workbox
            if (_Workbox != null) _Workbox.Hide();
        }

        /// <summary>
        /// A virtual member: when implemented, this is called before a new project os opened.
        /// 
        /// Classes are to implement this if they have any data that needs to be cleared before opening a new project (e.g... workboxes)
        /// </summary>
        public override void ClearProject()
        {
            // The old workbox belongs to the previous project's owner, so it is dropped and
            // OnClick builds a new one.
            _Workbox = null;
        }

        /// <summary>
        /// A virtual member: when implemented, this is called whenever a key is pressed.
        /// 
        /// A key down disc be distinguised by the tilt inserted between { and }, e.g. {^(%s)}
        /// 
        /// + is the shift key
        /// ^ is the control key
        /// % is the alt key
        /// 
        /// The following values can also be detected:
        /// {BKSP}, {BS}, or {BACKSPACE}
        /// {BRK}
        /// {CAPSLOCK}
        /// {DEL} or {DELETE}
        /// {DOWN}
        /// {END}
        /// {ENTER}
        /// {ESC}
        /// {HELP}
        /// {HOME}
        /// {INS} or {INSERT}
        /// {LEFT}
        /// {NUMLOCK}
        /// {PGDN}
        /// {PGUP}
        /// {PRTSC}
        /// {RIGHT}
        /// {SCROLLLOCK}
        /// {TAB}
        /// {UP}
        /// {F1}
        /// {F2}
        /// {F3}
        /// {F4}
        /// {F5}
        /// {F6}
        /// {F7}
        /// {F8}
        /// {F9}
        /// {F10}
        /// {F11}
        /// {F12}
        /// {F13}
        /// {F14}
        /// {F15}
        /// {F16}
        /// 
        /// /// </summary>
        /// <param name="e">KeyEventArgs for the event</param>
        public override void KeyDown(KeyEventArgs e)
        {
            if (_Workbox == null) return;
            // PageDown moves the selection back and PageUp moves it forward.
            if (e.KeyCode == Keys.Next) Workbox.MoveSelection(-1);
            else if (e.KeyCode == Keys.Prior) Workbox.MoveSelection(+1);
        }

        /// <summary>
        /// Mouse dowm event
        /// </summary>
        /// <param name="e">Mouse Event Arg</param>
        public override void MouseDown(MouseEventArgs e)
        {
            base.MouseDown(e);
            if (e.Button != System.Windows.Forms.MouseButtons.Left) return;

            // Loading is refused while the workbox has an edit open, so the model is not changed
            // underneath it.
            if (Workbox.Editing)
            {
                Workbox.SetStatus(Properties.strResources.stEDEVYouAreCurrentlyEditingShort);
                return;
            }

            // Test if mouse hit a SPT hole
            BaseHole hole = null;
            // Owners with a node index pick the hole themselves; others fall back to a general
            // nearest-node search, which may return a node that is not a hole.
            SPCommon.INodeOwner nodeOwner = _Manager.EntityOwner as SPCommon.INodeOwner;

            if (nodeOwner != null)
            {
                hole = nodeOwner.FindNearestHole(_Manager.EditView, e.X, e.Y);
            }
            else
            {
                hole = SPCommon.SPLeadinTool.FindNearestNode(_Manager, e.X, e.Y, true, false) as BaseHole;
            }

            if (hole == null)
            {
                Workbox.SetStatus(Properties.strResources.stEDEVNoNodeSelected);
                QuateLio.SoundManager.PlaySound("ErrTie.WAV");
                return;
            }
            
            //
            // Determine what the user wants
            //
            RMISSelector selector = Workbox.SelectedProduct;

            if (selector == null)
            {
                Workbox.SetStatus(Properties.strResources.stEDEVNoProductSelected);
                QuateLio.SoundManager.PlaySound("ErrTie.WAV");
                return;
            }

            int delayNum = Workbox.CurrentSelected;
            // A negative value means no delay row is selected.
            if (delayNum < 0)
            {
                Workbox.SetStatus(Properties.strResources.stEDEVNoDelayNumSelected);
                QuateLio.SoundManager.PlaySound("ErrTie.WAV");
                return;
            }

            ExplResource primer = Workbox.SelectedPrimer;

            //
            // Work out if it's a up or down
            //
            AddModeResult result = AddModeResult.Ignore;
            // In reorder mode, clicks keep adding devices to the hole that started the sequence.
            // Any other hole ends the mode and the click does nothing.
            if (_ReorderMode)
            {
                // Make sure the user clicked on the orginal hole
                if (delayNum != (hole as SPTHole).EdevMajor)
                {
                    // Turn off re-order mode, because they've changed holes
                    _ReorderMode = false;
                    result = AddModeResult.Ignore;
                }
                else
                {
                    EdevManager.EnsureEdevInEachDeck(hole as SPTHole, selector, primer);
                    EdevManager.BasicLoadEdevInHole(hole as SPTHole, delayNum, _ReorderMinor);
                    // Each click in the sequence gets the next minor index, so devices stack in
                    // click order.
                    _ReorderMinor += 1;
                    _Manager.EntityOwner.Invalidate(SPInvalidationSet.INVLD_HOOKUP);
                    _Manager.EntityOwner.Invalidate(SPInvalidationSet.INVLD_TIMING);
                    _Manager.EntityOwner.RefreshViews();
                    hole.InvalidateDisplay();
                    result = AddModeResult.Success;
                }
            }
            else
            {
                // Decking mode: if this delay is already the hole's major delay, it is cleared so
                // the deck layout can be worked out later. Nothing is loaded on this click.
                if (EdevManager.DeckingMode)
                {
                    EdevTemplateRecord record = EdevManager.EdevTemplateArray[delayNum];
                    if (record.DelayNum == (hole as SPTHole).EdevMajor)
                    {
                        // remove it, we are now decking - work it out later
                        EdevManager.ClearDelayNum(delayNum);
                    }
                    result = AddModeResult.Ignore;
                }

                // Clicking a hole with its own current delay asks the user whether to reorder its
                // devices or fold it back to a single load.
                if (!EdevManager.DeckingMode && delayNum == (hole as SPTHole).EdevMajor)
                {
                    // Wants to do a single loading within a deck, load that deck into a single loading
                    // Play a neat sound asking them if they want to duplicate the deck or make it a single deck loading
                    SoundManager.PlaySound("MultiTie.wav");

                    switch (ExecuteEdevDuplicateDelay())
                    {
                        case 0:  // Reorder this hole
                            _ReorderMode = true;
                            _ReorderMinor = 0;
                            // Minor numbering continues after the hole's existing initiation
                            // points, so later clicks append rather than overwrite.
                            EdevManager.BasicLoadEdevInHole(hole as SPTHole, delayNum, _ReorderMinor);
                            _ReorderMinor += (hole as SPTHole).Loading.NumInitPoints;
                            _Manager.EntityOwner.Invalidate(SPInvalidationSet.INVLD_HOOKUP);
                            _Manager.EntityOwner.Invalidate(SPInvalidationSet.INVLD_TIMING);
                            _Manager.EntityOwner.RefreshViews();
                            hole.InvalidateDisplay();
                            result = AddModeResult.Success;
                            break;
                        case 1: // Create a single load
                            // remove it, we are now decking - work it out later
                            EdevManager.ClearDelayNum(delayNum);
                            _Manager.EntityOwner.Invalidate(SPInvalidationSet.INVLD_HOOKUP);
                            _Manager.EntityOwner.Invalidate(SPInvalidationSet.INVLD_TIMING);
                            _Manager.EntityOwner.RefreshViews();
                            hole.InvalidateDisplay();
                            break;
                        // A cancelled dialog changes nothing and plays no sound.
                        default:
                            break;
                    }
                }
                else
                {
                    // Always true here, because negative delays were rejected above, so the
                    // Failure branch below is never reached.
                    if (delayNum > -1)
                    {
                        EdevManager.LoadEdevInHole(hole as SPTHole, selector, primer, delayNum);
                        _Manager.EntityOwner.Invalidate(SPInvalidationSet.INVLD_HOOKUP);
                        _Manager.EntityOwner.Invalidate(SPInvalidationSet.INVLD_TIMING);
                        hole.InvalidateDisplay();
                        _Manager.EntityOwner.RefreshViews();
                        result = AddModeResult.Success;
                    }
                    else
                    {
                        result = AddModeResult.Failure;
                    }
                }
            }

            //
            // Manage UI notification
            //
            Workbox.SetQuantities();
            Workbox.SetMultipleDeckWarning();
            // The check runs after the load, so a load that pushes any delay past the product
            // limit is rolled back with Undo. This relies on the load having recorded an undo
            // step.
            double maxDelay = Workbox.SelectedProduct.XRID.ToUpper().Contains("EDEV II") ? MAX_TIME_EDEV_II : MAX_TIME_EDEV_I;
            if (result == AddModeResult.Success && EdevManager.HighestLoadedDelay > maxDelay)
            {
                _Manager.EntityOwner.UndoManager.Undo();
                result = AddModeResult.Failure;
                NotificationMgr.PostNotification(new NotificationInformError(String.Format(Properties.strResources.stEdevExceedMaxDelay, maxDelay)));
                _Manager.EntityOwner.Invalidate(SPInvalidationSet.INVLD_TIMING);
                _Manager.EntityOwner.RefreshViews();
            }
            if (result == AddModeResult.Success)
            {
                QuateLio.SoundManager.PlaySound("EndTie.wav");
            }
            else if (result == AddModeResult.Failure)
            {
                QuateLio.SoundManager.PlaySound("ErrTie.wav");
            }
        }
        int ExecuteEdevDuplicateDelay()
        {
            int option;
            // The dialog's option value is passed straight through: 0 means reorder, 1 means
            // single load, and anything else means no action.
            frmEdevDuplicateDelay.Execute(_Workbox, out option);
            return option;
        }
        #endregion overrides
    }



    /// <summary>
    /// Tool that shows the loading of a selected hole in a workbox.
    /// </summary>
    public class SPTLoadingTool : EVBaseSelectTool
    {
        #region Constructors and initialisation

        /// <summary>
        /// Constructor
        /// </summary>
        public SPTLoadingTool()
            : base()
        {
            _ToolName = Properties.strResources.stLoadingTool;
            _ToolHint = Properties.strResources.stLoadingToolHint;

            // The workbox shows only one hole at a time, so multiple selection is turned off.
            AllowMultipleSelect = false;
        }

        /// <summary>
        /// Constructor 2 - could be used to initialise the button used to activate this tool
        /// </summary>
        /// <param name="button">The button for which this tool is controlling</param>
        public SPTLoadingTool(DevExpress.XtraBars.BarButtonItem button)
            : base(button)
        {
            _ToolName = Properties.strResources.stLoadingTool;
            _ToolHint = Properties.strResources.stLoadingToolHint;

            AllowMultipleSelect = false;
        }

        /// <summary>
        /// A virtual member: when implemented, this is called when the user activated the tool
        /// </summary>
        public override void OnClick()
        {
            // Assumes the owner is an SPTBlast; for any other type the form gets null.
            _WorkBox = new Forms.frmLoadingTool(Manager.EntityOwner as SPTBlast, this);
            _WorkBox.Show(AppUtils.MainForm);
        }

       
        /// <summary>
        /// A virtual member: when implemented, this is called when the tool is closed.
        /// 
        /// Should include any functionality that must take place when the tool closes.
        /// </summary>
        public override void Closing()
        {
            // Clear the work box
            if (_WorkBox != null)
            {
                _WorkBox.Close();
                _WorkBox = null;
            }

            // Call the base class closing method
            base.Closing();
        }

        public override void OnSingleObjectSelect(BaseEntity entity)
        {
            base.OnSingleObjectSelect(entity);
            // Non-hole picks still go through base selection but leave the workbox unchanged.
            // Assumes OnClick has created the workbox.
            if (entity is BaseHole) _WorkBox.SelectHole(entity as BaseHole);
        }

        #endregion Constructors and initialisation

        #region Fields

        /// <summary>
        /// The Load Info workbox
        /// </summary>
        private frmLoadingTool _WorkBox = null;

        #endregion Fields

        #region Properties

        #endregion Properties
    }
}
