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
    /// <summary>The workbox of the volume tool.</summary>
    public class frmVolumeWizard : XtraForm
    {
        public frmVolumeWizard()
        {
            Text = "Volume";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
        }

        public SPVolumeTool Tool { get; set; }

        public void UpdateSelection() { }
    }
}
