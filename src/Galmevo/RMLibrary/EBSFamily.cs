/*
 * Lists the EBS families; None comes first, so an unset value is None.
 */
namespace Galmevo.RMLibrary {
    public enum EBSFamily {
        None,
        Ikon,
        Unitronic,
        eDev,
        WebGen100,
        WebGen200,
        DragonDet
    }
}
