namespace Cosmos.HoleLogic.Abstractions.Engine
{
    public class FeatureToggles
    {
        public virtual bool DisableLoadingRulesForNonDesignedHoles { get; set; }

        /// <summary>
        /// Creates a deep copy of this <see cref="FeatureToggles"/>
        /// </summary>
        public FeatureToggles DeepCopy()
        {
            // MemberwiseClone copies every field, including any added by a subclass. Because the
            // result keeps the runtime type, the cast back is valid for derived toggles too.
            return (FeatureToggles)MemberwiseClone();
        }
    }
}
