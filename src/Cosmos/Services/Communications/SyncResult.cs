/*
 * Wraps one batch of sync records together with an HTTP status code and an optional message, and
 * is serialisable as a data contract. The constructors accept only a fixed set of status codes and
 * throw ArgumentException for any other. So a result built through them always carries a status
 * that sync handles.
 */
using System;
using System.Collections.Concurrent;
using Cosmos.Common.Contracts;
using System.Net;
using System.Linq;
using Cosmos.Services.Collections;

namespace Cosmos.Services.Communications
{
    [System.Runtime.Serialization.DataContract]
    public class SyncResult<T> where T : IHasId, IHasVer
    {
        /// <summary>
        /// Shared NoContent result whose Results is null, not an empty array, so consumers need a
        /// null check.
        /// </summary>
        public static SyncResult<T> EmptyResult = new SyncResult<T>(HttpStatusCode.NoContent, null, null);

        public SyncResult() { }

        /// <summary>
        /// Copies the sequence with ToArray before delegating, so a null data argument throws
        /// ArgumentNullException here.
        /// </summary>
        public SyncResult(HttpStatusCode statusCode, System.Collections.Generic.IEnumerable<T> data) : this(statusCode, data.ToArray(), null)
        {

        }

        /// <summary>
        /// Only the status code is validated; data and msg may be null, as EmptyResult shows.
        /// </summary>
        public SyncResult(HttpStatusCode statusCode, T[] data, string msg = null)
        {
            if (!this.IsAllowed(statusCode))
                throw new ArgumentException("Status code is not supported by Sync");

            Results = data;
            StatusCode = statusCode;
            Msg = msg;
        }

        /// <summary>
        /// Accepts seven codes: OK, PartialContent, NoContent, ServiceUnavailable,
        /// InternalServerError, NotFound and BadRequest. For example, Accepted (202) returns false
        /// and makes the constructor throw.
        /// </summary>
        bool IsAllowed(HttpStatusCode statusCode)
        {
            switch (statusCode)
            {
                case HttpStatusCode.OK:
                case HttpStatusCode.PartialContent:
                case HttpStatusCode.NoContent:
                case HttpStatusCode.ServiceUnavailable:
                case HttpStatusCode.InternalServerError:
                case HttpStatusCode.NotFound:
                case HttpStatusCode.BadRequest:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The private setters keep Results read-only to callers, while data contract serialisation
        /// can still fill it in.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public T[] Results { get; private set; }
        [System.Runtime.Serialization.DataMember]
        public HttpStatusCode StatusCode { get; private set; }
        [System.Runtime.Serialization.DataMember]
        public string Msg { get; private set; }
    }
}
