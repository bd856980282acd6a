using System.Runtime.Serialization;

namespace Cosmos.Avm.Model
{
    /// <summary>
    /// A boundary sent to be converted to coordinates.
    /// </summary>
    [DataContract]
    public class AvmBoundaryPost
    {
    }
}
