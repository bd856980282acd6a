using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Globalization;


using Galmevo.EVLibrary;
using Calnoza.Utils.IO;


namespace Galmevo.SPCommon.Vibration
{
  public class SPVibrationTemplate
  {
    protected Guid _IDSite;
    protected Guid _IDCustomer;
    protected Guid _ID;
    protected string _Site;
    protected string _Customer;

    protected double _MaxElevation;
    protected double _MinElevation;
    protected bool _PartialLoad;

    /// <summary>
    /// Bounds and POIs return these live lists, so callers who change them change the template
    /// directly.
    /// </summary>
    protected List<SPVibPointOfInterest> _POIs = new List<SPVibPointOfInterest>();
    protected List<T3DVector> _CalcBoundary = new List<T3DVector>();

    /// <summary>
    /// Invariant culture keeps the decimal separator as "." when writing and parsing, whatever the
    /// machine's locale is.
    /// </summary>
    private System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;

    public SPVibrationTemplate()
    {
    }

    // Constructor for Web Service
    public SPVibrationTemplate(QuateLio.BlueBlisWebService.AVMDomainsDetailItem domain)
    {
      // The Guid constructor throws if the ID string is null or is not a valid GUID.
      _IDSite = new Guid(domain._SiteId);
      _Site = domain._SiteName;
      _ID = new Guid(domain._GlobalID);
      _MaxElevation = domain._ElevLimitMax;
      _MinElevation = domain._ElevLimitMin;
      foreach (QuateLio.BlueBlisWebService.BlisCoordinates c in domain._Polygon)
      {
        _CalcBoundary.Add(new T3DVector(c.xField, c.yField, c.zField));
      }
      // The domain item carries no POIs and no customer, so the template is marked partial.
      _PartialLoad = true;

    }

    public static string EXTENSION = "vtp";
    public static string DOT_EXTENSION = ".vtp";
    public static string FILE_FILTER = "*.vtp";


    #region Accessor functions
    public Guid TemplateID
    {
      get { return _ID; }
      set { _ID = value; }
    }

    public Guid CustomerID
    {
      get { return _IDCustomer; }
      set { _IDCustomer = value; }
    }

    public Guid SiteID
    {
      get { return _IDSite; }
      set { _IDSite = value; }
    }

    // Accessor to get count of calc bounds
    public int BoundaryCount { get { return GetBoundCount(); } }

    // Accessor to get count of POIs
    public int POICount { get { return GetPOICount(); } }

    public double MaxElevation
    {
      get { return _MaxElevation; }
      set { _MaxElevation = value; }
    }

    public double MinElevation
    {
      get { return _MinElevation; }
      set { _MinElevation = value; }
    }

    public List<T3DVector> Bounds { get { return _CalcBoundary; } }

    public string Customer
    {
      get { return _Customer; }
      set { _Customer = value; }
    }

    public string Site
    {
      get { return _Site; }
      set { _Site = value; }
    }
    #endregion

    // Accessor to Boundary Points
    public T3DVector BoundaryPts(int i) { return _CalcBoundary[i]; }

    public List<SPVibPointOfInterest> POIs { get { return _POIs; } }

    public bool PartialLoad { get { return _PartialLoad; } }


    public override string ToString()
    {
      // A customer of "A" and a site of "B" give "[A] B".
      return string.Format("[{0}] {1}", _Customer, _Site);
    }


    // Serialize into a domain class
    public QuateLio.BlueBlisWebService.AVMDomainsDetailItem ToDomainDetail()
    {
      // Customer data and POIs are not carried over. IDs are written with the default Guid format
      // here, while SaveXML uses the braced "B" format.
      List<QuateLio.BlueBlisWebService.BlisCoordinates> lCoords = new List<QuateLio.BlueBlisWebService.BlisCoordinates>();
      foreach (T3DVector v in _CalcBoundary)
      {
        lCoords.Add(new QuateLio.BlueBlisWebService.BlisCoordinates() { xField = v.X, yField = v.Y, zField = v.Z });
      }
      return new QuateLio.BlueBlisWebService.AVMDomainsDetailItem()
      {
        _SiteId = _IDSite.ToString(),
        _SiteName = _Site,
        _GlobalID = _ID.ToString(),
        _ElevLimitMax = _MaxElevation,
        _ElevLimitMin = _MinElevation,
        _Polygon = lCoords.ToArray()
      };
    }

    //  Add Element to POI
    public void AddPOI(SPVibPointOfInterest aPOI)
    {
      _POIs.Add(aPOI);
    }

    //  Clear POIs
    public void ClearPOIs()
    {
      _POIs.Clear();
    }

