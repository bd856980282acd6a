/*
 * Chooses the colours used to draw explosives and decks on the loading diagram. GetExplosiveColor
 * and GetDeckColor look in the custom colours, keyed by the explosive's GRID, when those are
 * enabled, otherwise take the explosive's own CosmosColor, and fall back to the flag-based
 * defaults; the validColour output tells the caller whether a configured colour was found.
 * GetDefaultShotplusColor is a separate scheme that picks colours from the deck explosive type and
 * substrings of the explosive name. The first two read BlastContext.Context.SPDefaultValues on
 * every call, so the context must be loaded first.
 */
using System;
using System.Drawing;
using Galmevo.RMLibrary;

namespace Galmevo.CommonDesign.Classes
{
    public static class LoadingColourLookup
    {
        /// <summary>
        /// Get the color to use to display an explosive on the loading diagram
        /// </summary>
        /// <param name="expl">The explosive to examine</param>
        public static Color GetExplosiveColor(ExplResource expl, out bool validColour)
        {
            var visualPrefs = BlastContext.Context.SPDefaultValues.LoadingVisualisationPrefs;

            // When custom colours are enabled, a missing entry goes straight to the defaults and
            // the CosmosColor is not consulted.
            if (visualPrefs.EnableCustomColours)
            {
                validColour = visualPrefs.CustomColours.ContainsKey(expl.GetGRID());

                if (!validColour)
                    return GetDefaultExplosiveColor(expl);

                return visualPrefs.CustomColours[expl.GetGRID()].DisplayColor;
            }

            var cosmosColor = expl.CosmosColor;

            if (cosmosColor != null)
            {
                validColour = true;
                return cosmosColor.Value;
            }

            validColour = false;
            return GetDefaultExplosiveColor(expl);
        }

        /// <summary>
        /// Get the color to use to display an explosive on the loading diagram
        /// </summary>
        /// <param name="deck">The explosive deck to examine</param>
        public static Color GetDeckColor(HoleLoadingDeck deck)
        {
            bool dummy;
            // For callers that do not need to know whether the colour was configured.
            return GetDeckColor(deck, out dummy);
        }

        /// <summary>
        /// Get the color to use to display an explosive on the loading diagram
        /// </summary>
        /// <param name="deck">The explosive deck to examine</param>
        public static Color GetDeckColor(HoleLoadingDeck deck, out bool validColour)
        {
            // Same lookup order as GetExplosiveColor, except that the fallback also looks at the
            // deck's own Decoupled flag and returns gray, firebrick or red, never the white used
            // for air.
            var visualPrefs = BlastContext.Context.SPDefaultValues.LoadingVisualisationPrefs;

            if (visualPrefs.EnableCustomColours)
            {
                if (visualPrefs.CustomColours.ContainsKey(deck.Explosive.GetGRID()))
                {
                    validColour = true;
                    return visualPrefs.CustomColours[deck.Explosive.GetGRID()].DisplayColor;
                }
            }

            else if (deck.Explosive.CosmosColor != null)
            {
                validColour = true;
                return deck.Explosive.CosmosColor.Value;
            }

            validColour = false;
            return GetDefaultDeckColor(deck);
        }

        /// <summary>
        /// In effect: stemming gives gray, any packaged explosive gives firebrick whether or not
        /// the explosive or the deck is decoupled, and everything else gives red.
        /// </summary>
        public static Color GetDefaultDeckColor(HoleLoadingDeck deck)
        {
            /* Stemming - gray color */
            if (deck.Explosive.Stemming)
                return Color.Gray;

            /* Packaged explosive - firebrick color */
            if (!deck.Explosive.Stemming && deck.Explosive.Packaged)
                if (deck.Explosive.Decoupled || deck.Decoupled)
                    return Color.Firebrick;

            /* Primer - firebrick color */
            if (!deck.Explosive.Stemming && deck.Explosive.Packaged && (!deck.Explosive.Decoupled && !deck.Decoupled))
                return Color.Firebrick;

            if (!deck.Explosive.Stemming && !deck.Explosive.Packaged)
            {
                if (deck.Explosive.Decoupled)
                    return Color.Red;
            }

            /* Everything else - red color */
            return Color.Red;
        }

        /// <summary>
        /// Gives the same result as GetDefaultDeckColor for explosives other than air, working from
        /// the explosive's flags alone.
        /// </summary>
        public static Color GetDefaultExplosiveColor(ExplResource expl)
        {
            // Air is tested first, so it is white even if it is also flagged as stemming.
            if (expl.GetGRID() == ExplResource.GRID_AIR)
                return Color.White;

            /* Stemming - gray color */
            if (expl.Stemming)
                return Color.Gray;

            /* Packaged explosive - firebrick color */
            if (!expl.Stemming && expl.Packaged  && expl.Decoupled)
                return Color.Firebrick;

            /* Primer - firebrick color */
            if (!expl.Stemming && expl.Packaged && !expl.Decoupled)
                return Color.Firebrick;

            if (!expl.Stemming && !expl.Packaged)
            {
                if (!expl.Decoupled)
                    return Color.Red;
            }

            /* Everything else - red color */
            return Color.Red;
        }

