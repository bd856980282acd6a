using System.Windows.Forms;
using Galmevo.SPCommon.Imports;

namespace Galmevo.SPCommon.IREDES
{
    /// <summary>
    /// The Sandvik IREDES MWD import: the same MWD folder import, with Sandvik's hole IDs
    /// (main level:level within, e.g. 10:2) read as design hole IDs (B10).
    /// </summary>
    public static class frmImportIredesMWDDataDlg
    {
        public static void Execute(IWin32Window owner, SPBlast blast)
        {
            frmImportMWDData.Execute(owner, blast, "Import Sandvik IREDES MWD Data", true);
        }
    }
}
