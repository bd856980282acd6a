namespace Cosmos.Security.Contracts.Post
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Shared by create and update requests for licences.
    /// </summary>
    public interface ILicensePutPost
    {

        /// <summary>
        /// The closed bough list of addons as keys for this license in the form of hierarchical applications according format:
        ///  - Rootname
        ///   - Rootname.Childname
        ///   - Rootname.Childname.Grandchild.
        /// existing Apps : smartdig, smartdig.desktop, sunflower, helix, dragonfly.
        /// Eg: When DragonFLY is invoked by a user:
        /// - Expectation:
        /// - DragonFLY will launch if user have one of the following Addons
        ///   dragonfly
        ///   dragonfly.desktop
        ///   smartdig
        ///   smartdig.desktop
        /// </summary>
        List<string> Addons { get; set; }

        /// <summary>
        /// Seats is a plain int, so this contract does not rule out zero or negative values.
        /// </summary>
        int Seats { get; set; }

        CommercialStatus CommercialStatus { get; set; }

        /// <summary>
        /// Whether auto-extension actually happens may also depend on the application's
        /// AllowAutoExtendLicense.
        /// </summary>
        bool EnableAutoExtend { get; set; }

        /// <summary>
        /// ExpiryDate is a non-nullable DateTime, so every licence must carry an expiry.
        /// </summary>
        DateTime ExpiryDate { get; set; }

        string ChangeReason { get; set; }
    }
}
