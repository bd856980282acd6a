using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// A surface that also carries a textured mesh (for example a photogrammetry model): the view
    /// draws the mesh images over the surface, moved by ManualTranslate and turned by ManualAngle
    /// (radians, about the vertical) to line it up with the surface.
    /// </summary>
    public class SPTexturedSurfaceClass : SPSurfaceClass
    {
        public EVObjectMesh ObjectMesh { get; set; }

        public T3DVector ManualTranslate { get; set; } = new T3DVector();

        public double ManualAngle { get; set; }
    }
}
