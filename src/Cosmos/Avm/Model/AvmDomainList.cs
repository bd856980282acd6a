using System.Runtime.Serialization;

namespace Cosmos.Avm.Model
{
    /// <summary>
    /// The modelling domains of a site.
    /// </summary>
    [DataContract]
    public class AvmDomainList
    {
        /// <summary>
        /// The domains of the site.
        /// </summary>
        [DataMember(Name = "domains", EmitDefaultValue = false)]
        public System.Collections.Generic.List<AvmDomainDetail> Domains { get; set; } = new System.Collections.Generic.List<AvmDomainDetail>();
    }
}
