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
    /// <summary>The workbox of the loading tool: shows the loading of the hole picked.</summary>
    public class frmLoadingTool : XtraForm
    {
        private readonly SPBlast _Blast;
        private readonly BaseTool _Tool;

        public frmLoadingTool(SPBlast blast, BaseTool tool)
        {
            _Blast = blast;
            _Tool = tool;
            Text = "Loading";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
        }

        public void SelectHole(BaseHole hole) { }
    }
}
