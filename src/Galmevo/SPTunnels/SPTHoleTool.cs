using System;
using System.Windows.Forms;

using DevExpress.XtraBars;

using Calnoza.WinForms;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Forms;
using Galmevo.CommonDesign;
using QuateLio;

namespace Galmevo.SPTunnels
{
    /// <summary>
    /// Interactive tool that drops drill holes on the plan view, one hole per left click, using the
    /// default properties chosen when the tool opens.
    /// </summary>
    public class SPTHoleTool : BaseTool
	{
		#region Fields

		/// <summary>
		/// Default hole properties from the properties dialog; null until OnClick runs, and each
		/// new hole is built from it.
		/// </summary>
		private SPTHoleDesignData _HoleData = null;
        protected BarButtonItem _mnuAddToRow;
	
		#endregion Fields

		#region Properties

		#endregion Properties


		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public SPTHoleTool() : base ()
		{
			// Tool Mode
			_ToolType = ToolMode.Design; 
			_ToolName = Properties.strResources.stHoleTool;
			_ToolHint = Properties.strResources.stHoleToolHint;
		}

		/// <summary>
		/// CSontructor 2 - could be used to initialise the button used to activate this tool
		/// </summary>
		/// <param name="button">The button for which this tool is controlling</param>
		public SPTHoleTool(BarButtonItem button) : base (button)
		{
			// Tool Mode
			_ToolType = ToolMode.Design; 
			_ToolName = Properties.strResources.stHoleTool;
			_ToolHint = Properties.strResources.stHoleToolHint;
		}

		#endregion Constructors

		#region overrides


        /// <summary>
        /// Overridable routine. Called by the editview when the cursor is to be displayed.
        /// </summary>
        public override Cursor Cursor
        {
            get
            {
                // A new cursor object is made from the embedded resource on every read of this
                // property.
                System.IO.Stream ms = new System.IO.MemoryStream(Properties.Resources.HoleTool);
                return new Cursor(ms);
            }
        }

		/// <summary>
		/// Builds the popup menu. Called when the user right clicks in the editview
		/// </summary>
		/// <param name="popup">the popup menu that is to be built up</param>
		public override void PopulatePopupMenu(PopupMenu popup)
		{
		
			popup.ClearLinks();

			// Each right click rebuilds the menu from scratch, so new items and handlers are
			// created every time.
			BarItem button = new BarButtonItem(_Manager._BarManager, Properties.strResources.stCloseTool);
			button.ItemClick += new ItemClickEventHandler(mnuClose_Click);
			popup.AddItem(button);

			// View Coords MenItem
			_mnuCoords = new BarCheckItem(_Manager._BarManager, false);
			_mnuCoords.Caption = Properties.strResources.stCoordsBox;
			_mnuCoords.ItemClick += new ItemClickEventHandler(mnuCoords_Click);
			popup.AddItem(_mnuCoords);
			
			// Hole Data MenuItem
			button = new BarButtonItem(_Manager._BarManager, Properties.strResources.stSetHoleProps);
			button.ItemClick += new ItemClickEventHandler(mnuData_Click);
			popup.AddItem(button);

            // Close
            button = new BarButtonItem(_Manager._BarManager, Properties.strResources.stCloseMenu);
			popup.AddItem(button);
		}

        public override void BeforePopup(PopupMenu menu)
        {
            // Assumes PopulatePopupMenu has already run; before that _mnuCoords is unassigned.
            _mnuCoords.Checked = _Manager.ShowCoordinates;
        }

        /// <summary>
        /// Handles the mouse down routine.
        /// </summary>
        /// <param name="e">The mouse event. The mouse down routine is always called as a result of a left mouse button press. So it won't effecr any other mouse buttons.</param>
        public override void MouseDown(MouseEventArgs e)
		{
			// we get called whenever there is a mouse down in the parent view
			if (e.Button == MouseButtons.Left)
			{
				//  For the Hole / SPtunnel Tool, all we do is AddMark to EditView								
				T3DVector coords = new T3DVector();
				// Snapping fills coords in place, so the hole lands on the snapped target rather
				// than the raw cursor point.
				SnapToTarget(e.Location, coords);				
				MarkPoint(coords);
			}
		}
		
