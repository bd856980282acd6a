/*
 * Holds one initiation point of a hole (detonator product, booster, delay and depth) and writes it
 * as six text child elements in fixed order. MdcuLoading.FromLoading builds it, and
 * MdcuLoading.Generate calls Generate.
 */
#region Using directives

using System;
using System.Globalization;
using System.Xml;
using Galmevo.IREDES;

#endregion

namespace Galmevo.SPTunnels.Classes
{
    internal class MdcuInitiator
    {
        #region Public Properties

        public string ProductName { get; set; }
        public Guid ProductID { get; set; }
        public string BoosterProductName { get; set; }
        public Guid BoosterProductID { get; set; }
        /// <summary>
        /// Either the programmed time or the hole's nominal time plus the detonator's nominal
        /// delay, as chosen in MdcuLoading.FromLoading.
        /// </summary>
        public double DelayTime { get; set; }
        public double DepthM { get; set; }

        #endregion

        #region Public Methods

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "ProductName", Namespaces.IR, ProductName));
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "ProductID", Namespaces.IR, ProductID.ToString()));
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "BoosterProductName", Namespaces.IR, BoosterProductName));
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "BoosterProductID", Namespaces.IR, BoosterProductID.ToString()));
            // F0 rounds to a whole number, so 25.4 is written as 25.
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "DelayTime", Namespaces.IR, DelayTime.ToString("F0")));
            // Two decimals with invariant culture, so 3.456 m is written as 3.46.
            target.AppendChild(IredesHelpers.CreateElementWithText(doc, "DepthM", Namespaces.IR, DepthM.ToString("F2", CultureInfo.InvariantCulture)));
        }

        #endregion
    }
}
