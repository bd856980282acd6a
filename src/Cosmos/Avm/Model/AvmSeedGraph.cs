using System.Runtime.Serialization;

namespace Cosmos.Avm.Model
{
    /// <summary>
    /// The graph of a modelling location's seed file.
    /// </summary>
    [DataContract]
    public class AvmSeedGraph
    {
    }
}
