namespace Galmevo.RMLibrary
{
    using Calnoza.Utils.IO;
    using QuateLio;
    using System;
    using System.Xml;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Collections;
    using QuateLio;
    using static QuateLio.UndoManager;
    using static QuateLio.UndoOperation;
    using System.Xml.Schema;
    using System.Xml.Serialization;


        /// <summary>
        /// Identifies a product by Cosmos product and variant ids; the name is carried for display
        /// and plays no part in equality or hashing.
        /// </summary>
        public class MissingProduct
        {
            public Guid? ProductId;
            public Guid? VariantId;

            public string Name;

            public MissingProduct(Guid? productId, Guid? variantId, string name)
            {
                ProductId = productId;
                VariantId = variantId;
                Name = name;
            }

            /// <summary>
            /// A null Guid? hashes to 0, so a product with both ids null hashes to 0 and one with
            /// only a variant id hashes to that id's hash alone.
            /// </summary>
            public override int GetHashCode()
            {

                return (ProductId.GetHashCode() * 17 + VariantId.GetHashCode());
            }

            /// <summary>
            /// Two entries are equal when both ids match, with null equal to null. Names may
            /// differ, so a set of missing products keeps one entry per product and variant pair.
            /// </summary>
            public override bool Equals(object obj)
            {
                MissingProduct s = obj as MissingProduct;
                if (s == null)
                    return false;

                return (this.ProductId.Equals(s.ProductId) && this.VariantId.Equals(s.VariantId));
            }
        }


    /// <summary>
    /// The base class for all resources.
    /// All resources contain the following attributes:
    /// 1. Name
    /// 2. Source
    /// 3. ResType
    /// 3. Abbrev
    /// 4. Usage
    /// 5. Cost
    /// They can be serialized in XML and contain a method to verify their correctness
    /// </summary>
    [XSerializable]
    public abstract class BaseResource : IXmlSerializable, IComparable, IUndoDataObject, ICloneable
    {
        /// <summary>
        /// Energy per kilogram used as the ANFO reference value; it is a public static field, so
        /// changing it affects every user.
        /// </summary>
        public static double ANFO_MJperKG = 2.3;

        /// <summary>
        /// Name reserved for Unkown Site name
        /// </summary>
        public static String UNKOWN_SITE = "Unkown";

        /// <summary>
        /// Name reserved for Default Site name
        /// </summary>
        public static String DEFAULT_SITE = "Default";
        /// <summary>Site name of resources whose site is not known.</summary>
        public static String UNKNOWN_SITE = "Unknown";

        // unique ID
        protected Guid _ID;

        // unique ID in Cosmos
        protected Guid? _CosmosID;

        // unique variant ID in Cosmos
        protected Guid? _CosmosVariantID;

        // Nmae of the product. With resource type will identify the resource uniquely
        protected String _Name;

        /// <summary>
        /// the source of the resource: 'AUS' or 'Default'
        /// </summary>
        protected String _Source;

        /// <summary>
        /// the type  of the resource: Explosibe, EnergySource, Initiation System
        /// </summary>
        protected String _ResType;

        /// <summary>
        /// the group of the resource
        /// </summary>
        protected String _Group;

        /// <summary>
        /// the abbreviation of the resource, used for identification
        /// </summary>
        protected String _Abbrev;

        /// <summary>
        /// the amount of usage of the resource in multple lists
        /// </summary>
        private int _Usage;

        /// <summary>
        /// the cost of the resource
        /// </summary>
        protected double _Cost;

        protected bool _IsCosmosProduct;

        protected bool _Disabled;

        protected String _SiteName;

        protected Guid? _SiteGuid;

        /// <summary>
        /// Unique RID for each cosmos product.
        /// </summary>
        protected String _CosmosRID;

        /// <summary>
        /// Flag the resource for deletion
        /// </summary>
        protected bool _Deleted;

        /// <summary>
        /// Derived types return the identifier passed to the site resource check in IsValidCosmos.
        /// </summary>
        public abstract string GetGRID();

        /// <summary>
        /// Derived types return the text used to name this resource in Verify messages.
        /// </summary>
        public abstract string GetEditStr();

        /// <summary>
        /// Unique for each resource
        /// </summary>
        public Guid ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Unique for each resource
        /// </summary>
        public Guid? CosmosID
        {
            get { return _CosmosID; }
            set { _CosmosID = value; }
        }

