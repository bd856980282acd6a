using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.XtraCharts;
using DevExpress.XtraPrinting;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPCommon.Reporting
{
    /// <summary>
    /// The time envelope section of the blast reports: one chart per timing overlap setting of the
    /// blast (for its monitor point, or the whole blast), each on its own landscape page of the
    /// given printing system.
    /// </summary>
    public class TimeEnvelopeComponentLink
    {
        private readonly PrintingSystemBase _PrintingSystem;
        private readonly PageSettings _PageSettings;
        private readonly SPBlast _Blast;

        public TimeEnvelopeComponentLink(PrintingSystemBase printingSystem, PageSettings pageSettings, SPBlast blast)
        {
            _PrintingSystem = printingSystem;
            _PageSettings = pageSettings;
            _Blast = blast;
        }

        /// <summary>
        /// The charts, each drawn at size, joined in one link whose pages go to the printing
        /// system given at construction.
        /// </summary>
        public CompositeLink CreateDetail(Size size, PaperKind paperKind)
        {
            var composite = new CompositeLink(_PrintingSystem);
            foreach (TimingOverlapSettings settings in _Blast.TimingOverlapSettings)
            {
                var monitorPoint = settings.MonitorPoint == null ? null : _Blast.FindMonitorPtByGUID(settings.MonitorPoint.Value);
                var chart = new ChartControl { Size = size };
                chart.Titles.Add(new ChartTitle { Text = monitorPoint?.ID ?? Properties.StrResources.stTimeEnvelopeTitle6a });
                ucTimingOverlap.DrawGraph(chart, _Blast, settings, monitorPoint, out _, new List<SPFiringEvent>(), out _);

                var link = new PrintableComponentLink(_PrintingSystem)
                {
                    Component = chart,
                    Landscape = true,
                    PaperKind = paperKind,
                    Margins = _PageSettings.Margins
                };
                composite.Links.Add(link);
            }
            return composite;
        }
    }
}
