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
    /// Upload of a seed file, made up of its name and raw bytes.
    /// </summary>
    [DataContract]
    public class AvmSeedFilePost : IEquatable<AvmSeedFilePost>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AvmSeedFilePost" /> class.
        /// </summary>
        /// <param name="seedFilename">seedFilename.</param>
        /// <param name="seed">seed.</param>
        public AvmSeedFilePost(string seedFilename = default(string), byte[] seed = default(byte[]))
        {
            // The second pair of assignments repeats the first with the same arguments. The byte
            // array is stored by reference, not copied.
            this.SeedFilename = seedFilename;
            this.Seed = seed;
            this.SeedFilename = seedFilename;
            this.Seed = seed;
        }

        /// <summary>
        /// Gets or Sets SeedFilename
        /// </summary>
        [DataMember(Name = "seedFilename", EmitDefaultValue = true)]
        public string SeedFilename { get; set; }

        /// <summary>
        /// Gets or Sets Seed
        /// </summary>
        [DataMember(Name = "seed", EmitDefaultValue = true)]
        public byte[] Seed { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class AvmSeedFilePost {\n");
            sb.Append("  SeedFilename: ").Append(SeedFilename).Append("\n");
            // byte[] does not override ToString, so this prints the type name and not the contents
            // or length.
            sb.Append("  Seed: ").Append(Seed).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft writes a byte[] as a base64 string. A null Seed is written as null.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as AvmSeedFilePost);
        }

        /// <summary>
        /// Returns true if AvmSeedFilePost instances are equal
        /// </summary>
        /// <param name="input">Instance of AvmSeedFilePost to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AvmSeedFilePost input)
        {
            if (input == null)
                return false;

            // The filename comparison is ordinal and case-sensitive. For Seed, both == and
            // byte[].Equals compare references, so two arrays with identical contents are unequal
            // unless they are the same instance.
            return 
                (
                    this.SeedFilename == input.SeedFilename ||
                    (this.SeedFilename != null &&
                    this.SeedFilename.Equals(input.SeedFilename))
                ) && 
                (
                    this.Seed == input.Seed ||
                    (this.Seed != null &&
                    this.Seed.Equals(input.Seed))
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
                int hashCode = 41;
                if (this.SeedFilename != null)
                    hashCode = (hashCode * 59) + this.SeedFilename.GetHashCode();
                // Array GetHashCode is based on identity, consistent with the reference comparison
                // in Equals. Identical bytes held in different arrays usually hash differently.
                if (this.Seed != null)
                    hashCode = (hashCode * 59) + this.Seed.GetHashCode();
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
            // No rules are checked. A null or empty Seed, or a null filename, passes validation.
            yield break;
        }
    }
}
