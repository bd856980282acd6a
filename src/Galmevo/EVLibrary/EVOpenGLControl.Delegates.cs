/*
 * Declares three callback signatures, two taking a bar manager and popup menu and one taking the
 * OpenGL control, plus enumerations naming four clipping edges and two clipped endpoints.
 */
namespace Galmevo.EVLibrary
{
    using DevExpress.XtraBars;

    public delegate void AfterPopulatePopupDelegate(BarManager barManager, PopupMenu popup);

    public delegate void AfterRenderDelegate(EVOpenGLControl glControl);

    public delegate void BeforePopupDelegate(BarManager barManager, PopupMenu popup);

    // Some common enumerated types.
    public enum ClippingEdge
    {
        Left,
        Right,
        Top,
        Bottom,
    }

    public enum ClippingType
    {
        StartPtClipped,
        EndPtClipped,
    }
}
