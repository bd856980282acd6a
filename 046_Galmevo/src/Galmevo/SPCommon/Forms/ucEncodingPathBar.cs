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
    /// <summary>The panel of the encoding path tool.</summary>
    public class ucEncodingPathBar : XtraUserControl
    {
        public event ucISPaletteItemSelectedDelegate ucISPaletteItemChanged;

        public bool MultiConnect { get; set; }
        public bool SwipeMode { get; set; }
        public bool HideMessages { get; set; }
        public int BendIndex { get; set; }
        public int Horizon { get; set; }
        public int ChargeNum { get; set; }

        public void Sync(SPBlast blast, SPEncodingPathTool tool) { }
    }
}
