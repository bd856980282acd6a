/*
 * Defines the notification messages, all subclasses of NotificationMessage, that carry values such
 * as file names, flags, holes, a GL control, hole IDs or import results from the code that raises
 * them to the code that reacts. Most are plain carriers whose public fields are filled by their
 * constructors. The import summaries keep their counters at zero or above and report through
 * AnyChanges whether anything was altered. NotifyCosmosImport wraps one hole summary and one rule
 * summary together with tolerance and hole-type results. NotificationSelectHoles cleans up the IDs
 * it is given before storing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.EVLibrary;
using Calnoza.WinForms;
using Galmevo.CommonDesign;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Adds no members of its own, so an EasyVector behaves exactly as the SurveyReading it derives
    /// from.
    /// </summary>
    public class EasyVector : SurveyReading
    {
        public EasyVector()
        {
        }
    }

    public class NotifyAddToRecentFiles : NotificationMessage
    {
        public string Filename;
        public NotifyAddToRecentFiles()
        {
        }
        public NotifyAddToRecentFiles(string filename)
        {
            Filename = filename;
        }
    }

    public class NotifyHoleVisibilityChanged : NotificationMessage
    {
        /// <summary>
        /// Defaults to true, so a message built with the parameterless constructor reports holes as
        /// visible and TurnOnCollars as false.
        /// </summary>
        public bool Visible = true;
        public bool TurnOnCollars;

        public NotifyHoleVisibilityChanged()
        {
        }

        public NotifyHoleVisibilityChanged(bool visible, bool turnOnCollars)
        {
            Visible = visible;
            TurnOnCollars = turnOnCollars;
        }
    }

    public class NotifyImmediateRefreshGLControl : NotificationMessage
    {
        public EVOpenGLControl _glControl;
        public NotifyImmediateRefreshGLControl(EVOpenGLControl openGLControl)
        {
            _glControl = openGLControl;
        }
    }

    public class NotifyMouseOverHole : NotificationMessage
    {
        public BaseHole _Hole;
        public NotifyMouseOverHole(BaseHole hole)
        {
            _Hole = hole;
        }
    }
    
    public class NotifyEBSToolState : NotificationMessage
    {
        public bool _State;
        public NotifyEBSToolState(bool state)
        {
            _State = state;
        }
    }

    /// <summary>
    /// Each counter setter clamps through Math.Max, so no count can go below zero. The three Guid
    /// lists are created once, are readonly and have getters only, so callers fill them in place
    /// and cannot replace them.
    /// </summary>
    public class NotifyHolesImported : NotificationMessage
    {
        int holesAdded;
        int holesAddedWithNoLocation;
        int holesAddedWithLoading;
        int holesGivenInvalidPropertyValues;
        int holesModified;
        int holesRemoved;
        int holesWithDisableRulesTrue;
        int holesExportedAsManuallyLoaded;
        int holesMissingCollarZDraped;
        int holesMissingCollarZPlane;
        int holesMissingCollarZNoElevation;
        readonly List<Guid> holesWithDisableRulesTrueIds = new List<Guid>();
        readonly List<Guid> holesReceiveMeasurement = new List<Guid>();
        readonly List<Guid> holesNotReceiveMeasurement = new List<Guid>();

        public NotifyHolesImported() { }

        public int HolesAdded
        {
            get { return holesAdded; }
            // Negative input is stored as zero, for example HolesAdded = -3 leaves holesAdded at
            // 0, while HolesAdded = 4 stores 4.
            set { holesAdded = Math.Max(0, value); }
        }

        public int HolesAddedWithNoLocation
        {
            get { return holesAddedWithNoLocation; }
            set { holesAddedWithNoLocation = Math.Max(0, value); }
        }

        public int HolesAddedWithLoading
        {
            get { return holesAddedWithLoading; }
            set { holesAddedWithLoading = Math.Max(0, value); }
        }

        public int HolesGivenInvalidPropertyValues
        {
            get { return holesGivenInvalidPropertyValues; }
            set { holesGivenInvalidPropertyValues = Math.Max(0, value); }
        }

        public int HolesModified
        {
            get { return holesModified; }
            set { holesModified = Math.Max(0, value); }
        }

        public int HolesRemoved
        {
            get { return holesRemoved; }
            set { holesRemoved = Math.Max(0, value); }
        }

        public int HolesWithDisableRulesTrue
        {
            get { return holesWithDisableRulesTrue; }
            set { holesWithDisableRulesTrue = Math.Max(0, value); }
        }

        public int HolesExportedAsManuallyLoaded
        {
            get { return holesExportedAsManuallyLoaded; }
            set { holesExportedAsManuallyLoaded = Math.Max(0, value); }
        }

        public int HolesMissingCollarZDraped
        {
            get { return holesMissingCollarZDraped; }
            set { holesMissingCollarZDraped = Math.Max(0, value); }
        }

        public int HolesMissingCollarZPlane
        {
            get { return holesMissingCollarZPlane; }
            set { holesMissingCollarZPlane = Math.Max(0, value); }
        }

        public int HolesMissingCollarZNoElevation
        {
            get => holesMissingCollarZNoElevation;
            set => holesMissingCollarZNoElevation = Math.Max(0, value);
        }

        /// <summary>
        /// Returns the live list, so an ID added through this property is kept in the message.
        /// </summary>
        public List<Guid> HolesReceiveMeasurement
        {
            get { return holesReceiveMeasurement; }
        }

        public List<Guid> HolesNotReceiveMeasurement
        {
            get { return holesNotReceiveMeasurement; }
        }

        public List<Guid> HolesWithDisableRulesTrueIds
        {
            get { return holesWithDisableRulesTrueIds; }
        }

        /// <summary>
        /// Looks at five counters only: added, added with no location, given invalid property
        /// values, modified and removed. The loading, disable-rules, manually-loaded and
        /// missing-collar-Z counts and the ID lists cannot make it true on their own, so
        /// HolesAddedWithLoading = 5 with every other count at zero returns false.
        /// </summary>
        public bool AnyChanges()
        {
            return holesAdded > 0 || holesAddedWithNoLocation > 0 || holesGivenInvalidPropertyValues > 0 || holesModified > 0 || holesRemoved > 0;
        }
    }

    public class NotifyLoadingRulesImported : NotificationMessage
    {
        int rulesAdded;
        int rulesModified;
        int rulesRemoved;

        /// <summary>
        /// rulesRemoved is not set here and stays at the int default of zero.
        /// </summary>
        public NotifyLoadingRulesImported()
        {
            rulesAdded = 0;
            rulesModified = 0;
        }

        /// <summary>
        /// this() runs first. Added and modified then pass through the clamping setters, and a null
        /// rulesRemoved becomes 0, so (2, -1) yields RulesAdded 2, RulesModified 0 and RulesRemoved
        /// 0.
        /// </summary>
        public NotifyLoadingRulesImported(int rulesAdded, int rulesModified, int? rulesRemoved = null) : this()
        {
            RulesAdded = rulesAdded;
            RulesModified = rulesModified;
            this.rulesRemoved = rulesRemoved ?? 0;
        }

        public int RulesAdded
        {
            get { return rulesAdded; }
            set { rulesAdded = Math.Max(0, value); }
        }

        public int RulesModified
        {
            get { return rulesModified; }
            set { rulesModified = Math.Max(0, value); }
        }

        public int RulesRemoved
        {
            get { return rulesRemoved; }
            set { rulesRemoved = Math.Max(0, value); }
        }

        /// <summary>
        /// True as soon as any of the three counts is above zero.
        /// </summary>
        public bool AnyChanges()
        {
            return rulesAdded > 0 || rulesModified > 0 || rulesRemoved > 0;
        }
    }

    public class NotifyCosmosImport : NotificationMessage
    {
        /// <summary>
        /// Starts as an empty list, so callers can add names without creating the list first.
        /// </summary>
        public List<string> HasEmptyHoleType { get; set; } = new List<string>();

        public List<string> HasEmptyMaterialType { get; set; } = new List<string>();

        public NotifyCosmosImport() { }

        /// <summary>
        /// Only the two sub-results are set here, so the tolerance flags stay false and the counts
        /// stay at zero.
        /// </summary>
        public NotifyCosmosImport(NotifyHolesImported holesImported, NotifyLoadingRulesImported rulesImported)
        {
            HolesImported = holesImported;
            RulesImported = rulesImported;
        }

        public NotifyHolesImported HolesImported { get; set; }

        public int HoleTypesModified { get; set; }

        public bool TolerancesImported { get; set; }

        public bool TolerancesChanged { get; set; }

        public NotifyLoadingRulesImported RulesImported { get; set; }

        /// <summary>
        /// A null sub-result counts as no change through the ?. and ?? false pattern.
        /// TolerancesChanged and NumHoleWaterConflict are not consulted here.
        /// </summary>
        public bool AnyChanges()
        {
            return TolerancesImported ||
                    (HolesImported?.AnyChanges() ?? false) || 
                    (RulesImported?.AnyChanges() ?? false) ||
                    HoleTypesModified > 0;
        }

        public int NumHoleWaterConflict { get; set; }

        /// <summary>
        /// Tests whether sub-results are present rather than what they hold. A HolesImported whose
        /// counts are all zero makes this true while AnyChanges stays false.
        /// </summary>
        public bool ImportSuccessful()
        {
            return    TolerancesImported ||
                      HolesImported != null ||
                      RulesImported != null ||
                      HoleTypesModified > 0;
        }
    }

    public class NotifyShowSection : NotificationMessage
    {
        public SPSectionClass _Section;
        public NotifyShowSection(SPSectionClass section)
        {
            _Section = section;
        }
    }

    public class NotifyProjectRefreshViews : NotificationMessage
    {
        public NotifyProjectRefreshViews()
        {
        }
    }

    public class NotifyBaselineOrMonitorChanged : NotificationMessage
    {
        public NotifyBaselineOrMonitorChanged()
        {
        }
    }
    
    public class NotifyReferencePointChanged : NotificationMessage
    {
        public NotifyReferencePointChanged()
        {
        }
    }

    public class NotifyBoretrakChanged : NotificationMessage
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used.
        /// </summary>
        public SPHole _Blasthole;
        public NotifyBoretrakChanged()
        {
        }
        public NotifyBoretrakChanged(SPHole blasthole)
        {
            _Blasthole = blasthole;
        }
    }

    public class NotificationVisualiseEvent : NotificationMessage
    {
        public double _NominalTime;
        public NotificationVisualiseEvent()
        {
        }
        public NotificationVisualiseEvent(double nominalTime)
        {
            _NominalTime = nominalTime;
        }
    }

    public class NotificationSelectHoles : NotificationMessage
    {
        /// <summary>
        /// The cast to IEnumerable&lt;string&gt; makes the call bind to the enumerable constructor
        /// rather than back to this params overload.
        /// </summary>
        public NotificationSelectHoles(params string[] holeIDs) : this((IEnumerable<string>) holeIDs) { }

        public NotificationSelectHoles(IEnumerable<string> holeIDs)
        {
            // Trims each ID, drops null and empty results (an all-space ID trims to empty), then
            // removes case-insensitive duplicates in first-seen order. For example, { " A1", "a1
            // ", null, "" } becomes ["A1"], and a null collection yields an empty list, so HoleIDs
            // is never null.
            HoleIDs = holeIDs?.Select(x => x?.Trim()).Where(x => !string.IsNullOrEmpty(x)).Distinct(StringComparer.OrdinalIgnoreCase).ToList() ?? new List<string>();
        }

        /// <summary>
        /// Each hole's HoleID goes through the same cleanup. A null array becomes a null sequence,
        /// which gives an empty list.
        /// </summary>
        public NotificationSelectHoles(params BaseHole[] holes) : this(holes?.Select(x => x.HoleID))
        {
        }


        /// <summary>
        /// Get-only, so the list is fixed by the constructor. Callers can still change the list's
        /// contents.
        /// </summary>
        public List<string> HoleIDs { get; }
    }

    public class NotificationFindHolesRequest : NotificationMessage
    {
        public NotificationFindHolesRequestType _Type;
        public int _Argument;

        public NotificationFindHolesRequest()
        {
        }

        /// <summary>
        /// When no argument is passed, _Argument is 0, which is the same value the parameterless
        /// constructor leaves.
        /// </summary>
        public NotificationFindHolesRequest(NotificationFindHolesRequestType type, int argument = 0)
        {
            _Type = type;
            _Argument = argument;
        }
    }

    public class NotificationFilterSelected : NotificationMessage
    {
        public bool _Filtered;
        public NotificationFilterSelected(bool filtered)
        {
            _Filtered = filtered;
        }
    }

    public class NotificationInvertSelected : NotificationMessage
    {
        public NotificationInvertSelected()
        {
        }
    }

    public class NotificationExclusionZoneMode : NotificationMessage
    {
        /// <summary>The mode in which the user adds an exclusion zone by drawing it.</summary>
        public const int ZONEMODE_ADDINGZONE = 1;

        /// <summary>
        /// Left at 0 by the parameterless constructor, which differs from ZONEMODE_ADDINGZONE.
        /// </summary>
        public int Mode;

        public NotificationExclusionZoneMode()
        {
        }

        public NotificationExclusionZoneMode(int mode)
        {
            Mode = mode;
        }
    }
}
