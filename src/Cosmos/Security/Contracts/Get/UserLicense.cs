/*
 * Pairs a license Guid with the name of an application.
 */
namespace Cosmos.Security.Contracts.Get
{
    using System;

    public class UserLicense
    {
        public Guid LicenseId { get; set; }
        public string ApplicationName { get; set; }
    }
}