        /// <summary>
        /// Unique for each resource
        /// </summary>
        public Guid? CosmosVariantID
        {
            get { return _CosmosVariantID; }
            set { _CosmosVariantID = value; }
        }


        /// <summary>
        /// name of the resource
        /// </summary>
        public String Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// the source of the resource
        /// </summary>
        public String Source
        {
            get { return _Source; }
            set { _Source = value; }
        }

        /// <summary>
        /// the type of the resource
        /// </summary>
        public String ResType
        {
            get { return _ResType; }
            set { _ResType = value; }
        }

        /// <summary>
        /// the abbreviation of the resource
        /// </summary>
        public String Abbrev
        {
            get { return _Abbrev; }
            set { _Abbrev = value; }
        }
        /// <summary>
        /// the group of the resource
        /// </summary>
        public String Group
        {
            get { return _Group; }
            set { _Group = value; }
        }

        /// <summary>
        /// the usage of the resource
        /// </summary>
        public int Usage
        {
            get { return _Usage; }
            set { _Usage = value; }
        }

        /// <summary>
        /// the cost of the resource
        /// </summary>
        public double Cost
        {
            get { return _Cost; }
            set { _Cost = value; }
        }

        public bool IsCosmosProduct
        {
            get { return _IsCosmosProduct; }
            set { _IsCosmosProduct = value; }
        }

        public bool Disabled
        {
            get { return _Disabled; }
            set { _Disabled = value; }
        }

        public String SiteName
        {
            get { return _SiteName; }
            set { _SiteName = value; }
        }

        public Guid? SiteGuid
        {
            get { return _SiteGuid; }
            set { _SiteGuid = value; }
        }

        /// <summary>
        /// Check that the resource is can be used for the other sites.
        /// </summary>
        public bool IsValidCosmos
        {
            // True only for Cosmos products. When there is no context or no site check callback,
            // any Cosmos product passes; otherwise the callback decides from the resource's GRID.
            get
            {
                return IsCosmosProduct && (BaseBlastContext.Context == null
                    || BaseBlastContext.Context.CheckForSiteResources == null
                    || BaseBlastContext.Context.CheckForSiteResources(GetGRID()));
            }
        }

        /// <summary>
        /// Unique RID for each cosmos product.
        /// </summary>
        public string CosmosRID
        {
            get { return _CosmosRID; }
            set { _CosmosRID = value; }
        }

        /// <summary>
        /// Flag the resource for deletion
        /// </summary>
        public bool IsDeleted
        {
            get { return _Deleted; }
            set { _Deleted = value; }
        }

        /// <summary>
        /// Constructor for an resource. Initialize the default values.
        /// </summary>
        public BaseResource()
        {
            // New resources start as enabled, undeleted Cosmos products from source "AUS" at the
            // unknown site with no cost and no references.
            this._Source = "AUS";
            this._Cost = 0.0;
            this._Usage = 0;
            this._IsCosmosProduct = true;
            this._SiteName = UNKOWN_SITE;
            this._Deleted = false;
        }

        /// <summary>
        /// Not used
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Read the resource from XML
        /// </summary>
        /// <param name="reader">the XML reader</param>
        public virtual void ReadXml(XmlReader reader)
        {
            // The reader must be an XmlExtendedReader; any other XmlReader leaves aReader null and
            // the first read throws.
            XmlExtendedReader aReader = reader as XmlExtendedReader;

            aReader.ReadWrapper();
            _Name = aReader.ReadString("Name");
            _Source = aReader.ReadString("Source");
            _ResType = aReader.ReadString("ResType");
            _Abbrev = aReader.ReadString("Abbrev");
            // Usage is not stored in XML, so it always starts at 0 after loading and only grows
            // through AddRef as lists take references.
            _Usage = 0;
            _Cost = aReader.ReadDouble("Cost", 0.0);
            _Group = aReader.ReadString("Group");
            _ID = aReader.ReadGuid("ID");
            _CosmosID = aReader.ReadNullableGuid("CosmosID");
            _CosmosVariantID = aReader.ReadNullableGuid("CosmosVariantID");
            // Values missing from the file fall back to the same defaults the constructor sets, so
            // older files load as enabled, not deleted, Cosmos products at the unknown site.
            _IsCosmosProduct = aReader.ReadBool("IsCosmosProduct", true);
            _Disabled = aReader.ReadBool("Disabled", false);
            _SiteName = aReader.ReadString("SiteName", UNKOWN_SITE);
            _SiteGuid = aReader.ReadNullableGuid("SiteGuid");
            _CosmosRID = aReader.ReadString("CosmosRID");
            _Deleted = aReader.ReadBool("Deleted", false);
            aReader.EndWrapper();
        }

