using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.RMLibrary.Classes;
using Galmevo.RMLibrary.Properties;
using SHOTPlus.Services;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Galmevo.RMLibrary.Forms
{
	public partial class frmSwapProducts : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
	{
		private UserInterfacePrefsMgr _UIPrefs;
		private int _RulesType;
		private WebGenType _WebGenType;
		private RMPickListMgr _PickListMgr;
		private PickList _FromPick;
		private PickList _ToPick;

		/// <summary>
		/// Executes swap products dialog
		/// </summary>
		/// <param name="parent">Parent form</param>
		/// <param name="fromRID">Holds the from RID on exit</param>
		/// <param name="toRID">Holds the to RID on exit</param>
		/// <param name="allRules">True (on exit) if the product is being swapped for all rules</param>
		/// <param name="rulesType">The rules type to swap -1 for any explosive, 0 for primers, 1 for inhole, 2 for ebs and 3 for surface</param>
		/// <returns>True if user clicked OK</returns>
		public static bool Execute(IWin32Window parent, RMPickListMgr pickListMgr,
			out string fromRID, out string toRID, out bool allRules, int rulesType, WebGenType webGenType)
		{
			// The out values are only read from the combo boxes after FormClosing has checked that
			// both have a selection and that they differ, so the casts on the OK path have an item
			// to read.
			using (var frm = new frmSwapProducts())
			{
				frm._PickListMgr = pickListMgr;
				frm._RulesType = rulesType;
				frm._WebGenType = webGenType;

				// Out parameters are cleared first so a cancelled dialog always returns null RIDs
				// and allRules false.
				fromRID = null;
				toRID = null;
				allRules = false;

				if (frm.ShowDialog(parent) == DialogResult.OK)
				{
					fromRID = (frm.cbxFromResource.SelectedItem as PickListItem).XRID;
					toRID = (frm.cbxToResource.SelectedItem as PickListItem).XRID;
					allRules = frm.chkAll.Checked;
					return true;
				}
				else
					return false;
			}
		}

		public frmSwapProducts()
		{
			InitializeComponent();
			_UIPrefs = new UserInterfacePrefsMgr(this);
		}

		private void frmSwapProducts_Load(object sender, EventArgs e)
		{
			_UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);

			// For any explosive (-1) the second type entry is dropped. Otherwise the first entry is
			// relabelled. Either way the first entry is selected, which also fires SetupLists
			// through SelectedIndexChanged before the explicit call below.
			if (_RulesType == -1)
			{
				cbxType.Properties.Items.RemoveAt(1);	// remove initiation
				cbxType.SelectedIndex = 0;
			}
			else
			{
				cbxType.Properties.Items[0] = StrResources.stPrimers;
				cbxType.Text = StrResources.stPrimers;
			}
			SetupLists();
		}

		private void frmSwapProducts_Shown(object sender, EventArgs e)
		{
			AnalyticsService.Instance.TrackFormView(this);
		}

		private void SetupLists()
		{
			// The branch depends on both the selected type entry and the rules type. Positive
			// rules types with the first entry selected list primers, as does zero; negative list
			// any explosive.
			if (cbxType.SelectedIndex == 0)
			{
				if (_RulesType >= 0) // products
				{
					_FromPick = _PickListMgr.GetPickList(RMPickListMgr.GetPrimers, false, false);
					_ToPick = _PickListMgr.GetPickList(RMPickListMgr.GetPrimers, false, false);
				}
				else // primers
				{
					_FromPick = _PickListMgr.GetPickList(RMPickListMgr.GetAnyExpl, false, false);
					_ToPick = _PickListMgr.GetPickList(RMPickListMgr.GetAnyExpl, false, false);
				}
			}
			else if (_RulesType == 1) // inholes
			{
				_FromPick = _PickListMgr.GetPickList(RMPickListMgr.GetInhole | RMPickListMgr.GetAnyPyro | RMPickListMgr.GetNoPackages, false, false);
				_ToPick = _PickListMgr.GetPickList(RMPickListMgr.GetInhole | RMPickListMgr.GetAnyPyro | RMPickListMgr.GetNoPackages, false, false);
			}
			else if (_RulesType == 2) // ebs
			{
				_FromPick = _PickListMgr.GetPickList(RMPickListMgr.GetEBS | RMPickListMgr.GetNoPackages, false, false);
				_ToPick = _PickListMgr.GetPickList(RMPickListMgr.GetEBS | RMPickListMgr.GetNoPackages, false, false);
			}
			else if (_RulesType == 3) // wireless surface
			{
				// Both lists come from the same query and the same filter, so equal indexes in the
				// two combo boxes always mean the same product.
				_FromPick = _PickListMgr.GetPickList(RMPickListMgr.GetAnyIS | RMPickListMgr.GetNoPackages, true, false);

				// For a given generation, an item is kept if its name matches that generation's
				// initiator or its SubType names that family. Any other generation value leaves
				// the list unfiltered.
				if (_WebGenType == WebGenType.WebGen100)
				{
					_FromPick.Items.RemoveAll(x => !Classes.WirelessResources.WirelessInitiatorIs100(x.Name) && x.SubType != EBSFamily.WebGen100.ToString());
				}
				else if (_WebGenType == WebGenType.WebGen200)
				{
					_FromPick.Items.RemoveAll(x => !Classes.WirelessResources.WirelessInitiatorIs200(x.Name) && x.SubType != EBSFamily.WebGen200.ToString());
				}
				_ToPick = _PickListMgr.GetPickList(RMPickListMgr.GetAnyIS | RMPickListMgr.GetNoPackages, true, false);

				if (_WebGenType == WebGenType.WebGen100)
				{
					_ToPick.Items.RemoveAll(x =>!Classes.WirelessResources.WirelessInitiatorIs100(x.Name) && x.SubType != EBSFamily.WebGen100.ToString());
				}
				else if (_WebGenType == WebGenType.WebGen200)
				{
					_ToPick.Items.RemoveAll(x => !Classes.WirelessResources.WirelessInitiatorIs200(x.Name) && x.SubType != EBSFamily.WebGen200.ToString());
				}

			}
			else
			{
				_FromPick = _PickListMgr.GetPickList(RMPickListMgr.GetAnyIS | RMPickListMgr.GetInhole | RMPickListMgr.GetNoPackages, false, false);
				_ToPick = _PickListMgr.GetPickList(RMPickListMgr.GetAnyIS | RMPickListMgr.GetInhole | RMPickListMgr.GetNoPackages, false, false);
			}

			_FromPick.FillList(cbxFromResource.Properties.Items);
			_ToPick.FillList(cbxToResource.Properties.Items);
			// Nothing is preselected, so the user has to choose both products explicitly.
			// Reloading on a type change also clears any earlier choice.
			cbxFromResource.SelectedIndex = -1;
			cbxToResource.SelectedIndex = -1;
		}

		private void frmSwapProducts_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Cancel closes without validation and without saving the window preferences.
			if (this.DialogResult == DialogResult.Cancel)
				return;

			if (cbxFromResource.SelectedIndex == -1)
			{
				XtraMessageBox.Show("You must pick a \"from\" product");
				e.Cancel = true;
				return;
			}
			if (cbxToResource.SelectedIndex == -1)
			{
				XtraMessageBox.Show("You must pick a \"to\" product");
				e.Cancel = true;
				return;
			}
			// Comparing indexes rather than RIDs relies on both lists being filled identically in
			// SetupLists.
			if (cbxFromResource.SelectedIndex == cbxToResource.SelectedIndex)
			{
				XtraMessageBox.Show("You cannot swap a product to itself");
				e.Cancel = true;
				return;
			}

			string fromRID = (cbxFromResource.SelectedItem as PickListItem).XRID;
			string toRID = (cbxToResource.SelectedItem as PickListItem).XRID;

			// The form location and size are saved only when the swap is accepted.
			_UIPrefs.Save();
		}

		private void cbxType_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetupLists();
		}

		#region IFormTranslationCheck Members

		public int GetNumTranslationViews()
		{
			return 1;
		}

		public void ShowTranslationView(int view)
		{
		}

		#endregion

		#region IFormTranslationCheck Members

		void Calnoza.WinForms.IFormTranslationCheck.Hide()
		{
			base.Hide();
		}

		void Calnoza.WinForms.IFormTranslationCheck.Close()
		{
			base.Close();
		}

		System.Drawing.Point Calnoza.WinForms.IFormTranslationCheck.Location
		{
			get
			{
				return base.Location;
			}
			set
			{
				base.Location = value;
			}
		}

		#endregion
	}
}
