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
    /// <summary>The workbox of the in-hole detonator loading tool: the product and primer to load.</summary>
    public class frmInholeDetLoadingWorkbox : XtraForm
    {
        public frmInholeDetLoadingWorkbox()
        {
            Text = "In-hole detonators";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
        }

        public SPInholeDetLoadingTool Tool { get; set; }
        public RMISSelector SelectedProduct { get; set; }
        public ExplResource SelectedPrimer { get; set; }

        public void MoveSelection(int step) { }
        public void SetQuantities() { }
    }
}
