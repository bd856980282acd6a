/*
 * Full license record: application link, seat counts, addons, commercial status, auto-extend flag,
 * expiry date, timestamps, and the CanAdmin and CanAdminUsers flags.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class License
    {
        public Guid Id { get; set; }
        public Guid ApplicationId { get; set; }
        public string ApplicationName { get; set; }
        public ApplicationType ApplicationType { get; set; }
        /// <summary>
        /// Has no initializer, so a new instance holds null here, whereas LicenseListItem.Addons
        /// starts empty.
        /// </summary>
        public List<string> Addons { get; set; }
        public int Seats { get; set; }
        public int ConsumedSeats { get; set; }
        public bool GalmevoOnly { get; set; }
        public CommercialStatus CommercialStatus { get; set; }
        public bool EnableAutoExtend { get; set; }
        public DateTime ExpiryDate { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
        public bool CanAdmin { get; set; }
        public bool CanAdminUsers { get; set; }
        public bool IsDeleted { get; set; }
    }
}
