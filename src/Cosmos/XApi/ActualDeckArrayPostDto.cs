/*
 * Builds the actual-deck upload for a blast. FromBlast collects deck records from each sendable
 * hole that has actual charging data and returns all of them through allRecords. It then filters
 * the payload: holes whose ID repeats in the blast are dropped, and holes whose decks match what
 * the platform already holds are skipped. HasData reports whether anything is left to send, and
 * ToJson renders the payload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cosmos.Holes.Contracts.Post;
using Galmevo.SPCommon;

namespace Cosmos.XApi
{
    public static class ActualDeckArrayPostDto
    {
        /// <summary>
        /// The actual decks of every hole that is valid to send and has actual charging data.
        /// allRecords gets every record built. The payload leaves out the holes whose name
        /// stands more than once in the blast, and the holes whose decks the platform already
        /// holds unchanged (existing).
        /// </summary>
        public static ActualDeckArrayPost FromBlast(SPBlast blast, Cosmos.Holes.Contracts.Get.HoleArray existing, out List<ActualDeckPost> allRecords)
        {
            allRecords = new List<ActualDeckPost>();
            List<SPHole> holes = blast.Holes().OfType<SPHole>().Where(x => HolePostDto.IsValidToSend(x) && x.HasActualChargingData()).ToList();
            foreach (SPHole hole in holes)
                allRecords.AddRange(ActualDeckPostDto.FromSPHole(hole));

            // Example: holes A, B and B give duplicateNames {B}. Only A's records can reach the
            // payload, though B's records still appear in allRecords.
            HashSet<string> duplicateNames = new HashSet<string>(holes.GroupBy(x => x.HoleID).Where(g => g.Count() > 1).Select(g => g.Key));
            List<ActualDeckPost> payload = new List<ActualDeckPost>();
            foreach (var byHole in allRecords.Where(x => !duplicateNames.Contains(x.HoleName)).GroupBy(x => x.HoleName))
            {
                // Existing holes are matched by exact, case-sensitive name. With no existing data,
                // every remaining hole is sent.
                var existingHole = existing?.Holes?.FirstOrDefault(x => x.Name == byHole.Key);
                if (existingHole != null && AreEqual(existingHole.Actual?.Decks, byHole.ToList()))
                    continue;
                payload.AddRange(byHole);
            }
            return FromRecords(payload);
        }

        public static ActualDeckArrayPost FromRecords(List<ActualDeckPost> records)
        {
            return new ActualDeckArrayPost() { ActualDecks = records };
        }

        public static string ToJson(this ActualDeckArrayPost deckActuals)
        {
            return global::SPCosmos.Classes.ApiHelperClasses.ToJson(deckActuals);
        }

        public static bool HasData(ActualDeckArrayPost deckActuals)
        {
            // False for a null payload, a null list or an empty list.
            return deckActuals?.ActualDecks != null && deckActuals.ActualDecks.Count > 0;
        }

        private static bool AreEqual(List<Cosmos.Holes.Contracts.Get.DeckActual> decks, List<ActualDeckPost> posts)
        {
            // The counts must match, so an added or removed deck resends all of that hole's decks.
            // Each post finds its stored deck by Number. Lengths may differ by up to 0.01, so
            // 2.005 and 2.01 count as equal, but a stored deck without a length never counts as
            // equal.
            if (decks == null || decks.Count != posts.Count)
                return false;
            foreach (ActualDeckPost post in posts)
            {
                var deck = decks.FirstOrDefault(x => x.Number == post.Number);
                if (deck == null || deck.ProductId != post.ProductId || deck.VariantId != post.VariantId || deck.NotLoaded != post.NotLoaded
                    || !deck.Length.HasValue || Math.Abs(deck.Length.Value - post.Length.GetValueOrDefault()) > 0.01m)
                    return false;
            }
            return true;
        }
    }
}
