using System.Drawing;

namespace Galmevo.EVLibrary.FileImport3D
{
    /// <summary>A point record of a LAS file that carries a colour.</summary>
    internal interface IRecordHasColour
    {
        Color GetColor();
    }
}