		/// <summary>
		/// Overridable routine.  Called whenever the mouse reaches a minumum still period.
		/// </summary>
		/// <param name="e">The mouse event with the screen coordinates of the mouse in the tool window</param>
		public override void MouseStill(MouseEventArgs e)
		{
			// The view or owner can be missing while the tool is being set up or torn down, so
			// hover snapping is skipped then.
			if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
				return;
			base.MouseStill(e);
			SnapToTarget(e.Location);
		}

		/// <summary>
		/// Overridden MouseMove. 
		/// </summary>
		/// <param name="e">Event data passed on from parent</param>
		public override void MouseMove(MouseEventArgs e)
		{
			// Do Nothing
		}

		/// <summary>
		/// Overridden MouseUp. 
		/// </summary>
		/// <param name="e">Event data passed on from parent</param>
		public override void MouseUp(MouseEventArgs e)
		{
			// Do Nothing
		}

		/// <summary>
		/// Overridable routine.
		/// </summary>
		/// <param name="e">The event parameter with the coordinates of where the mouse was pressed/clicked.</param>
		public override void MouseClick(MouseEventArgs e)
		{
			// Do Nothing
		}

		public override void OnClick()
		{
			// Cleared so the dialog starts fresh on every activation instead of reusing the last
			// session's properties.
			_HoleData = null;

			// A cancelled dialog leaves no hole properties to work with, so the tool closes itself
			// at once.
			if (!frmDefaultSPTHoleProps.ExecuteTool(AppUtils.MainForm, ref _HoleData))
			{
				_Manager.CloseTool(this);
				return;
			}

			// Hole numbering restarts from the ID entered in the dialog.
			BlastContext.Context.SPDesignData.NextHoleID = _HoleData.HoleID;
			// Move the Mouse to the current window center
			T3DVector Coords = new T3DVector();

			// The mouse reference point is reset to the world point under screen (0,0). The
			// physical cursor position is saved and put back so this reset doesn't move the
			// pointer.
			_Manager.EditView.ScreenToWorld(0,0,Coords);
			System.Drawing.Point cursorPosition = System.Windows.Forms.Cursor.Position;
			_Manager.EditView.SetMouseRefPoint(Coords);
			System.Windows.Forms.Cursor.Position = cursorPosition;

			// Turn the holes layer on
			EnsureLayerVisible(2, true);
		}
	
		#endregion overrides



		/// <summary>
		/// Called when the set hole properties menu item has been selected
		/// </summary>
		/// <param name="sender">The menu item</param>
		/// <param name="e">The Click event parameter</param> 
		private void mnuData_Click(object sender, EventArgs e)
		{
			// The result is ignored; a cancel here keeps the current properties and leaves the
			// tool open.
			frmDefaultSPTHoleProps.ExecuteTool(AppUtils.MainForm, ref _HoleData);
		}



		/// <summary>
		/// The Corresponding eveoked behaviour for clicking a mark
		/// </summary>
		/// <param name="coords">3d World coords for stake position</param>
		public override void MarkPoint(T3DVector coords)
		{
			// Everything up to CommitTransaction forms one undo step, so a single undo removes the
			// whole hole.
			_Manager.EntityOwner.UndoManager.BeginTransaction(Properties.strResources.stAddHole);

			_Manager.EditView.SnapPointToGrid(coords);
			SPTHole newHole = new SPTHole(coords, _HoleData);

			// Takes the pending ID, then moves the counter on by one so the next click gets the
			// next hole ID.
			newHole.HoleID = BlastContext.Context.SPDesignData.NextHoleID;
			BlastContext.Context.SPDesignData.NextHoleID = BaseHole.ChangeHoleIDHole(BlastContext.Context.SPDesignData.NextHoleID, 1);
			// Add the entity
			newHole.Layer = _Manager.EntityOwner.LayerManager.LayerByID(2);
			_Manager.EntityOwner.AddEntity(newHole, false);
			// Drilling runs after the hole is added to the owner, so it works on an entity that
			// already belongs to the model.
			newHole.DrillHole();
			newHole.Invalidate(UndoOperation.UndoOperationType.Add);

			_Manager.EntityOwner.UndoManager.MarkForAddUndo(newHole);
			_Manager.EntityOwner.UndoManager.CommitTransaction();

			// The new hole becomes the reference point for relative coordinate display and the
			// next placement.
			_Manager.EditView.SetMouseRefPoint(coords);
			_Manager.EntityOwner.RefreshViews();
		}

    }
}
