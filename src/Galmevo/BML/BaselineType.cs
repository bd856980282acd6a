using System;
using System.Collections.Generic;
using System.Linq;
using LiquidTechnologies.Runtime.Net20;
/*
Important: this is a read-only file that will be overwritten every time Liquid XML Studio 2010
generates a XML Data Binding file.

To add additional methods to the classes within this file, use C# partial classes
in another code file. 
*/
namespace Galmevo.BML
{
	/// <summary>Baselines are up-hole surveyed points carrying their measurements from the Profiling Measurements and Tools (PMAT) application. The BML relies on the '0-depth' marker point in the hole to locate and orient that hole.</summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.None, XmlObjectBase.XmlElementType.Class, "BaselineType", "http://www.galmevo.com/namespaces/bml", true, false)]
	public class BaselineType:Galmevo.BMLLib.XmlCommonBase
	{

		//---------------------------------------------------------
		//Private Instance Variables
		//---------------------------------------------------------
		//name
		protected string m_Name;

		//leftMarker
		protected LocalPointType m_LeftMarker;

		//rightMarker
		protected LocalPointType m_RightMarker;
		//---------------------------------------------------------
		//Constructors
		//---------------------------------------------------------

		public BaselineType() 
		{
			_elementName = "BaselineType";
			Init(); //common init 
		}

		public BaselineType(string elementName) 
		{
			_elementName = elementName;
			Init(); //common init 
		}
		/// <summary>
		/// Initialise instance variables/members 
		/// </summary>
		protected override void Init()
		{
			Galmevo.BMLLib.Registration.iRegistrationIndicator = 0; //on the basis that this is the first object instantiated

			m_Name= "";
			m_LeftMarker= new LocalPointType("leftMarker");
			m_RightMarker= new LocalPointType("rightMarker");
		}
		/// <summary>
		/// Creates a deep copy clone of this object 
		/// </summary>
		public override Object Clone()
		{
			BaselineType newObject = new BaselineType(_elementName);
			newObject.m_Name= this.m_Name;
				// A null marker stays null in the copy; otherwise the copy gets its own deep
				// clone.
				newObject.m_LeftMarker= null;			
			if(m_LeftMarker!= null)
				newObject.m_LeftMarker= (LocalPointType) ((XmlObjectBase)m_LeftMarker).Clone();
				newObject.m_RightMarker= null;			
			if(m_RightMarker!= null)
				newObject.m_RightMarker= (LocalPointType) ((XmlObjectBase)m_RightMarker).Clone();
			return newObject;

		}

        protected override string TargetNamespace
        {
            get
            {
                return "http://www.galmevo.com/namespaces/bml";
            }
        }
		//---------------------------------------------------------
		//Properties
		//---------------------------------------------------------

