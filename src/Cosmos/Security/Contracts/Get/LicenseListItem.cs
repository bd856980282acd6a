/*
 * License summary without timestamps or the auto-extend flag, with Addons initialized to an empty
 * list.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class LicenseListItem
    {
        public Guid Id { get; set; }
        public Guid ApplicationId { get; set; }
        public string ApplicationName { get; set; }
        public ApplicationType ApplicationType { get; set; }
        public int Seats { get; set; }
        public int ConsumedSeats { get; set; }

        /// <summary>
        /// Marked Obsolete without a message, so each use draws a compiler warning; License has no
        /// Assigned property, only ConsumedSeats.
        /// </summary>
        [Obsolete]
        public int Assigned { get; set; }
        public CommercialStatus CommercialStatus { get; set; }
        public DateTime ExpiryDate { get; set; }
        public bool GalmevoOnly { get; set; }
        public bool CanAdmin { get; set; }
        public bool CanAdminUsers { get; set; }
        public bool IsDeleted { get; set; }
        public List<string> Addons { get; set; } = new List<string>();
    }
}