    //  Comparison function
    public int Compare(SPVibrationTemplate compareTo, object dataObj)
    {
      // Orders by customer first and uses site only to break ties. A null _Customer or _Site
      // throws.
      int preResult = _Customer.CompareTo(compareTo._Customer);
      if (preResult != 0) return preResult;
      return _Site.CompareTo(compareTo._Site);

    }
    // Return Count of Bounds
    private int GetBoundCount()
    {
        return _CalcBoundary.Count;
    }

    // Return Count of POIs
    private int GetPOICount()
    {
        return _POIs.Count;
    }

    //  Determine if the guid for a specific point is present
    public bool HasPOIGUID(Guid aGuid)
    {
      foreach (SPVibPointOfInterest POI in _POIs)
      {
        if (POI.GUID.Equals(aGuid)) return true;
      }
      return false;
    }


    /// <summary>
    /// Takes the file name without its directory and cuts it at the first dot. For example,
    /// "dir\{id}.vtp" becomes "{id}", which must parse as a GUID or the constructor throws. A name
    /// starting with a dot is not cut.
    /// </summary>
    public Guid IDFromFileName(string filename)
    {
      string fname = Path.GetFileName(filename);
      // Remove filename extension
      if (fname.IndexOf(".") > 0)
        fname = fname.Substring(0, fname.IndexOf("."));
      return new Guid(fname);
    }

    // Reading in points of interest function
    // Set partial load to false if you want to read in both POIs AND Calc Bounds
    // Set partial load to true if you want to read in Calc Bounds ONLY
    public void ReadXML(string aFilename, bool aPartialLoad)
    {
      // _ID is assigned before the file is opened, so it changes even if the open or the parse
      // then fails.
      _ID = IDFromFileName(aFilename);
      FileStream fs = new FileStream(aFilename, FileMode.Open);
      // The finally block closes the file whether or not deserialization throws.
      try
      {
        XmlSerializer serializer = new XmlSerializer(typeof(VIBTEMPLATE));
        VIBTEMPLATE vib = (VIBTEMPLATE)serializer.Deserialize(fs);

        LoadXML(vib, aPartialLoad);
      }
      finally
      {
        fs.Close();
      }
    }


    /// <summary>
    /// Replaces only the POIs. Customer, site, bounds and elevations stay as they were, so this
    /// suits a template first loaded partially or built from a domain item.
    /// </summary>
    public void ReadXMLPOI(string aFilename)
    {

      _ID = IDFromFileName(aFilename);
      FileStream fs = new FileStream(aFilename, FileMode.Open);
      try
      {
        XmlSerializer serializer = new XmlSerializer(typeof(VIBTEMPLATE));
        VIBTEMPLATE vib = (VIBTEMPLATE)serializer.Deserialize(fs);

        LoadXMLPOI(vib);
      }
      finally
      {
        fs.Close();
      }
    }
    /// <summary>
    /// Always performs a full load. It leaves _ID unchanged and does not close the caller's stream.
    /// </summary>
    public void ReadXMLStream(Stream astream)
    {
      XmlSerializer serializer = new XmlSerializer(typeof(VIBTEMPLATE));

      VIBTEMPLATE vib = (VIBTEMPLATE)serializer.Deserialize(astream);
      LoadXML(vib, false);
    }

    /// <summary>
    /// Replaces the whole boundary, building a new T3DVector from each polygon vertex.
    /// </summary>
    public void SetBoundary(PolylineClass polygon)
    {
      _CalcBoundary.Clear();
      foreach (T3DVector l in polygon.CoordsList)
      {
        _CalcBoundary.Add(new T3DVector(l));
      }
    }

    /// <summary>
    /// Wraps SaveXML's elements in the VIBTEMPLATE root and flushes so the buffered output reaches
    /// the underlying stream.
    /// </summary>
    public void WriteXML(XmlExtendedWriter writer)
    {
      writer.WriteStartElement("VIBTEMPLATE");
      SaveXML(writer);
      writer.WriteEndElement();
      writer.Flush();
    }

    // This method will write the information to a chosen file
    public void WriteToFile(string filename)
    {
      // FileMode.Create overwrites any existing file. The content is written because WriteXML
      // flushes before the stream is closed.
      using (FileStream fs = new FileStream(filename, FileMode.Create))
      {
        XmlExtendedWriter writer = new XmlExtendedWriter(fs, System.Text.Encoding.UTF8);

        writer.Formatting = System.Xml.Formatting.Indented;
        writer.WriteStartDocument();
        this.WriteXML(writer);
        fs.Close();
      }
    }


