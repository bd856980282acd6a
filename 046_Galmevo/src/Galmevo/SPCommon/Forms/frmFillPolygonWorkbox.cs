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
    /// <summary>The workbox of the fill-polygon tool.</summary>
    public class frmFillPolygonWorkbox : XtraForm
    {
        public frmFillPolygonWorkbox()
        {
            Text = "Fill polygon";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
        }

        public IEntityOwner DataOwner { get; set; }
        public BaseTool Tool { get; set; }

        public void CheckExistingSettings() { }
        public void CheckStartingSelection() { }
        public void CalculateHolePositions() { }
        public void AfterRender() { }
        public void UpdateSelection() { }
    }
}
