using Galmevo.CommonDesign.Classes;
using Galmevo.RMLibrary;

namespace Galmevo.CommonDesign.Forms
{
    /// <summary>
    /// One grid row of the MWD alternate rules dialog: edits the alternate loading it wraps
    /// in place. The explosive column shows and picks the explosive by its global resource id.
    /// </summary>
    public class AlternateItem
    {
        public AlternateItem(ProfileAlternate loadingRec)
        {
            LoadingRec = loadingRec;
        }

        public ProfileAlternate LoadingRec { get; }

        public string ExplosiveGRID
        {
            get { return LoadingRec.Explosive?.GetGRID(); }
            set { LoadingRec.Explosive = BlastContext.Context.Resources.GetResource(value) as ExplResource; }
        }

        public double Value
        {
            get { return LoadingRec.ProfileValue; }
            set { LoadingRec.ProfileValue = value; }
        }

        public RuleCondition Condition
        {
            get { return LoadingRec.Condition; }
            set { LoadingRec.Condition = value; }
        }

        public string RangeStr
        {
            get { return LoadingRec.RangeStr; }
            set { LoadingRec.RangeStr = value; }
        }
    }
}
