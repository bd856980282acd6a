/*
 * Wraps a list of site invitations in one property; the list starts empty, not null.
 */
using System.Collections.Generic;


namespace Cosmos.Security.Contracts.Get {
  public class SiteUserInvitationV4Array {
    public List<SiteUserInvitationV4> Invitations { get; set; } = new List<SiteUserInvitationV4>();
  }
}
