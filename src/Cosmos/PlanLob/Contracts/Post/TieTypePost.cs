/*
 * Tie type input. The second product and variant are nullable, so they can be omitted.
 */
using System;

namespace Cosmos.PlanLob.Contracts.Post
{
    public class TieTypePost
    {
        public int Number { get; set; }
        public Guid ProductId { get; set; }
        public Guid VariantId { get; set; }
        public Guid? SecondProductId { get; set; }
        public Guid? SecondVariantId { get; set; }
    }
}
