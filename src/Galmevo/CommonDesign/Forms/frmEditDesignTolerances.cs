/*
 * Lets the user edit per-hole-type drilling tolerances in a grid and writes them back to a
 * HoleDesignDefaults object. Execute drives the whole flow. SetControls copies each hole type's
 * tolerances into a DesignTolerances row, converting lengths with UnitsMgr.Convert, and binds the
 * list to the grid, where the modal dialog edits those rows. Only on OK does GetControls convert
 * each row back with UnitsMgr.ConvertExternal into the same HoleDesignData objects, after which a
 * NotificationTolerancesUpdated is posted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuateLio;
using Galmevo.CommonDesign.Classes;
using Galmevo.WinForms;
using Galmevo.CommonDesign.Properties;
using Calnoza.WinForms;

namespace Galmevo.CommonDesign.Forms
{
	public partial class frmEditDesignTolerances : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
	{
		/// <summary>
		/// Grid data source; each row's HoleTypeNumber is its index in
		/// _HoleDesignDefaults.HoleTypes, which GetControls uses to find the item to update.
		/// </summary>
		private readonly List<DesignTolerances> _Tolerances = new List<DesignTolerances>();
		private UserInterfacePrefsMgr _UIPrefs;
		private HoleDesignDefaults _HoleDesignDefaults;

		/// <summary>
		/// Returns true only after OK, once holeDesignDefaults has been updated and the
		/// notification posted. On cancel it returns false, and since the grid edited separate
		/// DesignTolerances rows, holeDesignDefaults is unchanged.
		/// </summary>
		public static bool Execute(IWin32Window parent, HoleDesignDefaults holeDesignDefaults)
		{
			using (frmEditDesignTolerances dlg = new frmEditDesignTolerances())
			{
				dlg.SetControls(holeDesignDefaults);
				if (dlg.ShowDialog(parent) == DialogResult.OK)
				{
					dlg.GetControls();
					NotificationMgr.PostNotification(new NotificationTolerancesUpdated());
					return true;
				}
				else
					return false;
			}
		}

		public frmEditDesignTolerances()
		{
			InitializeComponent();

			_UIPrefs = new UserInterfacePrefsMgr(this);
		}

		private void SetControls(HoleDesignDefaults holeDesignDefaults)
		{
			_HoleDesignDefaults = holeDesignDefaults;

			// convert HoleDesignDefaults to Tolerances
			_Tolerances.Clear();
			// i counts in step with the foreach, so the first hole type gets 0, the second 1, and
			// so on. The HoleTypes order must therefore stay the same until GetControls reads it
			// back.
			int i = 0;
			foreach (HoleDesignData data in holeDesignDefaults.HoleTypes)
			{
				// A null tolerance stays null instead of being converted; WetState has no null
				// check and is always converted.
				_Tolerances.Add(new DesignTolerances { HoleTypeNumber = i, HoleTypeName = data.Name, 
					Backfill = data.BackfillTolerance == null ? (double?)null : UnitsMgr.Convert(data.BackfillTolerance.Value, UnitType.Length),
					Redrill = data.RedrillTolerance == null ? (double?)null : UnitsMgr.Convert(data.RedrillTolerance.Value, UnitType.Length),
					CollarXY = data.CollarXYTolerance == null ? (double?)null : UnitsMgr.Convert(data.CollarXYTolerance.Value, UnitType.Length),
					Overdrill = data.OverdrillTolerance == null ? (double?)null : UnitsMgr.Convert(data.OverdrillTolerance.Value, UnitType.Length),
					Underdrill = data.UnderdrillTolerance == null ? (double?)null : UnitsMgr.Convert(data.UnderdrillTolerance.Value, UnitType.Length),
					WetState = UnitsMgr.Convert(data.WetStateTolerance, UnitType.Length)
				});
				i++;
			}

			gridTolerances.DataSource = _Tolerances;
		}

		private void GetControls()
		{
			// Writes into the existing HoleDesignData objects rather than replacing them, so any
			// holder of holeDesignDefaults sees the new values.
			foreach (DesignTolerances tol in _Tolerances)
			{
				HoleDesignData data = _HoleDesignDefaults.HoleTypes[tol.HoleTypeNumber];
				data.BackfillTolerance = tol.Backfill == null ? (double?)null : UnitsMgr.ConvertExternal(tol.Backfill.Value, UnitType.Length);
				data.RedrillTolerance = tol.Redrill == null ? (double?)null : UnitsMgr.ConvertExternal(tol.Redrill.Value, UnitType.Length);
				data.CollarXYTolerance = tol.CollarXY == null ? (double?)null : UnitsMgr.ConvertExternal(tol.CollarXY.Value, UnitType.Length);
				data.OverdrillTolerance = tol.Overdrill == null ? (double?)null : UnitsMgr.ConvertExternal(tol.Overdrill.Value, UnitType.Length);
				data.UnderdrillTolerance = tol.Underdrill == null ? (double?)null : UnitsMgr.ConvertExternal(tol.Underdrill.Value, UnitType.Length);
				data.WetStateTolerance = UnitsMgr.ConvertExternal(tol.WetState, UnitType.Length);
			}
		}

		private void SetUnits() 
		{
			UnitType holeLengthUnits = UnitType.Length;

			// Each caption ends with the unit string for UnitType.Length, the same unit type used
			// for the conversions in SetControls and GetControls.
			gridColumnBackfill.Caption = StrResources.stBackFill + " (" + UnitsMgr.UnitStr(holeLengthUnits) + ")";
			gridColumnRedrill.Caption = StrResources.stRedrill + " (" + UnitsMgr.UnitStr(holeLengthUnits) + ")";
			gridColumnOverdrill.Caption = StrResources.stOverdrill + " (" + UnitsMgr.UnitStr(holeLengthUnits) + ")";
			gridColumnUnderdrill.Caption = StrResources.stUnderdrill + " (" + UnitsMgr.UnitStr(holeLengthUnits) + ")";
			gridColumnWetState.Caption = StrResources.stWetState + " (" + UnitsMgr.UnitStr(holeLengthUnits) + ")";
			gridColumnCollarXY.Caption = StrResources.stCollarXY + " (" + UnitsMgr.UnitStr(holeLengthUnits) + ")";
		}

        private void gridView1_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {

        }

        private void frmEditDesignTolerances_Load(object sender, EventArgs e)
		{
			// Restores the saved position and size; FormClosing saves them again whichever button
			// closes the dialog.
			_UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
			UIEditControlsMgr.SetUIEditors(this);
			SetUnits();
		}

		private void frmEditDesignTolerances_FormClosing(object sender, FormClosingEventArgs e)
		{
			_UIPrefs.Save();
		}

        #region IFormTranslationCheck
        public int GetNumTranslationViews()
		{
			// One translation view: ShowTranslationView ignores its argument and just shows the
			// form.
			return 1;
		}

		public void ShowTranslationView(int view)
		{
			Show();
		}
		#endregion

	}
}
