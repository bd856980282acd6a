/*
 * Base types for rule actions: a name and a precedence, both virtual so subclasses can pin them to
 * constants.
 */
namespace Cosmos.Holes.Contracts.LoadingRules
{
    public class HoleAction
    {
        /// <summary>
        /// Settable here, so InvalidHoleAction, which does not override Name, keeps whatever name
        /// it is given.
        /// </summary>
        public virtual string Name { get; set; }

        public virtual HoleActionPrecedence Precedence { get; set; }
    }

    public class HoleActionV4
    {
        public virtual string Name { get; set; }

        public virtual HoleActionPrecedence Precedence { get; set; }
    }
}
