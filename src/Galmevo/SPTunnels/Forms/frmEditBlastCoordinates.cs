using System.Windows.Forms;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>Edits where a blast sits on the tunnel line: distance along it, camber and offset from it.</summary>
    public class frmEditBlastCoordinates : SimpleEditDlg
    {
        private readonly NumericUpDown nudDistance, nudCamber, nudOfsX, nudOfsY, nudOfsZ;

        private frmEditBlastCoordinates(SPTBlast blast) : base("Blast Coordinates")
        {
            var c = blast.BlastCoordinates;
            nudDistance = AddRow("Distance along line", LengthNum(c.DistanceAlongLine));
            nudCamber = AddRow("Camber", AngleNum(c.Camber));
            nudOfsX = AddRow("Offset across face", LengthNum(c.TunnelLineOffset.X));
            nudOfsY = AddRow("Offset Y", LengthNum(c.TunnelLineOffset.Y));
            nudOfsZ = AddRow("Offset Z", LengthNum(c.TunnelLineOffset.Z));
            AddOkCancel();
        }

        /// <summary>Shows the dialog; on OK the blast's coordinates take the values and true is returned.</summary>
        public static bool Execute(IWin32Window owner, SPTBlast blast)
        {
            using (var frm = new frmEditBlastCoordinates(blast))
            {
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                var c = blast.BlastCoordinates;
                c.DistanceAlongLine = LengthOf(frm.nudDistance);
                c.Camber = AngleOf(frm.nudCamber);
                c.TunnelLineOffset.X = LengthOf(frm.nudOfsX);
                c.TunnelLineOffset.Y = LengthOf(frm.nudOfsY);
                c.TunnelLineOffset.Z = LengthOf(frm.nudOfsZ);
                return true;
            }
        }
    }
}
