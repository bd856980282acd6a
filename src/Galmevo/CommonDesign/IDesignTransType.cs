/*
 * Exposes one settable integer, the loading design version.
 */
using DevExpress.XtraGrid.Columns;
using Galmevo.RMLibrary;

namespace Galmevo.CommonDesign
{
    public interface IDesignTransType
    {
        int LoadingDesignVersion { get; set; }
    }
}
