/*
 * Describes one listed Helix file: its URL, type, uploader, optional device, modification time and
 * ETag. DeviceId is nullable, so a file may have no device.
 */
using System;

namespace Cosmos.Files.Contracts
{
    public class HelixFileListItem
    {
        public string Url { get; set; }
        public HelixFileType HelixFileType { get; set; }
        public string UploadedByUsername { get; set; }
        public string UploadedByFullName { get; set; }
        public Guid? DeviceId { get; set; }
        public string DeviceName { get; set; }
        public DateTime DateModified { get; set; }
        public string ETag { get; set; }
    }
}
