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
    /// <summary>The workbox of the pattern tool: the hole design data the pattern is laid out with.</summary>
    public class frmAddPatternDlg : XtraForm
    {
        private readonly IEntityOwner _Owner;
        private readonly SPPatternTool _Tool;
        private readonly bool _HasSurface;

        public frmAddPatternDlg(IEntityOwner owner, SPPatternTool tool, bool hasSurface)
        {
            _Owner = owner;
            _Tool = tool;
            _HasSurface = hasSurface;
            Text = "Pattern";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
        }

        public bool SettingsValid { get { return true; } }

        public bool GetHoleData(HoleDesignData data, out bool useBDA, out int nRows)
        {
            useBDA = false;
            nRows = 1;
            return true;
        }
    }
}
