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
    /// <summary>The flyrock calculator window.</summary>
    public class frmFlyrockCalculator : XtraForm
    {
        private readonly SPBlast _Blast;
        private readonly BaseTool _Tool;
        private readonly EVOpenGLControl _View;

        public frmFlyrockCalculator(SPBlast blast, BaseTool tool, EVOpenGLControl view)
        {
            _Blast = blast;
            _Tool = tool;
            _View = view;
            Text = "Flyrock";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
        }
    }
}
