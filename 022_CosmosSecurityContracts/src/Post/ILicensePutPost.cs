/*
 * License members shared by create and update bodies: add-ons, seat count, commercial status,
 * auto-extend and a non-nullable expiry date.
 */
using System;
using System.Collections.Generic;


namespace Cosmos.Security.Contracts.Post {
  public interface ILicensePutPost {
    List<string> Addons { get; set; }
    int Seats { get; set; }
    CommercialStatus CommercialStatus { get; set; }
    bool EnableAutoExtend { get; set; }
    DateTime ExpiryDate { get; set; }
  }
}
