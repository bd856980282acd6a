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
    /// <summary>The surface manager of the surface tool: the surface the tool drops points onto.</summary>
    public class frmSurfaceMgr : XtraForm
    {
        private readonly SPBlast _Blast;
        private readonly BaseTool _Tool;

        public frmSurfaceMgr(SPBlast blast, BaseTool tool)
        {
            _Blast = blast;
            _Tool = tool;
            Text = "Surfaces";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
        }

        public ISurface ActiveSurface { get; set; }
    }
}
