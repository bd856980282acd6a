using DevExpress.XtraBars;
using Galmevo.SPCommon.Tools;

namespace Galmevo.SPCommon.Reporting.BlastIq
{
    /// <summary>
    /// The blast report tool of the BlastIQ menu: the same report wizard over the plan view as the
    /// blast report tool, under its own button and name.
    /// </summary>
    public class SPBlastIqReportTool : SPBlastReportTool
    {
        public SPBlastIqReportTool(BarItem button, SPPrintMgrTool.AfterPrintDelegate afterPrint) : base(button, afterPrint)
        {
            _ToolName = "BlastIQ Blast Report";
            _ToolHint = _ToolName;
        }
    }
}
