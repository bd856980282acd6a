/*
 * Design of one hole: diameter, length, collar, bearing and angle, plus its deck and initiator
 * lists and a comment.
 */
using System.Collections.Generic;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Post
{
    public class HoleDesignPost
    {
        public decimal Diameter { get; set; }

        public decimal Length { get; set; }

        public PositionPost Collar { get; set; }

        public decimal Bearing { get; set; }

        public decimal Angle { get; set; }

        [MiningMethodSpecific("underground")]
        public bool Breakthrough { get; set; }

        /// <summary>
        /// Both lists start empty, so a body without decks or initiators yields empty lists, not
        /// null.
        /// </summary>
        public List<DeckDesignPost> Decks { get; set; } = new List<DeckDesignPost>();

        public List<InitiatorDesignPost> Initiators { get; set; } = new List<InitiatorDesignPost>();

        public string Comment { get; set; }
    }
}
