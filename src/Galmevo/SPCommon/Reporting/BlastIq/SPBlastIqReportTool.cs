using System;
using System.Drawing.Printing;
using System.Threading.Tasks;
using Cosmos.Authentication;
using Cosmos.Holes.Contracts.Get;
using DevExpress.XtraBars;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Tools;
using Galmevo.SPCosmos.Api;

namespace Galmevo.SPCommon.Reporting.BlastIq
{
    /// <summary>
    /// The blast report tool of the BlastIQ menu: the same report wizard over the plan view as the
    /// blast report tool, under its own button and name, exporting the BlastIQ report.
    /// </summary>
    public class SPBlastIqReportTool : SPBlastReportTool
    {
        public SPBlastIqReportTool(BarItem button, SPPrintMgrTool.AfterPrintDelegate afterPrint) : base(button, afterPrint)
        {
            _ToolName = "BlastIQ Blast Report";
            _ToolHint = _ToolName;
        }

        /// <summary>
        /// Writes the BlastIQ report of the wizard's choices (its bits match the BlastIQ report's by
        /// value) with the KPI table and the notes page, which the wizard has no box for. The notes
        /// are those of the blast's plan on the service; no client call reads KPIs, tags or site
        /// configs, so the front page shows none.
        /// </summary>
        public void ExportDocument(string filename, SPBlast blast, DateTime? dateFired, BlastReportManager.ReportElements elements, PageSettings pageSettings, PaperKind paperKind, bool showNorth, IScalePrintViewport viewport)
        {
            var settings = blast.BlastHeader.CosmosSettings;
            PlanNoteArray notes = settings == null || settings.SiteID == Guid.Empty || settings.PlanID == Guid.Empty ? null : Task.Run(async () =>
                (await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(null, true)).Status == LoginResultStatus.Success
                    ? await new PlanNoteApi().GetPlanNotesAsync(settings.SiteID, settings.PlanID) : null).Result;
            var report = new BlastIqBlastReportManager(blast, _Manager.EditView as EVOpenGLControl, null, null, notes, null, null, dateFired,
                (BlastIqBlastReportManager.ReportElements)elements | BlastIqBlastReportManager.ReportElements.BlastKpis | BlastIqBlastReportManager.ReportElements.BlastNotes,
                pageSettings, paperKind, showNorth, viewport);
            report.ExportDocument(filename);
        }
    }
}
