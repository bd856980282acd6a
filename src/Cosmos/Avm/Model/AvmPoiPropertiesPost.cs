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
    /// Vibration and air-blast limits of a point of interest, as posted.
    /// </summary>
    [DataContract]
    public class AvmPoiPropertiesPost : IEquatable<AvmPoiPropertiesPost>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AvmPoiPropertiesPost" /> class.
        /// </summary>
        /// <param name="poiId">poiId.</param>
        /// <param name="vibrationLimit">vibrationLimit.</param>
        /// <param name="vibrationAlertLimit">vibrationAlertLimit.</param>
        /// <param name="airBlastLimit">airBlastLimit.</param>
        /// <param name="airBlastAlertLimit">airBlastAlertLimit.</param>
        public AvmPoiPropertiesPost(Guid poiId = default(Guid), double? vibrationLimit = default(double?), double? vibrationAlertLimit = default(double?), double? airBlastLimit = default(double?), double? airBlastAlertLimit = default(double?))
        {
            // As in the list item, the limits are set twice with the same values; the result is
            // the same as setting them once.
            this.VibrationLimit = vibrationLimit;
            this.VibrationAlertLimit = vibrationAlertLimit;
            this.AirBlastLimit = airBlastLimit;
            this.AirBlastAlertLimit = airBlastAlertLimit;
            this.PoiId = poiId;
            this.VibrationLimit = vibrationLimit;
            this.VibrationAlertLimit = vibrationAlertLimit;
            this.AirBlastLimit = airBlastLimit;
            this.AirBlastAlertLimit = airBlastAlertLimit;
        }

        /// <summary>
        /// Gets or Sets PoiId
        /// </summary>
        [DataMember(Name = "poiId", EmitDefaultValue = false)]
        public Guid PoiId { get; set; }

        /// <summary>
        /// Gets or Sets VibrationLimit
        /// </summary>
        [DataMember(Name = "vibrationLimit", EmitDefaultValue = true)]
        public double? VibrationLimit { get; set; }

        /// <summary>
        /// Gets or Sets VibrationAlertLimit
        /// </summary>
        [DataMember(Name = "vibrationAlertLimit", EmitDefaultValue = true)]
        public double? VibrationAlertLimit { get; set; }

        /// <summary>
        /// Gets or Sets AirBlastLimit
        /// </summary>
        [DataMember(Name = "airBlastLimit", EmitDefaultValue = true)]
        public double? AirBlastLimit { get; set; }

        /// <summary>
        /// Gets or Sets AirBlastAlertLimit
        /// </summary>
        [DataMember(Name = "airBlastAlertLimit", EmitDefaultValue = true)]
        public double? AirBlastAlertLimit { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class AvmPoiPropertiesPost {\n");
            // An unset id prints as the all-zero Guid, and a null limit prints as an empty value.
            sb.Append("  PoiId: ").Append(PoiId).Append("\n");
            sb.Append("  VibrationLimit: ").Append(VibrationLimit).Append("\n");
            sb.Append("  VibrationAlertLimit: ").Append(VibrationAlertLimit).Append("\n");
            sb.Append("  AirBlastLimit: ").Append(AirBlastLimit).Append("\n");
            sb.Append("  AirBlastAlertLimit: ").Append(AirBlastAlertLimit).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // An empty Guid id is omitted from the JSON; null limits are written as explicit
            // nulls.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Non-matching types and null compare unequal through the null cast.
            return this.Equals(input as AvmPoiPropertiesPost);
        }

        /// <summary>
        /// Returns true if AvmPoiPropertiesPost instances are equal
        /// </summary>
        /// <param name="input">Instance of AvmPoiPropertiesPost to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AvmPoiPropertiesPost input)
        {
            if (input == null)
                return false;

            // A null limit matches only null. Nullable Equals treats two NaN values as equal,
            // which the == test alone would not.
            return
                (
                    this.PoiId == input.PoiId ||
                    this.PoiId.Equals(input.PoiId)
                ) &&
                (
                    this.VibrationLimit == input.VibrationLimit ||
                    (this.VibrationLimit != null &&
                    this.VibrationLimit.Equals(input.VibrationLimit))
                ) &&
                (
                    this.VibrationAlertLimit == input.VibrationAlertLimit ||
                    (this.VibrationAlertLimit != null &&
                    this.VibrationAlertLimit.Equals(input.VibrationAlertLimit))
                ) &&
                (
                    this.AirBlastLimit == input.AirBlastLimit ||
                    (this.AirBlastLimit != null &&
                    this.AirBlastLimit.Equals(input.AirBlastLimit))
                ) &&
                (
                    this.AirBlastAlertLimit == input.AirBlastAlertLimit ||
                    (this.AirBlastAlertLimit != null &&
                    this.AirBlastAlertLimit.Equals(input.AirBlastAlertLimit))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // The hash uses the same 41/59 mixing as the other models; fields that are null
                // are skipped.
                int hashCode = 41;
                hashCode = (hashCode * 59) + this.PoiId.GetHashCode();
                // Skipping null limits keeps the hash in step with Equals, which treats two null
                // limits as equal.
                if (this.VibrationLimit != null)
                    hashCode = (hashCode * 59) + this.VibrationLimit.GetHashCode();
                if (this.VibrationAlertLimit != null)
                    hashCode = (hashCode * 59) + this.VibrationAlertLimit.GetHashCode();
                if (this.AirBlastLimit != null)
                    hashCode = (hashCode * 59) + this.AirBlastLimit.GetHashCode();
                if (this.AirBlastAlertLimit != null)
                    hashCode = (hashCode * 59) + this.AirBlastAlertLimit.GetHashCode();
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
            // No rule is checked, so any combination of id and limits passes.
            yield break;
        }
    }
}
