using System.Runtime.Serialization;

namespace Cosmos.Avm.Model
{
    /// <summary>
    /// A domain boundary as the service converted it to coordinates.
    /// </summary>
    [DataContract]
    public class DomainBoundary
    {
    }
}
