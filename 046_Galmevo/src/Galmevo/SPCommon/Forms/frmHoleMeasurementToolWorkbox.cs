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
    /// <summary>The workbox of the hole measurement tool.</summary>
    public class frmHoleMeasurementToolWorkbox : XtraForm
    {
        public frmHoleMeasurementToolWorkbox()
        {
            Text = "Hole measurement";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
        }

        public SPHoleMeasurementTool Tool { get; set; }
        public SPHole SelectedHole { get; set; }

        public void InitialiseData() { }
    }
}
