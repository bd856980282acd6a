/*
 * Holds the plan-level accessory placements for a plan and turns them into resource consumption.
 * MergeCosmosAccessories replaces the list with objects built from a Cosmos placement array.
 * UpdateConsumption looks each accessory up in the global resource manager and adds its quantity
 * to a consumption record, under a type chosen from the kind of resource. AssignData, Clone and
 * the XML methods copy or persist the list as a whole. Clone goes through AssignData, which clones
 * each element, so a copy shares no accessory objects with its source.
 */
using System;
using System.Collections.Generic;
using Cosmos.Holes.Contracts.Get;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;
using Calnoza.Utils.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Linq;

namespace Galmevo.SPCommon.Cosmos.XApi
{
    [XSerializable]
    public class CosmosPlanLevelAccessories : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// One list instance for the object's lifetime; every method clears and refills it in place
        /// rather than replacing it, so the reference handed out by Accessories stays valid.
        /// </summary>
        private readonly List<CosmosPlanLevelAccessory> _Accessories = new List<CosmosPlanLevelAccessory>();

        public CosmosPlanLevelAccessories()
        { }
        /// <summary>
        /// Returns the live list, so callers that add or remove items change this object's contents
        /// directly.
        /// </summary>
        public List<CosmosPlanLevelAccessory> Accessories
        {
            get { return _Accessories; }
        }

        /// <summary>
        /// Discards every current accessory and rebuilds the list from the placements; a null
        /// source or null Placements leaves the list empty rather than keeping the old items.
        /// </summary>
        public void MergeCosmosAccessories(PlanAccessoryPlacementArray source)
        {
            _Accessories.Clear();
            if (source?.Placements != null)
                _Accessories.AddRange(source.Placements.Select(x =>  CosmosPlanLevelAccessory.FromCosmos(x)));
        }

        /// <summary>
        /// Resources are looked up by product and variant. Accessories with no matching resource,
        /// or whose resource is neither an ISResource nor an ExplResource, add nothing.
        /// </summary>
        public void UpdateConsumption(RMConsumption consumption)
        {
            foreach (var ppa in _Accessories)
            {
                BaseResource baseResource = null;
                if (((RMResourceMgr)BlastContext.Context.Resources).TryGetValue(ppa.ProductId, ppa.VariantId, out baseResource))
                {
                    ISResource isr = baseResource as ISResource;
                    if (isr != null)
                    {
                        // Initiating systems and initiated headers are counted per item even when
                        // the resource is sold by length, because this check runs before
                        // SoldByLength.
                        if (isr.TieType == TieTypes.InitiatingSystem || isr.TieType == TieTypes.InitiatingSystemElectronic || isr.TieType == TieTypes.InitiatedHeader)
                        {
                            consumption.Add(baseResource, ppa.Quantity, RMConsumptionType.ISItems, false, 0, null, RMConsumption.ConsumptionSource.User);
                        }
                        else if (isr.SoldByLength())
                        {
                            consumption.Add(baseResource, ppa.Quantity, RMConsumptionType.ISLength, false, 0, null, RMConsumption.ConsumptionSource.User);
                        }
                        else
                        {
                            consumption.Add(baseResource, ppa.Quantity, RMConsumptionType.ISItems, false, 0, null, RMConsumption.ConsumptionSource.User);
                        }
                    }
                    else
                    {
                        ExplResource expl = baseResource as ExplResource;
                        if (expl != null)
                        {
                            // Primers and packaged explosives count as items; any other explosive
                            // adds the same integer Quantity as a weight, so Quantity 25 adds 25
                            // under ExplWeight.
                            if (expl.Primer || expl.Packaged)
                            {
                                consumption.Add(baseResource, ppa.Quantity, RMConsumptionType.ExplItems, false, 0, null, RMConsumption.ConsumptionSource.User);
                            }
                            else
                            {
                                consumption.Add(baseResource, ppa.Quantity, RMConsumptionType.ExplWeight, false, 0, null, RMConsumption.ConsumptionSource.User);
                            }
                        }
                    }
                }
            }
        }
        public void AssignData(object anObj)
        {
            CosmosPlanLevelAccessories obj = anObj as CosmosPlanLevelAccessories;
            if (obj == null)
                throw new System.Exception("CosmosPlanLevelAccessories.AssignData anObj is not a CosmosPlanLevelAccessories");
            
            _Accessories.Clear();
            // Each element is cloned, so the copy can be edited without affecting the source's
            // accessories.
            _Accessories.AddRange(obj._Accessories.Select(x =>  (CosmosPlanLevelAccessory) x.Clone()));
        }
        public XmlSchema GetSchema()
        {
            return null;
        }
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;
            xmlReader.ReadList("Accessories", _Accessories);
        }
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;
            xmlWriter.WriteList("Accessories", _Accessories);
        }
        public object Clone()
        {
            CosmosPlanLevelAccessories newObj = new CosmosPlanLevelAccessories();
            newObj.AssignData(this);
            return newObj;
        }
    }
}
