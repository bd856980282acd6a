/*
 * Full user state carried by the user created, updated, deleted and undeleted events. It has the
 * same fields as Get.User with three differences: it adds Id, it has no EulaAcceptedDate, and its
 * site and site-group entries are the Events.Model types, which hold only an id and a role. The
 * three lists start empty, so a new event can be filled without null checks.
 */
using System;
using System.Collections.Generic;
using Cosmos.Security.Contracts.Events.Model;

namespace Cosmos.Security.Contracts.Events {
  public class UserSaved {
    public Guid          Id               { get; set; }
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
    public DateTime      DateCreated      { get; set; }
    public DateTime      DateModified     { get; set; }

    /// <summary>
    /// Neither this property nor Role has a converter, so with default serializer settings roles
    /// are written as numbers. For example, license_admin is written as 8, while roles inside site
    /// entries are written as names.
    /// </summary>
    public List<Role> Roles { get; set; } = new List<Role>();
    public List<UserSiteGroup> SiteGroups { get; set; } = new List<UserSiteGroup>();
    public List<UserSite> Sites { get; set; } = new List<UserSite>();
  }
}
