/*
 * Supplies one fixed blast hole for scenario and repeatability tests. Every hole property returns
 * a constant, and the only state is the HoleLoading built in the constructor. Loading,
 * DesignLoading and ActualLoading all hand out that same object, and the snapshot lists wrap it
 * too, so a change made through any of them is seen by all. The constructor lays out decks,
 * explosives and initiation points, then calls UpdateLoading once at the end. The remaining
 * loading API members answer with empty lists, null, false or fixed numbers.
 */
using System;
using System.Collections.Generic;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.RMLibrary;

namespace Galmevo.CommonDesign.Forms
{
    //
    // Fixed sample hole for scenario/repeatability testing
    //
    public class TestHole : IBlastHoleData, IHoleLoading
    {
        /// <summary>
        /// Shared by Loading, DesignLoading, ActualLoading and every snapshot. It is public and
        /// settable, so replacing it here or through the Loading setter changes what all of them
        /// return.
        /// </summary>
        public HoleLoading _Loading;

        public string HoleID
        {
            get
            {
                return "A1";
            }
        }

        public HoleLoading Loading
        {
            get
            {
                return _Loading;
            }
            set
            {
                _Loading = value;
            }
        }
        public HoleLoading DesignLoading
        {
            get
            {
                return _Loading;
            }
        }
        public HoleLoading ActualLoading
        {
            get
            {
                return _Loading;
            }
        }
        public double Length
        {
            get
            {
                return 20.0;
            }
        }
        public double? DesignLength
        {
            get
            {
                return 20.0;
            }
        }
        public double Angle
        {
            get
            {
                // 20 degrees converted to radians: 20 × π / 180 ≈ 0.349.
                return 20.0 * Convert.ToDouble(Math.PI / 180.0);
            }
        }
        public double Bearing
        {
            get
            {
                return 0.0;
            }
        }
        public double Grade
        {
            get
            {
                return 18.0;
            }
        }
        public double? DesignGradeRL
        {
            get
            {
                return null;
            }
        }
        public double? AmtWater
        {
            get
            {
                return 5.0;
            }
        }
        public double WaterStart
        {
            get
            {
                return 0.0;
            }
        }
        public int? WaterAfter
        {
            get
            {
                return null;
            }
        }
        public bool WaterConflict
        {
            get
            {
                return false;
            }
        }
        public bool AssumeWet { get { return false; } }
        public double? WetSides
        {
            get
            {
                return 8.0;    // Dummy - 8m (want some water)
            }
        }
        public double CollarRL { get { return 1000.0; } }
        public Double? Temperature
        {
            get
            {
                return 50.0;    // Dummy - 50C
            }
        }

        public HoleStateType HoleState
        {
            get
            {
                return HoleStateType.Designed;
            }
        }

        public DesignModeType DesignMode
        {
            get
            {
                return DesignModeType.Design;
            }
        }

        /// <summary>
        /// Null rather than an empty array, so a caller indexing into it needs a null check.
        /// </summary>
        public Boolean[] CosmosIntercepts
        { 
            get 
            {
                return null;
            } 
        }

        public bool LoadingRuleValid
        {
            get
            {
                return true;    
            }
        }

        public bool IsPotentialMisfire
        {
            get
            {
                return false;
            }
        }

