using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using OpenAPIDateConverter = Cosmos.Avm.Client.OpenAPIDateConverter;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Cosmos.Avm.Model
{
    /// <summary>
    /// Request body listing the points of interest to model together, identified by Guid.
    /// </summary>
    [DataContract]
    public class AvmPutModellingLocationMultiplePost : IEquatable<AvmPutModellingLocationMultiplePost>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AvmPutModellingLocationMultiplePost" /> class.
        /// </summary>
        /// <param name="pois">pois.</param>
        public AvmPutModellingLocationMultiplePost(List<Guid> pois = default(List<Guid>))
        {
            // Stores the caller's list itself rather than a copy, so later changes to the caller's
            // list show through this object.
            this.Pois = pois;
            this.Pois = pois;
        }

        /// <summary>
        /// Gets or Sets Pois
        /// </summary>
        [DataMember(Name = "pois", EmitDefaultValue = true)]
        public List<Guid> Pois { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class AvmPutModellingLocationMultiplePost {\n");
            // List<Guid> does not override ToString, so this prints the type name and not the
            // identifiers.
            sb.Append("  Pois: ").Append(Pois).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // A null Pois is serialised as "pois": null because EmitDefaultValue is true. An empty
            // list is serialised as [].
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as AvmPutModellingLocationMultiplePost);
        }

        /// <summary>
        /// Returns true if AvmPutModellingLocationMultiplePost instances are equal
        /// </summary>
        /// <param name="input">Instance of AvmPutModellingLocationMultiplePost to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AvmPutModellingLocationMultiplePost input)
        {
            if (input == null)
                return false;

            // Lists match when both are null, or both are present and hold the same Guids in the
            // same order. A duplicate or reordered Guid makes them unequal. Exactly one list being
            // null gives false.
            return 
                (
                    this.Pois == input.Pois ||
                    this.Pois != null &&
                    input.Pois != null &&
                    this.Pois.SequenceEqual(input.Pois)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Wrap on overflow rather than throwing.
            unchecked // Overflow is fine, just wrap
            {
                // This hashes the list reference, not its contents. Two objects that are equal
                // through SequenceEqual but hold separate lists will usually hash differently, so
                // they cannot be relied on to collide in a dictionary or set.
                int hashCode = 41;
                if (this.Pois != null)
                    hashCode = (hashCode * 59) + this.Pois.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No rules are checked. An empty or null Pois passes validation.
            yield break;
        }
    }
}
