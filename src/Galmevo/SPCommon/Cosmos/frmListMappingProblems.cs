/*
 * Shows a list of mapping problem messages in a fixed-size dialog, one message per line of a text
 * box, and lets the user save them to a text file. Execute builds the form, fills the lines and
 * shows it modally. On load the form is registered with the preferences manager for position and
 * size, on closing those preferences are saved, and when shown a form view is recorded with the
 * analytics service.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraEditors;
using System.IO;
using Calnoza.WinForms;
using System;

namespace Galmevo.SPCommon.Cosmos
{
	public partial class frmListMappingProblems : XtraForm, IFormTranslationCheck
	{
		private UserInterfacePrefsMgr _UIPrefs;

		#region Constructor

		public frmListMappingProblems()
		{
			InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        #endregion

        /// <summary>
        /// The form exists only for this call: the using block disposes it once ShowDialog returns,
        /// after the user closes the dialog.
        /// </summary>
        public static void Execute(IWin32Window owner, List<string> problems)
		{
			using (var mod = new SPCommon.Cosmos.frmListMappingProblems())
			{
				mod.listProblems.Lines = problems.ToArray();
				mod.ShowDialog(owner);
			}
		}
		private void frmCustomDrill_FormClosing(object sender, FormClosingEventArgs e)
		{
            _UIPrefs.Save();
        }

        private void frmCustomDrill_Load(object sender, EventArgs e)
        {
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
        }

        private void frmCustomDrill_Shown(object sender, EventArgs e)
        {
            SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);
        }

        /// <summary>
        /// For translation checks the form has a single view, which ShowTranslationView opens with
        /// a non-modal Show.
        /// </summary>
        public int GetNumTranslationViews() { return 1; }
        public void ShowTranslationView(int view)
        {
            Show();
        }

        private void btnExport_Click(object sender, System.EventArgs e)
        {
            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                File.WriteAllLines(saveFileDialog1.FileName, listProblems.Lines);
            }
        }

        void IFormTranslationCheck.Hide() { Hide(); }
        void IFormTranslationCheck.Close() { Close(); }
        Point IFormTranslationCheck.Location { get { return Location; } set { Location = value; } }
    }
}
