/*
 * Gathers the post-blast record into one flat object for a report: weather, throw and pile
 * profile, side and back break, and five KPI ratings each with a comment. It also holds the design
 * values next to their actual counterparts, fumes, and evaluation text. Values arrive either
 * through the parameterless constructor and the setters, or through the long constructor, which
 * assigns every scalar in one call. Neither constructor fills the Monitors list, so callers add
 * RPTMonitorPointActual items after construction. Unlike the report header classes, the string
 * properties start as null, not empty.
 */
using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>The outcome of the blast as recorded after firing: weather, throw, breakage, ratings, design against actual, fumes, and the vibration monitors.</summary>
    public class RPTEnvSummary
    {
        public double CloudCover { get; set; }
        public double WindSpeed { get; set; }
        public double MIC { get; set; }
        public string Direction { get; set; }
        public double MaxDimLT { get; set; }
        public double MaxDimBetween { get; set; }
        public double MaxDimGT { get; set; }
        public double MaxDimLTConstraint { get; set; }
        public double MaxDimGTConstraint { get; set; }
        public string CustomerComment { get; set; }
        public string IntComment { get; set; }
        /// <summary>
        /// Throw, pile height and the trough width and height form the profile block, which
        /// ProfileComment describes in text. SideBreak and BackBreak pair with OverBreakComment in
        /// the same way.
        /// </summary>
        public double Throw { get; set; }
        public double RockPileHeight { get; set; }
        public double PowerTroughWidth { get; set; }
        public double PowerTroughHeight { get; set; }
        public string ProfileComment { get; set; }
        public double SideBreak { get; set; }
        public double BackBreak { get; set; }
        public string OverBreakComment { get; set; }
        /// <summary>
        /// The five KPI ratings pair by name with the five KPI comment strings below. A rating and
        /// its comment are set independently, so either may be present without the other.
        /// </summary>
        public double KPIThrow { get; set; }
        public double KPIFragmentation { get; set; }
        public double KPIDigability { get; set; }
        public double KPIEnviromentals { get; set; }
        public double KPIScheduleFiring { get; set; }
        public string KPIThrowComment { get; set; }
        public string KPIFragmentationComment { get; set; }
        public string KPIDigabilityComment { get; set; }
        public string KPIEnviromentalsComment { get; set; }
        public string KPIScheduleFiringComment { get; set; }
        /// <summary>
        /// The design values run from NoBlastholes to HoleAngle, and the values from
        /// NoBlastholesAct to HoleAngleAct mirror them one for one. MICAct sits among the actuals,
        /// while MIC itself is stored with the weather values above.
        /// </summary>
        public int NoBlastholes { get; set; }
        public double Diameter { get; set; }
        public double BenchHeight { get; set; }
        public double Burden { get; set; }
        public double Spacing { get; set; }
        public double Stemming { get; set; }
        public double Subdrill { get; set; }
        public double PowderFactor { get; set; }
        public double BlastVolume { get; set; }
        public double DrillMetres { get; set; }
        public double HoleAngle { get; set; }
        public int NoBlastholesAct { get; set; }
        public double DiameterAct { get; set; }
        public double BenchHeightAct { get; set; }
        public double BurdenAct { get; set; }
        public double SpacingAct { get; set; }
        public double StemmingAct { get; set; }
        public double SubdrillAct { get; set; }
        public double PowderFactorAct { get; set; }
        public double BlastVolumeAct { get; set; }
        public double MICAct { get; set; }
        public double DrillMetresAct { get; set; }
        public double HoleAngleAct { get; set; }
        public int BlastClass { get; set; }
        public int FumeLevel { get; set; }
        /// <summary>
        /// A single char, so an unset value is the null character, not a space or a letter.
        /// </summary>
        public char FumeExtent { get; set; }
        public string EvaluationComment { get; set; }
        public string CustomerEvaluationComment { get; set; }
        /// <summary>
        /// The flag and its reason are stored separately; setting the reason does not set the flag.
        /// </summary>
        public bool ProductNotReconcile { get; set; }
        public string ProductNotReconcileReason { get; set; }
        /// <summary>
        /// Get-only and created with the object, so it is never null. Its contents change by
        /// clearing and adding, since the list itself cannot be swapped.
        /// </summary>
        public List<RPTMonitorPointActual> Monitors { get; } = new List<RPTMonitorPointActual>();

        /// <summary>
        /// Leaves every number at zero, FumeExtent at the null character and every string null
        /// until the setters run.
        /// </summary>
        public RPTEnvSummary()
        {
        }

        public RPTEnvSummary(double cloudCover, double windSpeed, double mIC, string direction, double maxDimLT, double maxDimBetween, double maxDimGT, double maxDimLTConstraint, double maxDimGTConstraint, string customerComment, string intComment, double @throw, double rockPileHeight, double powerTroughWidth, double powerTroughHeight, string profileComment, double sideBreak, double backBreak, string overBreakComment, double kPIThrow, double kPIFragmentation, double kPIDigability, double kPIEnviromentals, double kPIScheduleFiring, string kPIThrowComment, string kPIFragmentationComment, string kPIDigabilityComment, string kPIEnviromentalsComment, string kPIScheduleFiringComment, int noBlastholes, double diameter, double benchHeight, double burden, double spacing, double stemming, double subdrill, double powderFactor, double blastVolume, double drillMetres, double holeAngle, int noBlastholesAct, double diameterAct, double benchHeightAct, double burdenAct, double spacingAct, double stemmingAct, double subdrillAct, double powderFactorAct, double blastVolumeAct, double mICAct, double drillMetresAct, double holeAngleAct, int blastClass, int fumeLevel, char fumeExtent, string evaluationComment, string customerEvaluationComment, bool productNotReconcile, string productNotReconcileReason)
        {
            CloudCover = cloudCover;
            WindSpeed = windSpeed;
            MIC = mIC;
            Direction = direction;
            MaxDimLT = maxDimLT;
            MaxDimBetween = maxDimBetween;
            MaxDimGT = maxDimGT;
            MaxDimLTConstraint = maxDimLTConstraint;
            MaxDimGTConstraint = maxDimGTConstraint;
            CustomerComment = customerComment;
            IntComment = intComment;
            Throw = @throw;
            RockPileHeight = rockPileHeight;
            PowerTroughWidth = powerTroughWidth;
            PowerTroughHeight = powerTroughHeight;
            ProfileComment = profileComment;
            SideBreak = sideBreak;
            BackBreak = backBreak;
            OverBreakComment = overBreakComment;
            KPIThrow = kPIThrow;
            KPIFragmentation = kPIFragmentation;
            KPIDigability = kPIDigability;
            KPIEnviromentals = kPIEnviromentals;
            KPIScheduleFiring = kPIScheduleFiring;
            KPIThrowComment = kPIThrowComment;
            KPIFragmentationComment = kPIFragmentationComment;
            KPIDigabilityComment = kPIDigabilityComment;
            KPIEnviromentalsComment = kPIEnviromentalsComment;
            KPIScheduleFiringComment = kPIScheduleFiringComment;
            NoBlastholes = noBlastholes;
            Diameter = diameter;
            BenchHeight = benchHeight;
            Burden = burden;
            Spacing = spacing;
            Stemming = stemming;
            Subdrill = subdrill;
            PowderFactor = powderFactor;
            BlastVolume = blastVolume;
            DrillMetres = drillMetres;
            HoleAngle = holeAngle;
            NoBlastholesAct = noBlastholesAct;
            DiameterAct = diameterAct;
            BenchHeightAct = benchHeightAct;
            BurdenAct = burdenAct;
            SpacingAct = spacingAct;
            StemmingAct = stemmingAct;
            SubdrillAct = subdrillAct;
            PowderFactorAct = powderFactorAct;
            BlastVolumeAct = blastVolumeAct;
            MICAct = mICAct;
            DrillMetresAct = drillMetresAct;
            HoleAngleAct = holeAngleAct;
            BlastClass = blastClass;
            FumeLevel = fumeLevel;
            FumeExtent = fumeExtent;
            EvaluationComment = evaluationComment;
            CustomerEvaluationComment = customerEvaluationComment;
            ProductNotReconcile = productNotReconcile;
            ProductNotReconcileReason = productNotReconcileReason;
        }
    }
}
