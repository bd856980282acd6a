using OpenTK;
using System;

namespace Galmevo.EVLibrary.FileImport3D
{
    /// <summary>Specifies a model's texture type.</summary>
    internal enum PrototypeType { Integer, ScaledInteger, Float, String };
}
