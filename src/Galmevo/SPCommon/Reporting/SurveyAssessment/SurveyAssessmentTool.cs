using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Reporting.SurveyAssessment
{
    /// <summary>
    /// Writes the survey assessment report of the blast as a PDF: the view as it is shown goes on
    /// both pages (plan and front row), so the user sets the view before choosing the tool.
    /// </summary>
    public class SurveyAssessmentTool : BaseTool
    {
        public SurveyAssessmentTool(BarItem button) : base(button)
        {
            _ToolType = ToolMode.Action;
            _ToolName = StrResources.stSurveyAssessmentTool;
            _ToolHint = StrResources.stSurveyAssessmentToolDesc;
        }

        public override void OnClick()
        {
            var blast = _Manager.EntityOwner as SPBlast;
            var view = _Manager.EditView as EVOpenGLControl;
            if (blast == null || view == null)
                return;
            using (var dlg = new SaveFileDialog { Filter = "PDF (*.pdf)|*.pdf", DefaultExt = "pdf" })
            {
                dlg.FileName = SurveyAssessmentReportManager.ExportFilename(blast.FileName ?? "");
                if (dlg.ShowDialog(_Manager._ParentForm) != DialogResult.OK)
                    return;
                using (Bitmap image = view.GetScreenBitmap())
                {
                    var manager = new SurveyAssessmentReportManager(blast, image, image, new PageSettings(), PaperKind.A4);
                    manager.ExportDocument(dlg.FileName);
                }
            }
        }
    }
}
