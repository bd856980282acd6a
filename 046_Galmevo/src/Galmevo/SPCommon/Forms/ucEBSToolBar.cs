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
    /// <summary>The EBS time-setting panel of the EBS set tools.</summary>
    public class ucEBSToolBar : XtraUserControl
    {
        public bool DisplayHoleView { get; set; }

        public void Sync() { }
        public void SaveDefaults() { }
        public void SetTime(double time) { }
        public double GetNextTime(ref bool last, double maxOffset) { return 0; }
    }
}
