/*
 * Describes one EnviroTrack device, its activity, model and firmware. Each communication,
 * state-change and push timestamp is held twice, as a plain value and as a Local counterpart.
 */
using System;
using Newtonsoft.Json;

namespace Cosmos.ReportingApi.Contracts
{
    public class EnviroTrackDevice
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
        public DateTime? LastCommunication { get; set; }
        public DateTime? LastCommunicationLocal { get; set; }
        public DateTime? LastActiveStateChange { get; set; }
        public DateTime? LastActiveStateChangeLocal { get; set; }
        public DateTime? LastRecordPushed { get; set; }
        public DateTime? LastRecordPushedLocal { get; set; }
        public string FirmwareVersion { get; set; }
        public string Model { get; set; }
        /// <summary>
        /// Declared as an int, unlike the Guid Id, so the two identifiers are not interchangeable.
        /// </summary>
        public int ExternalDeviceId { get; set; }
        /// <summary>
        /// DateCreated is required, while DateModified may be null.
        /// </summary>
        public DateTime DateCreated { get; set; }
        public DateTime? DateModified { get; set; }
        public bool IsDeleted { get; set; }
    }
}