		/// <summary>Property accessor for the name attribute </summary>
		[AttributeInfoPrimitive("name", "", Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, null, "", -1, -1, "", "", "", "", -1)]
		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				value = WhitespaceUtils.Preserve(value); 
				m_Name= value;
				NotifyPropertyChanged("Name");

			}
		}

        /// <summary>Property accessor for the leftMarker element </summary>
		[ElementInfoSeqClsMnd("leftMarker", "", XmlObjectBase.XmlElementType.Class, typeof(Galmevo.BML.LocalPointType), true)]
		public  Galmevo.BML.LocalPointType LeftMarker
		{
			get
			{
				return m_LeftMarker;
			}
			set
			{
				Throw_IfPropertyIsNull(value, "leftMarker");
				// The assigned point takes the element name leftMarker, whatever name it was
				// created with.
				if (value != null) SetElementName(value, "leftMarker");
				m_LeftMarker= value;
				NotifyPropertyChanged("LeftMarker");

			}
		}
        /// <summary>Property accessor for the rightMarker element </summary>
		[ElementInfoSeqClsMnd("rightMarker", "", XmlObjectBase.XmlElementType.Class, typeof(Galmevo.BML.LocalPointType), true)]
		public  Galmevo.BML.LocalPointType RightMarker
		{
			get
			{
				return m_RightMarker;
			}
			set
			{
				Throw_IfPropertyIsNull(value, "rightMarker");
				// The assigned point takes the element name rightMarker, whatever name it was
				// created with.
				if (value != null) SetElementName(value, "rightMarker");
				m_RightMarker= value;
				NotifyPropertyChanged("RightMarker");

			}
		}

		/// <summary>
		/// Assign the corresponding schema namespace to this element.
		/// </summary>
		public override string Namespace
		{
			get
			{
				return "http://www.galmevo.com/namespaces/bml";
			}
			   
		}

		//---------------------------------------------------------
		//Methods
		//---------------------------------------------------------

        public override XmlObjectBase GetBase()
        {
            return this;
        }
	}

	/// <summary>Blastholes define the number of holes required to cover a certain area, as well as each hole's x, y, z position (field/universal coordinates) on a map. A blasthole is also associated with a baseline point which is measured, offset, and calculated, and is rounded to a uniform decimal place </summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.None, XmlObjectBase.XmlElementType.Class, "blastholes", "http://www.galmevo.com/namespaces/bml", true, false)]
	public class Blastholes:Galmevo.BMLLib.XmlCommonBase
	{

		//---------------------------------------------------------
		//Private Instance Variables
		//---------------------------------------------------------

        protected bool m_IsValidCount;

		//count
		protected BigInteger m_Count;

		//blastholes
		protected Galmevo.BMLLib.XmlObjectCollection<Galmevo.BML.BlastholeType> m_Blastholes;

		//---------------------------------------------------------
		//Constructors
		//---------------------------------------------------------

		public Blastholes() 
		{
			_elementName = "blastholes";
			Init(); //common init 
		}

		public Blastholes(string elementName) 
		{
			_elementName = elementName;
			Init(); //common init 
		}
		/// <summary>
		/// Initialise instance variables/members 
		/// </summary>
		protected override void Init()
		{
			Galmevo.BMLLib.Registration.iRegistrationIndicator = 0; //on the basis that this is the first object instantiated

			m_Count= (BigInteger) 0;
			m_IsValidCount= false;

		
			m_Blastholes= new Galmevo.BMLLib.XmlObjectCollection<Galmevo.BML.BlastholeType>("blasthole", "", XmlObjectBase.XmlElementType.Class, -1, false);
			// Every Add on this collection raises the handler, including the adds made by Clone
			// and GetBlasthole.
			m_Blastholes.OnCollectionAddComplete+=  new XmlCollectionBase.OnCollectionAddCompleteEvent(m_Blastholes_OnCollectionAddComplete);
		}
		/// <summary>
		/// Creates a deep copy clone of this object 
		/// </summary>
		public override Object Clone()
		{
			Blastholes newObject = new Blastholes(_elementName);
			// The count and its valid flag are copied as stored, not recomputed from the cloned
			// holes.
			newObject.m_Count= this.m_Count;
			newObject.m_IsValidCount= this.m_IsValidCount;
				foreach(Galmevo.BML.BlastholeType item in m_Blastholes)
					newObject.m_Blastholes.Add((Galmevo.BML.BlastholeType) ((XmlObjectBase)item).Clone());
			return newObject;
 
		}

        protected override string TargetNamespace
        {
            get
            {
                return "http://www.galmevo.com/namespaces/bml";
            }
        }

		//---------------------------------------------------------
		//Properties
		//---------------------------------------------------------

		/// <summary>Property accessor for the count attribute </summary>
        /// Depends-On-Attribute: "countValid"
		[AttributeInfoPrimitive("count", "", "IsValidCount", Conversions.ConversionType.type_integer, null, WhitespaceUtils.WhitespaceRule.Collapse, null, "", -1, -1, "", "", "", "", -1)]
		public BigInteger Count
		{
			get
			{
				// A new object starts with the flag false, so reading Count throws until Count or
				// IsValidCount has been set.
				if (! m_IsValidCount) throw new LtInvalidStateException("The Property count is not valid. Set countValid = true");
				return m_Count;
			}
			set
			{
				m_IsValidCount = true;
				m_Count= value;
				NotifyPropertyChanged("Count");

			}
		}

		/// <summary>
		/// Specifies whether this attribute has been validly assigned. Set IsValid to true to assign an empty value to the attribute.
		/// </summary>
		public bool IsValidCount
		{
			get { return m_IsValidCount; }
			set 
			{ 
				if (value != m_IsValidCount)
				{   // Changing valid state
					// Count is assigned first because its setter forces the valid flag to true;
					// the next line then overrides that with the requested state. Switching to
					// invalid therefore leaves Count at 0 and the flag false. Swapping these two
					// lines would leave the flag stuck at true.
					Count = (BigInteger) 0;
					m_IsValidCount = value;
				}
            }
		}

		/// <summary>Property accessor for the blastholes element collection</summary>
		[ElementInfoSeqClsCol("blasthole", "", XmlObjectBase.XmlElementType.Class)]
		public Galmevo.BMLLib.XmlObjectCollection<Galmevo.BML.BlastholeType> BlastholesA
		{
			get
			{
				return m_Blastholes;
			}
			
		}

		/// <summary>
		/// Assign the corresponding schema namespace to this element.
		/// </summary>
		public override string Namespace
		{
			get
			{
				return "http://www.galmevo.com/namespaces/bml";
			}
			   
		}

		//---------------------------------------------------------
		//Methods
		//---------------------------------------------------------

        public override XmlObjectBase GetBase()
        {
            return this;
        }

        public BlastholeType this[Guid guid]
        {
            // Guid.ToString() gives the lowercase hyphenated form. A stored guid written with
            // braces or without hyphens will not match here.
            get { return this[guid.ToString()]; }
        }

        public BlastholeType this[string guid]
        {
            // Guids are compared ignoring case, and the first match wins. Returns null when no
            // hole matches.
            get { return m_Blastholes.FirstOrDefault(hole => hole.Guid.Equals(guid, StringComparison.InvariantCultureIgnoreCase)); }
        }

        private List<Guid> _holesChangedByLastMerge = new List<Guid>();
        public System.Collections.ObjectModel.ReadOnlyCollection<Guid> HolesChangedByLastMerge
        {
            get { return _holesChangedByLastMerge.AsReadOnly(); }
        }
        private List<Guid> _holesWithIncompatibleDecks = new List<Guid>();
        public System.Collections.ObjectModel.ReadOnlyCollection<Guid> HolesWithIncompatibleDecks
        {
            get { return _holesWithIncompatibleDecks.AsReadOnly(); }
        }

        internal void GetBlastData(QueryType query, BlastType outgoingBlast)
        {
            if (query.Contains(Enumerations.TopicNamesType.DrillingState) || query.Contains(Enumerations.TopicNamesType.ChargingState))
            {
                if (outgoingBlast.Blastholes == null)
                    outgoingBlast.Blastholes = new Blastholes();
                // A null or empty guid list means every hole is sent. Otherwise only holes whose
                // Guid is in the query list are sent.
                var holesToAdd = query.HoleGUIDs == null || query.HoleGUIDs.Count == 0
                    ? BlastholesA // no guids ? get all holes
                    : from hole in BlastholesA where query.HoleGUIDs.Contains(hole.Guid) select hole; // only specified holes
                foreach (BlastholeType hole in holesToAdd)
                    hole.GetBlastData(query, outgoingBlast);
                // This runs after the matching holes have been added, so the count covers every
                // hole now in the outgoing collection, including any that were already there.
                // Assigning it also marks the count valid.
                outgoingBlast.Blastholes.Count = (BigInteger) outgoingBlast.Blastholes.BlastholesA.Count;
            }
        }

        internal void SetBlastData(Blastholes incomingBlastholes)
        {
            if (incomingBlastholes == null) return;
            var root = this.GetRootElement();
            for (int i = 0; i < incomingBlastholes.BlastholesA.Count; i++)
            {
                var hole = incomingBlastholes.BlastholesA[i];
                // Progress is reported after each hole is merged, with its index and the total.
                // For example, 3 incoming holes report 0, 1 and 2 out of 3.
                SetBlastData(hole);
                if (root != null)
                    root.OnBlastholeMerged(hole, i, incomingBlastholes.BlastholesA.Count);
            }
        }
        internal void SetBlastData(BlastholeType incomingHole, int i, int count)
        {
            // Single-hole form for callers that walk the incoming holes themselves but still need
            // progress reported.
            SetBlastData(incomingHole);
            var root = this.GetRootElement();
            if (root != null)
                root.OnBlastholeMerged(incomingHole, i, count);
        }

        internal BlastholeType GetBlasthole(BlastholeType holeToSearchFor)
        {
            var blasthole = this[holeToSearchFor.Guid];
            if (blasthole == null)
            {
                // A missing hole is created with only Guid and Name copied over. Adding it raises
                // the add event.
                blasthole = new BlastholeType {Guid = holeToSearchFor.Guid, Name = holeToSearchFor.Name};
                m_Blastholes.Add(blasthole);
            }
            return blasthole;
        }

        internal void AddHoleWithIncompatibleDecks(BlastholeType hole)
        {
            // Duplicates are not filtered out. This throws if the hole's Guid is not a valid guid
            // string.
            _holesWithIncompatibleDecks.Add(new Guid(hole.Guid));
        }

        /// <summary>
        /// This method is used before applying a response so we can keep track of holes that changed, 
        /// this information is then used to decide whether to charge it
        /// Also used for resetting incompatible hole information
        /// </summary>
        internal void ResetChangeFlags()
        {
            foreach (var guid in _holesChangedByLastMerge)
            {
                BlastholeType hole = this[guid];
                // A recorded guid may no longer match a hole, or the hole may have no decks.
                if (hole != null && hole.Decks != null)
                    hole.Decks.ReplacedByLastMerge = false;
            }
            // New lists replace the old ones instead of clearing them. A ReadOnlyCollection
            // obtained earlier still wraps the old list and keeps its old contents.
            _holesChangedByLastMerge = new List<Guid>();
            _holesWithIncompatibleDecks = new List<Guid>();
        }

        private void SetBlastData(BlastholeType incomingHole)
        {
            var hole = this[incomingHole.Guid]; // get hole from our holes with matching guid
                                                // no hole found with guid ?
            if (hole == null)
            {   // add a clone of the incoming hole
                // The incoming hole is cloned so this blast does not share objects with the
                // incoming one. The parent is assigned before Add, so the add handler already sees
                // the hole attached.
                var holeToAdd = (BlastholeType)incomingHole.Clone();
                holeToAdd.SetParent(this, true);
                // Adding to the collection raises the add event, which notifies the root through
                // OnBlastholeAdded. Merging into an existing hole does not.
                BlastholesA.Add(holeToAdd);
            }
            else
            {
                hole.SetBlastData(incomingHole);
                // Only holes that already existed are recorded as changed; new holes are not. A
                // guid repeated in one merge is recorded more than once. new Guid throws if the
                // hole's Guid is not a valid guid string.
                _holesChangedByLastMerge.Add(new Guid(incomingHole.Guid));
            }
        }

        #region Overrides of XmlCommonBase

        protected override Galmevo.BMLLib.XmlCommonBase WrapChildElement(Galmevo.BMLLib.XmlCommonBase child)
        {
            if (child == null)
                throw new ArgumentNullException("child");
            // A single blasthole is wrapped in a fresh Blastholes container. Any other child type
            // throws.
            var wrappedBlastholes = new Blastholes();
            if (child is BlastholeType)
                wrappedBlastholes.BlastholesA.Add(child as BlastholeType);
            else
                throw new ArgumentException("Cannot wrap a child element of type " + child.GetType().Name);
            return wrappedBlastholes;
        }

        /// <summary>
        /// These names must match the case labels in AssignParentToChild, or the collection never
        /// gets its parent assigned.
        /// </summary>
        private static readonly List<string> ChildNames = new List<string>() { "Blastholes", };

        protected override List<string> GetChildNames()
        {
            return ChildNames;
        }

        protected override void AssignParentToChild(string childName, bool recurse)
        {
            switch (childName)
            {
                case "Blastholes":
                    m_Blastholes.SetParent(this, recurse);
                    break;
            }
        }

        internal override void TestParentHierarchy()
        {
            m_Blastholes.TestParentHierarchy();
        }

        #endregion

        private void m_Blastholes_OnCollectionAddComplete(object source, XmlCollectionAddEventArgs args)
        {
            var newItem = args.item as BlastholeType;
            // Items that are not blastholes are ignored.
            if (newItem == null) return;
            var root = GetRootElement();
            // A detached instance has no root, so nothing is notified.
            if (root != null)
                root.OnBlastholeAdded(newItem);
        }
	}
}
