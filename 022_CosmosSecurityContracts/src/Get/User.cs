/*
 * Read model of one user: profile fields, account type, language, time zones in both IANA and
 * Windows form, and audit dates. It also has three obsolete lists of global roles, site groups and
 * sites. Its site and site-group entries are the Get types, which also carry Name, unlike the
 * id-and-role entries that UserSaved uses.
 */
using System;
using System.Collections.Generic;
using Cosmos.Contracts.Api.Converter;
using Newtonsoft.Json;

namespace Cosmos.Security.Contracts.Get {
  public class User {
    public string        Username         { get; set; }
    public string        FirstName        { get; set; }
    public string        LastName         { get; set; }
    public string        Phone            { get; set; }
    public string        Organization     { get; set; }
    public string        JobRole          { get; set; }
    public AccountType   AccountType      { get; set; }
    public string        PreferredLanguage{ get; set; }
    public string        IanaTimeZone     { get; set; }
    public string        WindowsTimeZone  { get; set; }
    public bool          IsDeleted        { get; set; }
    /// <summary>
    /// This is the only nullable date here, so a user can exist with no EULA acceptance date.
    /// </summary>
    public DateTime?     EulaAcceptedDate { get; set; }
    public DateTime      DateCreated      { get; set; }
    public DateTime      DateModified     { get; set; }

    /// <summary>
    /// Obsolete, so any code that uses these lists gets a compiler warning. Each list starts empty
    /// and reads its JSON through DefaultIfNullConverter.
    /// </summary>
    [Obsolete]
    [JsonConverter(typeof(DefaultIfNullConverter))]
    public List<Role> Roles { get; set; } = new List<Role>();

    [Obsolete]
    [JsonConverter(typeof(DefaultIfNullConverter))]
    public List<UserSiteGroup> SiteGroups { get; set; } = new List<UserSiteGroup>();

    [Obsolete]
    [JsonConverter(typeof(DefaultIfNullConverter))]
    public List<UserSite> Sites { get; set; } = new List<UserSite>();
  }
}
