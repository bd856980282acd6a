/*
 * Defines a hole action named "TagHole" that holds a tag string but can never take effect:
 * Validate always fails and Apply always throws.
 */
using System;
using Cosmos.HoleLogic.Abstractions;
using Cosmos.HoleLogic.Abstractions.Engine;
using Cosmos.HoleLogic.Abstractions.Rules;

namespace Cosmos.HoleLogic.DesignAdjustments.Actions
{
    /// <summary>
    /// NO OP: marks an action descriptor that is no longer supported
    /// </summary>
    [Obsolete]
    public class TagHoleHoleAction : IHoleAction
    {
        public string Name => "TagHole";

        public HoleActionPrecedence Precedence => HoleActionPrecedence.Unknown;

        /// <summary>
        /// Tag for the list of <see cref="DesignAdjustmentsHole.Tags"/>
        /// </summary>
        public string Tag { get; set; }

        void IHoleAction.Apply(
            DesignAdjustmentsHole designAdjustmentsHole,
            PlanSettings planSettings,
            LogicProductSet logicProductSet,
            LogicOptions logicOptions)
        {
            Apply(designAdjustmentsHole);
        }

        /// <summary>
        /// Because Validate returns false unconditionally, a caller that validates actions before
        /// applying them never reaches this.
        /// </summary>
        public void Apply(DesignAdjustmentsHole designAdjustmentsHole)
        {
            throw new InvalidOperationException($"This rule should never have been run, as action '{this.Name}' is invalid");
        }

        public bool Validate(LogicProductSet logicProductSet, out string errorMessage)
        {
            errorMessage = $"Action '{this.Name}' is invalid.";
            return false;
        }

        IHoleAction IHoleAction.DeepCopy()
        {
            return DeepCopy();
        }

        /// <summary>
        /// Copies the tag string, so the copy reports the same ToString text as the source.
        /// </summary>
        public TagHoleHoleAction DeepCopy()
        {
            return new TagHoleHoleAction { Tag = this.Tag };
        }

        public override string ToString() => $"{this.Name}:{this.Tag}";
    }
}
