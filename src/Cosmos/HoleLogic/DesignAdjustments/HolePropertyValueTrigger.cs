namespace Cosmos.HoleLogic.DesignAdjustments
{
    /// <summary>
    /// One rule condition: Test (a RelationalOperator name) compares the hole's Property (a
    /// HoleProperty name) with Value.
    /// </summary>
    public class HolePropertyValueTrigger
    {
        public string Property { get; set; }

        public string Test { get; set; }

        public string Value { get; set; }

        public HolePropertyValueTrigger DeepCopy()
        {
            return new HolePropertyValueTrigger { Property = Property, Test = Test, Value = Value };
        }
    }
}
