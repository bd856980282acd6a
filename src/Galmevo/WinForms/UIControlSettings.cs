/*
 * Holds editor settings as plain property bags: a base type whose Clone makes a memberwise copy, a
 * character limit for text editors, and decimals, bounds, spin step and a float flag for number
 * editors.
 */
using DevExpress.XtraEditors;

namespace Galmevo.WinForms
{
    public class UIControlSettings
    {
        public virtual UIControlSettings Clone()
        {
            // MemberwiseClone copies the runtime type, so this base version already returns a
            // subclass instance.
            return (UIControlSettings)MemberwiseClone();
        }
    }

    public class UIStringEditSettings : UIControlSettings
    {
        public int MaxChars { get; set; }

        public UIStringEditSettings(int maxChars)
        {
            MaxChars = maxChars;
        }

        public override UIControlSettings Clone()
        {
            // Every property is a value type, so the shallow copy shares no state with the source.
            return (UIControlSettings)MemberwiseClone();
        }
    }

    public class UINumberEditSettings : UIControlSettings
    {
        public int NumDecimal { get; set; }
        public int NumDecimalImperial { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public double SpinInc { get; set; }
        public bool IsFloat { get; set; }

        /// <summary>
        /// The constructor stores the values as given and does not check that minValue is at most
        /// maxValue.
        /// </summary>
        public UINumberEditSettings(int numDecimal, int numDecimalImp, double minValue, double maxValue, double spinInc, bool isFloat)
        {
            MaxValue = maxValue;
            MinValue = minValue;
            SpinInc = spinInc;
            IsFloat = isFloat;
            NumDecimal = numDecimal;
            NumDecimalImperial = numDecimalImp;
        }

        public override UIControlSettings Clone()
        {
            return (UIControlSettings)MemberwiseClone();
        }
    }
}
