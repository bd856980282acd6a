/*
 * Holds one point's result row, with its id, name, easting and northing, two calculated flags, a
 * confidence value and nullable vibration and airblast statistics, and gives it value semantics.
 * The constructor copies every argument into a settable property, and ToString and ToJson read
 * those properties back out. ToJson takes its key names from the [DataMember] attributes. Equals
 * compares all nineteen properties pairwise, and GetHashCode folds the same nineteen into one
 * integer in the same order. Validate reports no errors for any instance.
 */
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
    /// Newtonsoft honours [DataContract] and [DataMember], so only these properties reach JSON,
    /// under their lower-camel names. Members marked EmitDefaultValue = false are left out while
    /// they hold their default: PoiId as Guid.Empty, Easting, Northing and ConfidenceInterval as 0,
    /// and either flag as false. PoiName and the nullable statistics are written even when null.
    /// </summary>
    [DataContract]
    public class AvmPoiResultListItem : IEquatable<AvmPoiResultListItem>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AvmPoiResultListItem" /> class.
        /// </summary>
        /// <param name="poiId">poiId.</param>
        /// <param name="poiName">poiName.</param>
        /// <param name="easting">easting.</param>
        /// <param name="northing">northing.</param>
        /// <param name="airBlastCalculated">airBlastCalculated.</param>
        /// <param name="vibrationCalculated">vibrationCalculated.</param>
        /// <param name="confidenceInterval">confidenceInterval.</param>
        /// <param name="maxVibration">maxVibration.</param>
        /// <param name="limitVibration">limitVibration.</param>
        /// <param name="meanVibration">meanVibration.</param>
        /// <param name="stdDevVibration">stdDevVibration.</param>
        /// <param name="maxAirblast">maxAirblast.</param>
        /// <param name="limitAirblast">limitAirblast.</param>
        /// <param name="meanAirblast">meanAirblast.</param>
        /// <param name="stdDevAirblast">stdDevAirblast.</param>
        /// <param name="probabilityVibrationExceedance">probabilityVibrationExceedance.</param>
        /// <param name="probabilityAirblastExceedance">probabilityAirblastExceedance.</param>
        /// <param name="numberVibrationSimulations">numberVibrationSimulations.</param>
        /// <param name="numberAirblastSimulations">numberAirblastSimulations.</param>
        public AvmPoiResultListItem(Guid poiId = default(Guid), string poiName = default(string), double easting = default(double), double northing = default(double), bool airBlastCalculated = default(bool), bool vibrationCalculated = default(bool), double confidenceInterval = default(double), double? maxVibration = default(double?), double? limitVibration = default(double?), double? meanVibration = default(double?), double? stdDevVibration = default(double?), double? maxAirblast = default(double?), double? limitAirblast = default(double?), double? meanAirblast = default(double?), double? stdDevAirblast = default(double?), double? probabilityVibrationExceedance = default(double?), double? probabilityAirblastExceedance = default(double?), int? numberVibrationSimulations = default(int?), int? numberAirblastSimulations = default(int?))
        {
            // Every property ends up equal to its matching argument. Called with no arguments,
            // PoiId is Guid.Empty, Easting, Northing and ConfidenceInterval are 0 and both flags
            // are false. PoiName and every nullable statistic and count are null.
            this.PoiName = poiName;
            this.MaxVibration = maxVibration;
            this.LimitVibration = limitVibration;
            this.MeanVibration = meanVibration;
            this.StdDevVibration = stdDevVibration;
            this.MaxAirblast = maxAirblast;
            this.LimitAirblast = limitAirblast;
            this.MeanAirblast = meanAirblast;
            this.StdDevAirblast = stdDevAirblast;
            this.ProbabilityVibrationExceedance = probabilityVibrationExceedance;
            this.ProbabilityAirblastExceedance = probabilityAirblastExceedance;
            this.NumberVibrationSimulations = numberVibrationSimulations;
            this.NumberAirblastSimulations = numberAirblastSimulations;
            this.PoiId = poiId;
            this.PoiName = poiName;
            this.Easting = easting;
            this.Northing = northing;
            this.AirBlastCalculated = airBlastCalculated;
            this.VibrationCalculated = vibrationCalculated;
            this.ConfidenceInterval = confidenceInterval;
            this.MaxVibration = maxVibration;
            this.LimitVibration = limitVibration;
            this.MeanVibration = meanVibration;
            this.StdDevVibration = stdDevVibration;
            this.MaxAirblast = maxAirblast;
            this.LimitAirblast = limitAirblast;
            this.MeanAirblast = meanAirblast;
            this.StdDevAirblast = stdDevAirblast;
            this.ProbabilityVibrationExceedance = probabilityVibrationExceedance;
            this.ProbabilityAirblastExceedance = probabilityAirblastExceedance;
            this.NumberVibrationSimulations = numberVibrationSimulations;
            this.NumberAirblastSimulations = numberAirblastSimulations;
        }

        /// <summary>
        /// Gets or Sets PoiId
        /// </summary>
        [DataMember(Name = "poiId", EmitDefaultValue = false)]
        public Guid PoiId { get; set; }

        /// <summary>
        /// Gets or Sets PoiName
        /// </summary>
        [DataMember(Name = "poiName", EmitDefaultValue = true)]
        public string PoiName { get; set; }

        /// <summary>
        /// Gets or Sets Easting
        /// </summary>
        [DataMember(Name = "easting", EmitDefaultValue = false)]
        public double Easting { get; set; }

        /// <summary>
        /// Gets or Sets Northing
        /// </summary>
        [DataMember(Name = "northing", EmitDefaultValue = false)]
        public double Northing { get; set; }

        /// <summary>
        /// Gets or Sets AirBlastCalculated
        /// </summary>
        [DataMember(Name = "airBlastCalculated", EmitDefaultValue = false)]
        public bool AirBlastCalculated { get; set; }

        /// <summary>
        /// Gets or Sets VibrationCalculated
        /// </summary>
        [DataMember(Name = "vibrationCalculated", EmitDefaultValue = false)]
        public bool VibrationCalculated { get; set; }

        /// <summary>
        /// Gets or Sets ConfidenceInterval
        /// </summary>
        [DataMember(Name = "confidenceInterval", EmitDefaultValue = false)]
        public double ConfidenceInterval { get; set; }

        /// <summary>
        /// Gets or Sets MaxVibration
        /// </summary>
        [DataMember(Name = "maxVibration", EmitDefaultValue = true)]
        public double? MaxVibration { get; set; }

        /// <summary>
        /// Gets or Sets LimitVibration
        /// </summary>
        [DataMember(Name = "limitVibration", EmitDefaultValue = true)]
        public double? LimitVibration { get; set; }

        /// <summary>
        /// Gets or Sets MeanVibration
        /// </summary>
        [DataMember(Name = "meanVibration", EmitDefaultValue = true)]
        public double? MeanVibration { get; set; }

        /// <summary>
        /// Gets or Sets StdDevVibration
        /// </summary>
        [DataMember(Name = "stdDevVibration", EmitDefaultValue = true)]
        public double? StdDevVibration { get; set; }

        /// <summary>
        /// Gets or Sets MaxAirblast
        /// </summary>
        [DataMember(Name = "maxAirblast", EmitDefaultValue = true)]
        public double? MaxAirblast { get; set; }

        /// <summary>
        /// Gets or Sets LimitAirblast
        /// </summary>
        [DataMember(Name = "limitAirblast", EmitDefaultValue = true)]
        public double? LimitAirblast { get; set; }

        /// <summary>
        /// Gets or Sets MeanAirblast
        /// </summary>
        [DataMember(Name = "meanAirblast", EmitDefaultValue = true)]
        public double? MeanAirblast { get; set; }

        /// <summary>
        /// Gets or Sets StdDevAirblast
        /// </summary>
        [DataMember(Name = "stdDevAirblast", EmitDefaultValue = true)]
        public double? StdDevAirblast { get; set; }

        /// <summary>
        /// Gets or Sets ProbabilityVibrationExceedance
        /// </summary>
        [DataMember(Name = "probabilityVibrationExceedance", EmitDefaultValue = true)]
        public double? ProbabilityVibrationExceedance { get; set; }

        /// <summary>
        /// Gets or Sets ProbabilityAirblastExceedance
        /// </summary>
        [DataMember(Name = "probabilityAirblastExceedance", EmitDefaultValue = true)]
        public double? ProbabilityAirblastExceedance { get; set; }

        /// <summary>
        /// Gets or Sets NumberVibrationSimulations
        /// </summary>
        [DataMember(Name = "numberVibrationSimulations", EmitDefaultValue = true)]
        public int? NumberVibrationSimulations { get; set; }

        /// <summary>
        /// Gets or Sets NumberAirblastSimulations
        /// </summary>
        [DataMember(Name = "numberAirblastSimulations", EmitDefaultValue = true)]
        public int? NumberAirblastSimulations { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds a multi-line text dump with one "Name: value" line per property, in
            // declaration order. A null string or nullable value appends nothing, so an unset
            // MaxVibration shows as "  MaxVibration: " with nothing after it. Doubles are
            // formatted by the current culture, so 1.5 may print as 1,5, and bools print as True
            // or False.
            StringBuilder sb = new StringBuilder();
            sb.Append("class AvmPoiResultListItem {\n");
            sb.Append("  PoiId: ").Append(PoiId).Append("\n");
            sb.Append("  PoiName: ").Append(PoiName).Append("\n");
            sb.Append("  Easting: ").Append(Easting).Append("\n");
            sb.Append("  Northing: ").Append(Northing).Append("\n");
            sb.Append("  AirBlastCalculated: ").Append(AirBlastCalculated).Append("\n");
            sb.Append("  VibrationCalculated: ").Append(VibrationCalculated).Append("\n");
            sb.Append("  ConfidenceInterval: ").Append(ConfidenceInterval).Append("\n");
            sb.Append("  MaxVibration: ").Append(MaxVibration).Append("\n");
            sb.Append("  LimitVibration: ").Append(LimitVibration).Append("\n");
            sb.Append("  MeanVibration: ").Append(MeanVibration).Append("\n");
            sb.Append("  StdDevVibration: ").Append(StdDevVibration).Append("\n");
            sb.Append("  MaxAirblast: ").Append(MaxAirblast).Append("\n");
            sb.Append("  LimitAirblast: ").Append(LimitAirblast).Append("\n");
            sb.Append("  MeanAirblast: ").Append(MeanAirblast).Append("\n");
            sb.Append("  StdDevAirblast: ").Append(StdDevAirblast).Append("\n");
            sb.Append("  ProbabilityVibrationExceedance: ").Append(ProbabilityVibrationExceedance).Append("\n");
            sb.Append("  ProbabilityAirblastExceedance: ").Append(ProbabilityAirblastExceedance).Append("\n");
            sb.Append("  NumberVibrationSimulations: ").Append(NumberVibrationSimulations).Append("\n");
            sb.Append("  NumberAirblastSimulations: ").Append(NumberAirblastSimulations).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Serializes with Newtonsoft.Json using indented formatting. Only [DataMember]
            // properties are written, and defaults on the EmitDefaultValue = false members are
            // skipped. The method is virtual, so a derived type can override the output.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast yields null for a null argument or for an object of any other type. Both
            // cases reach the typed overload and return false. An instance of a derived type is
            // compared on this class's properties only.
            return this.Equals(input as AvmPoiResultListItem);
        }

        /// <summary>
        /// Returns true if AvmPoiResultListItem instances are equal
        /// </summary>
        /// <param name="input">Instance of AvmPoiResultListItem to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AvmPoiResultListItem input)
        {
            // A null argument is never equal. Without this check, the member reads below would
            // dereference null.
            if (input == null)
                return false;

            // Each clause tries == first and falls back to Equals. For the Guid, double and bool
            // members the null test is always true, so the fallback runs whenever == fails. This
            // matters for NaN: NaN == NaN is false, but NaN.Equals(NaN) is true, so two items
            // whose MeanVibration values are both NaN still compare equal. Two nulls match through
            // ==, while a null against a value fails both tests. Strings compare ordinally and
            // case-sensitively, so "Pit A" and "pit a" differ. The && chain stops at the first
            // property that differs.
            return 
                (
                    this.PoiId == input.PoiId ||
                    (this.PoiId != null &&
                    this.PoiId.Equals(input.PoiId))
                ) && 
                (
                    this.PoiName == input.PoiName ||
                    (this.PoiName != null &&
                    this.PoiName.Equals(input.PoiName))
                ) && 
                (
                    this.Easting == input.Easting ||
                    (this.Easting != null &&
                    this.Easting.Equals(input.Easting))
                ) && 
                (
                    this.Northing == input.Northing ||
                    (this.Northing != null &&
                    this.Northing.Equals(input.Northing))
                ) && 
                (
                    this.AirBlastCalculated == input.AirBlastCalculated ||
                    (this.AirBlastCalculated != null &&
                    this.AirBlastCalculated.Equals(input.AirBlastCalculated))
                ) && 
                (
                    this.VibrationCalculated == input.VibrationCalculated ||
                    (this.VibrationCalculated != null &&
                    this.VibrationCalculated.Equals(input.VibrationCalculated))
                ) && 
                (
                    this.ConfidenceInterval == input.ConfidenceInterval ||
                    (this.ConfidenceInterval != null &&
                    this.ConfidenceInterval.Equals(input.ConfidenceInterval))
                ) && 
                (
                    this.MaxVibration == input.MaxVibration ||
                    (this.MaxVibration != null &&
                    this.MaxVibration.Equals(input.MaxVibration))
                ) && 
                (
                    this.LimitVibration == input.LimitVibration ||
                    (this.LimitVibration != null &&
                    this.LimitVibration.Equals(input.LimitVibration))
                ) && 
                (
                    this.MeanVibration == input.MeanVibration ||
                    (this.MeanVibration != null &&
                    this.MeanVibration.Equals(input.MeanVibration))
                ) && 
                (
                    this.StdDevVibration == input.StdDevVibration ||
                    (this.StdDevVibration != null &&
                    this.StdDevVibration.Equals(input.StdDevVibration))
                ) && 
                (
                    this.MaxAirblast == input.MaxAirblast ||
                    (this.MaxAirblast != null &&
                    this.MaxAirblast.Equals(input.MaxAirblast))
                ) && 
                (
                    this.LimitAirblast == input.LimitAirblast ||
                    (this.LimitAirblast != null &&
                    this.LimitAirblast.Equals(input.LimitAirblast))
                ) && 
                (
                    this.MeanAirblast == input.MeanAirblast ||
                    (this.MeanAirblast != null &&
                    this.MeanAirblast.Equals(input.MeanAirblast))
                ) && 
                (
                    this.StdDevAirblast == input.StdDevAirblast ||
                    (this.StdDevAirblast != null &&
                    this.StdDevAirblast.Equals(input.StdDevAirblast))
                ) && 
                (
                    this.ProbabilityVibrationExceedance == input.ProbabilityVibrationExceedance ||
                    (this.ProbabilityVibrationExceedance != null &&
                    this.ProbabilityVibrationExceedance.Equals(input.ProbabilityVibrationExceedance))
                ) && 
                (
                    this.ProbabilityAirblastExceedance == input.ProbabilityAirblastExceedance ||
                    (this.ProbabilityAirblastExceedance != null &&
                    this.ProbabilityAirblastExceedance.Equals(input.ProbabilityAirblastExceedance))
                ) && 
                (
                    this.NumberVibrationSimulations == input.NumberVibrationSimulations ||
                    (this.NumberVibrationSimulations != null &&
                    this.NumberVibrationSimulations.Equals(input.NumberVibrationSimulations))
                ) && 
                (
                    this.NumberAirblastSimulations == input.NumberAirblastSimulations ||
                    (this.NumberAirblastSimulations != null &&
                    this.NumberAirblastSimulations.Equals(input.NumberAirblastSimulations))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-add wrap silently instead of throwing
            // OverflowException, even when the project is built with overflow checking on.
            unchecked // Overflow is fine, just wrap
            {
                // Starts from 41. For each property in declaration order, the running value is
                // multiplied by 59 before that property's hash is added, so the same value in a
                // different field gives a different result. After the first step the value is 41 *
                // 59 + PoiId.GetHashCode(), that is 2419 plus that hash.
                int hashCode = 41;
                // For value-type members such as PoiId, Easting, Northing, the flags and
                // ConfidenceInterval, this test is always true, so they always contribute.
                if (this.PoiId != null)
                    hashCode = (hashCode * 59) + this.PoiId.GetHashCode();
                // A null PoiName skips both the multiply and the add, leaving the running value
                // unchanged.
                if (this.PoiName != null)
                    hashCode = (hashCode * 59) + this.PoiName.GetHashCode();
                if (this.Easting != null)
                    hashCode = (hashCode * 59) + this.Easting.GetHashCode();
                if (this.Northing != null)
                    hashCode = (hashCode * 59) + this.Northing.GetHashCode();
                if (this.AirBlastCalculated != null)
                    hashCode = (hashCode * 59) + this.AirBlastCalculated.GetHashCode();
                if (this.VibrationCalculated != null)
                    hashCode = (hashCode * 59) + this.VibrationCalculated.GetHashCode();
                if (this.ConfidenceInterval != null)
                    hashCode = (hashCode * 59) + this.ConfidenceInterval.GetHashCode();
                // From here on every member is nullable, so each one contributes only when it
                // holds a value. Two items with MaxVibration null both skip this step, which
                // agrees with Equals treating two nulls as equal.
                if (this.MaxVibration != null)
                    hashCode = (hashCode * 59) + this.MaxVibration.GetHashCode();
                if (this.LimitVibration != null)
                    hashCode = (hashCode * 59) + this.LimitVibration.GetHashCode();
                if (this.MeanVibration != null)
                    hashCode = (hashCode * 59) + this.MeanVibration.GetHashCode();
                if (this.StdDevVibration != null)
                    hashCode = (hashCode * 59) + this.StdDevVibration.GetHashCode();
                if (this.MaxAirblast != null)
                    hashCode = (hashCode * 59) + this.MaxAirblast.GetHashCode();
                if (this.LimitAirblast != null)
                    hashCode = (hashCode * 59) + this.LimitAirblast.GetHashCode();
                if (this.MeanAirblast != null)
                    hashCode = (hashCode * 59) + this.MeanAirblast.GetHashCode();
                if (this.StdDevAirblast != null)
                    hashCode = (hashCode * 59) + this.StdDevAirblast.GetHashCode();
                // The exceedance probabilities are hashed through Nullable<double>, which gives
                // the underlying double's hash when a value is present.
                if (this.ProbabilityVibrationExceedance != null)
                    hashCode = (hashCode * 59) + this.ProbabilityVibrationExceedance.GetHashCode();
                if (this.ProbabilityAirblastExceedance != null)
                    hashCode = (hashCode * 59) + this.ProbabilityAirblastExceedance.GetHashCode();
                // The simulation counts are nullable ints, whose hash is the int value itself when
                // present. For example, 500 adds 500 after the multiply by 59.
                if (this.NumberVibrationSimulations != null)
                    hashCode = (hashCode * 59) + this.NumberVibrationSimulations.GetHashCode();
                if (this.NumberAirblastSimulations != null)
                    hashCode = (hashCode * 59) + this.NumberAirblastSimulations.GetHashCode();
                // The result depends on which members hold values and on those values, in
                // declaration order.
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
            // Returns an empty sequence, so validation through IValidatableObject passes every
            // instance at object level.
            yield break;
        }
    }
}
