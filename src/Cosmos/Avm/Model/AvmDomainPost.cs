using System.Runtime.Serialization;

namespace Cosmos.Avm.Model
{
    /// <summary>
    /// A modelling domain to be created or updated.
    /// </summary>
    [DataContract]
    public class AvmDomainPost
    {
    }
}
