/*
 * Tie type with a required product and variant, plus an optional nullable second product and
 * variant.
 */
using System;

namespace Cosmos.PlanLob.Contracts.Get.Lobs
{
    public class TieType
    {
        public int Number { get; set; }
        public Guid ProductId { get; set; }
        public Guid VariantId { get; set; }
        public Guid? SecondProductId { get; set; }
        public Guid? SecondVariantId { get; set; }
    }
}
