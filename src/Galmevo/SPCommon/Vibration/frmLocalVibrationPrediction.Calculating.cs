using DevExpress.Utils;
using System.Windows.Forms;

namespace Galmevo.SPCommon.Vibration
{
    public partial class frmLocalVibrationPrediction
    {
        // While the calculator runs only the calculating page (with its console output) shows.
        private void StartCalculating()
        {
            memoCalculating.Text = @"";
            TSCalculating.PageVisible = true;
            xtraTabControl1.SelectedTabPage = TSCalculating;
            xtraTabControl1.ShowTabHeader = DefaultBoolean.False;
            Application.DoEvents();
        }

        private void StopCalculating()
        {
            TSCalculating.PageVisible = false;
            xtraTabControl1.ShowTabHeader = DefaultBoolean.True;
            xtraTabControl1.SelectedTabPage = TSSetup;
            xtraTabControl1.MakePageVisible(TSSetup);
            Application.DoEvents();
        }

        // A failed run keeps the calculating page and its output in view; the tab headers come back
        // so the user can return to the setup.
        private void CalculatingError()
        {
            xtraTabControl1.ShowTabHeader = DefaultBoolean.True;
            xtraTabControl1.SelectedTabPage = TSCalculating;
            Application.DoEvents();
        }
    }
}
