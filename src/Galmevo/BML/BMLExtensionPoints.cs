/*
 * Data classes bound to XML elements of the BML namespace, with a point list, a polyline and a
 * product list. Each constructor sets the element name and then calls Init, which sets the
 * starting state, so Clone and the properties depend on Init having run. Clone builds a new
 * instance under the same element name and clones each child object instead of sharing it.
 * Products also merges products into outgoing and incoming blast data, and it can find a product
 * by RID from any deck that belongs to a document.
 */
using LiquidTechnologies.Runtime.Net20;
using System;
using System.Linq;
using Rebex.Common;
using Drawing = Galmevo.Drawing;

namespace Galmevo.BML
{
  /// <summary>
  /// An optional colour followed by zero or more point elements.
  /// </summary>
  [XmlObjectInfo(
   XmlObjectBase.XmlElementGroupType.None,
   XmlObjectBase.XmlElementType.Element,
   "PointsType",
   "http://schemas.example/namespaces/bml",
   true,
   true
   )]

  public class PointsType : Galmevo.BMLLib.XmlCommonBase, IPointsType
  {
    protected Galmevo.BML.ColourType m_Colour;  

    protected Galmevo.BMLLib.XmlObjectCollection<LocalPointType> m_Points;

    public PointsType()
    {
      _elementName = "PointsType"; 
      Init();
    }

    public PointsType(string elementName)
    {
      _elementName = elementName;
      Init();
    }
    protected override void Init()
    {
      Galmevo.BMLLib.Registration.iRegistrationIndicator = 0;
      m_Colour = null;  
      m_Points = new Galmevo.BMLLib.XmlObjectCollection<Galmevo.BML.LocalPointType >("point", "", 0, -1, false);      
    }

    public override object Clone()
    {
      // The copy takes the same element name, so it serializes under the same tag as this
      // instance.
      var returnValue = new PointsType (_elementName);
      returnValue.m_Colour = null;         
      if (m_Colour != null) returnValue.m_Colour = (Galmevo.BML.ColourType )(m_Colour?.Clone ());
      // Each point is cloned, so editing the copy's points leaves this instance's points
      // unchanged.
      foreach (LocalPointType i in m_Points) returnValue.m_Points.Add((Galmevo.BML.LocalPointType )i.Clone());      
      return returnValue;
    }

    protected override string TargetNamespace
    {
      get
      {
        return "http://schemas.example/namespaces/bml";
      }
    }

    [ElementInfoSeqClsOpt(
     "colour",
     "",
     XmlObjectBase.XmlElementType.Element,
     typeof(Galmevo.BML.ColourType)
     )]
    public Galmevo.BML.ColourType Colour 
    {
      get
      {
        return m_Colour;
      }
      set
      {
        // A non-null colour is renamed to "colour" before it is stored, so it is written under
        // this element's tag whatever its own element name was. Null clears the colour, and the
        // change is notified in both cases.
        if (value == null) m_Colour = null; else {
          SetElementName(value, "colour");
          m_Colour = value;
        }
        NotifyPropertyChanged("Colour");
      }
    }

    [ElementInfoSeqClsCol(
     "point",
     "",
     XmlObjectBase.XmlElementType.Element)]
    public Galmevo.BMLLib.XmlObjectCollection<LocalPointType> Points 
    {
      get
      {
        return m_Points;
      }
    }

    public override string Namespace
    {
      get
      {
        return "http://schemas.example/namespaces/bml";
      }
    }

    public override XmlObjectBase GetBase()
    {
      return this;
    }

  }

  /// <summary>
  /// The same colour-and-points shape as PointsType, plus an optional "closed" attribute whose
  /// presence is tracked separately from its value.
  /// </summary>
  [XmlObjectInfo(
      XmlObjectBase.XmlElementGroupType.None,
      XmlObjectBase.XmlElementType.Element,
      "PolylineType",
      "http://schemas.example/namespaces/bml",
      true,
      true
      )]

