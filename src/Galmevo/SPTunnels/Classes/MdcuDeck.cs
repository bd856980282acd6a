/*
 * Holds one explosive deck of a hole's loading and writes it as a fixed set of text child elements
 * under the element it is given. MdcuLoading.FromLoading fills the properties, and
 * MdcuLoading.Generate calls Generate once per deck.
 */
#region Using directives

using System;
using System.Globalization;
using System.Xml;
using Galmevo.IREDES;

#endregion

namespace Galmevo.SPTunnels.Classes
{
    internal class MdcuDeck
    {
        #region Public Properties

        /// <summary>
        /// Position assigned by MdcuLoading.FromLoading, counting down from the deck count minus
        /// one.
        /// </summary>
        public int DeckIndex { get; set; }
        public string ProductName { get; set; }
        public Guid ProductID { get; set; }
        public double ChargeWeightKg { get; set; }
        public double ChargeLengthM { get; set; }
        public bool IsStringCharge { get; set; }
        /// <summary>
        /// Copied from the source deck's string weight and written whether or not IsStringCharge is
        /// true.
        /// </summary>
        public double StringWeightGperM { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Child element order is fixed here. Decimal numbers are written with the invariant culture.
        /// </summary>
        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "DeckIndex", Namespaces.IR, DeckIndex.ToString()));
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "ProductName", Namespaces.IR, ProductName));
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "ProductID", Namespaces.IR, ProductID.ToString()));
            // F3 keeps three decimals, so 2.5 kg is written as 2.500.
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "ChargeWeightKg", Namespaces.IR,
                ChargeWeightKg.ToString("F3", CultureInfo.InvariantCulture)));
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "ChargeLengthM", Namespaces.IR,
                ChargeLengthM.ToString("F3", CultureInfo.InvariantCulture)));
            // Boolean ToString writes True or False.
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "IsStringCharge", Namespaces.IR,
                IsStringCharge.ToString()));
            // F0 rounds to whole grams per metre, so 12.6 is written as 13.
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "StringWeightGperM", Namespaces.IR,
                StringWeightGperM.ToString("F0", CultureInfo.InvariantCulture)));
        }

		#endregion
	}
}