        /// <summary>
        /// Fallback for GetDefaultShotplusColor; because it is a static field, assigning it changes
        /// every later fallback. It has the same RGB as the last bulk name match.
        /// </summary>
        public static Color DefaultColor = Color.FromArgb(227, 133, 152);

        /// <summary>
        /// validColour starts true and becomes false only when the switch is left without a return:
        /// an unmatched bulk name or an explosive type the switch does not list.
        /// </summary>
        public static Color GetDefaultShotplusColor(ExplResource expl, out bool validColour)
        {
            validColour = true;
            switch (HoleLoadingDeck.ExplosiveType(expl))
            {
                case DeckExplosiveType.Empty:
                    return Color.FromArgb(0xFF, 0xFF, 0xFF);//White (blank space)

                case DeckExplosiveType.BulkStemming:
                case DeckExplosiveType.AirBagDeck:           // Stemming Devices
                case DeckExplosiveType.StemmingDevice:
                    // Stemming and stemming devices get one colour when the name contains "water",
                    // ignoring case, and another for any other name.
                    if (expl.Name.IndexOf("water", StringComparison.InvariantCultureIgnoreCase) >= 0)
                    {
                        return Color.FromArgb(0x6c, 0xbd, 0xe3);
                    }
                    else
                    {
                        return Color.FromArgb(0xcd, 0xc4, 0xa6);
                    }

                case DeckExplosiveType.DecoupledPackaged:
                case DeckExplosiveType.CoupledPackaged:
                case DeckExplosiveType.PackagedPrimer:
                case DeckExplosiveType.Primer:
                    // Names are matched by case-insensitive substring and the first match wins;
                    // with no match this group still returns the last colour with validColour
                    // true, unlike the bulk group. FromArgb with four arguments takes alpha first,
                    // and three-argument calls give opaque colours.
                    if (expl.Name.IndexOf("Magnum", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        return Color.FromArgb(0xFF, 0xEE, 50, 36);//MAGNUM 3EV1
                    if (expl.Name.IndexOf("Powerfrag", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        return Color.FromArgb(0xFF, 1, 93, 169);//Powerfrag premium emulsion
                    if (expl.Name.IndexOf("Powersplit", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        return Color.FromArgb(0xFF, 90, 62, 153);//Powersplit
                    if (expl.Name.IndexOf("Pyromex", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        return Color.FromArgb(0xFF, 251, 176, 64);//Pyromex HD/Pyromex VOD
                    if (expl.Name.IndexOf("Pyrosplit", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        return Color.FromArgb(0xFF, 0xB2, 0xBB, 0x1F);//Pyrosplit
                    //Default orange (Neogel)
                    else
                        return Color.FromArgb(0xAC, 0x73, 0x38);//Neogel 24
                case DeckExplosiveType.DecoupledBulk:
                case DeckExplosiveType.Bulk:
                    // Tests run in order and the first substring found wins, so the two longer
                    // substrings that begin with the same word as a later, shorter one must stay
                    // before it, or those names would take the shorter one's colour.
                    if (expl.Name.IndexOf("ANFO", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        return Color.FromArgb(0xAB, 68, 153);//ANFO
                    if (expl.Name.IndexOf("Aquacharge", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        return Color.FromArgb(0xFF, 0x68, 0xC8, 0xC6);//Aquacharge
                    if (expl.Name.IndexOf("Centra", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        return Color.FromArgb(0xFF, 0xB8, 0x1C);//Centramex/Centrachem
                    if (expl.Name.IndexOf("Civec", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        return Color.FromArgb(0, 0x8E, 0xAA);//Civec
                    if (expl.Name.IndexOf("Flexigel", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        return Color.FromArgb(0xDD, 0x4F, 0x05);//Flexigel
                    if (expl.Name.IndexOf("Fortan", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        return Color.FromArgb(0x4B, 0x77, 0x38);//Fortan
                    if (expl.Name.IndexOf("Fortis Clear", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        return Color.FromArgb(0x54, 0x8A, 0xC8);//Fortis Clear chromatic
                    if (expl.Name.IndexOf("Fortis F", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        return Color.FromArgb(0xB6, 0xE4, 0xFA);//Fortis-F fragmentation
                    if (expl.Name.IndexOf("Fortis", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        return Color.FromArgb(0x17, 0x45, 0x7A);//Fortis standard
                    if (expl.Name.IndexOf("Subtek", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        return Color.FromArgb(0xA4, 0x12, 0x3F);//SUBTEK
                    if (expl.Name.IndexOf("Vistan", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        return Color.FromArgb(0x99, 0x1B, 0x1E);//Vistan V
                    if (expl.Name.IndexOf("Vistis", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        return Color.FromArgb(0xE3, 0x85, 0x98);//Vistis-P
                    else break;
            }
            // Reached for unmatched bulk names and every explosive type the switch does not list.
            validColour = false;
            //Default color
            return DefaultColor;
        }
    }
}
