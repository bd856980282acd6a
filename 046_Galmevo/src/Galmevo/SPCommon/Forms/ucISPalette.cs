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
    /// <summary>The initiation system palette of the tie tool: the selector ties are made with.</summary>
    public class ucISPalette : XtraUserControl
    {
        public event ucISPaletteItemSelectedDelegate ucISPaletteItemChanged;

        public RMISSelector CurrentSelector { get; set; }
        public bool AutoConnect { get; set; }
        public bool MultiConnect { get; set; }
        public bool SwipeMode { get; set; }
        public int BendIndex { get; set; }

        public void Sync(RMSelectorMgr resources) { }
    }
}
