/*
 * Carries one queued job's identifiers, job number, description, status, submission time and
 * submitter, queue position and point count, with value equality, a text dump and JSON output
 * through Newtonsoft. The constructor sets every property from its argument. Equals compares all
 * nine properties, and GetHashCode folds the same nine using a 41 seed and a 59 multiplier.
 * Status, SubmittedUTC, QueuePosition and the two strings can be null. JobId, SiteId, JobNumber
 * and NumberOfPoi always hold a value, falling back to Guid.Empty or 0.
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
    /// Status is declared as a nullable AvmJobStatus above the constructor. JSON leaves out the
    /// EmitDefaultValue = false members while they hold their default: Status as null, JobId and
    /// SiteId as Guid.Empty, and JobNumber and NumberOfPoi as 0. A job with JobNumber 0 therefore
    /// serializes with no jobNumber key.
    /// </summary>
    [DataContract]
    public class AvmQueuedJobsListItem : IEquatable<AvmQueuedJobsListItem>, IValidatableObject
    {
        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [DataMember(Name = "status", EmitDefaultValue = false)]
        public AvmJobStatus? Status { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="AvmQueuedJobsListItem" /> class.
        /// </summary>
        /// <param name="jobId">jobId.</param>
        /// <param name="siteId">siteId.</param>
        /// <param name="jobNumber">jobNumber.</param>
        /// <param name="description">description.</param>
        /// <param name="status">status.</param>
        /// <param name="submittedUTC">submittedUTC.</param>
        /// <param name="submittedBy">submittedBy.</param>
        /// <param name="queuePosition">queuePosition.</param>
        /// <param name="numberOfPoi">numberOfPoi.</param>
        public AvmQueuedJobsListItem(Guid jobId = default(Guid), Guid siteId = default(Guid), int jobNumber = default(int), string description = default(string), AvmJobStatus? status = default(AvmJobStatus?), DateTime? submittedUTC = default(DateTime?), string submittedBy = default(string), int? queuePosition = default(int?), int numberOfPoi = default(int))
        {
            // Each property ends up equal to its argument. With no arguments, both Guids are
            // empty, JobNumber and NumberOfPoi are 0, and Description, Status, SubmittedUTC,
            // SubmittedBy and QueuePosition are null.
            this.Description = description;
            this.SubmittedUTC = submittedUTC;
            this.SubmittedBy = submittedBy;
            this.QueuePosition = queuePosition;
            this.JobId = jobId;
            this.SiteId = siteId;
            this.JobNumber = jobNumber;
            this.Description = description;
            this.Status = status;
            this.SubmittedUTC = submittedUTC;
            this.SubmittedBy = submittedBy;
            this.QueuePosition = queuePosition;
            this.NumberOfPoi = numberOfPoi;
        }

        /// <summary>
        /// Gets or Sets JobId
        /// </summary>
        [DataMember(Name = "jobId", EmitDefaultValue = false)]
        public Guid JobId { get; set; }

        /// <summary>
        /// Gets or Sets SiteId
        /// </summary>
        [DataMember(Name = "siteId", EmitDefaultValue = false)]
        public Guid SiteId { get; set; }

        /// <summary>
        /// Gets or Sets JobNumber
        /// </summary>
        [DataMember(Name = "jobNumber", EmitDefaultValue = false)]
        public int JobNumber { get; set; }

        /// <summary>
        /// Gets or Sets Description
        /// </summary>
        [DataMember(Name = "description", EmitDefaultValue = true)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or Sets SubmittedUTC
        /// </summary>
        [DataMember(Name = "submittedUTC", EmitDefaultValue = true)]
        public DateTime? SubmittedUTC { get; set; }

        /// <summary>
        /// Gets or Sets SubmittedBy
        /// </summary>
        [DataMember(Name = "submittedBy", EmitDefaultValue = true)]
        public string SubmittedBy { get; set; }

        /// <summary>
        /// Gets or Sets QueuePosition
        /// </summary>
        [DataMember(Name = "queuePosition", EmitDefaultValue = true)]
        public int? QueuePosition { get; set; }

        /// <summary>
        /// Gets or Sets NumberOfPoi
        /// </summary>
        [DataMember(Name = "numberOfPoi", EmitDefaultValue = false)]
        public int NumberOfPoi { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Writes one line per property. A null Status, SubmittedUTC, QueuePosition or string
            // appends nothing. Status prints as its enum member name, and SubmittedUTC prints in
            // the current culture's date format.
            StringBuilder sb = new StringBuilder();
            sb.Append("class AvmQueuedJobsListItem {\n");
            sb.Append("  JobId: ").Append(JobId).Append("\n");
            sb.Append("  SiteId: ").Append(SiteId).Append("\n");
            sb.Append("  JobNumber: ").Append(JobNumber).Append("\n");
            sb.Append("  Description: ").Append(Description).Append("\n");
            sb.Append("  Status: ").Append(Status).Append("\n");
            sb.Append("  SubmittedUTC: ").Append(SubmittedUTC).Append("\n");
            sb.Append("  SubmittedBy: ").Append(SubmittedBy).Append("\n");
            sb.Append("  QueuePosition: ").Append(QueuePosition).Append("\n");
            sb.Append("  NumberOfPoi: ").Append(NumberOfPoi).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Produces indented Newtonsoft output keyed by the [DataMember] names. No converter is
            // attached here, so SubmittedUTC is written with Newtonsoft's default date handling.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Arguments that are null or not of this type become null through the as cast, so the
            // typed overload returns false for them.
            return this.Equals(input as AvmQueuedJobsListItem);
        }

        /// <summary>
        /// Returns true if AvmQueuedJobsListItem instances are equal
        /// </summary>
        /// <param name="input">Instance of AvmQueuedJobsListItem to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AvmQueuedJobsListItem input)
        {
            // A null argument is never equal, and checking here keeps the input reads below from
            // dereferencing null.
            if (input == null)
                return false;

            // Clauses are evaluated left to right and stop at the first property that differs.
            // Status uses lifted enum equality: two nulls match and one null fails. SubmittedUTC
            // uses DateTime equality, which compares ticks only, so two times with equal ticks but
            // different Kind values count as equal. Description and SubmittedBy compare ordinally
            // and case-sensitively.
            return 
                (
                    this.JobId == input.JobId ||
                    (this.JobId != null &&
                    this.JobId.Equals(input.JobId))
                ) && 
                (
                    this.SiteId == input.SiteId ||
                    (this.SiteId != null &&
                    this.SiteId.Equals(input.SiteId))
                ) && 
                (
                    this.JobNumber == input.JobNumber ||
                    (this.JobNumber != null &&
                    this.JobNumber.Equals(input.JobNumber))
                ) && 
                (
                    this.Description == input.Description ||
                    (this.Description != null &&
                    this.Description.Equals(input.Description))
                ) && 
                (
                    this.Status == input.Status ||
                    (this.Status != null &&
                    this.Status.Equals(input.Status))
                ) && 
                (
                    this.SubmittedUTC == input.SubmittedUTC ||
                    (this.SubmittedUTC != null &&
                    this.SubmittedUTC.Equals(input.SubmittedUTC))
                ) && 
                (
                    this.SubmittedBy == input.SubmittedBy ||
                    (this.SubmittedBy != null &&
                    this.SubmittedBy.Equals(input.SubmittedBy))
                ) && 
                (
                    this.QueuePosition == input.QueuePosition ||
                    (this.QueuePosition != null &&
                    this.QueuePosition.Equals(input.QueuePosition))
                ) && 
                (
                    this.NumberOfPoi == input.NumberOfPoi ||
                    (this.NumberOfPoi != null &&
                    this.NumberOfPoi.Equals(input.NumberOfPoi))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // unchecked lets the running value wrap on overflow instead of throwing.
            unchecked // Overflow is fine, just wrap
            {
                // Starts at 41 and multiplies by 59 before each member's hash is added. After
                // JobId the value is 2419 plus JobId's hash.
                int hashCode = 41;
                // The test is always true for the Guid and int members, so JobId, SiteId,
                // JobNumber and NumberOfPoi always contribute. Only a null Description, Status,
                // SubmittedUTC, SubmittedBy or QueuePosition is skipped, which leaves the running
                // value unmultiplied for that step.
                if (this.JobId != null)
                    hashCode = (hashCode * 59) + this.JobId.GetHashCode();
                if (this.SiteId != null)
                    hashCode = (hashCode * 59) + this.SiteId.GetHashCode();
                if (this.JobNumber != null)
                    hashCode = (hashCode * 59) + this.JobNumber.GetHashCode();
                if (this.Description != null)
                    hashCode = (hashCode * 59) + this.Description.GetHashCode();
                // Status hashes through its enum value when present. A null Status adds nothing,
                // matching Equals, where two null statuses are equal.
                if (this.Status != null)
                    hashCode = (hashCode * 59) + this.Status.GetHashCode();
                if (this.SubmittedUTC != null)
                    hashCode = (hashCode * 59) + this.SubmittedUTC.GetHashCode();
                if (this.SubmittedBy != null)
                    hashCode = (hashCode * 59) + this.SubmittedBy.GetHashCode();
                if (this.QueuePosition != null)
                    hashCode = (hashCode * 59) + this.QueuePosition.GetHashCode();
                if (this.NumberOfPoi != null)
                    hashCode = (hashCode * 59) + this.NumberOfPoi.GetHashCode();
                // The result follows the member order above, so two jobs that hold the same values
                // in different fields usually hash differently.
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
            // Yields nothing, so object-level validation through IValidatableObject always
            // succeeds for this type.
            yield break;
        }
    }
}
