/*
 * Holds the single header row of a blast report as plain properties that a report template binds
 * to by name. Strings start empty rather than null, so an unset field prints as blank. The long
 * constructor copies its arguments in order, while SamplePopulate fills a fixed sample header for
 * template previews and SampleSize reports one row. Unit labels are stored as text the caller has
 * already chosen, so nothing here converts values.
 */
using System;
using System.Drawing;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>
    /// The single header row of a blast report: the file and blast header texts, the unit labels
    /// in force when it was made, the firing time and the print option images.
    /// </summary>
    [ReportDataSet]
    public class RPTHeader : BaseReportItem
    {
        public string Title { get; set; } = "";
        public string Author { get; set; } = "";
        public string Description { get; set; } = "";
        public string Filename { get; set; } = "";
        public string Version { get; set; } = "";
        public string AppName { get; set; } = "";
        public int Revision { get; set; }
        public string MineName { get; set; } = "";
        public string Location { get; set; } = "";
        public string Customer { get; set; } = "";
        public string Comment { get; set; } = "";
        public string ProfileComment { get; set; } = "";
        public string Shotfirer { get; set; } = "";
        public string Surveyor { get; set; } = "";
        public string Boretracker { get; set; } = "";
        public string BlastType { get; set; } = "";
        public string RockType { get; set; } = "";
        public string OrderNumber { get; set; } = "";

        /// <summary>
        /// Each unit label is only the text printed next to values of that kind, for example m for
        /// LengthUnit or kg/m³ for PFUnit in the sample. Changing one does not rescale any number.
        /// </summary>
        public string LengthUnit { get; set; } = "";
        public string DepthUnit { get; set; } = "";
        public string DiameterUnit { get; set; } = "";
        public string WeightUnit { get; set; } = "";
        public string PWaveVelocityUnit { get; set; } = "";
        public string SWaveVelocityUnit { get; set; } = "";
        public string DistanceUnit { get; set; } = "";
        public string VolumeUnit { get; set; } = "";
        public string PFUnit { get; set; } = "";
        public string ItemUnit { get; set; } = "";
        public string BulkWeightUnit { get; set; } = "";
        public string ProductWeightUnit { get; set; } = "";
        public string TemperatureUnit { get; set; } = "";
        public string AreaUnit { get; set; } = "";
        public string PPVUnit { get; set; } = "";
        public string AirblastUnit { get; set; } = "";
        /// <summary>The firing date and the firing time of day as shown (tunnel reports).</summary>
        public string BlastDate { get; set; } = "";
        public string BlastTime { get; set; } = "";

        /// <summary>
        /// Kept alongside FiringDate and FiringTime, which are separate display strings. Nothing
        /// here derives them, so a caller that sets FiringDateTime must set both strings too if
        /// they should agree.
        /// </summary>
        public DateTime? FiringDateTime { get; set; }
        /// <summary>The firing date and time as shown, empty when no firing time is set.</summary>
        public string FiringDate { get; set; } = "";
        public string FiringTime { get; set; } = "";

        /// <summary>
        /// Image1, Image2 and AppIcon are held by reference; this class never creates, copies or
        /// disposes them.
        /// </summary>
        public Image Image1 { get; set; }
        public Image Image2 { get; set; }
        /// <summary>
        /// A bare number; no unit label for it is kept here.
        /// </summary>
        public double RockDensity { get; set; }
        public Image AppIcon { get; set; }
        public DateTime? SurveyTime { get; set; }
        public DateTime? BoretrackTime { get; set; }
        public string Descriptor1 { get; set; } = "";
        public string Descriptor2 { get; set; } = "";

        public RPTHeader()
        {
        }

        /// <summary>
        /// Takes every property except TemperatureUnit, AreaUnit, PPVUnit, AirblastUnit,
        /// ProductWeightUnit, BlastDate and BlastTime, which keep their empty defaults unless set
        /// afterwards. Arguments are positional and mostly strings, so swapped arguments still
        /// compile; keep call sites in this order.
        /// </summary>
        public RPTHeader(string title, string author, string description, string filename,
            string version, string appName, int revision,
            string mineName, string location, string customer, string comment, string profileComment,
            string shotfirer, string surveyor, string boretracker,
            string blastType, string rockType, string orderNumber,
            string lengthUnit, string depthUnit, string diameterUnit,
            string weightUnit, string pWaveVelocityUnit, string sWaveVelocityUnit,
            string distanceUnit, string volumeUnit, string pfUnit, string itemUnit,
            string bulkWeightUnit,
            DateTime? firingDateTime, string firingDate, string firingTime,
            Image image1, Image image2, double rockDensity, Image appIcon,
            DateTime? surveyTime, DateTime? boretrackTime, string descriptor1, string descriptor2)
        {
            Title = title;
            Author = author;
            Description = description;
            Filename = filename;
            Version = version;
            AppName = appName;
            Revision = revision;
            MineName = mineName;
            Location = location;
            Customer = customer;
            Comment = comment;
            ProfileComment = profileComment;
            Shotfirer = shotfirer;
            Surveyor = surveyor;
            Boretracker = boretracker;
            BlastType = blastType;
            RockType = rockType;
            OrderNumber = orderNumber;
            LengthUnit = lengthUnit;
            DepthUnit = depthUnit;
            DiameterUnit = diameterUnit;
            WeightUnit = weightUnit;
            PWaveVelocityUnit = pWaveVelocityUnit;
            SWaveVelocityUnit = sWaveVelocityUnit;
            DistanceUnit = distanceUnit;
            VolumeUnit = volumeUnit;
            PFUnit = pfUnit;
            ItemUnit = itemUnit;
            BulkWeightUnit = bulkWeightUnit;
            FiringDateTime = firingDateTime;
            FiringDate = firingDate;
            FiringTime = firingTime;
            Image1 = image1;
            Image2 = image2;
            RockDensity = rockDensity;
            AppIcon = appIcon;
            SurveyTime = surveyTime;
            BoretrackTime = boretrackTime;
            Descriptor1 = descriptor1;
            Descriptor2 = descriptor2;
        }

        /// <summary>
        /// Fills the same fields whatever seq is. Version, AppName and the unit labels not assigned
        /// here stay empty.
        /// </summary>
        public override void SamplePopulate(int seq)
        {
            Title = "Sample blast";
            Author = "Engineer";
            Description = "Blast description";
            Filename = "Sample.spb";
            Revision = 1;
            MineName = "Mine";
            Location = "Bench 1";
            Customer = "Customer";
            Comment = "Blast comment";
            Shotfirer = "Shotfirer";
            Surveyor = "Surveyor";
            Boretracker = "Boretracker";
            BlastType = "Production";
            RockType = "Basalt";
            OrderNumber = "1001";
            LengthUnit = "m";
            DepthUnit = "m";
            DiameterUnit = "mm";
            WeightUnit = "kg";
            DistanceUnit = "m";
            VolumeUnit = "m³";
            PFUnit = "kg/m³";
            BulkWeightUnit = "kg";
            FiringDateTime = new DateTime(2020, 1, 1, 12, 0, 0);
            // Both strings are formatted from the same FiringDateTime, using the current culture's
            // short date ("d") and short time ("t") patterns, so they match it but differ between
            // cultures. Reading Value cannot throw here because the line above has just set it.
            FiringDate = FiringDateTime.Value.ToString("d");
            FiringTime = FiringDateTime.Value.ToString("t");
            RockDensity = 2.6;
        }

        /// <summary>
        /// One sample row, matching the single header row this class describes.
        /// </summary>
        public override int SampleSize()
        {
            return 1;
        }
    }
}
