namespace Galmevo.CommonDesign
{
    public partial class DefaultValues
    {
        /// <summary>Gap in pixels between a baseline's start and its left marker label.</summary>
        public const int BASELINE_LABEL_OFFSET = 5;

        public int BaselineOffset => BASELINE_LABEL_OFFSET;
    }
}
