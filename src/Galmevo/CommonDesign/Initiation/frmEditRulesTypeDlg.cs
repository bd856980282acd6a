/*
 * Lets the user pick a rules type from a radio group and returns it through a ref parameter.
 * Execute preselects the radio item that matches the incoming value, may remove one item, shows
 * the dialog modally and, on OK, returns the chosen item's value. The closing handler keeps the
 * dialog open when nothing is selected.
 */
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign.Properties;
using QuateLio;

namespace Galmevo.CommonDesign.Initiation
{
	public partial class frmEditRulesTypeDlg : XtraForm, IFormTranslationCheck
	{
		UserInterfacePrefsMgr		_UIPrefs;

		public frmEditRulesTypeDlg()
		{
			InitializeComponent();

			_UIPrefs = new UserInterfacePrefsMgr(this);
		}

		public static bool Execute(IWin32Window parent, ref int RulesType)
		{
			using (var dlg = new frmEditRulesTypeDlg())
			{
				if (RulesType > 0)
				{
					// Values 1, 2, 4 and 3 select items 0 to 3 in that order; any other value
					// leaves nothing selected.
					if (RulesType == 4)
						dlg.rgpProducts.SelectedIndex = 2;
					else if (RulesType == 3)
						dlg.rgpProducts.SelectedIndex = 3;
					else if (RulesType == 1)
						dlg.rgpProducts.SelectedIndex = 0;
					else if (RulesType == 2)
						dlg.rgpProducts.SelectedIndex = 1;
				}

				//remove item if neither web generation is supported
				if (SPFeatures.AllowWebGen100 == false && SPFeatures.AllowWebGen200 == false)
				{
					// This removes the fourth item, the one that value 3 preselects.
					dlg.rgpProducts.Properties.Items.RemoveAt(3);
				}				

				if (dlg.ShowDialog(parent) == DialogResult.OK)
				{
					// The result is the chosen item's own value, not its index.
					RulesType = (int)dlg.rgpProducts.EditValue;
					return true;
				}

				return false;
			}
		}

		private void frmEditRulesTypeDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
			//continue closing if cancelled
			if (DialogResult == DialogResult.Cancel)
				return;

			//bad selection
			if (rgpProducts.SelectedIndex < 0)
			{
				XtraMessageBox.Show(StrResources.stInvalidNoProduct);
				// Cancelling the close keeps the dialog open so the user can choose an item.
				e.Cancel = true;
				return;
			}

			_UIPrefs.Save();
		}

		#region IFormTranslationCheck

		public int GetNumTranslationViews()
		{
			return 1;
		}

		public void ShowTranslationView(int view)
		{
			Show();
		}

		#endregion
	}
}
