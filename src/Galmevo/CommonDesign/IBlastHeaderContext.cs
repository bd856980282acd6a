/*
 * Declares settable header fields for a blast: identifying GUIDs and ids, site and customer text,
 * personnel names, nullable event times, type descriptors, a maximum drill length and Cosmos
 * settings. Implementers hold the values.
 */
using System;

namespace Galmevo.CommonDesign
{
    /// <summary>
    /// Provides access to the blast header context
    /// </summary>
    public interface IBlastHeaderContext
    {
        Guid Guid { get; set; }

        string BlastId { get; set; }

        string SiteId { get; set; }

        string Mine { get; set; }

        string Location { get; set; }

        string Customer { get; set; }

        string Comment { get; set; }

        string ProfileComment { get; set; }

        string ShotFirer { get; set; }

        /// <summary>
        /// The event times are nullable, so an unset time is null; the Guid fields have no such
        /// state.
        /// </summary>
        DateTime? SurveyTime { get; set; }

        string Surveyer { get; set; }

        DateTime? BoretrackTime { get; set; }

        DateTime? StartLoadingTime { get; set; }

        DateTime? FinishLoadingTime { get; set; }

        string Boretracker { get; set; }

        string Engineer { get; set; }

        DateTime? FiringTime { get; set; }

        string BlastType { get; set; }

        string RockType { get; set; }
        string OrderNo { get; set; }

        Guid VibTemplateGuid { get; set; }

        double MaxDrillLength { get; set; }

        string Descriptor1 { get; set; }

        string Descriptor2 { get; set; }

        BlastCosmosSettings CosmosSettings { get; set; }
    }
}
