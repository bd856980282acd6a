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
    /// <summary>The workbox of the curved reference tool.</summary>
    public class frmCurvedReferenceWorkbox : XtraForm
    {
        public frmCurvedReferenceWorkbox()
        {
            Text = "Curved reference";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
        }

        public IEntityOwner DataOwner { get; set; }
        public SPCurvedReferenceTool Tool { get; set; }

        public void CheckExistingSettings() { }
        public void CheckStartingSelection() { }
        public void CalculateHolePositions() { }
        public void AfterRender() { }
        public void UpdateSelection() { }
    }
}
