/*
 * Named loading rule made of an array of property triggers and one action. The V4 form keeps the
 * same trigger type but takes a HoleActionV4.
 */
namespace Cosmos.Holes.Contracts.LoadingRules
{
    public class HoleRule
    {
        public string Name { get; set; }

        public HolePropertyValueTrigger[] Trigger { get; set; }

        public HoleAction Action { get; set; }
    }

    public class HoleRuleV4
    {
        public string Name { get; set; }

        public HolePropertyValueTrigger[] Trigger { get; set; }

        public HoleActionV4 Action { get; set; }
    }
}
