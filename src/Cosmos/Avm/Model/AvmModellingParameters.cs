/*
 * Holds the switches, counts and numeric coefficients for a vibration run and an air-blast run,
 * plus a seed file name for each, as a data contract that Newtonsoft.Json reads and writes under
 * the camel-case member names. Callers either build an instance through the constructor, whose
 * every argument has a default so any subset can be passed by name, or let a serializer fill the
 * public setters. Equality and hashing both walk all twenty-four properties in the same order, so
 * two instances with matching values are interchangeable as dictionary keys or set members.
 * Validation accepts every instance, and no member checks ranges or ties one property's value to
 * another's.
 */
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
    /// Modelling parameters for vibration and air-blast simulations.
    /// </summary>
    [DataContract]
    public class AvmModellingParameters : IEquatable<AvmModellingParameters>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AvmModellingParameters" /> class.
        /// </summary>
        public AvmModellingParameters(bool canPerformVib = default(bool), bool canPerformAB = default(bool), bool vibScatter = default(bool), bool vibScreening = default(bool), bool vibFluctuations = default(bool), int numSimulations = default(int), double vibScaleA = default(double), double vibScaleB = default(double), double vibPWave = default(double), double vibCOV = default(double), double vibDesignSp = default(double), double vibSeedStep = default(double), double vibDamPar = default(double), double vibCS = default(double), double vibES = default(double), string vibSeedFilename = default(string), bool airScatter = default(bool), int airSimulations = default(int), double airCOV = default(double), double airScaleA = default(double), double airScaleB = default(double), double airPWave = default(double), double airSeedStep = default(double), string airSeedFilename = default(string))
        {
            VibSeedFilename = vibSeedFilename;
            AirSeedFilename = airSeedFilename;
            // Each argument is copied straight into the property of the same name with no range
            // check, so a default-constructed instance has both Can flags false, both simulation
            // counts 0, every coefficient 0.0 and both file names null.
            this.CanPerformVib = canPerformVib;
            this.CanPerformAB = canPerformAB;
            this.VibScatter = vibScatter;
            this.VibScreening = vibScreening;
            this.VibFluctuations = vibFluctuations;
            // NumSimulations is the only integer in the vibration group; the coefficients that
            // follow are doubles and accept NaN or infinity unchanged.
            this.NumSimulations = numSimulations;
            this.VibScaleA = vibScaleA;
            this.VibScaleB = vibScaleB;
            this.VibPWave = vibPWave;
            this.VibCOV = vibCOV;
            this.VibDesignSp = vibDesignSp;
            this.VibSeedStep = vibSeedStep;
            this.VibDamPar = vibDamPar;
            this.VibCS = vibCS;
            this.VibES = vibES;
            this.VibSeedFilename = vibSeedFilename;
            // From here the air-blast group is filled: AirSimulations is its integer count and the
            // rest are doubles, with no counterparts for VibScreening, VibFluctuations,
            // VibDesignSp, VibDamPar, VibCS or VibES.
            this.AirScatter = airScatter;
            this.AirSimulations = airSimulations;
            this.AirCOV = airCOV;
            this.AirScaleA = airScaleA;
            this.AirScaleB = airScaleB;
            this.AirPWave = airPWave;
            this.AirSeedStep = airSeedStep;
            this.AirSeedFilename = airSeedFilename;
        }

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
        /// Gets or Sets VibSeedStep
        /// </summary>
        [DataMember(Name = "vibSeedStep", EmitDefaultValue = false)]
        public double VibSeedStep { get; set; }

        /// <summary>
        /// Gets or Sets VibDamPar
        /// </summary>
        [DataMember(Name = "vibDamPar", EmitDefaultValue = false)]
        public double VibDamPar { get; set; }

        /// <summary>
        /// Gets or Sets VibCS
        /// </summary>
        [DataMember(Name = "vibCS", EmitDefaultValue = false)]
        public double VibCS { get; set; }

        /// <summary>
        /// Gets or Sets VibES
        /// </summary>
        [DataMember(Name = "vibES", EmitDefaultValue = false)]
        public double VibES { get; set; }

        /// <summary>
        /// Gets or Sets VibSeedFilename
        /// </summary>
        [DataMember(Name = "vibSeedFilename", EmitDefaultValue = true)]
        public string VibSeedFilename { get; set; }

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
        /// Gets or Sets AirSeedStep
        /// </summary>
        [DataMember(Name = "airSeedStep", EmitDefaultValue = false)]
        public double AirSeedStep { get; set; }

        /// <summary>
        /// Gets or Sets AirSeedFilename
        /// </summary>
        [DataMember(Name = "airSeedFilename", EmitDefaultValue = true)]
        public string AirSeedFilename { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds a multi-line debug dump with one "Name: value" line per property in
            // declaration order; booleans print as True or False and doubles use the current
            // culture, so the decimal separator may be a comma.
            var sb = new StringBuilder();
            sb.Append("class AvmModellingParameters {\n");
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
            sb.Append("  VibSeedStep: ").Append(VibSeedStep).Append("\n");
            sb.Append("  VibDamPar: ").Append(VibDamPar).Append("\n");
            sb.Append("  VibCS: ").Append(VibCS).Append("\n");
            sb.Append("  VibES: ").Append(VibES).Append("\n");
            // StringBuilder.Append with a null string appends nothing, so a missing seed file
            // shows as the label followed directly by the newline, the same as an empty name
            // would.
            sb.Append("  VibSeedFilename: ").Append(VibSeedFilename).Append("\n");
            sb.Append("  AirScatter: ").Append(AirScatter).Append("\n");
            sb.Append("  AirSimulations: ").Append(AirSimulations).Append("\n");
            sb.Append("  AirCOV: ").Append(AirCOV).Append("\n");
            sb.Append("  AirScaleA: ").Append(AirScaleA).Append("\n");
            sb.Append("  AirScaleB: ").Append(AirScaleB).Append("\n");
            sb.Append("  AirPWave: ").Append(AirPWave).Append("\n");
            sb.Append("  AirSeedStep: ").Append(AirSeedStep).Append("\n");
            sb.Append("  AirSeedFilename: ").Append(AirSeedFilename).Append("\n");
            // The closing brace line also ends with a newline, so dumps of several instances
            // concatenated together stay on separate lines.
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft.Json honours the DataMember names and EmitDefaultValue flags, so any
            // property left at false, 0 or 0.0 is omitted, while the two seed file names are
            // written even when null. For example, an instance built with only numSimulations: 100
            // serializes to an object holding numSimulations, vibSeedFilename: null and
            // airSeedFilename: null. Reading that JSON back leaves the omitted properties at their
            // type defaults, which match the constructor defaults.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast turns null, and any object that is not an AvmModellingParameters or a
            // subclass of it, into null, which the typed overload answers with false; a derived
            // instance is compared on these properties alone.
            return this.Equals(input as AvmModellingParameters);
        }

        /// <summary>
        /// Returns true if AvmModellingParameters instances are equal
        /// </summary>
        /// <param name="input">Instance of AvmModellingParameters to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AvmModellingParameters input)
        {
            // Only the argument needs a null check, because this is never null inside an instance
            // method call.
            if (input == null)
                return false;

            // Each clause pairs == with Equals because they differ for doubles: NaN == NaN is
            // false but NaN.Equals(NaN) is true, so two instances whose VibCOV are both NaN still
            // compare equal. For the strings, == already covers both-null and same-text cases; the
            // null guard before Equals keeps a null left side from throwing, and a null versus
            // non-null pair yields false. String comparison is ordinal and case-sensitive, so
            // "Seed.txt" and "seed.txt" differ. The && chain stops at the first mismatching
            // property.
            return
                (
                    this.CanPerformVib == input.CanPerformVib ||
                    this.CanPerformVib.Equals(input.CanPerformVib)
                ) &&
                (
                    this.CanPerformAB == input.CanPerformAB ||
                    this.CanPerformAB.Equals(input.CanPerformAB)
                ) &&
                (
                    this.VibScatter == input.VibScatter ||
                    this.VibScatter.Equals(input.VibScatter)
                ) &&
                (
                    this.VibScreening == input.VibScreening ||
                    this.VibScreening.Equals(input.VibScreening)
                ) &&
                (
                    this.VibFluctuations == input.VibFluctuations ||
                    this.VibFluctuations.Equals(input.VibFluctuations)
                ) &&
                (
                    this.NumSimulations == input.NumSimulations ||
                    this.NumSimulations.Equals(input.NumSimulations)
                ) &&
                (
                    this.VibScaleA == input.VibScaleA ||
                    this.VibScaleA.Equals(input.VibScaleA)
                ) &&
                (
                    this.VibScaleB == input.VibScaleB ||
                    this.VibScaleB.Equals(input.VibScaleB)
                ) &&
                (
                    this.VibPWave == input.VibPWave ||
                    this.VibPWave.Equals(input.VibPWave)
                ) &&
                (
                    this.VibCOV == input.VibCOV ||
                    this.VibCOV.Equals(input.VibCOV)
                ) &&
                (
                    this.VibDesignSp == input.VibDesignSp ||
                    this.VibDesignSp.Equals(input.VibDesignSp)
                ) &&
                (
                    this.VibSeedStep == input.VibSeedStep ||
                    this.VibSeedStep.Equals(input.VibSeedStep)
                ) &&
                (
                    this.VibDamPar == input.VibDamPar ||
                    this.VibDamPar.Equals(input.VibDamPar)
                ) &&
                (
                    this.VibCS == input.VibCS ||
                    this.VibCS.Equals(input.VibCS)
                ) &&
                (
                    this.VibES == input.VibES ||
                    this.VibES.Equals(input.VibES)
                ) &&
                (
                    this.VibSeedFilename == input.VibSeedFilename ||
                    (this.VibSeedFilename != null &&
                    this.VibSeedFilename.Equals(input.VibSeedFilename))
                ) &&
                (
                    this.AirScatter == input.AirScatter ||
                    this.AirScatter.Equals(input.AirScatter)
                ) &&
                (
                    this.AirSimulations == input.AirSimulations ||
                    this.AirSimulations.Equals(input.AirSimulations)
                ) &&
                (
                    this.AirCOV == input.AirCOV ||
                    this.AirCOV.Equals(input.AirCOV)
                ) &&
                (
                    this.AirScaleA == input.AirScaleA ||
                    this.AirScaleA.Equals(input.AirScaleA)
                ) &&
                (
                    this.AirScaleB == input.AirScaleB ||
                    this.AirScaleB.Equals(input.AirScaleB)
                ) &&
                (
                    this.AirPWave == input.AirPWave ||
                    this.AirPWave.Equals(input.AirPWave)
                ) &&
                (
                    this.AirSeedStep == input.AirSeedStep ||
                    this.AirSeedStep.Equals(input.AirSeedStep)
                ) &&
                (
                    this.AirSeedFilename == input.AirSeedFilename ||
                    (this.AirSeedFilename != null &&
                    this.AirSeedFilename.Equals(input.AirSeedFilename))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Without unchecked, a build with overflow checking turned on would throw
            // OverflowException here, because 41 times 59 raised to the fifth power already
            // exceeds int.MaxValue.
            unchecked // Overflow is fine, just wrap
            {
                // Seed 41 and multiplier 59 fold the properties in a fixed order, so swapping the
                // values of two properties changes the hash. Worked start: bool hashes to 1 for
                // true and 0 for false, so CanPerformVib true gives 41 * 59 + 1 = 2420 and false
                // gives 2419.
                int hashCode = 41;
                hashCode = (hashCode * 59) + this.CanPerformVib.GetHashCode();
                hashCode = (hashCode * 59) + this.CanPerformAB.GetHashCode();
                hashCode = (hashCode * 59) + this.VibScatter.GetHashCode();
                hashCode = (hashCode * 59) + this.VibScreening.GetHashCode();
                hashCode = (hashCode * 59) + this.VibFluctuations.GetHashCode();
                // int.GetHashCode returns the number itself, so NumSimulations 100 adds exactly
                // 100 to the running value at this step.
                hashCode = (hashCode * 59) + this.NumSimulations.GetHashCode();
                hashCode = (hashCode * 59) + this.VibScaleA.GetHashCode();
                hashCode = (hashCode * 59) + this.VibScaleB.GetHashCode();
                hashCode = (hashCode * 59) + this.VibPWave.GetHashCode();
                hashCode = (hashCode * 59) + this.VibCOV.GetHashCode();
                hashCode = (hashCode * 59) + this.VibDesignSp.GetHashCode();
                hashCode = (hashCode * 59) + this.VibSeedStep.GetHashCode();
                hashCode = (hashCode * 59) + this.VibDamPar.GetHashCode();
                hashCode = (hashCode * 59) + this.VibCS.GetHashCode();
                hashCode = (hashCode * 59) + this.VibES.GetHashCode();
                // A null seed file name skips this step rather than adding a constant; this still
                // agrees with Equals, because two equal instances have the same null-ness here and
                // so run the same steps.
                if (this.VibSeedFilename != null)
                    hashCode = (hashCode * 59) + this.VibSeedFilename.GetHashCode();
                hashCode = (hashCode * 59) + this.AirScatter.GetHashCode();
                hashCode = (hashCode * 59) + this.AirSimulations.GetHashCode();
                hashCode = (hashCode * 59) + this.AirCOV.GetHashCode();
                hashCode = (hashCode * 59) + this.AirScaleA.GetHashCode();
                hashCode = (hashCode * 59) + this.AirScaleB.GetHashCode();
                hashCode = (hashCode * 59) + this.AirPWave.GetHashCode();
                hashCode = (hashCode * 59) + this.AirSeedStep.GetHashCode();
                // The same null rule applies to the air-blast file name; since this is the last
                // step, a null AirSeedFilename leaves the hash exactly as it stood after
                // AirSeedStep.
                if (this.AirSeedFilename != null)
                    hashCode = (hashCode * 59) + this.AirSeedFilename.GetHashCode();
                // The hash is built from settable properties, so an instance changed after being
                // stored in a hash-based collection can no longer be found under its old bucket.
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
            // Yielding no results means every instance passes IValidatableObject validation,
            // including negative simulation counts or a Can flag set alongside zero simulations;
            // any rule meant to be enforced by callers that run validation has to produce its
            // ValidationResult here.
            yield break;
        }
    }
}
