/*
 * Report row for one hole. It has flat properties for up to four detonators, boosters, firing
 * times and detonator depths and for two decks, plus lists of RPTHoleDeck and RPTInitiator items.
 * SamplePopulate derives position, ring, depth and coordinates from seq and loads a hole image
 * from disk. It then appends five decks and three initiators, each filled by its own
 * SamplePopulate. Dispose() and the finalizer both call Dispose(bool), whose body is empty.
 */
using Calnoza.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Galmevo.SPReporting.Classes
{
    [ReportDataSet]
    public partial class RPTHole : BaseReportItem, IDisposable
    {
        public string HoleID { get; set; } = "";
        /// <summary>
        /// Exposes the backing list itself, so callers can add or remove items; SamplePopulate
        /// appends to it without clearing it first.
        /// </summary>
        public List<RPTHoleDeck> Decks { get { return _Decks; } }
        public List<RPTInitiator> Initiators { get { return _Initiators; } }
        public int Sequence { get; set; }
        public string RingID { get; set; }
        public double Depth { get; set; }
        public double Diameter { get; set; }
        public string DrillName { get; set; }
        public double DrillAngle { get; set; }
        public double DrillBearing { get; set; }
        public double Stemming { get; set; }
        /// <summary>
        /// Water, WetSides and DesignDepth are nullable, so a hole can hold no value for them,
        /// while the other numbers default to 0.
        /// </summary>
        public double? Water { get; set; }
        public double? WetSides { get; set; }
        public double? DesignDepth { get; set; }
        public double PowderFactor { get; set; }
        public string HoleType { get; set; }
        public int HoleTypeCode { get; set; }
        public string Comments { get; set; }
        public double XCoord { get; set; }
        public double YCoord { get; set; }
        public double ZCoord { get; set; }
        public byte[] HoleDiagram { get; set; }
        public double ExplosiveEnergy { get; set; }
        public string Detonator1 { get; set; }
        public string Detonator2 { get; set; }
        public string Detonator3 { get; set; }
        public string Detonator4 { get; set; }
        public string Booster1 { get; set; }
        public string Booster2 { get; set; }
        public string Booster3 { get; set; }
        public string Booster4 { get; set; }
        public int NumBoosters { get; set; }
        public double FiringTime1 { get; set; }
        public double FiringTime2 { get; set; }
        public double FiringTime3 { get; set; }
        public double FiringTime4 { get; set; }
        public double DetDepth1 { get; set; }
        public double DetDepth2 { get; set; }
        public double DetDepth3 { get; set; }
        public double DetDepth4 { get; set; }
        public string Deck1Product { get; set; }
        public string Deck1Abbrv { get; set; }
        public double Deck1Amount { get; set; }
        public string Deck1AmountUnit { get; set; }
        public double Deck1AltAmount { get; set; }
        public string Deck1AltAmountUnit { get; set; }
        public double Deck1Length { get; set; }
        public double Deck1Horizon { get; set; }
        public bool Deck1IsStemming { get; set; }
        public bool Deck1IsPillow { get; set; }
        public bool Deck1IsPackage { get; set; }

        public string Deck2Product { get; set; }
        public string Deck2Abbrv { get; set; }
        public double Deck2Amount { get; set; }
        public string Deck2AmountUnit { get; set; }
        public double Deck2AltAmount { get; set; }
        public string Deck2AltAmountUnit { get; set; }
        public double Deck2Length { get; set; }
        public double Deck2Horizon { get; set; }
        public bool Deck2IsStemming { get; set; }
        public bool Deck2IsPillow { get; set; }
        public bool Deck2IsPackage { get; set; }

        private List<RPTHoleDeck> _Decks = new List<RPTHoleDeck>();
        private List<RPTInitiator> _Initiators = new List<RPTInitiator>();

        /// <summary>
        /// Sets the main strings to empty so they are not null; the Detonator, Booster, DeckNAbbrv
        /// and DeckNAltAmountUnit strings are left null.
        /// </summary>
        public RPTHole()
        {
            RingID = "";
            DrillName = "";
            HoleType = "";
            Comments = "";
            Deck1Product = "";
            Deck1AmountUnit = "";
            Deck2Product = "";
            Deck2AmountUnit = "";
        }

        /// <summary>
        /// Calls Dispose(false); it is skipped once Dispose() has called GC.SuppressFinalize.
        /// </summary>
        ~RPTHole()
        {
            Dispose(false);
        }

        /// <summary>
        /// Deck 1 sample products, picked by seq modulo the array length: seq 23 gives index 3,
        /// "Fortis 12".
        /// </summary>
        string[] _SampleProducts = { "ANFO", "Fortan 10", "Fortan 12", "Fortis 10", "Fortis 12" };

        public override void SamplePopulate(int seq)
        {
            // The last digit of seq gives positions 1 to 10 and the tens digit gives the ring
            // letter from 'A' (65). For example, seq 23 gives Sequence 4, RingID "C" and HoleID
            // "C4", and seq 0 to 29 give rings A to C.
            Sequence = seq % 10 + 1;

            RingID = Convert.ToChar(65 + (seq / 10)).ToString();
            HoleID = RingID + Sequence.ToString();

            // Depth grows by 0.1 per position: seq 23 gives 3 * 0.1 + 10.1 = 10.4, Water 0.3 and
            // DesignDepth 10.7.
            Depth = (seq % 10) * 0.1 + 10.1;
            Diameter = 102.0;
            DrillName = "Generic";
            Stemming = 2.4;
            Water = (seq % 10) / 10.0;
            WetSides = 0.0;
            DesignDepth = Depth + 0.3;
            PowderFactor = 2.45;
            HoleType = "Hole type 1";
            Comments = "hole comment";

            // Holes step 4 in X and 3 in Y along a ring, and the pattern repeats for each ring;
            // seq 23 gives X 45690.9 and Y 687.9.
            XCoord = 45678.9 + (seq % 10) * 4;
            YCoord = 678.9 + (seq % 10) * 3;
            ZCoord = 99.9;
            DrillAngle = 12.5;
            DrillBearing = 20.3;

            // Reads ReportImages/Hole Image.jpg in the executable's folder on every call; if the
            // file or folder is missing, File.ReadAllBytes throws and SamplePopulate fails.
            HoleDiagram = File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "ReportImages", "Hole Image.jpg"));

            ExplosiveEnergy = 100.0;

            Deck1Product = _SampleProducts[seq % _SampleProducts.Length];
            Deck1Amount = 200.0;
            Deck1AmountUnit = "kg";
            Deck1Length = 10.4;
            // With Depth 10.4 and Stemming 2.4, Deck1Horizon is 8.0. Deck 2 takes Stemming as its
            // amount in metres and as its length, at horizon 0.
            Deck1Horizon = Depth - Stemming;
            Deck2Product = "Stemming";
            Deck2Amount = Stemming;
            Deck2AmountUnit = "m";
            Deck2Length = Stemming;
            Deck2Horizon = 0.0;

            // Each call appends, so populating one instance twice gives 10 decks and 6 initiators.
            for (int i = 0; i < 5; i++)
            {
                RPTHoleDeck newhd = new RPTHoleDeck();
                newhd.SamplePopulate(i);
                _Decks.Add(newhd);
            };

            for (int i = 0; i < 3; i++)
            {
                RPTInitiator newhi = new RPTInitiator();
                newhi.SamplePopulate(i);
                _Initiators.Add(newhi);
            };


        }

        public override int SampleSize()
        {
            return 30;
        }

        public void Dispose(bool disposing)
        {

        }

        public void Dispose()
        {
            // Runs the disposing path, then stops the finalizer from running it again.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
