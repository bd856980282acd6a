/*
 * Converts a hole's loading into lists of decks and initiators and writes them as Decks and
 * Initiators container elements. FromLoading reads the hole's loading decks and initiation points
 * into MdcuDeck and MdcuInitiator objects. Generate then asks each of them to write its own
 * children, in list order.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Xml;
using Galmevo.CommonDesign;
using Galmevo.IREDES;
using Galmevo.RMLibrary;
using Galmevo.SPTunnels.Entities;

#endregion

namespace Galmevo.SPTunnels.Classes
{
    internal class MdcuLoading
    {
        #region Properties

        public List<MdcuDeck> Decks { get; } = new List<MdcuDeck>();
        public List<MdcuInitiator> Initiators { get; } = new List<MdcuInitiator>();

        #endregion
        #region Options
        public void Generate(XmlDocument doc, XmlNode me, DocumentVersion version)
        {
            // Both containers are attached even when their lists are empty, so an empty loading
            // still yields empty Decks and Initiators elements.
            XmlElement decksElement = IredesHelpers.CreateElement(doc, "Decks", Namespaces.NONE);
            me.AppendChild(decksElement);
            foreach (MdcuDeck deck in Decks)
            {
                XmlElement deckElement = IredesHelpers.CreateElement(doc, "Deck", Namespaces.NONE);
               
                deck.Generate(doc, deckElement, version);
                decksElement.AppendChild(deckElement);
            }

            XmlElement initiatorsElement = IredesHelpers.CreateElement(doc, "Initiators", Namespaces.NONE);
            me.AppendChild(initiatorsElement);
            foreach (MdcuInitiator initiator in Initiators)
            {
                XmlElement initiatorElement = IredesHelpers.CreateElement(doc, "Initiator", Namespaces.NONE);
                initiator.Generate(doc, initiatorElement, version);
                initiatorsElement.AppendChild(initiatorElement);
            }
            
        }
        #endregion
        #region Other Methods
        public static MdcuLoading FromLoading(SPTHole hole)
        {
            HoleLoading loading = hole.Loading;
            var ret = new MdcuLoading();


            int index = 0;
            // Each deck is inserted at the front, which reverses source order while DeckIndex
            // counts down. With NumDecks 3, the first source deck gets index 2 and the last gets 0
            // and ends first, so the list runs 0, 1, 2.
            foreach (HoleLoadingDeck deck in loading.Decks)
            {
                ret.Decks.Insert(0, new MdcuDeck() { DeckIndex = loading.NumDecks - index - 1, ProductName = deck.Explosive.PackName, ProductID = deck.Explosive.CosmosID ?? Guid.Empty, ChargeLengthM = deck.Length, ChargeWeightKg = deck.Weight, IsStringCharge = deck.UseStringWeight, StringWeightGperM = deck.StringWeight });
                index++;
            }

            // Missing product IDs become Guid.Empty, and a missing primer leaves a null booster
            // name. For a non-EBS selector the delay is the hole's nominal time plus the
            // selector's nominal delay, e.g. 100 + 25 = 125.
            foreach (InitiationPoint ip in loading.InitPoints)
                ret.Initiators.Add(new MdcuInitiator() { ProductID = ip.Selector[0].CosmosID ?? Guid.Empty, ProductName = ip.Selector[0]?.PackName, BoosterProductID = ip.Primer?.CosmosID ?? Guid.Empty, BoosterProductName = ip.Primer?.PackName, DelayTime = ip.Selector.IsEBS() ? ip.ProgramTime : hole.NominalTime + ip.Selector.NomDelay, DepthM = ip.Depth });


            return ret;
        }
		#endregion
    }
}
