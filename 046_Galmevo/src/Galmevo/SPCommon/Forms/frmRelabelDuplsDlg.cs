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
    /// <summary>Relabels holes whose IDs repeat.</summary>
    public class frmRelabelDuplsDlg : XtraForm
    {
        private readonly SPBlast _Blast;
        private readonly BaseTool _Tool;

        public frmRelabelDuplsDlg(SPBlast blast, BaseTool tool)
        {
            _Blast = blast;
            _Tool = tool;
            Text = "Relabel duplicates";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
        }

        public static DialogResult Execute(IWin32Window owner, SPBlast blast)
        {
            using (var frm = new frmRelabelDuplsDlg(blast, null))
            {
                return frm.ShowDialog(owner);
            }
        }

        public void OwnerRefreshed() { }
    }
}
