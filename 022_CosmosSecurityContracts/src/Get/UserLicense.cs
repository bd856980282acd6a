/*
 * Pairs a license id with an application name.
 */
using System;

namespace Cosmos.Security.Contracts.Get {
  public class UserLicense {
    public Guid   LicenseId      { get; set; }
    public string ApplicationName { get; set; }
  }
}
