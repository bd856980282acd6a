/*
 * Holds one modelling location as a list entry, exchanged as JSON through the data-contract
 * attributes. It carries two Guid identifiers, a name, a coordinate object and four flags. The
 * constructor fills every property from optional arguments, so a bare call leaves Guid.Empty, null
 * and false throughout. ToJson hands the object to Newtonsoft.Json, which follows the DataMember
 * names and drops members left at their default, while ToString builds a readable multi-line dump.
 * Equals and GetHashCode walk the same nine properties, so two items that compare equal also hash
 * equal.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace Cosmos.Avm.Model
{
    /// <summary>
    /// DataContract makes contract-aware serializers, Newtonsoft.Json among them, take only members
    /// marked DataMember, under the lower-camel names given there, instead of every public
    /// property.
    /// </summary>
    [DataContract]
    public class AvmModellingLocationListItem : IEquatable<AvmModellingLocationListItem>, IValidatableObject
    {


        /// <summary>
        /// Initializes a new instance of the <see cref="AvmModellingLocationListItem" /> class.
        /// </summary>
        /// <param name="poiId">poiId.</param>
        /// <param name="domainId">domainId.</param>
        /// <param name="name">name.</param>
        /// <param name="coordinates">coordinates.</param>
        /// <param name="isDeleted">isDeleted.</param>
        /// <param name="canPerformVib">canPerformVib.</param>
        /// <param name="canPerformAB">canPerformAB.</param>
        /// <param name="configuredForVibModelling">configuredForVibModelling.</param>
        /// <param name="configuredForABModelling">configuredForABModelling.</param>
        public AvmModellingLocationListItem(Guid poiId = default, Guid domainId = default, string name = default, AvmCoordinate coordinates = default, bool isDeleted = default, bool canPerformVib = default, bool canPerformAB = default, bool configuredForVibModelling = default, bool configuredForABModelling = default)
        {
            // Every argument has a default, so callers may pass any subset by name; for example,
            // new AvmModellingLocationListItem(name: n) leaves both identifiers at Guid.Empty and
            // all four flags false.
            this.Name = name;
            this.PoiId = poiId;
            this.DomainId = domainId;
            this.Name = name;
            this.Coordinates = coordinates;
            this.IsDeleted = isDeleted;
            this.CanPerformVib = canPerformVib;
            this.CanPerformAB = canPerformAB;
            this.ConfiguredForVibModelling = configuredForVibModelling;
            this.ConfiguredForABModelling = configuredForABModelling;
        }

        /// <summary>
        /// Gets or Sets PoiId
        /// </summary>
        [DataMember(Name = "poiId", EmitDefaultValue = false)]
        public Guid PoiId { get; set; }

        /// <summary>
        /// Gets or Sets DomainId
        /// </summary>
        [DataMember(Name = "domainId", EmitDefaultValue = false)]
        public Guid DomainId { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name = "name", EmitDefaultValue = true)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets Coordinates
        /// </summary>
        [DataMember(Name = "coordinates", EmitDefaultValue = false)]
        public AvmCoordinate Coordinates { get; set; }

        /// <summary>
        /// Gets or Sets IsDeleted
        /// </summary>
        [DataMember(Name = "isDeleted", EmitDefaultValue = false)]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Gets or Sets CanPerformVib
        /// </summary>
        [DataMember(Name = "canPerformVib", EmitDefaultValue = false)]
        public bool CanPerformVib { get; set; }

        /// <summary>
        /// Gets or Sets CanPerformAB
        /// </summary>
        [DataMember(Name = "canPerformAB", EmitDefaultValue = false)]
        public bool CanPerformAB { get; set; }

        /// <summary>
        /// Gets or Sets ConfiguredForVibModelling
        /// </summary>
        [DataMember(Name = "configuredForVibModelling", EmitDefaultValue = false)]
        public bool ConfiguredForVibModelling { get; set; }

        /// <summary>
        /// Gets or Sets ConfiguredForABModelling
        /// </summary>
        [DataMember(Name = "configuredForABModelling", EmitDefaultValue = false)]
        public bool ConfiguredForABModelling { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Each line is two spaces, a label and a value, ended by "\n" on every platform. Guids
            // print in the hyphenated form and flags as True or False. A null Name leaves the
            // value blank instead of throwing.
            StringBuilder sb = new StringBuilder();
            sb.Append("class AvmModellingLocationListItem {\n");
            sb.Append("  PoiId: ").Append(PoiId).Append("\n");
            sb.Append("  DomainId: ").Append(DomainId).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            // Coordinates is appended as an object, so its text comes from AvmCoordinate's
            // ToString, and a null value appends nothing.
            sb.Append("  Coordinates: ").Append(Coordinates).Append("\n");
            sb.Append("  IsDeleted: ").Append(IsDeleted).Append("\n");
            sb.Append("  CanPerformVib: ").Append(CanPerformVib).Append("\n");
            sb.Append("  CanPerformAB: ").Append(CanPerformAB).Append("\n");
            sb.Append("  ConfiguredForVibModelling: ").Append(ConfiguredForVibModelling).Append("\n");
            sb.Append("  ConfiguredForABModelling: ").Append(ConfiguredForABModelling).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Indented formatting nests with two-space steps. Because of EmitDefaultValue = false,
            // an item whose IsDeleted is false and whose DomainId is unset produces JSON with
            // neither key. Name alone is always written, as "name": null when unset.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast turns null, or an object of any other type, into null, which the typed
            // overload answers with false.
            return this.Equals(input as AvmModellingLocationListItem);
        }

        /// <summary>
        /// Returns true if AvmModellingLocationListItem instances are equal
        /// </summary>
        /// <param name="input">Instance of AvmModellingLocationListItem to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AvmModellingLocationListItem input)
        {
            // There is no reference shortcut, so comparing an instance with itself still goes
            // through all nine property checks.
            if (input == null)
                return false;

            // Each pair is compared with == first, and the Equals fallback runs only when that was
            // false. For Name, == is an ordinal, case-sensitive string comparison in which two
            // nulls count as equal. The clauses are joined with &&, so the first differing
            // property ends the check.
            return
                (
                    this.PoiId == input.PoiId ||
                    (this.PoiId != null && this.PoiId.Equals(input.PoiId))
                ) &&
                (
                    this.DomainId == input.DomainId ||
                    (this.DomainId != null && this.DomainId.Equals(input.DomainId))
                ) &&
                (
                    this.Name == input.Name ||
                    (this.Name != null && this.Name.Equals(input.Name))
                ) &&
                (
                    this.Coordinates == input.Coordinates ||
                    (this.Coordinates != null && this.Coordinates.Equals(input.Coordinates))
                ) &&
                (
                    this.IsDeleted == input.IsDeleted ||
                    (this.IsDeleted != null && this.IsDeleted.Equals(input.IsDeleted))
                ) &&
                (
                    this.CanPerformVib == input.CanPerformVib ||
                    (this.CanPerformVib != null && this.CanPerformVib.Equals(input.CanPerformVib))
                ) &&
                (
                    this.CanPerformAB == input.CanPerformAB ||
                    (this.CanPerformAB != null && this.CanPerformAB.Equals(input.CanPerformAB))
                ) &&
                (
                    this.ConfiguredForVibModelling == input.ConfiguredForVibModelling ||
                    (this.ConfiguredForVibModelling != null && this.ConfiguredForVibModelling.Equals(input.ConfiguredForVibModelling))
                ) &&
                (
                    this.ConfiguredForABModelling == input.ConfiguredForABModelling ||
                    (this.ConfiguredForABModelling != null && this.ConfiguredForABModelling.Equals(input.ConfiguredForABModelling))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // When the project compiles with overflow checking on, this block keeps the repeated
            // multiply-and-add from throwing OverflowException.
            unchecked // Overflow is fine, just wrap
            {
                // The seed is 41 and each step multiplies by 59 before adding, so the result
                // depends on property order. With PoiId hashing to p, the value after the first
                // step is 2419 + p (41 × 59), and every later property scales all earlier ones by
                // 59 again.
                int hashCode = 41;
                if (this.PoiId != null)
                    hashCode = hashCode * 59 + this.PoiId.GetHashCode();
                if (this.DomainId != null)
                    hashCode = hashCode * 59 + this.DomainId.GetHashCode();
                // A null Name adds nothing at this step, consistent with Equals treating two null
                // names as equal.
                if (this.Name != null)
                    hashCode = hashCode * 59 + this.Name.GetHashCode();
                if (this.Coordinates != null)
                    hashCode = hashCode * 59 + this.Coordinates.GetHashCode();
                // Boolean.GetHashCode is 1 for true and 0 for false, so each flag step either only
                // multiplies by 59 or multiplies and adds one.
                if (this.IsDeleted != null)
                    hashCode = hashCode * 59 + this.IsDeleted.GetHashCode();
                if (this.CanPerformVib != null)
                    hashCode = hashCode * 59 + this.CanPerformVib.GetHashCode();
                if (this.CanPerformAB != null)
                    hashCode = hashCode * 59 + this.CanPerformAB.GetHashCode();
                if (this.ConfiguredForVibModelling != null)
                    hashCode = hashCode * 59 + this.ConfiguredForVibModelling.GetHashCode();
                if (this.ConfiguredForABModelling != null)
                    hashCode = hashCode * 59 + this.ConfiguredForABModelling.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // The sequence is empty, so validation that reaches this object gets no errors from
            // it.
            yield break;
        }
    }
}
