/*
 * Represents one accessory placement on a plan as received from Cosmos: the product and variant
 * placed, the quantity, and who recorded it on which device and equipment, and when. FromCosmos
 * builds one from a Cosmos placement contract. AssignData copies all twelve properties from
 * another instance, and Clone creates a fresh object through AssignData. ReadXml and WriteXml
 * persist the same properties under matching element names. The accessory collection uses
 * FromCosmos when importing from Cosmos and Clone when copying its list.
 */
using System;
using Cosmos.Holes.Contracts.Get;
using Calnoza.Utils.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Galmevo.SPCommon.Cosmos.XApi
{
    [XSerializable]
    public class CosmosPlanLevelAccessory : IXmlSerializable, ICloneable
    {
        public Guid Id { get; set; }
        public Guid PlanAccessoryId { get; set; }
        public bool IsDeleted { get; set; }

        public Guid ProductId { get; set; }
        /// <summary>
        /// Passed together with ProductId to the resource lookup in UpdateConsumption, so it
        /// selects the resource variant along with the product.
        /// </summary>
        public Guid? VariantId { get; set; }
        /// <summary>
        /// Integer count; UpdateConsumption adds it unchanged whether the consumption type is
        /// items, length or weight.
        /// </summary>
        public int Quantity { get; set; }
        public DateTime TimeOccurred { get; set; }
        public DateTime TimeReceived { get; set; }
        public Guid DeviceId { get; set; }
        public string UserName { get; set; }
        public string DeviceName { get; set; }
        public string EquipmentName { get; set; }

        public CosmosPlanLevelAccessory()
        { }

        /// <summary>
        /// Copies each field one to one with no validation or conversion; copyObj must not be null,
        /// since its members are read directly.
        /// </summary>
        public static CosmosPlanLevelAccessory FromCosmos(PlanAccessoryPlacement copyObj)
        {
            return new CosmosPlanLevelAccessory
            {
                Id = copyObj.Id,
                PlanAccessoryId = copyObj.PlanAccessoryId,
                IsDeleted = copyObj.IsDeleted,
                ProductId = copyObj.ProductId,
                VariantId = copyObj.VariantId,
                Quantity = copyObj.Quantity,
                TimeOccurred = copyObj.TimeOccurred,
                TimeReceived = copyObj.TimeReceived,
                DeviceId = copyObj.DeviceId,
                UserName = copyObj.UserName,
                DeviceName = copyObj.DeviceName,
                EquipmentName = copyObj.EquipmentName
            };
        }
               
        /// <summary>
        /// Throws when anObj is not a CosmosPlanLevelAccessory, and also when it is null, because
        /// the as-cast yields null in both cases.
        /// </summary>
        public void AssignData(object anObj)
        {
            CosmosPlanLevelAccessory obj = anObj as CosmosPlanLevelAccessory;
            if (obj == null)
                throw new System.Exception("CosmosPlanLevelAccessory.AssignData anObj is not a CosmosPlanLevelAccessory");
            // Strings are assigned by reference, which is enough since strings are immutable; the
            // Guid, bool, int and DateTime values are copied.
            Id = obj.Id;
            PlanAccessoryId = obj.PlanAccessoryId;
            IsDeleted = obj.IsDeleted;

            ProductId = obj.ProductId;
            VariantId = obj.VariantId;
            Quantity = obj.Quantity;
            TimeOccurred = obj.TimeOccurred;
            TimeReceived = obj.TimeReceived;
            DeviceId = obj.DeviceId;
            UserName = obj.UserName;
            DeviceName = obj.DeviceName;
            EquipmentName = obj.EquipmentName;
        }
        public XmlSchema GetSchema()
        {
            return null;
        }
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;
            // The Guid fields are read without a fallback argument, while the other reads pass the
            // current property value as their second argument.
            Id = xmlReader.ReadGuid("Id");
            PlanAccessoryId = xmlReader.ReadGuid("PlanAccessoryId");
            IsDeleted = xmlReader.ReadBool("IsDeleted", IsDeleted);

            ProductId = xmlReader.ReadGuid("ProductId");
            VariantId = xmlReader.ReadNullableGuid("VariantId");
            Quantity = xmlReader.ReadInt("Quantity", Quantity);
            TimeOccurred = xmlReader.ReadDateTime("TimeOccurred", TimeOccurred);
            TimeReceived = xmlReader.ReadDateTime("TimeReceived", TimeReceived);
            DeviceId = xmlReader.ReadGuid("DeviceId");
            UserName = xmlReader.ReadString("UserName", UserName);
            DeviceName = xmlReader.ReadString("DeviceName", DeviceName);
            EquipmentName = xmlReader.ReadString("EquipmentName", EquipmentName);
        }
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;
            // Element names here match those read in ReadXml, so renaming one side breaks the
            // loading of saved data.
            xmlWriter.WriteValue("Id", Id);
            xmlWriter.WriteValue("PlanAccessoryId", PlanAccessoryId);
            xmlWriter.WriteValue("IsDeleted", IsDeleted);

            xmlWriter.WriteValue("ProductId", ProductId);
            xmlWriter.WriteValue("VariantId", VariantId);
            xmlWriter.WriteValue("Quantity", Quantity);
            xmlWriter.WriteValue("TimeOccurred", TimeOccurred);
            xmlWriter.WriteValue("TimeReceived", TimeReceived);
            xmlWriter.WriteValue("DeviceId", DeviceId);
            xmlWriter.WriteValue("UserName", UserName);
            xmlWriter.WriteValue("DeviceName", DeviceName);
            xmlWriter.WriteValue("EquipmentName", EquipmentName);
        }
        public object Clone()
        {
            CosmosPlanLevelAccessory newObj = new CosmosPlanLevelAccessory();
            newObj.AssignData(this);
            return newObj;
        }
    }
}
