/*
 * An underground-only ring whose Name must be non-null and non-empty under data-annotations
 * validation.
 */
using System.ComponentModel.DataAnnotations;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts
{
    [MiningMethodSpecific("underground")]
    public class Ring
    {
        [Required]
        public string Name { get; set; }
    }
}
