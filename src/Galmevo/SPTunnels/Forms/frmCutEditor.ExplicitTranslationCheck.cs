/*
 * Implements IFormTranslationCheck explicitly for the cut editor, forwarding Hide, Close and
 * Location to the form's own members.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using Galmevo.WinForms;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Properties;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;

namespace Galmevo.SPTunnels.Forms
{
	public partial class frmCutEditor : XtraForm, IFormTranslationCheck, ISynchronizeInvoke, INotifyObserver
	{
	
		void IFormTranslationCheck.Hide()
		{
			Hide();
		}

		void IFormTranslationCheck.Close()
		{
			Close();
		}

		/// <summary>
		/// Reads and writes the form's own screen position unchanged.
		/// </summary>
		Point IFormTranslationCheck.Location {
			get { return Location; }
			set { Location = value; }
		}

	}
}
