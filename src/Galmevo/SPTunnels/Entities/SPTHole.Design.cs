using System;
using System.Collections.Generic;
using System.Drawing;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.EVLibrary;

namespace Galmevo.SPTunnels.Entities
{
    /// <summary>
    /// Members the loading rules, the blast views and the hole base class ask of a tunnel hole.
    /// A tunnel hole lies in no bench row, has no strata, MWD or loading-profile data and keeps
    /// no snapshot history; its burden and area come from the round's burden and powder factor
    /// calculations.
    /// </summary>
    public partial class SPTHole
    {
        private const float DIAGRAM_FONT_SIZE = 8f;

        double ILoadingRulesHoleData.Burden => (Owner as SPTBlast)?.BurdenCalculation.MinimumBurden(this) ?? 0;

        /// <summary>
        /// The hole's area across the face divided by its burden.
        /// </summary>
        double ILoadingRulesHoleData.Spacing
        {
            get
            {
                double burden = ((ILoadingRulesHoleData)this).Burden;
                return burden > 0 ? ((ILoadingRulesHoleData)this).HoleArea / burden : 0;
            }
        }

        double ILoadingRulesHoleData.HoleArea => (Owner as SPTBlast)?.PowderFactorCalculation.HoleArea(this) ?? 0;

        int ILoadingRulesHoleData.RowNum => 0;
        int ILoadingRulesHoleData.RevRowNum => 0;

        int ILoadingRulesHoleData.GetFirstInterceptBelowCollar() => -1;

        double ILoadingRulesHoleData.HorizonArea(double depth) => ((ILoadingRulesHoleData)this).HoleArea;

        HoleDesignData ILoadingRulesHoleData.GetDesignData() => BlastContext.Context?.SPDesignData?.HoleDefaults[HoleType];

        bool ILoadingRulesHoleData.ProfileAvailable => false;
        double ILoadingRulesHoleData.GetProfile(double depth) => 0;

        void ILoadingRulesHoleData.GetProfileStats(out double max, out double min, out double average)
        {
            max = 0;
            min = 0;
            average = 0;
        }

        double ILoadingRulesHoleData.MaxProfileDepth() => 0;

        /// <summary>
        /// The rules are applied again after a deck edit, keeping the initiator times the user set.
        /// </summary>
        public void AfterDeckEdit()
        {
            SaveInitiatorTimes();
            BlastContext.Context.SPDesignData.LoadingRules.ApplyRules(Loading, this, false, true, out var _, out var _);
            RestoreInitiatorTimes();
            UpdateGolddetsAfterEdit(true);
        }

        bool[] IBlastHoleData.CosmosIntercepts => new bool[0];

        List<MwdRockStrataDefinition.MwdSection> IBlastHoleData.GetMWDSections(string sourceName) => new List<MwdRockStrataDefinition.MwdSection>();

        void IBlastHoleData.GetProfileData(ProfileDataType aType, out List<XYPoint> series, out double minLimit, out double maxLimit, out string name)
        {
            GetProfileData(aType, out series, out minLimit, out maxLimit);
            name = aType.ToString();
        }

        bool IBlastHoleData.IsPotentialMisfire => false;

        public override Bitmap GetHoleDiagramBitmapStream(int aheight, int awidth, LoadingChartPrefs chartPrefs)
        {
            return GetHoleDiagramBitmapStream(aheight, awidth, DIAGRAM_FONT_SIZE, chartPrefs);
        }

        public override void ClearHoleException()
        {
            _HoleException = 0;
        }

        public override bool IsFindable() => true;

        public override void ShowHistory()
        {
        }

        public override bool MakeSnapshot(HoleUpdateSource source, string username = null, DateTime? timestamp = null, string extra = null, bool force = false) => false;

        protected override void TransformMoveSnapshots(T3DTransform trans)
        {
        }
    }
}
