using OpenTK;

namespace Galmevo.EVLibrary
{
    /// <summary>Turns world coordinates into the single-precision vertices OpenGL is given.</summary>
    public interface IGLConverter
    {
        Vector3 WorldToVector3(T3DVector vect3D);
    }

    public partial class EVOpenGLControl : IGLConverter
    {
    }
}
