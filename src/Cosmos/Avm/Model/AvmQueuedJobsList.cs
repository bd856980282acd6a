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
    /// Wrapper around the service's list of queued modelling jobs.
    /// </summary>
    [DataContract]
    public class AvmQueuedJobsList : IEquatable<AvmQueuedJobsList>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AvmQueuedJobsList" /> class.
        /// </summary>
        /// <param name="jobs">jobs.</param>
        public AvmQueuedJobsList(List<AvmQueuedJobsListItem> jobs = default(List<AvmQueuedJobsListItem>))
        {
            // Keeps the caller's list by reference.
            this.Jobs = jobs;
            this.Jobs = jobs;
        }

        /// <summary>
        /// Gets or Sets Jobs
        /// </summary>
        [DataMember(Name = "jobs", EmitDefaultValue = true)]
        public List<AvmQueuedJobsListItem> Jobs { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class AvmQueuedJobsList {\n");
            // Prints the List type name, not the job entries.
            sb.Append("  Jobs: ").Append(Jobs).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Each job is serialised using its own DataMember names.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as AvmQueuedJobsList);
        }

        /// <summary>
        /// Returns true if AvmQueuedJobsList instances are equal
        /// </summary>
        /// <param name="input">Instance of AvmQueuedJobsList to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AvmQueuedJobsList input)
        {
            if (input == null)
                return false;

            // Compares jobs pairwise in order through AvmQueuedJobsListItem.Equals, so element
            // equality is value-based. The same jobs in a different order compare unequal.
            return 
                (
                    this.Jobs == input.Jobs ||
                    this.Jobs != null &&
                    input.Jobs != null &&
                    this.Jobs.SequenceEqual(input.Jobs)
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
                // Like the other list models, this hashes the list reference rather than its
                // contents, so equal lists held in separate instances generally hash differently.
                if (this.Jobs != null)
                    hashCode = (hashCode * 59) + this.Jobs.GetHashCode();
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
            // No rules are checked. An empty job list is valid.
            yield break;
        }
    }
}
