using System.Collections.Generic;
using System.Linq;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary.Classes;
using Galmevo.RMLibrary;

namespace Galmevo.CommonDesign
{
    /// <summary>
    /// Contains methods and attributes that pertain to blast level data
    /// </summary>
    public interface IDefaultsContext
    {
        // Designer specific item templates, list of names of templates used
        List<string> MaterialTypes { get; set; }

        /// <summary>
        /// Names for mwd intercepts
        /// </summary>
        List<string> InterceptNames { get; set; }

        /// <summary>
        /// Names for mwd horizons
        /// </summary>
        List<string> HorizonNames { get; set; }

        /// <summary>
        /// Names for mwd logs
        /// </summary>
        List<string> LogDataNames { get; set; }

        /// <summary>
        /// get or set the current bench blaster hardware
        /// </summary>
        CDDefinitions.EBSBlasterType EBSBlasterModel { get; set; }

        /// <summary>
        /// Get maximum firing time from current blaster and model
        /// </summary>
        double EBSMaxDelayTime(CDDefinitions.EBSBlasterType blaster);

        /// <summary>
        /// Get the maximum number of detonators that any switch in a hole may connect i.e. the switch type
        /// </summary>
        int EBSMaxDetsInHole(CDDefinitions.EBSLoggerType logger);

        /// <summary>
        /// Detonator limit per logger, counted without missing detonators; the next member counts
        /// them.
        /// </summary>
        int EBSMaxDetsPerLogger(CDDefinitions.EBSLoggerType logger);

        int EBSMaxDetsPerLoggerWithMissing(CDDefinitions.EBSLoggerType logger);

        /// <summary>Gap in pixels between a baseline's start and its left marker label.</summary>
        int BaselineOffset { get; }

        /// <summary>
        /// Get the maximum total number of overall channels available, i.e. 16/32/64 on 8 logger switch 
        /// and 16/32/64 on 16 logger switch
        /// </summary>
        int MaxEBSHardwareLoggers();

        /// <summary>
        /// Maximum Number of loggers supported on current blaster in the firing training 
        /// </summary>
        int EBSLoggersPerBlaster();

        /// <summary>
        /// Whether or not we are using the Unitronic detonators
        /// </summary>
        bool IsUnitronic();

        /// <summary>
        /// Whether or not we are using the wireless detonators
        /// </summary>
        bool IsWireless();

        bool IsDragonDet();

        bool IsIkonDigital();

        string EBSLoggerAbbrev(int logger);

        string EBSLoggerName(int logger);

        int MaxEBSSupportedLoggers();

        int MaxEBSSupportedBlasters();

        //================================================================================================================================
        /// <summary>
        /// EBS
        /// </summary>
        bool AutoFlipTies { get; set; }

        /// <summary>
        /// EBS/Logger
        /// </summary>
        bool AllowMultiTieConnect { get; set; }

        /// <summary>
        /// EBS
        /// </summary>
        bool VisualizeAtCollar { get; set; }

        bool UseColorTies { get; set; }

        /// <summary>
        /// EBS LIS Parameter
        /// </summary>
        double AutoConnectDist { get; set; }


        /// <summary>
        /// EBS Parameter
        /// </summary>
        bool AutoTieConnect { get; set; }

        /// <summary>
        /// EBS LIS Parameter
        /// </summary>
        bool EBSUseNotionalCoords { get; set; }

        //================================================================================================================================

        // Access to site specific ID for left site marker - used in blastDefaults
        string LeftMarkerID { get; set; }

        // Access to site specific ID for right site marker - used in blastDefaults
        string RightMarkerID { get; set; }

        double DefaultCollarRL { get; set; }

        int HoleLogDataSource { get; set; }

        /// <summary>
        /// This gets set when we load a file
        /// </summary>
        bool HolesAreVertical { get; set; }

        /// <summary>
        /// Loading Chart Prefs
        /// </summary>
        LoadingChartPrefs LoadingChartPrefs { get; }

        LoadingVisualisationPrefs LoadingVisualisationPrefs { get; }

        double GammaChartMaxScaleValue { get; set; }

        UserDefinedColours HorizonDefinedColours { get; }

        /// <summary>
        /// One flag per horizon, indexed by horizon number.
        /// </summary>
        List<bool> HorizonIsCoal { get; }

        /// <summary>
        /// Index selects the blast level whose quantities are included or excluded.
        /// </summary>
        bool GetQuantitiesIncludeBlastLevel(int index);

        void SetQuantitiesIncludeBlastLevel(int index, bool value);

        bool EnableWetSidesLoading { get; set; }
    }
}
