/*
 * Extends the NCVIB project class so that its text form is "number - name".
 */
using Galmevo.Shotplus.SPT_NCVIB_Data.Classes;

namespace Galmevo.SPTunnels.Ncvib
{
    public class ProjectData : NcvibProjectClass
    {
        public override string ToString()
        {
            return $"{number} - {name}";
        }
    }
}
