/*
 * Shows a modal dialog that edits one SPTHoleDesignData held in _HoleData, which starts either
 * empty or cloned from the caller's hole. Load lists the hole types from the blast context and
 * fills the controls through SetControls. When the result is OK, FormClosing converts the control
 * values from display units and writes them back to _HoleData. Execute and ExecuteTool then copy
 * the result out to the caller as a clone.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using QuateLio;
using Galmevo.WinForms;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Properties;
using Calnoza.WinForms;
using Calnoza.Utils;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Controls;
using Galmevo.CommonDesign.Forms;
using Galmevo.EVLibrary;
using GalmevoWinForms = Galmevo.WinForms.UIEditControlsMgr;

namespace Galmevo.SPTunnels.Forms
{
	public partial class frmDefaultSPTHoleProps : XtraForm, IFormTranslationCheck
	{
		private UserInterfacePrefsMgr _UIPrefs;

		/// <summary>
		/// On OK, creates a new hole cloned from the dialog's data and marks its loading as a
		/// template; on cancel, sets holeData to null and returns false.
		/// </summary>
		public static bool Execute(IWin32Window owner, out SPTHoleDesignData holeData)
		{
			using (var frm = new frmDefaultSPTHoleProps())
			{
				if (frm.ShowDialog(owner) == DialogResult.OK)
				{
					holeData = new SPTHoleDesignData();
					holeData.AssignData(frm._HoleData, UndoManager.AssignDataType.Clone);
					holeData.Loading.LoadingType = HoleLoadingType.Template;

					return true;
				}

				holeData = null;

				return false;
			}
		}

		/// <summary>
		/// Edits an existing hole when holeData is non-null and creates one when it is null; on
		/// cancel, holeData is left as it was passed in.
		/// </summary>
		public static bool ExecuteTool(IWin32Window owner, ref SPTHoleDesignData holeData)
		{
			using (var frm = new frmDefaultSPTHoleProps())
			{
				if (holeData != null)
				{
					frm._HoleData.AssignData(holeData, UndoManager.AssignDataType.Clone);
					frm._HoleData.Loading.LoadingType = HoleLoadingType.Template;
					// With _Edit set, Load selects the hole's own type, and any later hole type
					// selection is ignored.
					frm._Edit = true;
				}

				if (frm.ShowDialog(owner) == DialogResult.OK)
				{
					if (holeData == null)
					{
						holeData = new SPTHoleDesignData();
					}


					// Overwrites the caller's object in place with a clone of the edited data.
					holeData.AssignData(frm._HoleData, UndoManager.AssignDataType.Clone);

					return true;
				}

				return false;
			}
		}

		public frmDefaultSPTHoleProps()
		{
			InitializeComponent();

			_UIPrefs = new UserInterfacePrefsMgr(this);
		}

		private SPTHoleDesignData _HoleData = new SPTHoleDesignData();
		private int _HoleType;
		/// <summary>
		/// True while controls are filled from code, so editLength_EditValueChanged ignores those
		/// changes until Load clears the flag.
		/// </summary>
		private bool _SetUp = true;
		private bool _Edit;		

		private void frmDefaultHoleProps_Load(object sender, EventArgs e)
		{
			// Without a blast context nothing is set up, and FormClosing likewise skips saving.
			if (BlastContext.Context == null)
			{
				return;
			}

			_UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);

			// _HoleType is registered with the preferences manager, which FormClosing saves. The
			// check below resets any value outside 0 to NUM_HOLE_TYPES - 1 to 0; for example, -1
			// becomes 0.
			_UIPrefs.RememberProperty(this, nameof(_HoleType));

			GalmevoWinForms.SetUIEditors(this);

			// In horizontal/vertical mode both labels are relabelled, and both spin editors take
			// the BEARING editor setup instead of the one from their own tags.
			if (SPTUserSettings.User_DisplayAnglesHorizontalVertical)
			{
				labelAngle.Text = strResources.stHoleLegendHorizontalAngle;
				labelBearing.Text = strResources.stHoleLegendVerticalAngle;

				GalmevoWinForms.SetUIEditor("BEARING", editAngle);
				GalmevoWinForms.SetUIEditor("BEARING", editBearing);
			}

			editDrillDiameter.EditValue = UnitsMgr.Convert(_HoleData.Diameter, UnitType.Diameter);
			// Keeps the loading's diameter equal to the hole's diameter.
			_HoleData.Loading.Diameter = _HoleData.Diameter;

			for (int i = 0; i < ucSPTHoleTypesPrefs.NUM_HOLE_TYPES; i++)
			{
				cbxHoleType.Properties.Items.Add((BlastContext.Context as Classes.IBaseTunnelOwner).SPTHoleTypeNames(i));
			}

			if ((_HoleType < 0) || (_HoleType >= ucSPTHoleTypesPrefs.NUM_HOLE_TYPES))
			{
				_HoleType = 0;
			}

			if (!_Edit)
			{
				// Setting SelectedIndex can raise cbxHoleType_SelectedIndexChanged, which runs
				// SetControls before the explicit call below.
				cbxHoleType.SelectedIndex =_HoleType;
			}
			else
			{
				cbxHoleType.SelectedIndex = _HoleData.HoleType;
			}

			SetControls();

			_SetUp = false;

			labUnitLength.Text = UnitsMgr.UnitStr(UnitType.Length);
			labelUnitDiameter.Text = UnitsMgr.UnitStr(UnitType.Diameter);
		}

		private void frmDefaultHoleProps_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (BlastContext.Context == null)
			{
				return;
			}

			if (DialogResult == DialogResult.OK)
			{
				_HoleData.HoleID = editHoleID.Text;
				// Each value is converted from display units back to internal units before it is
				// stored.
				_HoleData.Length = UnitsMgr.ConvertExternal((double)editLength.Value, UnitType.Length);

				if (SPTUserSettings.User_DisplayAnglesHorizontalVertical)
				{
					_HoleData.SetAngles(UnitsMgr.ConvertExternal((double)editAngle.Value, UnitType.DrillAngle),
						                UnitsMgr.ConvertExternal((double)editBearing.Value, UnitType.Bearing));
				}
				else
				{
					_HoleData.Angle = UnitsMgr.ConvertExternal((double)editAngle.Value, UnitType.DrillAngle);
					_HoleData.Bearing = UnitsMgr.ConvertExternal((double)editBearing.Value, UnitType.Bearing);
				}

				_HoleData.Diameter = UnitsMgr.ConvertExternal((double)editDrillDiameter.Value, UnitType.Diameter);
				_HoleData.HoleType = cbxHoleType.SelectedIndex;

				_HoleData.DrillMethod = (checkDrillLength.Checked) ? DrillingMethodType.DrillToLength : DrillingMethodType.DrillMaxAdvance;
			

				// A drill-to-length hole longer than the blast's MaxDrillLength keeps the dialog
				// open; returning here also skips saving preferences.
				if ((checkDrillLength.Checked) && (_HoleData.Length > BlastContext.Context.BlastHeader.MaxDrillLength))
				{
					MessageBoxEnh.Show(strResources.stDrillLengthTooLong);
					e.Cancel = true;
					return;
				}
				
			}

			_UIPrefs.Save(); 
		}

		private void SetControls()
		{
			// Raised so that the value changes below do not reach editLength_EditValueChanged; it
			// is cleared on exit.
			_SetUp = true;

			if (SPTUserSettings.User_DisplayAnglesHorizontalVertical)
			{
				editAngle.Value = Convert.ToDecimal(UnitsMgr.Convert(_HoleData.HorizontalAngle, UnitType.DrillAngle));
				editBearing.Value = Convert.ToDecimal(UnitsMgr.Convert(_HoleData.VerticalAngle, UnitType.Bearing));
			}
			else
			{
				editAngle.Value = Convert.ToDecimal(UnitsMgr.Convert(_HoleData.Angle, UnitType.DrillAngle));
				editBearing.Value = Convert.ToDecimal(UnitsMgr.Convert(_HoleData.Bearing, UnitType.Bearing));
			}

			editLength.Value = Convert.ToDecimal(UnitsMgr.Convert(_HoleData.Length, UnitType.Length));

			loadingChart.Loading = _HoleData.Loading;
			labTemplateName.Text = _HoleData.Loading.TemplateName;

			// The hole ID is replaced with the design's next ID on every call, including when an
			// existing hole is being edited.
			editHoleID.Text = BlastContext.Context.SPDesignData.NextHoleID;

			loadingChart.Refresh();

			UpdateEnableState();

			_SetUp = false;
		}

		private void btnEditLoading_Click(object sender, EventArgs e)
		{
			// Builds the option flags passed to frmEditLoadingDlg, adding more when the advanced
			// loading rules or horizons features are enabled.
			int options = 96;

			if (SPFeatures.AdvLoadingRules)
			{
				options |= 256;
			}

			if (SPFeatures.UseHorizons)
			{
				options |= 2 | 128 | 256;
			}

			frmEditLoadingDlg.Execute(this, _HoleData.Loading, options, null, null, null);
			loadingChart.Refresh();
		}

		private void cbxHoleType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((cbxHoleType.SelectedIndex == -1) || (_Edit))
			{
				return;
			}

			_HoleType = cbxHoleType.SelectedIndex;

			SetControls();
			// SetControls suppressed the length handler, so the loading's length is synced from
			// the editor here.
			_HoleData.Loading.Length = UnitsMgr.ConvertExternal(Convert.ToDouble(editLength.Value), UnitType.Length);
			loadingChart.Refresh();
		}

		private void UpdateEnableState()
		{
			// The length editor and its labels are usable only when drilling to length is chosen.
			labelControl5.Enabled = checkDrillLength.Checked;
			editLength.Enabled = checkDrillLength.Checked;
			labUnitLength.Enabled = checkDrillLength.Checked;
		}

		private void editLength_EditValueChanged(object sender, EventArgs e)
		{
			if (_SetUp)
			{
				return;
			}

			_HoleData.Loading.Length = UnitsMgr.ConvertExternal(Convert.ToDouble(editLength.Value), UnitType.Length);
			loadingChart.Refresh();
		}

		#region IFormTranslationCheck Members

		/// <summary>
		/// Offers one translation view; ShowTranslationView ignores its index and just shows the
		/// form.
		/// </summary>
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

		Point IFormTranslationCheck.Location {
			get { return Location; }
			set { Location = value; }
		}

		#endregion

		private void editAngle_EditValueChanged(object sender, EventArgs e)
		{

		}

		private void checkDrillMaxAdvance_CheckedChanged(object sender, EventArgs e)
		{
			UpdateEnableState();
		}

		private void checkDrillLength_CheckedChanged(object sender, EventArgs e)
		{
			UpdateEnableState();
		}
	}
}