        public TestHole()
        {
            // The loading length of 21.0 and the hole Grade of 18.0 are set before any deck is
            // added.
            _Loading = new HoleLoading();
            _Loading.Length = 21.0;
            _Loading.Grade = this.Grade;
            // Each AddDeck at index 0 is followed by setting Decks[0].Length to 3.0, so the deck
            // sitting at index 0 after each call is given 3 m.
            _Loading.AddDeck(0, HoleDeckType.Standard);
            _Loading.Decks[0].Length = 3.0;
            _Loading.AddDeck(0, HoleDeckType.Standard);
            _Loading.Decks[0].Length = 3.0;
            _Loading.AddDeck(0, HoleDeckType.Standard);
            _Loading.Decks[0].Length = 3.0;
            _Loading.AddDeck(0, HoleDeckType.Standard);
            _Loading.Decks[0].Length = 3.0;
            _Loading.AddDeck(0, HoleDeckType.Standard);
            _Loading.Decks[0].Length = 3.0;
            _Loading.AddDeck(0, HoleDeckType.Standard);
            _Loading.Decks[0].Length = 3.0;
            // Decks 1 to 6 each get a dummy explosive with a different mix of flags. Deck 1 is
            // stemming; deck 2 is stemming, packaged and decoupled; deck 3 is packaged and
            // decoupled; deck 4 is packaged; deck 5 is decoupled; deck 6 has none.
            _Loading.Decks[1].Explosive = (Explosive) ExplResource.DummyExpl();
            _Loading.Decks[1].Explosive.Stemming = true;

            _Loading.Decks[2].Explosive = (Explosive) ExplResource.DummyExpl();
            _Loading.Decks[2].Explosive.Stemming = true;
            _Loading.Decks[2].Explosive.Packaged = true;
            _Loading.Decks[2].Explosive.Decoupled = true;

            _Loading.Decks[3].Explosive = (Explosive) ExplResource.DummyExpl();
            _Loading.Decks[3].Explosive.Packaged = true;
            _Loading.Decks[3].Explosive.Decoupled = true;

            _Loading.Decks[4].Explosive = (Explosive) ExplResource.DummyExpl();
            _Loading.Decks[4].Explosive.Packaged = true;

            _Loading.Decks[5].Explosive = (Explosive) ExplResource.DummyExpl();
            _Loading.Decks[5].Explosive.Decoupled = true;

            _Loading.Decks[6].Explosive = (Explosive) ExplResource.DummyExpl();

            // Looked up once and shared by all three initiation points below.
            RMISSelector tempISSelector = BlastContext.Context.Resources.GetSelector("IS,AUS,EBS,1,*", true);
            // Two bottom points go into deck 6 and one middle point goes into deck 5.
            _Loading.AddInitPt(new InitiationPoint(tempISSelector, InitPointPosition.Bottom), 6);
            _Loading.AddInitPt(new InitiationPoint(tempISSelector, InitPointPosition.Bottom), 6);
            _Loading.AddInitPt(new InitiationPoint(tempISSelector, InitPointPosition.Middle), 5);

            // Only the point at index 0 is given a primer, with PrimerCount set to 2.
            _Loading.InitPoints[0].Primer = (Primer)ExplResource.DummyPrimer();
            _Loading.InitPoints[0].PrimerCount = 2;

            // Runs after every deck and initiation point is in place, so it works on the finished
            // layout.
            _Loading.UpdateLoading();
        }

        //
        // Loading API
        public bool HasActualChargingData(string createdBy = null)
        {
            // No actual data is reported, whatever createdBy is passed.
            return false;
        }
        public bool HasActualLoadingData(string createdBy = null)
        {
            return false;
        }

        public IEnumerable<ISnapshot> AvailableLoadings()
        {
            // Two entries, both wrapping the live _Loading with a null second loading, so they
            // hold the same loading twice rather than distinct versions.
            List<SPCommon.HoleTracking.LoadingSnapshot> items = new List<SPCommon.HoleTracking.LoadingSnapshot>();
            items.Add(new SPCommon.HoleTracking.LoadingSnapshot(_Loading, (HoleLoading)null));
            items.Add(new SPCommon.HoleTracking.LoadingSnapshot(_Loading, (HoleLoading)null));
            return items;
        }
        public IEnumerable<ISnapshot> AvailableDesignLoadings()
        {
            // A single entry wrapping the same _Loading as every other list.
            List<SPCommon.HoleTracking.LoadingSnapshot> items = new List<SPCommon.HoleTracking.LoadingSnapshot>();
            items.Add(new SPCommon.HoleTracking.LoadingSnapshot(_Loading, (HoleLoading)null));
            return items;
        }
        public IEnumerable<ISnapshot> AvailableUpdatedLoadings()
        {
            List<SPCommon.HoleTracking.LoadingSnapshot> items = new List<SPCommon.HoleTracking.LoadingSnapshot>();
            items.Add(new SPCommon.HoleTracking.LoadingSnapshot(_Loading, (HoleLoading)null));
            return items;
        }

        /// <summary>
        /// Nothing to refresh here, because the class keeps no state apart from _Loading.
        /// </summary>
        public void AfterDeckEdit()
        {
        }

        public int NumIntercepts
        {
            get {
                // The count comes from CDDefinitions, not from the number of cases in
                // GetIntercept.
                return CDDefinitions.MAX_INTERCEPTS;
            }
        }

        public bool IsDesignMode
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Intercepts 1 to 5 give rising values of -10, -1, 3, 9 and 15. Any other number,
        /// including 0 or anything above 5, falls to the default of 1000.0.
        /// </summary>
        public double GetIntercept(int intercept)
        {
            switch (intercept)
            {
                case 1:
                    return -10.0;
                case 2:
                    return -1.0;
                case 3:
                    return 3.0;
                case 4:
                    return 9.0;
                case 5:
                    return 15.0;
                default:
                    return 1000.0;
            }
        }

        /// <summary>
        /// Returns an empty series, with both limits at 0.0 and the name Burden, for every aType.
        /// </summary>
        public void GetProfileData(ProfileDataType aType, out List<XYPoint> series, out double minLimit, out double maxLimit, out string name)
        {
            series = new List<XYPoint>();
            minLimit = 0.0;
            maxLimit = 0.0;
            name = "Burden";
        }

        public void ShowHistory()
        {
        }

        public List<Galmevo.CommonDesign.Classes.MwdRockStrataDefinition.MwdSection> GetMWDSections ( string sourceName )
        {
          // Always null rather than an empty list, so a caller iterating the result needs a null
          // check.
          return null;
        }
    }
}
