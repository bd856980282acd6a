using System.Collections.Generic;

/// <summary>
/// Common interface definitions common to all classes used in the Galmevo Hole Loader addin project
/// </summary>

namespace Galmevo.CommonDesign.Interfaces
{
    #region IBlastHoleData

    /// <summary>
    /// Common interface for classes that hold blast hole data.
    /// </summary>
    public interface IBlastHoleData : IHoleLoading
    {
        string HoleID { get; }
        double Length { get; }
        double Angle { get; }
        double Bearing { get; }
        double Grade { get; }
        double? AmtWater { get; }
        double? WetSides { get; }
        double WaterStart { get; }
        bool WaterConflict { get; }
        int? WaterAfter { get; }
        bool AssumeWet { get; }
        double CollarRL { get; }
        double? DesignGradeRL { get; }
        /// <summary>
        /// Intercept indexes are expected to be below NumIntercepts.
        /// </summary>
        double GetIntercept(int intercept);
        double? Temperature { get; }
        int NumIntercepts { get;  }

        /// <summary>
        ///     Packages up profile information for the hole being returned.
        ///     The arguments describe the series and margins.
        /// </summary>
        /// <param name="aType">Type of profile data to access/returned</param>
        /// <param name="series">List of profiles found for the profile type requested</param>
        /// <param name="minLimit">Left (X) hand limit defined for the data in the series variable</param>
        /// <param name="maxLimit">Right (X) hand limit defined for the data in the series variable</param>
        /// <param name="name">Friendly name of the profile type</param>
        void GetProfileData(ProfileDataType aType, out List<XYPoint> series, out double minLimit, out double maxLimit, out string name);

        DesignModeType DesignMode { get; }

        double? DesignLength { get; }

        void AfterDeckEdit();
        /// <summary>
        /// Gives the MWD rock sections recorded for the named source.
        /// </summary>
        List<Classes.MwdRockStrataDefinition.MwdSection> GetMWDSections(string sourceName);

        bool[] CosmosIntercepts { get; }

        bool IsPotentialMisfire { get; }

        bool LoadingRuleValid { get; }
    }
    #endregion

    #region IHoleDesignData

    /// <summary>
    /// Common interface for classes that are based on a design surface.
    /// </summary>
    public interface IHoleDesignData
    {
        double RL { get; }
    }
    #endregion

    #region ILoadingRulesHoleData

    /// <summary>
    /// Provides the values of a hole required by the rule evaluator
    /// </summary>
    public interface ILoadingRulesHoleData : Initiation.IInitiationRulesHoleData
    {
        double Length { get; }
        double? DesignLength { get; }
        double Angle { get; }
        double Burden { get; }
        double Spacing { get; }
        double HoleArea { get; }
        double Grade { get; }
        double? AmtWater { get; }
        double? WetSides { get; }
        double Backfill { get; }
        int RowNum { get; }
        int RevRowNum { get; }
        int MaterialType { get; }
        /// <summary>
        /// Returns the index of the first intercept lying below the collar.
        /// </summary>
        int GetFirstInterceptBelowCollar();
        double HorizonArea(double depth);
        string HoleID { get; }
        double? SpecificEnergy { get; }

        HoleDesignData GetDesignData();

        /// <summary>
        /// GetProfile, GetProfileStats and MaxProfileDepth are only meaningful when
        /// ProfileAvailable is true.
        /// </summary>
        bool ProfileAvailable { get; }
        double GetProfile(double depth);
        void GetProfileStats(out double max, out double min, out double average);
        double MaxProfileDepth();

        bool IsWet { get; }

        /// <summary>
        /// Called to notify the hole after a loading rule has been applied to it.
        /// </summary>
        void RuleApplied();
    }

    #endregion // ILoadingRulesHoleData
}
