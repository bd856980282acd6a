/*
 * Toolbar tool with no drawing interaction: selecting it opens the blast optimizer form over the
 * main form and passes the tool itself along.
 */
using System.Drawing;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using QuateLio;
using QuateLio;
using Galmevo.WinForms;
using OpenTK.Graphics.OpenGL;
using C5;
using Galmevo.SPCommon.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Galmevo.SPCommon;
using Calnoza.WinForms;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Tools
{
    public class SPBlastOptimizerTool : BaseTool
    {
        /// <summary>
        /// Both constructors give the tool the same design mode, name and hint; the second also
        /// ties it to a toolbar button through the base class.
        /// </summary>
        public SPBlastOptimizerTool()
            : base()
        {
            this._ToolType = ToolMode.Design;
            this._ToolName = StrResources.stBlastOptimizerTool;
            this._ToolHint = StrResources.stBlastOptimizerToolHint;
        }

        public SPBlastOptimizerTool(BarButtonItem button)
            : base(button)
        {
            this._ToolType = ToolMode.Design;
            this._ToolName = StrResources.stBlastOptimizerTool;
            this._ToolHint = StrResources.stBlastOptimizerToolHint;
        }

        public override Cursor Cursor
        {
            get
            {
                return Cursors.Arrow;
            }
        }

        public override void OnClick()
        {
			frmBlastOptimizer.Execute(AppUtils.MainForm, this);
        }
    }
}
