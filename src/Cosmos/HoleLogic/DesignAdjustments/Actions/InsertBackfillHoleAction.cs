/*
 * Defines a hole action named "InsertBackfill" that carries a backfill product id but can never
 * take effect: Validate always fails and Apply always throws.
 */
using System;
using Cosmos.HoleLogic.Abstractions;
using Cosmos.HoleLogic.Abstractions.Engine;
using Cosmos.HoleLogic.Abstractions.Rules;

namespace Cosmos.HoleLogic.DesignAdjustments.Actions
{
    // NO OP: marks an action descriptor that is no longer supported
    [Obsolete]
    public class InsertBackfillHoleAction : IHoleAction
    {
        public string Name => "InsertBackfill";

        public HoleActionPrecedence Precedence => HoleActionPrecedence.Unknown;

        /// <summary>
        /// Guid of backfill <see cref="DeckProduct"/>
        /// </summary>
        public Guid ProductId { get; set; }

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
        /// Copies the product id, so the copy reports the same ToString text as the source.
        /// </summary>
        public InsertBackfillHoleAction DeepCopy()
        {
            return new InsertBackfillHoleAction { ProductId = this.ProductId };
        }

        public override string ToString() => $"{this.Name}:{this.ProductId}";
    }
}
