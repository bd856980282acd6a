/*
 * Carries the settings posted for one modelling location: three Guid identifiers, two capability
 * flags, and two groups of switches, counts and numeric parameters prefixed Vib and Air. The
 * constructor copies its twenty-one optional arguments one-to-one into properties. ToJson
 * serialises them through Newtonsoft.Json under the DataMember names and drops each member still
 * at its default. ToString, Equals and GetHashCode visit the same properties in declaration order,
 * and the hash is built from exactly the values Equals compares, so equal posts hash alike.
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
    /// As with the list item, only DataMember properties take part in contract-aware serialisation.
    /// Here every one of them sets EmitDefaultValue = false, with no exception like the list item's
    /// Name.
    /// </summary>
    [DataContract]
    public class AvmModellingLocationPost : IEquatable<AvmModellingLocationPost>, IValidatableObject
    {


        /// <summary>
        /// Initializes a new instance of the <see cref="AvmModellingLocationPost" /> class.
        /// </summary>
        /// <param name="siteId">siteId.</param>
        /// <param name="domainId">domainId.</param>
        /// <param name="poiId">poiId.</param>
        /// <param name="canPerformVib">canPerformVib.</param>
        /// <param name="canPerformAB">canPerformAB.</param>
        /// <param name="vibScatter">vibScatter.</param>
        /// <param name="vibScreening">vibScreening.</param>
        /// <param name="vibFluctuations">vibFluctuations.</param>
        /// <param name="numSimulations">numSimulations.</param>
        /// <param name="vibScaleA">vibScaleA.</param>
        /// <param name="vibScaleB">vibScaleB.</param>
        /// <param name="vibPWave">vibPWave.</param>
        /// <param name="vibCOV">vibCOV.</param>
        /// <param name="vibDesignSp">vibDesignSp.</param>
        /// <param name="vibDamPar">vibDamPar.</param>
        /// <param name="airScatter">airScatter.</param>
        /// <param name="airSimulations">airSimulations.</param>
        /// <param name="airCOV">airCOV.</param>
        /// <param name="airScaleA">airScaleA.</param>
        /// <param name="airScaleB">airScaleB.</param>
        /// <param name="airPWave">airPWave.</param>
        public AvmModellingLocationPost(Guid siteId = default, Guid domainId = default, Guid poiId = default, bool canPerformVib = default, bool canPerformAB = default, bool vibScatter = default, bool vibScreening = default, bool vibFluctuations = default, int numSimulations = default, double vibScaleA = default, double vibScaleB = default, double vibPWave = default, double vibCOV = default, double vibDesignSp = default, double vibDamPar = default, bool airScatter = default, int airSimulations = default, double airCOV = default, double airScaleA = default, double airScaleB = default, double airPWave = default)
        {
            // Values are stored exactly as given, with no range or consistency checks, so a
            // negative simulation count or scale passes through unchanged.
            this.SiteId = siteId;
            this.DomainId = domainId;
            this.PoiId = poiId;
            this.CanPerformVib = canPerformVib;
            this.CanPerformAB = canPerformAB;
            this.VibScatter = vibScatter;
            this.VibScreening = vibScreening;
            this.VibFluctuations = vibFluctuations;
            // NumSimulations and AirSimulations are the only int members; every other numeric
            // setting is a double.
            this.NumSimulations = numSimulations;
            this.VibScaleA = vibScaleA;
            this.VibScaleB = vibScaleB;
            this.VibPWave = vibPWave;
            this.VibCOV = vibCOV;
            this.VibDesignSp = vibDesignSp;
            this.VibDamPar = vibDamPar;
            // The Air settings are stored independently of the Vib ones, and nothing here ties
            // either group to CanPerformVib or CanPerformAB.
            this.AirScatter = airScatter;
            this.AirSimulations = airSimulations;
            this.AirCOV = airCOV;
            this.AirScaleA = airScaleA;
            this.AirScaleB = airScaleB;
            this.AirPWave = airPWave;
        }

        /// <summary>
        /// Gets or Sets SiteId
        /// </summary>
        [DataMember(Name = "siteId", EmitDefaultValue = false)]
        public Guid SiteId { get; set; }

        /// <summary>
        /// Gets or Sets DomainId
        /// </summary>
        [DataMember(Name = "domainId", EmitDefaultValue = false)]
        public Guid DomainId { get; set; }

        /// <summary>
        /// Gets or Sets PoiId
        /// </summary>
        [DataMember(Name = "poiId", EmitDefaultValue = false)]
        public Guid PoiId { get; set; }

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
        /// Gets or Sets VibScatter
        /// </summary>
        [DataMember(Name = "vibScatter", EmitDefaultValue = false)]
        public bool VibScatter { get; set; }

        /// <summary>
        /// Gets or Sets VibScreening
        /// </summary>
        [DataMember(Name = "vibScreening", EmitDefaultValue = false)]
        public bool VibScreening { get; set; }

        /// <summary>
        /// Gets or Sets VibFluctuations
        /// </summary>
        [DataMember(Name = "vibFluctuations", EmitDefaultValue = false)]
        public bool VibFluctuations { get; set; }

        /// <summary>
        /// Gets or Sets NumSimulations
        /// </summary>
        [DataMember(Name = "numSimulations", EmitDefaultValue = false)]
        public int NumSimulations { get; set; }

        /// <summary>
        /// Gets or Sets VibScaleA
        /// </summary>
        [DataMember(Name = "vibScaleA", EmitDefaultValue = false)]
        public double VibScaleA { get; set; }

        /// <summary>
        /// Gets or Sets VibScaleB
        /// </summary>
        [DataMember(Name = "vibScaleB", EmitDefaultValue = false)]
        public double VibScaleB { get; set; }

        /// <summary>
        /// Gets or Sets VibPWave
        /// </summary>
        [DataMember(Name = "vibPWave", EmitDefaultValue = false)]
        public double VibPWave { get; set; }

        /// <summary>
        /// Gets or Sets VibCOV
        /// </summary>
        [DataMember(Name = "vibCOV", EmitDefaultValue = false)]
        public double VibCOV { get; set; }

        /// <summary>
        /// Gets or Sets VibDesignSp
        /// </summary>
        [DataMember(Name = "vibDesignSp", EmitDefaultValue = false)]
        public double VibDesignSp { get; set; }

        /// <summary>
        /// Gets or Sets VibDamPar
        /// </summary>
        [DataMember(Name = "vibDamPar", EmitDefaultValue = false)]
        public double VibDamPar { get; set; }

        /// <summary>
        /// Gets or Sets AirScatter
        /// </summary>
        [DataMember(Name = "airScatter", EmitDefaultValue = false)]
        public bool AirScatter { get; set; }

        /// <summary>
        /// Gets or Sets AirSimulations
        /// </summary>
        [DataMember(Name = "airSimulations", EmitDefaultValue = false)]
        public int AirSimulations { get; set; }

        /// <summary>
        /// Gets or Sets AirCOV
        /// </summary>
        [DataMember(Name = "airCOV", EmitDefaultValue = false)]
        public double AirCOV { get; set; }

        /// <summary>
        /// Gets or Sets AirScaleA
        /// </summary>
        [DataMember(Name = "airScaleA", EmitDefaultValue = false)]
        public double AirScaleA { get; set; }

        /// <summary>
        /// Gets or Sets AirScaleB
        /// </summary>
        [DataMember(Name = "airScaleB", EmitDefaultValue = false)]
        public double AirScaleB { get; set; }

        /// <summary>
        /// Gets or Sets AirPWave
        /// </summary>
        [DataMember(Name = "airPWave", EmitDefaultValue = false)]
        public double AirPWave { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Numbers go through StringBuilder.Append, which formats with the current culture, so
            // VibScaleA = 1.5 prints as "1,5" under a culture with a decimal comma. ToJson writes
            // the same value culture-invariantly as 1.5.
            StringBuilder sb = new StringBuilder();
            sb.Append("class AvmModellingLocationPost {\n");
            // An unset identifier still gets its own line here, unlike in ToJson, which omits it.
            sb.Append("  SiteId: ").Append(SiteId).Append("\n");
            sb.Append("  DomainId: ").Append(DomainId).Append("\n");
            sb.Append("  PoiId: ").Append(PoiId).Append("\n");
            sb.Append("  CanPerformVib: ").Append(CanPerformVib).Append("\n");
            sb.Append("  CanPerformAB: ").Append(CanPerformAB).Append("\n");
            sb.Append("  VibScatter: ").Append(VibScatter).Append("\n");
            sb.Append("  VibScreening: ").Append(VibScreening).Append("\n");
            sb.Append("  VibFluctuations: ").Append(VibFluctuations).Append("\n");
            sb.Append("  NumSimulations: ").Append(NumSimulations).Append("\n");
            sb.Append("  VibScaleA: ").Append(VibScaleA).Append("\n");
            sb.Append("  VibScaleB: ").Append(VibScaleB).Append("\n");
            sb.Append("  VibPWave: ").Append(VibPWave).Append("\n");
            sb.Append("  VibCOV: ").Append(VibCOV).Append("\n");
            sb.Append("  VibDesignSp: ").Append(VibDesignSp).Append("\n");
            sb.Append("  VibDamPar: ").Append(VibDamPar).Append("\n");
            // A false AirScatter prints as False here even though the JSON output leaves the key
            // out.
            sb.Append("  AirScatter: ").Append(AirScatter).Append("\n");
            sb.Append("  AirSimulations: ").Append(AirSimulations).Append("\n");
            sb.Append("  AirCOV: ").Append(AirCOV).Append("\n");
            sb.Append("  AirScaleA: ").Append(AirScaleA).Append("\n");
            sb.Append("  AirScaleB: ").Append(AirScaleB).Append("\n");
            sb.Append("  AirPWave: ").Append(AirPWave).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Because every member skips defaults, new AvmModellingLocationPost() serialises to an
            // empty object {}. Setting only NumSimulations = 500 yields a single "numSimulations":
            // 500 entry. A flag set back to false, or a double set to 0, disappears from the
            // output instead of being sent as false or 0.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A null argument, or one of another type, becomes null through the cast and so
            // compares unequal.
            return this.Equals(input as AvmModellingLocationPost);
        }

        /// <summary>
        /// Returns true if AvmModellingLocationPost instances are equal
        /// </summary>
        /// <param name="input">Instance of AvmModellingLocationPost to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AvmModellingLocationPost input)
        {
            // Only a null argument exits early; even a self-comparison runs all twenty-one
            // clauses.
            if (input == null)
                return false;

            // For the ten doubles, == is false when both sides are NaN, but double.Equals treats
            // NaN as equal to NaN. The fallback therefore makes two posts whose VibCOV is NaN
            // compare equal. Under ==, 0.0 and -0.0 are equal. Guids, ints and bools are settled
            // by == alone, since their Equals agrees with it. Checks run in declaration order and
            // stop at the first mismatch.
            return
                (
                    this.SiteId == input.SiteId ||
                    (this.SiteId != null && this.SiteId.Equals(input.SiteId))
                ) &&
                (
                    this.DomainId == input.DomainId ||
                    (this.DomainId != null && this.DomainId.Equals(input.DomainId))
                ) &&
                (
                    this.PoiId == input.PoiId ||
                    (this.PoiId != null && this.PoiId.Equals(input.PoiId))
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
                    this.VibScatter == input.VibScatter ||
                    (this.VibScatter != null && this.VibScatter.Equals(input.VibScatter))
                ) &&
                (
                    this.VibScreening == input.VibScreening ||
                    (this.VibScreening != null && this.VibScreening.Equals(input.VibScreening))
                ) &&
                (
                    this.VibFluctuations == input.VibFluctuations ||
                    (this.VibFluctuations != null && this.VibFluctuations.Equals(input.VibFluctuations))
                ) &&
                (
                    this.NumSimulations == input.NumSimulations ||
                    (this.NumSimulations != null && this.NumSimulations.Equals(input.NumSimulations))
                ) &&
                (
                    this.VibScaleA == input.VibScaleA ||
                    (this.VibScaleA != null && this.VibScaleA.Equals(input.VibScaleA))
                ) &&
                (
                    this.VibScaleB == input.VibScaleB ||
                    (this.VibScaleB != null && this.VibScaleB.Equals(input.VibScaleB))
                ) &&
                (
                    this.VibPWave == input.VibPWave ||
                    (this.VibPWave != null && this.VibPWave.Equals(input.VibPWave))
                ) &&
                (
                    this.VibCOV == input.VibCOV ||
                    (this.VibCOV != null && this.VibCOV.Equals(input.VibCOV))
                ) &&
                (
                    this.VibDesignSp == input.VibDesignSp ||
                    (this.VibDesignSp != null && this.VibDesignSp.Equals(input.VibDesignSp))
                ) &&
                (
                    this.VibDamPar == input.VibDamPar ||
                    (this.VibDamPar != null && this.VibDamPar.Equals(input.VibDamPar))
                ) &&
                (
                    this.AirScatter == input.AirScatter ||
                    (this.AirScatter != null && this.AirScatter.Equals(input.AirScatter))
                ) &&
                (
                    this.AirSimulations == input.AirSimulations ||
                    (this.AirSimulations != null && this.AirSimulations.Equals(input.AirSimulations))
                ) &&
                (
                    this.AirCOV == input.AirCOV ||
                    (this.AirCOV != null && this.AirCOV.Equals(input.AirCOV))
                ) &&
                (
                    this.AirScaleA == input.AirScaleA ||
                    (this.AirScaleA != null && this.AirScaleA.Equals(input.AirScaleA))
                ) &&
                (
                    this.AirScaleB == input.AirScaleB ||
                    (this.AirScaleB != null && this.AirScaleB.Equals(input.AirScaleB))
                ) &&
                (
                    this.AirPWave == input.AirPWave ||
                    (this.AirPWave != null && this.AirPWave.Equals(input.AirPWave))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Across twenty-one multiply-by-59 steps, overflow is routine: 41 × 59^5 already
            // exceeds int.MaxValue, so the value wraps within the first few properties.
            unchecked // Overflow is fine, just wrap
            {
                // Each step multiplies the running total, so swapping values between properties,
                // such as VibScaleA = 2 and VibScaleB = 3 against the reverse, generally gives a
                // different hash.
                int hashCode = 41;
                if (this.SiteId != null)
                    hashCode = hashCode * 59 + this.SiteId.GetHashCode();
                if (this.DomainId != null)
                    hashCode = hashCode * 59 + this.DomainId.GetHashCode();
                if (this.PoiId != null)
                    hashCode = hashCode * 59 + this.PoiId.GetHashCode();
                // The six flags each add 1 when true and 0 when false after the multiply, so flags
                // alone spread hashes little.
                if (this.CanPerformVib != null)
                    hashCode = hashCode * 59 + this.CanPerformVib.GetHashCode();
                if (this.CanPerformAB != null)
                    hashCode = hashCode * 59 + this.CanPerformAB.GetHashCode();
                if (this.VibScatter != null)
                    hashCode = hashCode * 59 + this.VibScatter.GetHashCode();
                if (this.VibScreening != null)
                    hashCode = hashCode * 59 + this.VibScreening.GetHashCode();
                if (this.VibFluctuations != null)
                    hashCode = hashCode * 59 + this.VibFluctuations.GetHashCode();
                // int.GetHashCode is the value itself, so NumSimulations = 500 adds exactly 500
                // here before later steps scale it.
                if (this.NumSimulations != null)
                    hashCode = hashCode * 59 + this.NumSimulations.GetHashCode();
                // Doubles hash from their exact value, so 0.1 + 0.2 and 0.3 differ in hash and
                // under Equals, even where ToString shows them alike.
                if (this.VibScaleA != null)
                    hashCode = hashCode * 59 + this.VibScaleA.GetHashCode();
                if (this.VibScaleB != null)
                    hashCode = hashCode * 59 + this.VibScaleB.GetHashCode();
                if (this.VibPWave != null)
                    hashCode = hashCode * 59 + this.VibPWave.GetHashCode();
                if (this.VibCOV != null)
                    hashCode = hashCode * 59 + this.VibCOV.GetHashCode();
                if (this.VibDesignSp != null)
                    hashCode = hashCode * 59 + this.VibDesignSp.GetHashCode();
                if (this.VibDamPar != null)
                    hashCode = hashCode * 59 + this.VibDamPar.GetHashCode();
                if (this.AirScatter != null)
                    hashCode = hashCode * 59 + this.AirScatter.GetHashCode();
                if (this.AirSimulations != null)
                    hashCode = hashCode * 59 + this.AirSimulations.GetHashCode();
                if (this.AirCOV != null)
                    hashCode = hashCode * 59 + this.AirCOV.GetHashCode();
                if (this.AirScaleA != null)
                    hashCode = hashCode * 59 + this.AirScaleA.GetHashCode();
                if (this.AirScaleB != null)
                    hashCode = hashCode * 59 + this.AirScaleB.GetHashCode();
                // AirPWave is the last step and is not multiplied again. A change to it alone
                // shifts the result by the difference of its hash codes, wrapped to int.
                if (this.AirPWave != null)
                    hashCode = hashCode * 59 + this.AirPWave.GetHashCode();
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
            // The sequence is empty, so rules such as a positive simulation count are not enforced
            // here and have to be checked by whoever needs them.
            yield break;
        }
    }
}