        /// <summary>
        /// Write the resource to  XML
        /// </summary>
        /// <param name="writer">the XML writer</param>
        public virtual void WriteXml(XmlWriter writer)
        {
            // The writer must be an XmlExtendedWriter, for the same reason as in ReadXml.
            XmlExtendedWriter aWriter = writer as XmlExtendedWriter;
            aWriter.WriteWrapper("BaseResource");
            // RID is written for tracking but never read back in ReadXml; Usage is not written at
            // all.
            aWriter.WriteValue("RID", GetRID());
            aWriter.WriteValue("Name", _Name);
            aWriter.WriteValue("Source", _Source);
            aWriter.WriteValue("ResType", _ResType);
            aWriter.WriteValue("Abbrev", _Abbrev);
            aWriter.WriteValue("Cost", _Cost);
            aWriter.WriteValue("Group", _Group);
            aWriter.WriteValue("ID", _ID);
            aWriter.WriteValue("CosmosID", _CosmosID);
            aWriter.WriteValue("CosmosVariantID", _CosmosVariantID);
            aWriter.WriteValue("IsCosmosProduct", _IsCosmosProduct);
            aWriter.WriteValue("Disabled", _Disabled);

            aWriter.WriteValue("SiteName", _SiteName);
            aWriter.WriteValue("SiteGuid", _SiteGuid);
            aWriter.WriteValue("CosmosRID", _CosmosRID);
            aWriter.WriteValue("Deleted", _Deleted);
            aWriter.EndWrapper();
        }

        /// <summary>
        /// Sorted by resource type, source and name
        /// </summary>
        /// <param name="obj">the object to be compared with</param>
        /// <returns>the compare result</returns>
        public virtual int CompareTo(Object obj)
        {
            // Order is ResType, then Source, then Name, using culture-sensitive string comparison.
            // obj must be a BaseResource and all three fields on both sides must be non-null, or
            // this throws.
            int nCompare = this._ResType.CompareTo((obj as BaseResource)._ResType);
            if (nCompare != 0)
                return nCompare;

            nCompare = this._Source.CompareTo((obj as BaseResource)._Source);
            if (nCompare != 0)
                return nCompare;

            nCompare = this._Name.CompareTo((obj as BaseResource)._Name);
            return nCompare;
        }

        /// <summary>
        /// Convert to string which has all attributes
        /// for string comparision
        /// </summary>
        /// <returns>the attribute string</returns>
        public override String ToString()
        {
            // For example ResType "Explosive", Source "AUS" and Name "X" give "Explosive:AUS X".
            return (_ResType + ":" + _Source + " " + _Name);
        }

        /// <summary>
        /// increment the reference
        /// </summary>
        public void AddRef()
        {
            _Usage++;
        }

        /// <summary>
        /// safe way to increment the reference
        /// </summary>
        /// <param name="resource">the resource</param>
        public static void AddRef(BaseResource resource)
        {
            // Null-tolerant form, so callers can pass an unassigned resource slot without checking
            // first.
            if (resource != null)
                resource.AddRef();
        }

        /// <summary>
        /// Check if this resource is a fixed product and cannot be changed
        /// </summary>
        /// <returns>true if it is fixed product</returns>
        public bool FixedProduct()
        {
            // Resources without a Cosmos id are never fixed.
            if(CosmosID == null)
                return false;
            else if (CosmosID.Value.ToString() == ExplResource.GRID_AIR ||
               CosmosID.Value.ToString() == ExplResource.GRID_STEMMING ||
               CosmosID.Value.ToString() == ExplResource.GRID_BACKFILL ||
               CosmosID.Value.ToString() == ISResource.GRID_CORDPRIMED)
                return true;

            return false;
        }

        #region ICloneable Members

