using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>The gamma log window of a hole.</summary>
    public class frmGammaLogDlg : XtraForm
    {
        private readonly SPBlast _Blast;
        private readonly BaseTool _Tool;

        public frmGammaLogDlg(SPBlast blast, BaseTool tool)
        {
            _Blast = blast;
            _Tool = tool;
            Text = "Gamma log";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
        }

        public static DialogResult Execute(IWin32Window owner, SPBlast blast, SPHole hole, bool autoClose)
        {
            using (var frm = new frmGammaLogDlg(blast, null) { SelectedHole = hole, AutoClose = autoClose })
            {
                return frm.ShowDialog(owner);
            }
        }

        public bool AutoClose { get; set; }
        public SPHole SelectedHole { get; set; }

        public void SaveResults() { }
    }
}
