/*
 * Report item with no data fields; SamplePopulate sets nothing and SampleSize returns 1.
 */
using Calnoza.Utils;
using System.Windows.Forms;

namespace Galmevo.SPReporting.Classes
{
    public class RPTInitiatorProduct : BaseReportItem
    {
        public override void SamplePopulate(int seq)
        {
        }

        public override int SampleSize()
        {
            return 1;
        }
    }
}
