/*
 * Carries one note; Required fails DataAnnotations validation when it is null, empty or
 * whitespace.
 */
using System.ComponentModel.DataAnnotations;

namespace Cosmos.Holes.Contracts.Post
{
    public class PlanNotePost
    {
        [Required]
        public string Note { get; set; }
    }
}
