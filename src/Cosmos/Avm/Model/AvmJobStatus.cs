using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Cosmos.Avm.Model
{
    /// <summary>
    /// State of a queued modelling job.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum AvmJobStatus
    {
        /// <summary>
        /// Enum Submitted for value: Submitted
        /// </summary>
        [EnumMember(Value = "Submitted")]
        Submitted = 1,

        /// <summary>
        /// Enum Executing for value: Executing
        /// </summary>
        [EnumMember(Value = "Executing")]
        Executing = 2,

        /// <summary>
        /// Enum Complete for value: Complete
        /// </summary>
        [EnumMember(Value = "Complete")]
        Complete = 3,

        /// <summary>
        /// Enum Error for value: Error
        /// </summary>
        [EnumMember(Value = "Error")]
        Error = 4,

        /// <summary>
        /// Enum Cancelled for value: Cancelled
        /// </summary>
        [EnumMember(Value = "Cancelled")]
        Cancelled = 5
    }
}
