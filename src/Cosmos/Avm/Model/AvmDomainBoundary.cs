using System.Runtime.Serialization;

namespace Cosmos.Avm.Model
{
    /// <summary>
    /// A domain boundary to be checked.
    /// </summary>
    [DataContract]
    public class AvmDomainBoundary
    {
    }
}
