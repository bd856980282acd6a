/*
 * Declares a contract for turning one Color into another through a single Apply call.
 */
using System.Drawing;

namespace Galmevo.Drawing
{
    public interface IColourTransform
    {
        Color Apply(Color oldColour);
    }
}
