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
    /// <summary>The workbox of the section tool: the ID the next section gets.</summary>
    public class frmSectionToolWorkbox : XtraForm
    {
        public frmSectionToolWorkbox()
        {
            Text = "Section";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
        }

        public SPSectionTool Tool { get; set; }

        public string GetNextSectionID() { return string.Empty; }
    }
}
