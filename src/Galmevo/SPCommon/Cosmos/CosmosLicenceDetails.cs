/*
 * A plain data holder for one desktop licence: installation, licence and site ids, application
 * code, add-on list, the machine and user it was issued for, the signing thumbprint, and its
 * generation and expiry times.
 */
using System;
using System.Collections.Generic;

namespace Galmevo.SPCommon.Cosmos
{
    public class CosmosLicenceDetails
    {
        public Guid DesktopInstallationId { get; set; }
        public Guid LicenseId { get; set; }
        public Guid SiteId { get; set; }
        public string ApplicationCode { get; set; }
        public List<String> Addons { get; set; }
        public string ComputerHash { get; set; }
        public string ComputerName { get; set; }
        public string LocalUsername { get; set; }
        public string IssuedTo { get; set; }
        public string SigningThumbprint { get; set; }
        public DateTime GeneratedDate { get; set; }
        public DateTime ExpiryDate { get; set; }

    }
}
