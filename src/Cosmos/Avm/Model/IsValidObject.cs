using System.Runtime.Serialization;

namespace Cosmos.Avm.Model
{
    /// <summary>
    /// Whether what was sent is valid.
    /// </summary>
    [DataContract]
    public class IsValidObject
    {
    }
}