  public class PolylineType : Galmevo.BMLLib.XmlCommonBase, IPointsType
  {
    protected Galmevo.BML.ColourType m_Colour;

    protected Galmevo.BMLLib.XmlObjectCollection<LocalPointType> m_Points;

    /// <summary>
    /// Set when Closed has a usable value. While it is false the Closed getter throws.
    /// </summary>
    protected bool m_IsValidClosed;

    protected bool m_Closed;

    public PolylineType()
    {
      _elementName = "PolylineType";
      Init();
    }

    public PolylineType(string elementName)
    {
      _elementName = elementName;
      Init();
    }
    protected override void Init()
    {
      Galmevo.BMLLib.Registration.iRegistrationIndicator = 0;
      m_Colour = null;
      m_Points = new Galmevo.BMLLib.XmlObjectCollection<Galmevo.BML.LocalPointType>("point", "", 0, -1, false);      
      m_Closed = false;
      m_IsValidClosed = false;
    }

    public override object Clone()
    {
      var returnValue = new PolylineType(_elementName);
      returnValue.m_Colour = null;
      if (m_Colour != null) returnValue.m_Colour = (Galmevo.BML.ColourType )(m_Colour?.Clone ());
      foreach (LocalPointType i in m_Points) returnValue.m_Points.Add((Galmevo.BML.LocalPointType)i.Clone()); 
      // Both the value and its validity flag are copied, so an unset Closed stays unset in the
      // clone.
      returnValue.m_Closed = m_Closed;
      returnValue.m_IsValidClosed = m_IsValidClosed;
      return returnValue;
    }

    protected override string TargetNamespace
    {
      get
      {
        return "http://schemas.example/namespaces/bml";
      }
    }

    [ElementInfoSeqClsOpt(
     "colour",
     "",
     XmlObjectBase.XmlElementType.Element,
     typeof(Galmevo.BML.ColourType)
     )]
    public Galmevo.BML.ColourType Colour
    {
      get
      {
        return m_Colour;
      }
      set
      {
        if (value == null) m_Colour = null; else
        {
          SetElementName(value, "colour");
          m_Colour = value;
        }
        NotifyPropertyChanged("Colour");
      }
    }

    [ElementInfoSeqClsCol(
     "point",
     "",
     XmlObjectBase.XmlElementType.Element)]
    public Galmevo.BMLLib.XmlObjectCollection<LocalPointType> Points
    {
      get
      {
        return m_Points;
      }
    }

    [AttributeInfoPrimitive(
      "closed",
      "",
      "IsValidClosed",
      Conversions.ConversionType.type_boolean,
      null,
      WhitespaceUtils.WhitespaceRule.Collapse,
      null,
      "",
      -1,
      -1,
      "",
      "",
      "",
      "",
      -1
    )]
    public bool Closed
    {
      get
      {
        // Reading Closed before it has been assigned (or after IsValidClosed was turned off)
        // throws instead of returning a default.
        if (!m_IsValidClosed) throw new LtInvalidStateException("The Property closed is not valid. Set closedValid = true");
        return m_Closed;
      }
      set
      {
        // Assigning any value, false included, marks the attribute as present.
        m_IsValidClosed = true;
        m_Closed = value;
        NotifyPropertyChanged("Closed");
      }
    }
    public bool IsValidClosed
    {
      get
      {
        return m_IsValidClosed;
      }
      set
      {
        // Setting the flag to its current value does nothing.
        if (value != m_IsValidClosed)
        {
          // Goes through the Closed setter, which sets the flag to true and the value to false and
          // raises a change notification. The next line then overwrites the flag. So with Closed
          // true, setting IsValidClosed to false leaves m_Closed false and the flag false, and a
          // later set back to true gives a valid Closed of false.
          Closed = false;
          m_IsValidClosed = value;
        }
      }
    }

