/*
 * Holds the figures for one charge as public auto-properties: an initiation point range, start,
 * mid and end depths, an initiation depth, three locations, explosive weight, in-hole and overall
 * timing statistics, two flags, a sequence, a delay label, a horizon and a deck range. Three
 * constructors fill it: an empty one, one taking most values as arguments, and a copy constructor
 * that duplicates another instance.
 */
using System.Xml.Serialization;

using Calnoza.Utils.IO;

namespace Galmevo.CommonDesign.Classes
{
    /// <summary>
    /// Plain data record for one charge; the copy constructor copies every field one by one.
    /// </summary>
    public class ChargeInfo
    {
        /// <summary>
        /// Filled from the firstPt and lastPt arguments of the value constructor.
        /// </summary>
        public int FirstInitPt { get; set; }
        public int LastInitPt { get; set; }

        public double StartDepth { get; set; }
        public double MidDepth { get; set; }
        public double EndDepth { get; set; }

        /// <summary>
        /// Set from the constructor argument named depth, separate from the three depth figures
        /// above.
        /// </summary>
        public double InitiationDepth { get; set; }

        public double TopLocation { get; set; }
        public double MidLocation { get; set; }
        public double BottomLocation { get; set; }

        /// <summary>
        /// The value constructor's nom, mean and variance arguments land in the in-hole time fields
        /// here, not in NomTime, MeanTime and VarianceTime below.
        /// </summary>
        public double ExplWeight { get; set; }
        public double NomInholeTime { get; set; }
        public double MeanInholeTime { get; set; }
        public double VarianceInholeTime { get; set; }

        /// <summary>
        /// Only the copy constructor or the property setters give these three a value; after the
        /// value constructor they stay 0.
        /// </summary>
        public double NomTime { get; set; }
        public double MeanTime { get; set; }
        public double VarianceTime { get; set; }

        public bool EBS { get; set; }
        public bool CordInit { get; set; }

        public int Sequence { get; set; }
        /// <summary>
        /// Kept as a string; nothing in this class parses it as a number.
        /// </summary>
        public string DelayNum { get; set; }

        public int Horizon { get; set; }

        public int FirstDeck { get; set; }
        public int LastDeck { get; set; }

        /// <summary>
        /// Leaves every number at 0, both flags false and DelayNum null until the properties are
        /// set.
        /// </summary>
        public ChargeInfo() { }

        /// <summary>
        /// FirstDeck and LastDeck are not set by this constructor and keep their default of 0.
        /// </summary>
        public ChargeInfo(int firstPt, int lastPt, double start, double mid, double end, double depth, double topLoc, double midLoc, double botLoc,
            double explWeight, double nom, double mean, double variance, bool ebs, bool cordInit, int seq, string delayNum, int horizon)
        {
            // Each argument goes to one property, so passing arguments in the wrong order silently
            // stores values in the wrong fields, since most share the type double.
            FirstInitPt = firstPt;
            LastInitPt = lastPt;

            StartDepth = start;
            MidDepth = mid;
            EndDepth = end;

            InitiationDepth = depth;

            TopLocation = topLoc;
            MidLocation = midLoc;
            BottomLocation = botLoc;

            ExplWeight = explWeight;
            NomInholeTime = nom;
            MeanInholeTime = mean;
            VarianceInholeTime = variance;

            EBS = ebs;
            CordInit = cordInit;

            Sequence = seq;
            DelayNum = delayNum;

            Horizon = horizon;
        }

        /// <summary>
        /// FirstDeck and LastDeck are copied along with the other fields. DelayNum
        /// shares the same string reference.
        /// </summary>
        public ChargeInfo(ChargeInfo copy)
        {
            // A null copy throws NullReferenceException on this first member access.
            FirstInitPt = copy.FirstInitPt;
            LastInitPt = copy.LastInitPt;

            StartDepth = copy.StartDepth;
            MidDepth = copy.MidDepth;
            EndDepth = copy.EndDepth;

            InitiationDepth = copy.InitiationDepth;

            TopLocation = copy.TopLocation;
            MidLocation = copy.MidLocation;
            BottomLocation = copy.BottomLocation;

            ExplWeight = copy.ExplWeight;
            NomInholeTime = copy.NomInholeTime;
            MeanInholeTime = copy.MeanInholeTime;
            VarianceInholeTime = copy.VarianceInholeTime;

            NomTime = copy.NomTime;
            MeanTime = copy.MeanTime;
            VarianceTime = copy.VarianceTime;

            EBS = copy.EBS;
            CordInit = copy.CordInit;

            Sequence = copy.Sequence;
            DelayNum = copy.DelayNum;

            Horizon = copy.Horizon;

            FirstDeck = copy.FirstDeck;
            LastDeck = copy.LastDeck;
        }
    }
}
