namespace Cosmos.Holes.Contracts.LoadingRules
{
    /// <summary>
    /// One rule condition: a property name, a test and a value, all kept as strings.
    /// </summary>
    public class HolePropertyValueTrigger
    {
        public string Property { get; set; }

        public string Test { get; set; }

        public string Value { get; set; }
    }
}
