using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Cosmos.Avm.Model
{
    /// <summary>
    /// List of point-of-interest limit properties.
    /// </summary>
    [DataContract]
    public class AvmPoiPropertiesList : IEquatable<AvmPoiPropertiesList>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AvmPoiPropertiesList" /> class.
        /// </summary>
        /// <param name="pois">pois.</param>
        public AvmPoiPropertiesList(List<AvmPoiPropertiesListItem> pois = default(List<AvmPoiPropertiesListItem>))
        {
            // The list is stored as given, not copied, so later changes the caller makes to it
            // show through this object.
            this.Pois = pois;
        }

        /// <summary>
        /// Gets or Sets Pois
        /// </summary>
        [DataMember(Name = "pois", EmitDefaultValue = true)]
        public List<AvmPoiPropertiesListItem> Pois { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class AvmPoiPropertiesList {\n");
            // A List has no overriding ToString, so this prints the list's type name rather than
            // its items; the items have to be inspected one by one.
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
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Non-matching types and null fall through to the typed overload as null and compare
            // unequal.
            return this.Equals(input as AvmPoiPropertiesList);
        }

        /// <summary>
        /// Returns true if AvmPoiPropertiesList instances are equal
        /// </summary>
        /// <param name="input">Instance of AvmPoiPropertiesList to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AvmPoiPropertiesList input)
        {
            if (input == null)
                return false;

            // The lists are equal when both are null, when they are the same instance, or when
            // they hold equal items in the same order, using each item's Equals. A null list and
            // an empty list are not equal.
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
            // Overflow wraps instead of throwing in a checked build.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                // List.GetHashCode is reference-based, so two lists that SequenceEqual treats as
                // equal normally hash differently. This hash is therefore consistent with Equals
                // only when the lists are the same instance or both null.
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
            // No rule is checked; a null list or duplicate POI ids pass validation.
            yield break;
        }
    }
}
