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
    /// <summary>The workbox of the markout tool.</summary>
    public class frmMarkoutToolWorkbox : XtraForm
    {
        public frmMarkoutToolWorkbox()
        {
            Text = "Markout";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
        }

        public SPMarkoutTool Tool { get; set; }
        public SPHole SelectedHole { get; set; }

        public void Initialise() { }
        public void InitialiseData() { }
    }
}