    /// <summary>
    /// "1.5,2,3.25" sets X=1.5, Y=2, Z=3.25. Fewer than three parts throws
    /// IndexOutOfRangeException, and parts past the third are ignored.
    /// </summary>
    private static void SetCoords(string astr, T3DVector acoord)
    {
      string[] S = astr.Split(',');
      acoord.X = Convert.ToDouble(S[0], System.Globalization.CultureInfo.InvariantCulture);
      acoord.Y = Convert.ToDouble(S[1], System.Globalization.CultureInfo.InvariantCulture);
      acoord.Z = Convert.ToDouble(S[2], System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// An empty element or text that does not parse as an int, such as "abc", both give
    /// defaultValue.
    /// </summary>
    private int GetInt(System.Xml.XmlTextReader reader, string nodeName, int defaultValue)
    {
      string s = reader.ReadElementContentAsString(nodeName, "");
      if (s == "")
        return defaultValue;

      int result;

      if (int.TryParse(s, out result))
        return result;

      return defaultValue;
    }
    /// <summary>
    /// Parses with the invariant culture and float style, so "1.5e3" gives 1500. Empty or
    /// unparsable text gives defaultValue.
    /// </summary>
    private double GetDouble(System.Xml.XmlTextReader reader, string nodeName, double defaultValue)
    {
      string s = reader.ReadElementContentAsString(nodeName, "");
      if (s == "")
        return defaultValue;
      double result;

      if (double.TryParse(s, System.Globalization.NumberStyles.Float, ci, out result))
        return result;

      return defaultValue;
    }

    /// <summary>
    /// Only the exact text "Y" yields true. Any other non-empty text yields false, and empty text
    /// yields defaultValue.
    /// </summary>
    private bool GetBool(System.Xml.XmlTextReader reader, string nodeName, bool defaultValue)
    {
      string s = reader.ReadElementContentAsString(nodeName, "");
      if (s == "")
        return defaultValue;

      return s == "Y";
    }

    // Function to load in the point of interest (see .vtp extension xml file for ref)
    protected void LoadXML(VIBTEMPLATE vib, bool aPartialLoad)
    {
      _Customer = vib.CUSTOMER;
      // SaveXML writes IDs in braced "B" form, which the Guid constructor accepts on reload.
      _IDCustomer = new Guid(vib.CUSTOMERID);
      _Site = vib.SITE;
      _IDSite = new Guid(vib.SITEID);
      _PartialLoad = aPartialLoad;
      // POIs are cleared even on a partial load, so POIs from a previous load never survive.
      _POIs.Clear();
      if (!PartialLoad)
      {
        foreach (VIBTEMPLATEPOINT point in vib.POINTSOFINTEREST)
        {
          SPVibPointOfInterest poi = new SPVibPointOfInterest();
          poi.LoadXML(point);
          _POIs.Add(poi);
        }
      }
      _CalcBoundary.Clear();
      // Each CALCBOUNDS string must hold three comma-separated numbers, as parsed by SetCoords.
      foreach (string c in vib.CALCBOUNDS)
      {
          T3DVector l = new T3DVector();
          SetCoords(c, l);
          _CalcBoundary.Add(l);
      }
            
      
      _MaxElevation = vib.MAXELEVATION;
      _MinElevation = vib.MINELEVATION;

    }

    protected void LoadXMLPOI(VIBTEMPLATE vib)
    {

      _POIs.Clear();
      foreach (VIBTEMPLATEPOINT point in vib.POINTSOFINTEREST)
      {
        SPVibPointOfInterest poi = new SPVibPointOfInterest();
        poi.LoadXML(point);
        _POIs.Add(poi);
      }
      _PartialLoad = false;
      

    }




    /// <summary>
    /// Writes the child elements of VIBTEMPLATE, and the caller must already have opened that
    /// element. Each POI writes its own element through its SaveXML.
    /// </summary>
    protected void SaveXML(XmlExtendedWriter writer)
    {
      writer.WriteElementString("CUSTOMER", _Customer);
      writer.WriteElementString("CUSTOMERID", _IDCustomer.ToString("B"));
      writer.WriteElementString("SITE", _Site);
      writer.WriteElementString("SITEID", _IDSite.ToString("B"));

      writer.WriteStartElement("POINTSOFINTEREST");
      foreach (SPVibPointOfInterest poi in _POIs)
      {
        poi.SaveXML(writer);
      }
      writer.WriteEndElement();

      writer.WriteStartElement("CALCBOUNDS");
      foreach (T3DVector c in _CalcBoundary)
      {
        // Values are rounded to three decimals on save, so 1.23456 is written as "1.235" and the
        // extra precision is lost on reload.
        writer.WriteElementString("COORDS", string.Format("{0},{1},{2}", c.X.ToString("f3", ci), c.Y.ToString("f3",ci), c.Z.ToString("f3",ci)));
      }
      writer.WriteEndElement();

      writer.WriteElementString("MAXELEVATION", _MaxElevation.ToString("f3", ci));
      writer.WriteElementString("MINELEVATION", _MinElevation.ToString("f3", ci));
    }
  }

}
