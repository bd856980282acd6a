namespace Galmevo.SPTunnels.Forms
{
	#region NameSpaces

	using DevExpress.XtraEditors;
	using Galmevo.CommonDesign;
	using Galmevo.EVLibrary;
	using Galmevo.EVLibrary.Forms;
	using Galmevo.SPCommon;
	using Galmevo.SPTunnels.Entities;
	using Galmevo.SPTunnels.Properties;
	using QuateLio;
	using static QuateLio.UndoOperation;
	using Galmevo.WinForms;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using Calnoza.WinForms;

	#endregion

	/// <summary>
	/// Dialog for editing the name and end coordinates of baselines.
	/// </summary>
	public partial class frmEditBaselineDlg : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
	{
		/// <summary>
		/// Stays true until Load has filled the controls.
		/// </summary>
		private bool _Setup = true;					// Are we setting up?
		private UserInterfacePrefsMgr _UIPrefs;		// Current UI prefs
		/// <summary>
		/// True shows the start-coordinate editor, false the end one.
		/// </summary>
		private bool _EditLeft = true;

		/// <summary>
		/// Only the first entity sets the name and displayed coordinates; the rest are compared
		/// against it.
		/// </summary>
		private List<BaseEntity> _Entities;

		/// <summary>
		/// static method to run dialog and return result.
		/// </summary>
		/// <param name="parent">Parent window</param>
		/// <param name="owner">IEntityOwner owning these.</param>
		/// <param name="entities">List of entities to edit.</param>
		/// <returns>True if user hit ok, false if cancel.</returns>
		public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> entities)
		{
			using (frmEditBaselineDlg dlg = new frmEditBaselineDlg())
			{
				dlg._Entities = entities;

				if (dlg.ShowDialog(parent) == DialogResult.OK)
				{
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public frmEditBaselineDlg()
		{
			InitializeComponent();
			_UIPrefs = new UserInterfacePrefsMgr(this);
		}

		//-----------------------------------------------------------------------
		// Event handlers
		//-----------------------------------------------------------------------
		#region Event Handlers

		private void frmEditBaselineDlg_Load(object sender, EventArgs e)
		{
            _UIPrefs.RememberForm(UserInterfacePrefsMgr.FIXED_SIZE);
            UIEditControlsMgr.SetUIEditors(this);

            // Without entities the controls stay at their designer defaults, as when the form is
            // only shown for a translation check.
            if (_Entities != null)
            {
                SetControlData();
                SetControlState();
            }

			_Setup = false;
		}

		private void frmEditBaselineDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
			// With no entities there is nothing to validate or write back, and prefs are not saved
			// either.
			if (_Entities == null)
			{
				return;
			}

			_UIPrefs.Save();

			if (this.DialogResult == DialogResult.OK)
			{
				// Name is only enabled for a single baseline, so a group can be accepted without a
				// name check.
				if (editName.Enabled && editName.Text.Trim().Length == 0)
				{				// Don't allow blank names... bad bad bad bad !!!!
					editName.Focus();		// Put the cursor in the field
					// Cancelling the close keeps the dialog open so the name can be corrected.
					e.Cancel = true;
					
                    MessageBoxEnh.Show(strResources.stBadBaselineName);
					return;
				}

				// Cancel skips this, so a cancelled dialog writes nothing, though changes already
				// applied stay in place.
				UpdateEntities();
			}
		}


		/// <summary>
		/// Gets number of specialized views
		/// </summary>
		/// <returns>Returns number of special translation views</returns>
		public int GetNumTranslationViews()
		{
            return 1;
		}

		/// <summary>
		/// Reveals one of the special views for translation check
		/// </summary>
		/// <param name="view">Which view - 0 to numviews -1</param>
		public void ShowTranslationView(int view)
		{
			this.Show();
		}

		private void btnApply_Click(object sender, EventArgs e)
		{
			// Apply needs an owner on the first entity to refresh views; without one nothing is
			// written.
			if (_Entities.Count > 0 && _Entities[0].Owner != null)
			{
				if (editName.Enabled && editName.Text.Trim().Length == 0)
				{				// Don't allow blank names... bad bad bad bad !!!!
					editName.Focus();		// Put the cursor in the field
					MessageBoxEnh.Show(strResources.stBadBaselineName);
					return;
				}

				// Apply may run several times before OK; OK then writes the same values again.
				UpdateEntities();

				_Entities[0].Owner.RefreshViews();
			}
		}

		private void chkRelabel_CheckedChanged(object sender, EventArgs e)
		{
			SetControlState();
		}

		private void chkAllowMoves_CheckedChanged(object sender, EventArgs e)
		{
			SetControlState();
		}

		private void btnLeft_Click(object sender, EventArgs e)
		{
			_EditLeft = true;
			SetControlState();
		}

		private void btnRight_Click(object sender, EventArgs e)
		{
			_EditLeft = false;
			SetControlState();
		}

		#endregion   
		/// <summary>
		/// Fill in control from data
		/// </summary>
		private void SetControlData()
		{
			// Undo snapshots are taken only when the first entity is an SPTBaseline.
			if (_Entities == null || _Entities.Count < 1 ||	!(_Entities[0] is SPTBaseline))
			{
				return;
			}

			// Create undo snapshot
			foreach (BaseEntity baseline in _Entities)
			{
				// Flags are cleared for every baseline before any snapshot, so each one takes a
				// fresh snapshot.
				if (baseline is BaseBaseline)
				{
					(baseline as BaseBaseline).ClearUndoSnapShotFlags();
				}
			}

			foreach (BaseEntity baseline in _Entities)
			{
				if (baseline is BaseBaseline)
				{
					(baseline as BaseBaseline).TakeUndoSnapShot(0);
				}
			}

			SPTBaseline bl = _Entities[0] as SPTBaseline;
			editName.Text = bl.ID;

			SetupCoords();
		}

		/// <summary>
		/// Set UI state
		/// </summary>
		private void SetControlState()
		{
			if (_EditLeft)
			{
				labWhichEnd.Text = strResources.stEditLeftMarker;
				startCoordsEdit.Visible = true;
				endCoordsEdit.Visible = false;
			}
			else
			{
				labWhichEnd.Text = strResources.stEditRightMarker;
				startCoordsEdit.Visible = false;
				endCoordsEdit.Visible = true;
			}

			// Allow editing of name only for a single baseline
			if (_Entities.Count == 1)
			{
				this.Text = strResources.stEditBaseline;
				editName.Enabled = true;
				labelControl1.Enabled = true;
			}
			else
			{
				this.Text = strResources.stEditGroupBaselines;
				editName.Enabled = false;
				labelControl1.Enabled = false;

				// For a group both coordinate editors stay enabled, so group coordinates can be
				// changed here.
				startCoordsEdit.Enabled = true;
				endCoordsEdit.Enabled = true;
			}
		}

		private void SetupCoords()
		{
			if (_Entities.Count < 1 || !(_Entities[0] is SPTBaseline))
			{
				return;
			}

			// Saves and restores the flag so a call during Load does not end setup early.
			Boolean oldSetup = _Setup;
			_Setup = true; // No changes when how to display

			SPTBaseline bl = _Entities[0] as SPTBaseline;
			startCoordsEdit.X = bl.StartCoords.X;
			startCoordsEdit.Y = bl.StartCoords.Y;
			startCoordsEdit.Z = bl.StartCoords.Z;

			T3DVector coords = bl.StartCoords;

			startCoordsEdit.editX.Mixed = false;
			startCoordsEdit.editY.Mixed = false;
			startCoordsEdit.editZ.Mixed = false;

			// Every entity is cast to SPTBaseline here; a non-baseline in the list would throw.
			foreach (BaseEntity ge in _Entities)
			{
				T3DVector testCoords = (ge as SPTBaseline).StartCoords;

				// Differences up to 0.001 count as equal, e.g. 10.0004 against 10.0 is not mixed,
				// 10.002 is.
				if (Math.Abs(testCoords.X - coords.X) > 0.001)
				{
					startCoordsEdit.editX.Mixed = true;
				}

				if (Math.Abs(testCoords.Y - coords.Y) > 0.001)
				{
					startCoordsEdit.editY.Mixed = true;
				}

				if (Math.Abs(testCoords.Z - coords.Z) > 0.001)
				{
					startCoordsEdit.editZ.Mixed = true;
				}
			}

			endCoordsEdit.X = bl.EndCoords.X;
			endCoordsEdit.Y = bl.EndCoords.Y;
			endCoordsEdit.Z = bl.EndCoords.Z;
			coords = bl.EndCoords;

			endCoordsEdit.editX.Mixed = false;
			endCoordsEdit.editY.Mixed = false;
			endCoordsEdit.editZ.Mixed = false;

			foreach (BaseEntity ge in _Entities)
			{
				T3DVector testCoords = (ge as SPTBaseline).EndCoords;

				if (Math.Abs(testCoords.X - coords.X) > 0.001)
				{
					endCoordsEdit.editX.Mixed = true;
				}

				if (Math.Abs(testCoords.Y - coords.Y) > 0.001)
				{
					endCoordsEdit.editY.Mixed = true;
				}

				if (Math.Abs(testCoords.Z - coords.Z) > 0.001)
				{
					endCoordsEdit.editZ.Mixed = true;
				}
			}

			_Setup = oldSetup;
		}

		/// <summary>
		/// Get data and put into entities.
		/// </summary>
		private void UpdateEntities()
		{
			if (_Entities.Count == 1)
			{
				// The notification is posted only when the name actually changes.
				if ((_Entities[0] as SPTBaseline).ID != editName.Text)
				{
					NotificationMgr.PostNotification(new NotifyBaselineOrMonitorChanged());
				}
				(_Entities[0] as SPTBaseline).ID = editName.Text;
			}

			foreach (var ent in _Entities)
			{
				SPTBaseline baseline = ent as SPTBaseline;
				if (baseline != null)
				{
					// Mixed axes are left alone so each baseline keeps its own value; only agreed
					// axes are overwritten with the edited value.
					if (!startCoordsEdit.editX.Mixed)
					{
						baseline.StartCoords.X = startCoordsEdit.X;
					}

					if (!startCoordsEdit.editY.Mixed)
					{
						baseline.StartCoords.Y = startCoordsEdit.Y;
					}

					if (!startCoordsEdit.editZ.Mixed)
					{
						baseline.StartCoords.Z = startCoordsEdit.Z;
					}

					if (!endCoordsEdit.editX.Mixed)
					{
						baseline.EndCoords.X = endCoordsEdit.X;
					}

					if (!endCoordsEdit.editY.Mixed)
					{
						baseline.EndCoords.Y = endCoordsEdit.Y;
					}

					if (!endCoordsEdit.editZ.Mixed)
					{
						baseline.EndCoords.Z = endCoordsEdit.Z;
					}

					// Marks the baseline changed and ties the edit to the undo snapshot taken on
					// load.
					baseline.Invalidate(UndoOperationType.Edit);
				}
			}
		}
	}
}