        /// <summary>
        /// Assign by overwriting all values of this object, without replacing the reference.
        /// Should only be used for undo operations
        /// </summary>
        /// <param name="anObj">the object to be assigned</param>
        public void AssignData(object anObj)
        {
            // Delegates with the Normal assign type, so overrides of the two-argument form also
            // run for this call.
            AssignData(anObj, AssignDataType.Clone);
        }

        /// <summary>
        /// verify that an resource is valid. No null names.
        /// </summary>
        /// <returns>true if resource is valid</returns>
        public virtual bool Verify(List<string> messages)
        {
            // Every check runs, so all problems are reported together instead of stopping at the
            // first. messages must be non-null.
            bool bResourceOK = true;
            if (String.IsNullOrEmpty(this._Name))
            {
                messages.Add("Null or missing name in resource");
                bResourceOK = false;
            }

            if (String.IsNullOrEmpty(this._Source))
            {
                messages.Add(string.Format("Null or missing source in resource {0}", GetEditStr()));
                bResourceOK = false;
            }

            if (String.IsNullOrEmpty(this._Abbrev))
            {
                messages.Add(String.Format("Null or missing abbreviation in resource {0}", GetEditStr()));
                bResourceOK = false;
            }
            // Usage only goes negative if set directly, since AddRef only increments.
            if (this._Usage < 0)
            {
                messages.Add(String.Format("Invalid usage value {1} in resource {0}", GetEditStr(), this._Usage));
                bResourceOK = false;
            }
            // A cost of zero is valid; it is the constructor default.
            if (this._Cost < 0.0)
            {
                messages.Add(String.Format("Invalid cost value {1} in resource {0}", GetEditStr(), this._Cost));
                bResourceOK = false;
            }
            return bResourceOK;
        }

        /// <summary>
        /// returns the python-like string that contains product information for the code generation
        /// </summary>
        /// <returns></returns>
        public virtual string GetResourceData()
        {
            // The base resource contributes no data; derived types override this.
            return "";
        }

        /// <summary>
        /// returns the RID for tracking recent change
        /// </summary>
        /// <returns></returns>
        public virtual string GetRID()
        {
            // The base returns an empty string, so WriteXml writes an empty RID unless a derived
            // type overrides this.
            return "";
        }


        /// <summary>
        /// returns the RID for saving (after pack is applied)
        /// </summary>
        /// <returns></returns>
        public virtual string GetRIDNoPack()
        {
            return "";
        }

        #endregion

        #region IUndoDataObject Members

        public IList Collection
        {
            get
            {
                // Resources do not belong to an undo collection of their own; the setter ignores
                // any value.
                return null;
            }
            set
            {

            }

        }

        /// <summary>
        /// Throws ArgumentException for anything that is not a BaseResource, including null.
        /// </summary>
        public virtual void AssignData(object anObj, AssignDataType assignType)
        {
            if (!(anObj is BaseResource))
                throw new ArgumentException("Attempted AssignData from non BaseResource object");

            BaseResource source = (BaseResource)anObj;

            this._Name = source._Name;
            this._Source = source._Source;
            this._ResType = source._ResType;
            this._Abbrev = source._Abbrev;
            this._Usage = source._Usage;
            this._Cost = source._Cost;
            this._Group = source._Group;
            // The ID is copied too, so after assignment this object takes on the identity of the
            // source while keeping its own reference.
            this._ID = source._ID;
            this._CosmosID = source._CosmosID;
            this._CosmosVariantID = source._CosmosVariantID;
            this._IsCosmosProduct = source._IsCosmosProduct;
            this._Disabled = source._Disabled;
            this._SiteName = source._SiteName;
            this._SiteGuid = source._SiteGuid;
            this._CosmosRID = source._CosmosRID;
            this._Deleted = source._Deleted;
        }

        public virtual object Clone()
        {
            // The base cannot create an instance of an abstract type; derived types supply the
            // copy.
            return null;
        }

        public virtual void Link()
        {

        }

        public virtual void Unlink()
        {

        }

        public virtual void MarkEdit()
        {

        }

        public virtual void Invalidate(UndoOperationType uType)
        {

        }

        public int UndoSize()
        {
            // Each resource counts as a single unit in the undo manager's size accounting.
            return 1;
        }

        #endregion
    }
}
