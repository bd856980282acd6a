using System;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Cosmos.Avm.Model
{
    /// <summary>
    /// A modelling domain with its boundary and its modelling locations.
    /// </summary>
    [DataContract]
    public class AvmDomainDetail
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AvmDomainDetail" /> class.
        /// </summary>
        /// <param name="id">Domain ID.</param>
        /// <param name="siteId">Site ID.</param>
        /// <param name="name">Name of the domain.</param>
        /// <param name="description">Description of the domain.</param>
        /// <param name="elevationMin">Lowest elevation of the domain.</param>
        /// <param name="elevationMax">Highest elevation of the domain.</param>
        /// <param name="boundary">Boundary as UTF-8 CSV text, one "X, Y, Z" point a line.</param>
        /// <param name="locations">Modelling locations of the domain.</param>
        public AvmDomainDetail(Guid? id = default, Guid? siteId = default, string name = default, string description = default, double? elevationMin = default, double? elevationMax = default, byte[] boundary = default, List<AvmModellingLocationDetail> locations = default)
        {
            this.Id = id;
            this.SiteId = siteId;
            this.Name = name;
            this.Description = description;
            this.ElevationMin = elevationMin;
            this.ElevationMax = elevationMax;
            this.Boundary = boundary;
            this.Locations = locations;
        }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = true)]
        public Guid? Id { get; set; }

        /// <summary>
        /// Gets or Sets SiteId
        /// </summary>
        [DataMember(Name = "siteId", EmitDefaultValue = true)]
        public Guid? SiteId { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name = "name", EmitDefaultValue = true)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets Description
        /// </summary>
        [DataMember(Name = "description", EmitDefaultValue = true)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or Sets ElevationMin
        /// </summary>
        [DataMember(Name = "elevationMin", EmitDefaultValue = true)]
        public double? ElevationMin { get; set; }

        /// <summary>
        /// Gets or Sets ElevationMax
        /// </summary>
        [DataMember(Name = "elevationMax", EmitDefaultValue = true)]
        public double? ElevationMax { get; set; }

        /// <summary>
        /// Gets or Sets Boundary
        /// </summary>
        [DataMember(Name = "boundary", EmitDefaultValue = true)]
        public byte[] Boundary { get; set; }

        /// <summary>
        /// Gets or Sets Locations
        /// </summary>
        [DataMember(Name = "locations", EmitDefaultValue = true)]
        public List<AvmModellingLocationDetail> Locations { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class AvmDomainDetail {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  SiteId: ").Append(SiteId).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Description: ").Append(Description).Append("\n");
            sb.Append("  ElevationMin: ").Append(ElevationMin).Append("\n");
            sb.Append("  ElevationMax: ").Append(ElevationMax).Append("\n");
            sb.Append("  Boundary: ").Append(Boundary).Append("\n");
            sb.Append("  Locations: ").Append(Locations).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
