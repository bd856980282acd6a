using System.Runtime.Serialization;

namespace Cosmos.Avm.Model
{
    /// <summary>
    /// The modelling domains of a site.
    /// </summary>
    [DataContract]
    public class AvmDomainList
    {
    }
}
