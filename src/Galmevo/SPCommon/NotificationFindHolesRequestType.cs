/*
 * Lists the kinds of search that a find-holes notification can carry, from stepping to the next
 * hole to matching holes by ID, initiator, state, logged data, material or comments.
 */
namespace Galmevo.SPCommon
{
    /// <summary>
    /// What a find-holes request sent through the notifications asks the main window to find.
    /// </summary>
    public enum NotificationFindHolesRequestType
    {
        /// <summary>
        /// Values run from 0 in declaration order, so inserting a member renumbers every later one
        /// wherever a value is stored or compared as a number.
        /// </summary>
        NextHole,
        FindHolesByID,
        FindHolesByEBSInitID,
        FindHolesByWirelessDrxtID,
        FindHolesByWirelessBoosterID,
        FindEmptyHoles,
        FindHolesWithChargingData,
        FindMisfires,
        FindUnprogrammedEBSInits,
        FindHolesWithoutInitiators,
        FindManuallyEdittedInitiators,
        SPFindHolesWithGammaLoggingData,
        SPFindHolesWithTemperatureData,
        SPFindHolesDrilled,
        SPFindHolesNotReadyForLoading,
        SPFindHolesStateAbandoned,
        SPFindHolesStatePotentialMisfire,
        SPFindHolesStateDipped,
        SPFindHolesStateRedrillRequired,
        SPFindHolesStateRedrilled,
        SPFindHolesStateRedrillOf,
        SPFindHolesStateBackfillRequired,
        SPFindHolesStateBackfilled,
        SPFindHolesStatePartiallyLoaded,
        SPFindHolesStateFullyLoaded,
        SPFindHolesStateStemmed,
        SPFindHolesStateWet,
        FindContainingHorizon,
        SPFindHolesWithCosmosAddedData,
        FindSelectedPolygon,
        SPFindHolesWithCosmosIntercepts,
        SPFindHolesHoleType,
        SPFindHolesMaterialType,
        IncompleteActuals,
        FindByEBSException,
        FindHolesWithComments,
        FindHolesContainingCoalInStemming
    }
}