    public override string Namespace
    {
      get
      {
        return "http://schemas.example/namespaces/bml";
      }
    }

    public override XmlObjectBase GetBase()
    {
      return this;
    }
  }

  /// <summary>
  /// A list of products whose items are typed through the IProductType interface.
  /// </summary>
  [XmlObjectInfo(
   XmlObjectBase.XmlElementGroupType.None,
   XmlObjectBase.XmlElementType.Element,
   "products",
   "http://schemas.example/namespaces/bml",
   true,
   false
   )]

  public class Products : Galmevo.BMLLib.XmlCommonBase
  {
    protected Galmevo.BMLLib.XmlAbstractObjectCollection<IProductType> m_Products;  

    public Products()
    {
      _elementName = "products"; 
      Init();
    }

    public Products(string elementName)
    {
      _elementName = elementName;
      Init();
    }
    protected override void Init()
    {
      Galmevo.BMLLib.Registration.iRegistrationIndicator = 0;
      // The collection is given the ClassFactory type and a method name, which it uses to create
      // items of the abstract IProductType.
      m_Products = new Galmevo.BMLLib.XmlAbstractObjectCollection<Galmevo.BML.IProductType >("product", "", 1, -1, typeof(Galmevo.BML.ClassFactory), "IProductTypeCreateObject");      
    }

    public override object Clone()
    {
      var returnValue = new Products (_elementName);
      // Items are reached through IProductType, so the cast to ICloneable throws if an item does
      // not implement it.
      foreach (IProductType i in m_Products) returnValue.m_Products.Add((Galmevo.BML.IProductType )((ICloneable)i).Clone());      
      return returnValue;
    }
    protected override string TargetNamespace
    {
      get
      {
        return "http://schemas.example/namespaces/bml";
      }
    }

    [ElementInfoSeqAbsClsCol(
      "product",
      "",
      XmlObjectBase.XmlElementType.Element)]
    public Galmevo.BMLLib.XmlAbstractObjectCollection<IProductType> ProductsA 
    {
      get
      {
        return m_Products;
      }
    }

    public override string Namespace
    {
      get
      {
        return "http://schemas.example/namespaces/bml";
      }
    }

    public override XmlObjectBase GetBase()
    {
      return this;
    }

    /// <summary>
    /// Returns the first product whose RID equals rid with ordinal string comparison, or null if
    /// there is none.
    /// </summary>
    public IProductType this[string rid] => m_Products.FirstOrDefault(product => product.RID == rid);

    internal void GetBlastData(QueryType query, BlastType outgoingBlast)
    {
      // The products go into the outgoing blast only when the query asks for the ChargingState
      // topic. Otherwise outgoingBlast.Products is left as it was.
      if (query.Contains(Enumerations.TopicNamesType.ChargingState))
        outgoingBlast.Products = (Products) Clone();
    }

    internal void SetBlastData(Products incomingProducts)
    {
      if(incomingProducts == null)
        return;

      // Only products with an unseen RID are added, and existing products are never updated. Each
      // addition is visible to later lookups, so with incoming RIDs A, B, A and an existing A,
      // only B is added.
      foreach (IProductType incomingProduct in incomingProducts.ProductsA)
        if (this[incomingProduct.RID] == null)
          m_Products.Add((IProductType) ((ICloneable)incomingProduct).Clone());
    }

    internal static IProductType GetProduct(IDeckType deck, string rid)
    {
      // Null or empty RIDs return null without reading the document.
      if(String.IsNullOrEmpty(rid))
        return null;

      // The cast through object throws if the deck is not an XmlCommonBase. The root element is
      // null when the deck is not attached to a document.
      Bml bml = ((Galmevo.BMLLib.XmlCommonBase)(object)deck).GetRootElement();
      if (bml == null || bml.Blast == null || bml.Blast.Products == null)
        return null;

      return bml.Blast.Products[rid];
    }
  }
}
