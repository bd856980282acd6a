/*
 * Holds an error result made of a numeric code, a message and a list of detail entries. Both
 * constructors that take arguments end in the sequence-taking one, and the obsolete static
 * factories only forward to those constructors.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cosmos.Contracts.Api
{
    [Serializable]
    public class Error
    {
        public List<ErrorDetail> Errors { get; set; } = new List<ErrorDetail>();

        public Error()
        { }

        /// <summary>
        /// The cast picks the sequence overload; passing the array alone would resolve to this same
        /// constructor.
        /// </summary>
        public Error(int code, string message, params ErrorDetail[] errors)
            : this(code, message, (IEnumerable<ErrorDetail>)errors)
        { }

        public Error(int code, string message, IEnumerable<ErrorDetail> errors)
            : this()
        {
            Code = code;
            Message = message;
            // A null sequence becomes an empty list, so Errors is not null after construction.
            Errors = errors?.ToList() ?? new List<ErrorDetail>();
        }

        public int Code { get; set; }

        public string Message { get; set; }

        [Obsolete("Just use the equivalent constructor for this class.")]
        public static Error CreateErrorObject(int code, string friendlyMessage, params ErrorDetail[] errorDetails) =>
            new Error(code, friendlyMessage, (IEnumerable<ErrorDetail>)errorDetails);

        [Obsolete("Just use the equivalent constructor for this class.")]
        public static Error CreateErrorObject(
            int code,
            string friendlyMessage,
            IEnumerable<ErrorDetail> errorDetails) =>
            new Error(code, friendlyMessage, errorDetails);
    }
}
