/*
 * Loads resource records of four kinds (explosives, initiating products, drills and extras) from a
 * folder of cached XML files, and answers lookups and pick-list queries from the loaded records.
 * The constructor reads a flags file first, which fills a region tree and a list of older region
 * names; the current region and its parent decide which cached files are accepted. Each public
 * getter calls EnsureResourcesLoaded, which reads only the kinds not yet recorded in _ReadOptions
 * by walking the cache through ReadResourcesFromCache and ReadOneResource into the Read* parsers.
 * The parsers flatten each XML resource into one in-memory record per package, diameter or
 * delay/pack pairing, and each lookup returns the first record that matches. The ShowBetaData
 * setting decides whether pick lists include records that are not in production status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Xml;
using System.Xml.XPath;
using System.Windows.Forms;

using QuateLio;

using Calnoza.Utils;
using Calnoza.WinForms;
using Calnoza.Utils.IO;

using DevExpress.XtraEditors;
using QuateLio.Forms;

namespace Galmevo.RMLibrary
{
	/// <summary>
	/// Reads the cached XML resource files and provides resource data.
	/// </summary>
	public class RMXMLInterface : IRMLibraryData
	{
        /// <summary>
        /// Index of the cached resource files; ReadResourcesFromCache enumerates it, and each entry
        /// carries a file name, status, region and type.
        /// </summary>
        private readonly ResourceCache _Cache;
        /// <summary>
        /// Folder path that always ends in a backslash, so cache file names can be appended
        /// directly.
        /// </summary>
        private readonly string _ResourceFolder;

        /// <summary>
        /// The four record lists only grow: the Read* parsers append to them and nothing in this
        /// class removes entries.
        /// </summary>
        private readonly List<XmlExplosivesRec>	_Explosives	= new List<XmlExplosivesRec>();
		private readonly List<XmlISProdsRec>	_ISProds	= new List<XmlISProdsRec>();
		private readonly List<XmlDrillsRec>		_Drills		= new List<XmlDrillsRec>();
		private readonly List<XmlExtrasRec>		_Extras		= new List<XmlExtrasRec>();

        /// <summary>
        /// Values of the flag named REGION, compared case-insensitively, taken from the flags file;
        /// GetRegionCodes uses them only when the region tree yields no leaf regions.
        /// </summary>
        private readonly List<string> _OldRegions = new List<string>();

        /// <summary>
        /// Filled by ReadFlags; it must hold data before FindParent or RegionIsLeaf can give useful
        /// answers.
        /// </summary>
        private readonly RegionTree _RegionTree = new RegionTree();
        /// <summary>
        /// Parent of the current region in the region tree; a cached file from this region is
        /// loaded as well as files from the region itself and from "WORLD".
        /// </summary>
        private string _ResourceRegionParent = "";

        /// <summary>
        /// True as soon as any one of the four lists has at least one record, whichever kinds have
        /// been read.
        /// </summary>
        public bool HasData()
        {
            return _Explosives.Count + _ISProds.Count + _Drills.Count + _Extras.Count > 0;
        }

        private string _ResourceRegion;
        /// <summary>
        /// Setting the region also recomputes the parent region, so the next cache read filters on
        /// the new pair; records already loaded under the old region stay in the lists.
        /// </summary>
        public string ResourceRegion
        {
            get { return _ResourceRegion; }
            set
            {
                _ResourceRegion = value;
                _ResourceRegionParent = _RegionTree.FindParent(_ResourceRegion);
            }
        }

        /// <summary>
        /// Kinds of resource already read from the cache; EnsureResourcesLoaded checks it so each
        /// kind is read once until ClearReadResources empties it.
        /// </summary>
        private readonly Calnoza.Utils.Set<ResourceRead> _ReadOptions = new Calnoza.Utils.Set<ResourceRead>();

        /// <summary>
        /// Last status text and progress value are kept so that each notification can carry both,
        /// even when only one of them changes.
        /// </summary>
        private string _CurrentStatus = "";

        private double _CurrentProgress;

        private bool _ShowBetaData;
        /// <summary>
        /// The getter returns only the field; the setter also writes the value into user
        /// preferences so other forms can read it.
        /// </summary>
        public bool ShowBetaData
        {
            get { return _ShowBetaData; }
            set 
            {
                _ShowBetaData = value;
                PreferenceMgr.UserData.SetValue(RMLibraryMgr.PREF_NODENAME + "/" + RMLibraryMgr.PREF_BETA, _ShowBetaData);   // store in settings to allow quick and easy Set/Get from any form / control  
            }
        }

        /// <summary>
        /// Order matters here: ReadFlags must run before FindParent and RegionIsLeaf, because it is
        /// what fills the region tree. The non-leaf warning is shown only when the tree has data.
        /// </summary>
        public RMXMLInterface(string resourceRegion)
		{
			_ResourceFolder = CalnozaWinUtils.AppDataFolder("Resources", false) + "\\";
            _ResourceRegion = resourceRegion;
            _Cache = new ResourceCache(_ResourceFolder);
			ReadFlags();
		    _ResourceRegionParent = _RegionTree.FindParent(_ResourceRegion);
            if (_RegionTree.HasData && !_RegionTree.RegionIsLeaf(_ResourceRegion))
            {
                XtraMessageBox.Show(Properties.StrResources.stRegionNotLeafWarning);
            }
            // The field is set directly rather than through the property, so building the object
            // does not write to user preferences.
            _ShowBetaData = false;
		}

		/// <summary>
		/// Posts a notification holding the new status text together with the last progress value.
		/// </summary>
		private void SetStatusBar(string s)
		{
		    _CurrentStatus = s;
            NotificationMgr.PostNotification(new NotificationStatusProgress(_CurrentProgress, _CurrentStatus));
		}

        /// <summary>
        /// Posts a notification holding the new progress value together with the last status text.
        /// </summary>
        private void SetProgressBar(double d)
        {
            _CurrentProgress = d;
            NotificationMgr.PostNotification(new NotificationStatusProgress(_CurrentProgress, _CurrentStatus));
        }

		/// <summary>
		/// Refreshes the cache index only; records already loaded into the lists are not reread
		/// until a read of their kind is triggered.
		/// </summary>
		public void RefreshCache()
		{
            _Cache.PopulateCache();
		}

		/// <summary>
		/// Empties only the set of read kinds; the record lists keep their contents, so the next
		/// EnsureResourcesLoaded reads those kinds from the cache again and appends to the lists.
		/// </summary>
		public void ClearReadResources()
		{
			_ReadOptions.Clear();
		}

        /// <summary>
        /// Returns at once when this kind has been read before; otherwise it reads just this one
        /// kind.
        /// </summary>
        public void EnsureResourcesLoaded(ResourceRead option)
        {
            if (_ReadOptions.Contains(option))
            {
                return;
            }
            ReadResourcesFromCache(new Calnoza.Utils.Set<ResourceRead>(option));
        }

        /// <summary>
        /// Reads only the kinds not yet read. For example, if Explosives was read earlier and
        /// {Explosives, Drills} is asked for, only Drills is passed on; when nothing is left, no
        /// progress form is shown.
        /// </summary>
        public void EnsureResourcesLoaded(Calnoza.Utils.Set<ResourceRead> options)
        {
            if (options.IsEmpty)
            {
                return;
            }

            Calnoza.Utils.Set<ResourceRead> s = new Calnoza.Utils.Set<ResourceRead>();
            foreach (ResourceRead option in options)
            {
                if (!_ReadOptions.Contains(option))
                {
                    s.Add(option);
                }
            }

            if (s.IsEmpty)
            {
                return;
            }

            ReadResourcesFromCache(s);
        }

        /// <summary>
        /// Reads the flags file with a forward-only reader, so the elements must come in exactly
        /// the order read here; a missing file leaves the region data empty.
        /// </summary>
        public void ReadFlags()
        {
            if (!File.Exists(_ResourceFolder + RMDefinitions.RMFlagOffset + RMDefinitions.RMFlagCacheFile))
            {
                return;
            }
            using (XmlTextReader reader = new XmlTextReader(_ResourceFolder + RMDefinitions.RMFlagOffset + RMDefinitions.RMFlagCacheFile))
            {
                // With no resolver set, the reader resolves no external resources while reading
                // the file.
                reader.XmlResolver = null;
                reader.MoveToContent();
                // Result, Reason, ID and default value are read only to move past them; their
                // contents are discarded.
                reader.ReadStartElement("RequestDataManagerFlags");
                reader.ReadElementString("Result");
                reader.ReadElementString("Reason");

                reader.ReadStartElement("Flags");
                while(reader.IsStartElement("Flag"))
                {
                    reader.ReadStartElement("Flag");
                    reader.ReadElementString("PK_FLAGGROUPSID");
                    string FlagName = reader.ReadElementString("FLAGNAME");
                    string DataType = reader.ReadElementString("DATATYPE");
                    reader.ReadElementString("DEFAULTVALUE");
                    // Only flags of type LIST carry a Values block, and only values of the REGION
                    // flag are kept.
                    if(DataType == "LIST")
                    {
                        reader.ReadStartElement("Values");
                        reader.MoveToContent();
                        // Reads Value elements until the closing Values tag; MoveToContent skips
                        // whitespace between them so the EndElement test sees the next real node.
                        while(reader.NodeType != XmlNodeType.EndElement)
                        {
                            string Value = reader.ReadElementString("Value");
                            if(FlagName.ToUpper() == "REGION")
                            {
                                _OldRegions.Add(Value);
                            }
                            reader.MoveToContent();
                        }
                        reader.ReadEndElement();
                    }
                    reader.ReadEndElement();
                }
                reader.ReadEndElement();

                // The Regions block is optional and is read inside its own try, so a fault in it
                // is logged and leaves the tree partly filled; errors in the Flags section above
                // are not caught here and reach the caller.
                try
                { 
                    reader.MoveToContent();
                    if (reader.IsStartElement("Regions"))
                    {
                        reader.ReadStartElement("Regions");
                        reader.MoveToContent();
                        while (reader.IsStartElement("Region"))
                        {
                            // Attributes are taken by position 0, 1 and 2, and each is used only
                            // if its name matches. A region whose attributes are in a different
                            // order keeps -1 for its id or parent and an empty name.
                            if (reader.HasAttributes)
                            {
                                int regionId = -1;
                                string name = "";
                                int parentId = -1;

                                reader.MoveToAttribute(0);
                                if (reader.Name == "regionid")
                                {
                                    regionId = Convert.ToInt32(reader.Value);
                                }

                                reader.MoveToAttribute(1);
                                if (reader.Name == "regionname")
                                {
                                    name = reader.Value;
                                }

                                reader.MoveToAttribute(2);
                                if (reader.Name == "parentid")
                                {
                                    parentId = Convert.ToInt32(reader.Value);
                                }

                                _RegionTree.AddRegion(regionId, name, parentId);

                            }
                            // Moves past the current Region element so the loop test looks at the
                            // next sibling.
                            reader.Read();
                        } 
                        reader.ReadEndElement();

                        // Links are prepared only once every region has been added, because a
                        // parent may appear after its children.
                        _RegionTree.PrepareLinks();
                        int depth;
                        // A tree deeper than two levels is still used; it is only logged.
                        if (_RegionTree.Validate(out depth))
                        {
                            if (depth > 2)
                            {
                                AppUtils.LogError("Region tree has depth > 2");
                            }
                        }
                    } 
                }

                catch (Exception ex)
                {
                    AppUtils.LogError("Error reading region tree: " + ex.Message);
                }
 
                reader.Close();
            }
        }

        /// <summary>
        /// Copies the leaf region names into a new list; when there are none, it returns the
        /// _OldRegions field itself, so a caller that changes that list changes this object's
        /// state.
        /// </summary>
        public List<string> GetRegionCodes()
        {
            List<string> result = new List<string>();
            foreach (string regionName in _RegionTree.LeafRegions())
            {
                result.Add(regionName);
            }

            if (result.Count == 0)
            {
                return _OldRegions;
            }

            return result;
        }

        /// <summary>
        /// Turns null into an empty string and passes any other value through unchanged.
        /// </summary>
        private string GetStringVal(string NodeValue)
		{
			if(NodeValue == null)
			{
				return "";
			}
			return NodeValue;
		}

		/// <summary>
		/// If 'NodeValue' is null, 0 is returned.  Otherwise, convert the value to a double and return it.
		/// </summary>
		/// <param name="NodeValue"></param>
		/// <returns></returns>
		private double GetFloatElement(string NodeValue)
		{
			// XmlConvert parses with invariant culture, so "1.5" parses and "1,5" does not. A null
			// or badly formed value throws, which is caught here and turned into 0.
			try
			{
				return XmlConvert.ToDouble(NodeValue);
			}
            catch (Exception)
			{
				return 0.0;
			}
		}

		/// <summary>
		/// TryParse never throws, so null, empty or non-numeric text gives 0, as does a value
		/// outside the int range.
		/// </summary>
		private int GetIntegerVal(string NodeValue)
		{
			int Result;
			if(Int32.TryParse(NodeValue, out Result))
			{
				return Result;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Returns first value of XmlElement aName if found in the XmlElement aParent.
		/// </summary>
		/// <param name="aParent">XmlElement to evaluate</param>
		/// <param name="aName">Name of XmlElement required</param>
		/// <returns>string containing the first value found</returns>
		public static string GetTextElement(System.Xml.XmlElement aParent, string aName)
		{
			// Looks only at the direct children of aParent and uses the first one with the
			// matching name. A missing element and an empty one both give "".
			foreach (System.Xml.XmlNode node in aParent)
			{
				if (node.Name == aName)
				{
					if (node.FirstChild == null) return "";
					return node.FirstChild.Value;
				}
			}
			return "";
		}

		/// <summary>
		/// Returns true if the first value of XmlElement aName equals Boolean.TrueString.
		/// </summary>
		/// <param name="aParent">XmlElement to evaluate</param>
		/// <param name="aName">Name of XmlElement required</param>
		/// <returns>A boolean value corresponding to the first XmlElement of aName, if it exists.</returns>
		private static bool GetBooleanElement(System.Xml.XmlElement aParent, string aName)
		{
			// The comparison is exact and case-sensitive against "True", so "true", "Y" or "1"
			// give false.
			foreach (System.Xml.XmlNode node in aParent)
			{
				if (node.Name == aName)
				{
					if (node.FirstChild == null) return false;
					return node.FirstChild.Value == Boolean.TrueString;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns first value of XmlElement aName if found in the XmlElement aParent.
		/// </summary>
		/// <param name="aParent">XmlElement to evaluate</param>
		/// <param name="aName">Name of XmlElement required</param>
		/// <returns>ineteger containing the first value found</returns>
		private static int GetIntElement(System.Xml.XmlElement aParent, string aName)
		{
			// Unlike GetIntegerVal, Convert.ToInt32 throws on text that is not a number; callers
			// inside the Read* parsers rely on ReadOneResource to catch it.
			foreach (System.Xml.XmlNode node in aParent)
			{
				if (node.Name == aName)
				{
					if (node.FirstChild == null) return 0;
					return Convert.ToInt32(node.FirstChild.Value);
				}
			}
			return 0;
		}

		/// <summary>
		/// Returns double corresponding to first value of XmlElement aName if found in the XmlElement aParent.
		/// </summary>
		/// <param name="aParent">XmlElement to evaluate</param>
		/// <param name="aName">Name of XmlElement required</param>
		/// <returns>floating point number containing the first value found</returns>
		private static double GetFloatElement(System.Xml.XmlElement aParent, string aName)
		{
			// Unlike the string overload, this one does not catch parse errors: a non-numeric
			// value throws to the caller, while a missing or empty element gives 0.
			foreach (System.Xml.XmlNode node in aParent)
			{
				if (node.Name == aName)
				{
					if (node.FirstChild == null) return 0.0;
					return XmlConvert.ToDouble(node.FirstChild.Value);
				}
			}
			return 0.0;
		}

		/// <summary>
		/// Returns DateTime corresponding to first value of XmlElement aName if found in the XmlElement aParent.
		/// </summary>
		/// <param name="aParent">XmlElement to evaluate</param>
		/// <param name="aName">Name of XmlElement required</param>
		/// <returns>DateTime of the first value found, or the current time</returns>
		private static DateTime GetDateTimeElement(System.Xml.XmlElement aParent, string aName)
		{
			// A matching element with no child throws here, because FirstChild is null. When no
			// element matches, the result is the local current time rather than a UTC value.
			foreach (System.Xml.XmlNode node in aParent)
			{
				if (node.Name == aName)
				{
					return XmlConvert.ToDateTime(node.FirstChild.Value, XmlDateTimeSerializationMode.Utc);
				}
			}
			return DateTime.Now;
		}

		/// <summary>
		/// Reads the status and region flags from an xml resource document.
		/// </summary>
		/// <param name="aNode">XmlElement containing the flag values</param>
		/// <param name="aRec">The resource record that will be filled.</param>
		/// <returns>false if the resource is deleted</returns>
		private bool GetFlagVals(System.Xml.XmlElement aNode, XmlResourceRec aRec)
		{
            // Scans every child, so when STATUS or REGION appears more than once the later value
            // wins, unless an earlier STATUS was DELETED, which returns false at once. Element
            // names are compared case-insensitively but values case-sensitively: any status other
            // than "DELETED" or "BETA" counts as production.
            for (int i = 0; i < aNode.ChildNodes.Count; i++)
            {
                if (aNode.ChildNodes[i].Name.ToUpperInvariant() == "STATUS")
                {
                    if (aNode.ChildNodes[i].FirstChild.Value == "DELETED")
                    {
                        return false;
                    }
                    if (aNode.ChildNodes[i].FirstChild.Value == "BETA")
                    {
                        aRec._Status = ResourceStatus.Beta;
                    }
                    else
                    {
                        aRec._Status = ResourceStatus.Production;
                    }
                }
                if (aNode.ChildNodes[i].Name.ToUpperInvariant() == "REGION")
                {
                    aRec._Source = aNode.ChildNodes[i].FirstChild.Value;
                }
            }
            return true;
		}

        private void ReadExplos(System.Xml.XmlElement aNode, Guid id)
		{
			// The XPath paths begin with "/", so they are evaluated from the document root, and
			// the root element must be Record. If FLAGS is missing, FlagCntNav is null and the
			// cast below throws, which ReadOneResource logs.
			XPathNavigator nav = aNode.CreateNavigator();
			XPathNavigator FlagCntNav = nav.SelectSingleNode("/Record/FLAGS");
			XmlExplosivesRec explRec = new XmlExplosivesRec();
			explRec._ID = id;
			if (!GetFlagVals(FlagCntNav.UnderlyingObject as System.Xml.XmlElement, explRec))
			{
				return;
			}
			// A resource whose exclusion list contains the current region is dropped before any
			// other values are read.
			explRec.SetExclusions(GetTextElement(aNode, "ExcludeFromRegions"));
            if (explRec._Exclusions.Contains(_ResourceRegion))
            {
                return;
            }

			// Explosive Specific values
			explRec.Name = GetTextElement(aNode, "EXPLOSNAME");
			explRec.Abbrev = GetTextElement(aNode, "ABBREV");
			explRec.Group = GetTextElement(aNode, "GROUPNAME");
            explRec.WetProduct = (GetTextElement(aNode, "WETPRODUCT") == "Y");
            explRec.Packaged = (GetTextElement(aNode, "PACKAGED") == "Y");
            explRec.Primer = (GetTextElement(aNode, "PRIMER") == "Y");
            explRec.Stemming = (GetTextElement(aNode, "STEMMING") == "Y");
            explRec.Decoupled = (GetTextElement(aNode, "DECOUPLED") == "Y");
			explRec.Density = GetFloatElement(aNode, "DENSITY");
			explRec.MinPrimeAbove = GetFloatElement(aNode, "MINPRIMABOVEDIA");
            explRec.MinPrimeBelow = GetFloatElement(aNode, "MINPRIMBELOWDIA");
			explRec.MinPrimDia = GetFloatElement(aNode, "MINPRIMDIA");
			explRec.MaxDepth = GetFloatElement(aNode, "MAXDEPTH");
			explRec.MinDiameter = GetFloatElement(aNode, "MINDIAUSE");
            explRec.EffEnergy = GetFloatElement(aNode, "EFFENERGY");
            explRec.NewGroup = GetTextElement(aNode, "NEWGROUPNAME");
            explRec.EbsFamily = (EBSFamily)GetIntElement(aNode, "SUBTYPE");
			// Explosives stuff.
			XPathExpression CpexExpr = nav.Compile("/Record/EXPLCPEX/EXPLCPEXREC");
			XPathNodeIterator iterator = nav.Select(CpexExpr);
			foreach (XPathNavigator node in iterator)
			{
				System.Xml.XmlElement CpexDataNode = node.UnderlyingObject as System.Xml.XmlElement;
				CpexDataRec cpexData = new CpexDataRec();
				cpexData.Diam = GetFloatElement(CpexDataNode, "DIAM");
				cpexData.YM = GetFloatElement(CpexDataNode, "YM");
				cpexData.RDensity = GetFloatElement(CpexDataNode, "ROCKDENSITY");
				cpexData.VOD = GetFloatElement(CpexDataNode, "VOD");
				cpexData.Pcj = GetFloatElement(CpexDataNode, "PCJ");
				cpexData.Peq = GetFloatElement(CpexDataNode, "PEQ");
				cpexData.Eg = GetFloatElement(CpexDataNode, "EG");
				cpexData.Esh = GetFloatElement(CpexDataNode, "ESH");
				cpexData.Est = GetFloatElement(CpexDataNode, "EST");
				cpexData.G0 = GetFloatElement(CpexDataNode, "G0");
				cpexData.G1 = GetFloatElement(CpexDataNode, "G1");
				cpexData.G2 = GetFloatElement(CpexDataNode, "G2");
				cpexData.G3 = GetFloatElement(CpexDataNode, "G3");
				cpexData.G4 = GetFloatElement(CpexDataNode, "G4");
                cpexData.CalcVer = GetTextElement(CpexDataNode, "CALCVERSION");
				explRec.CpexData.Add(cpexData);
			}

            XPathExpression CompressDataExpr = nav.Compile("/Record/COMPRESSDATA/COMPRESSDATAREC");
            iterator = nav.Select(CompressDataExpr);
            if (iterator != null)
            {
                foreach (XPathNavigator node in iterator)
                {
                    System.Xml.XmlElement compressDataNode = node.UnderlyingObject as System.Xml.XmlElement;
                    CompressDataRec compressData = new CompressDataRec();
                    compressData.AvDensity = GetFloatElement(compressDataNode, "DENSITY");
                    compressData.Depth = GetFloatElement(compressDataNode, "DECKLENGTH");
                    compressData.MinDia = GetFloatElement(compressDataNode, "MINDIA");
                    explRec.CompressData.Add(compressData);
                }
            }
            XPathExpression Data4DExpr = nav.Compile("/Record/DATA4D/DATA4DREC");
            iterator = nav.Select(Data4DExpr);
            if (iterator != null)
            {
                foreach (XPathNavigator node in iterator)
                {
                    System.Xml.XmlElement data4DNode = node.UnderlyingObject as System.Xml.XmlElement;
                    Data4D data4D = new Data4D();
                    data4D.MaxDepth = GetFloatElement(data4DNode, "MAXDEPTH");
                    data4D.Diameter = GetFloatElement(data4DNode, "DIAMETER");
                    explRec.Data4D.Add(data4D);
                }
            }

            XPathExpression explPackage = nav.Compile("/Record/EXPLPACK/EXPLPACKREC");
            //Loop through each EXPLPACK node and add it's information to the explosive resource.
            iterator = nav.Select(explPackage);
            // One output record is made per EXPLPACKREC, so an explosive with three packages
            // yields three records that share the same ID, name and density; an explosive with no
            // package rows yields no records at all.
            foreach (XPathNavigator node in iterator)
            {
                System.Xml.XmlElement explosivePackage = node.UnderlyingObject as System.Xml.XmlElement;
                XmlExplosivesRec newExplRec = new XmlExplosivesRec();
                newExplRec.Assign(explRec);
                newExplRec.PackName = GetTextElement(explosivePackage, "PACKAGENAME");
                newExplRec.ICICode = GetTextElement(explosivePackage, "ICICODE");
                newExplRec.PackDiam = GetFloatElement(explosivePackage, "DIA");
                newExplRec.PackLen = GetFloatElement(explosivePackage, "PACKLENGTH");
                // The weight is divided by 1000, so a stored value of 500 becomes 0.5.
                newExplRec.PackWght = GetFloatElement(explosivePackage, "WEIGHT") / 1000;//Stored as g, converting to kg.
                newExplRec.ItemsPerCase = GetFloatElement(explosivePackage, "ITEMSPERCASE");
                // Cost is always 0 when loaded here; nothing in this class sets it later.
                newExplRec.ExplCost = 0;
                _Explosives.Add(newExplRec);
            }
		}

		/// <summary>
		/// Reads the IS Product xml resource.
		/// </summary>
		/// <param name="aNode">The root node containing the xml resource.</param>
        private void ReadISProd(System.Xml.XmlElement aNode, Guid id)
		{
			// Flag, exclusion and root-path handling is the same as in ReadExplos.
			XPathNavigator nav = aNode.CreateNavigator();
			XPathNavigator FlagCntNav = nav.SelectSingleNode("/Record/FLAGS");
			XmlISProdsRec isRec = new XmlISProdsRec();
            isRec._ID = id;
			if (!GetFlagVals(FlagCntNav.UnderlyingObject as System.Xml.XmlElement, isRec))
			{
				return;
			}
			isRec.SetExclusions(GetTextElement(aNode, "ExcludeFromRegions"));
            if (isRec._Exclusions.Contains(_ResourceRegion))
            {
                return;
            }

			// ISProds Specific values
			isRec.Name = GetTextElement(aNode, "ISPRODSNAME");

            isRec.SurfaceOnly = (GetTextElement(aNode, "SURFACEONLY") == "Y");

			isRec.Abbrev = GetTextElement(aNode, "ABBREV");
			isRec.Group = GetTextElement(aNode, "GROUPNAME");
			isRec.PropDel = GetFloatElement(aNode, "PROPDELAY");
			isRec.PropCV = GetFloatElement(aNode, "PROPCV");
			isRec.MinDonor = GetFloatElement(aNode, "MINDONOR");
			isRec.MinCord = GetFloatElement(aNode, "MINCORD");
			isRec.MaxCord = GetFloatElement(aNode, "MAXCORD");
            isRec.Cordwt = GetFloatElement(aNode, "CORDWEIGHT");
            isRec.ExpWt = GetFloatElement(aNode, "EXPWEIGHT");
			isRec.Rfail = GetFloatElement(aNode, "RATEFAIL");
			isRec.BlockSize = GetIntElement(aNode, "BLOCKSIZE");

			// Maps the type text to a numeric tie type; text that matches none of the listed
			// values, including an empty or missing element, gets 12. GetDrxListData depends on
			// "WIRELESS" mapping to 15.
			string TType = GetTextElement(aNode, "ISPRODSTYPE");
            if (TType == "SIGDET")
            {
                isRec.TieType = 3;
            }
            else if (TType == "2DET")
            {
                isRec.TieType = 2;
            }
			else if(TType == "CORD")
			{
				isRec.TieType = 8;
			}
			else if(TType == "CRDTIE")
			{
				isRec.TieType = 9;
			}
			else if(TType == "CRDEND")
			{
				isRec.TieType = 11;
			}
			else if(TType == "EDD")
			{
				isRec.TieType = 4;
			}
            else if (TType == "EBS")
            {
                isRec.TieType = 13;
            }
			else if(TType == "WIRE")
			{
				isRec.TieType = 5;
			}
            else if (TType == "WIRELESS")
            {
                isRec.TieType = 15;
            }
			else
			{
				isRec.TieType = 12;
			}
            isRec.EbsFamily = (EBSFamily)GetIntElement(aNode, "SUBTYPE");
	// Add Delays.
			Dictionary<int, XmlISProdsRec> delays = new Dictionary<int, XmlISProdsRec>();

			XPathExpression iSDelayExpr = nav.Compile("/Record/ISDELAYS/ISDELAYSREC");
			XPathNodeIterator iterator = nav.Select(iSDelayExpr);
			foreach (XPathNavigator node in iterator)
			{
				System.Xml.XmlElement iSDelayNode = node.UnderlyingObject as System.Xml.XmlElement;
				XmlISProdsRec delayRec = new XmlISProdsRec();
				delayRec.nom1 = GetFloatElement(iSDelayNode, "NOM1");
				delayRec.mean1 = GetFloatElement(iSDelayNode, "MEAN1");
				delayRec.std1 = GetFloatElement(iSDelayNode, "STDVAR1");
				delayRec.nom2 = GetFloatElement(iSDelayNode, "NOM2");
				delayRec.mean2 = GetFloatElement(iSDelayNode, "MEAN2");
				delayRec.std2 = GetFloatElement(iSDelayNode, "STDVAR2");
				delayRec.ISCost = 0.0;
                delayRec.Color = GetIntElement(iSDelayNode, "COLOR");
                delayRec.DelayNum = GetTextElement(iSDelayNode, "DELAYNUMBER");
				delays.Add(GetIntElement(iSDelayNode, "PK_ISDELAYSID"), delayRec);
			}

	// Add Packs
			Dictionary<int, XmlISProdsRec> packs = new Dictionary<int, XmlISProdsRec>();

			XPathExpression iSPackExpr = nav.Compile("/Record/ISPACK/ISPACKREC");
			iterator = nav.Select(iSPackExpr);
			foreach (XPathNavigator node in iterator)
			{
				System.Xml.XmlElement iSPackNode = node.UnderlyingObject as System.Xml.XmlElement;
				XmlISProdsRec packRec = new XmlISProdsRec();
				packRec.PackName = GetTextElement(iSPackNode, "PACKAGENAME");
				packRec.ICICode = GetTextElement(iSPackNode, "ICICODE");
				packRec.UnitLength = GetFloatElement(iSPackNode, "UNITLENGTH");
				packRec.CompLength = GetFloatElement(iSPackNode, "COMPLENGTH");
				packRec.ItemsPerCase = GetFloatElement(iSPackNode, "ITEMSPERCASE");
				packs.Add(GetIntElement(iSPackNode, "PK_ISPACKID"), packRec);
			}

			XPathExpression iSLinkExpr = nav.Compile("/Record/ISLINK/ISLINKREC");
			iterator = nav.Select(iSLinkExpr);
			// With no link rows, every pack is paired with every delay: 2 packs and 3 delays give
			// 6 records. With no delays, one record is made per pack, and with no packs nothing is
			// added.
			if (iterator.Count == 0)
			{
				foreach (KeyValuePair<int, XmlISProdsRec> GenericPack in packs)
				{
					if(delays.Count == 0)
					{
						XmlISProdsRec newISRec = new XmlISProdsRec();
						newISRec.Assign(isRec);
						newISRec.AssignPacks(GenericPack.Value);
						_ISProds.Add(newISRec);
					}
					else
					{
						foreach (KeyValuePair<int, XmlISProdsRec> GenericDelay in delays)
						{
							XmlISProdsRec newISRec = new XmlISProdsRec();
							newISRec.Assign(isRec);
							newISRec.AssignDelays(GenericDelay.Value);
							newISRec.AssignPacks(GenericPack.Value);
							_ISProds.Add(newISRec);
						}
					}
				}
			}
			else
			{
				// With link rows, exactly one record is made per link. A key missing from either
				// dictionary throws partway through, so links already processed stay in _ISProds
				// and the rest of the product is lost.
				foreach (XPathNavigator node in iterator)
				{
					System.Xml.XmlElement iSLinkNode = node.UnderlyingObject as System.Xml.XmlElement;
					XmlISProdsRec newISRec = new XmlISProdsRec();
					newISRec.Assign(isRec);
					if (delays.Count != 0)
					{
						// Delays are assigned only when the product has any; the delay key of a
						// link is ignored for a product without delays.
						newISRec.AssignDelays(delays[GetIntElement(iSLinkNode, "FK_ISDELAYSREF")]);
					}
					newISRec.AssignPacks(packs[GetIntElement(iSLinkNode, "FK_ISPACKREF")]);
					_ISProds.Add(newISRec);
				}
			}
		}

		private void ReadDrill(System.Xml.XmlElement aNode, System.Guid id)
		{
			// Flag, exclusion and root-path handling is the same as in ReadExplos.
			XPathNavigator nav = aNode.CreateNavigator();
			XPathNavigator FlagCntNav = nav.SelectSingleNode("/Record/FLAGS");
			XmlDrillsRec drillRec = new XmlDrillsRec();
            drillRec._ID = id;
			if (!GetFlagVals(FlagCntNav.UnderlyingObject as System.Xml.XmlElement, drillRec))
			{
				return;
			}
			drillRec.SetExclusions(GetTextElement(aNode, "ExcludeFromRegions"));
            if (drillRec._Exclusions.Contains(_ResourceRegion))
            {
                return;
            }

			// Drill Specific values
			drillRec.Name = GetTextElement(aNode, "DRILLNAME");
			drillRec.Abbrev = GetTextElement(aNode, "ABBREV");
			drillRec.Group = GetTextElement(aNode, "GROUPNAME");
			drillRec.MaxAngle = GetFloatElement(aNode, "MAXANGLE");
			drillRec.MaxDepth = GetFloatElement(aNode, "MAXDEPTH");

			XPathExpression drillDiamsExpr = nav.Compile("/Record/DRILLDIAM/DRILLDIAMREC");
			XPathNodeIterator iterator = nav.Select(drillDiamsExpr);
			// One record per DRILLDIAMREC, each a copy of the shared drill values plus its own
			// diameter data; a drill with no diameter rows adds nothing.
			foreach (XPathNavigator node in iterator)
			{
				System.Xml.XmlElement drillDiamNode = node.UnderlyingObject as System.Xml.XmlElement;
				XmlDrillsRec newDrillRec = new XmlDrillsRec();
				newDrillRec.Assign(drillRec);
				newDrillRec.Diameter = GetFloatElement(drillDiamNode, "DIAMETER");
				newDrillRec.EffDiam = GetFloatElement(drillDiamNode, "EFFDIAM");
				newDrillRec.PenetrationRate = GetFloatElement(drillDiamNode, "PENERATE");
				newDrillRec.DrillCost = 0.0;
				_Drills.Add(newDrillRec);
			}
		}
		
		private void ReadExtra(System.Xml.XmlElement aNode, System.Guid id)
		{
			XPathNavigator nav = aNode.CreateNavigator();
			XPathNavigator FlagCntNav = nav.SelectSingleNode("/Record/FLAGS");
			// Flags and exclusions are read into a plain resource record, which is then copied
			// into the extras record. Unlike the other kinds, each extra always gives exactly one
			// record.
			XmlResourceRec extraRec = new XmlResourceRec();
            extraRec._ID = id;
			if (!GetFlagVals(FlagCntNav.UnderlyingObject as System.Xml.XmlElement, extraRec))
			{
				return;
			}
			extraRec.SetExclusions(GetTextElement(aNode, "ExcludeFromRegions"));
            if (extraRec._Exclusions.Contains(_ResourceRegion))
            {
                return;
            }
			XmlExtrasRec newExtraRec = new XmlExtrasRec();
			newExtraRec.Assign(extraRec);
			newExtraRec.Name = GetTextElement(aNode, "EXTRASNAME");
			newExtraRec.Abbrev = GetTextElement(aNode, "ABBREV");
			newExtraRec.Group = GetTextElement(aNode, "GROUPNAME");
			newExtraRec.ExtraType = GetTextElement(aNode, "EXTRATYPE");
			newExtraRec.ICICode = GetTextElement(aNode, "ICICODE");
			_Extras.Add(newExtraRec);
		}

        /// <summary>
        /// Every failure in reading one file is caught and logged here, including an open error,
        /// bad XML, a file name that is not a GUID, a missing REC_TYPE attribute or an exception
        /// thrown by a parser, so one bad file never stops the loop in ReadResourcesFromCache.
        /// </summary>
        private void ReadOneResource(string filename)
        {
            try
            {
                XmlDocument XMLDoc = new XmlDocument();
                // FileMode.Open requires the file to exist; the explicit Close runs even if Load
                // throws, and the using block disposes the stream as well.
                using (FileStream fStream = new FileStream(filename, FileMode.Open))
                {
                    try
                    {
                        XMLDoc.Load(fStream);
                    }
                    finally
                    {
                        fStream.Close();
                    }
                }

                System.Xml.XmlElement node = XMLDoc.DocumentElement;

                // The file name without its extension must be a GUID, and it becomes the ID of
                // every record built from this file.
                Guid id = new Guid(Path.GetFileNameWithoutExtension(filename));

                int recType = Convert.ToInt32(node.Attributes["REC_TYPE"].Value);
                // REC_TYPE picks the parser: 1, 2, 3 and 5 go to explosives, initiating, extras
                // and drills. Any other value is read and then ignored.
                switch (recType)
                {
                    case 1:
                        ReadExplos(node, id);
                        break;
                    case 2:
                        ReadISProd(node, id);
                        break;
                    case 3:
                        ReadExtra(node, id);
                        break;
                    case 5:
                        ReadDrill(node, id);
                        break;
                }
            }
            catch (Exception ex)
            {
                AppUtils.LogError("Unable to open resource " + filename + ", " + ex.Message);
            }
        }

        /// <summary>
        /// Walks the whole cache once for the requested kinds, showing a progress form and a wait
        /// cursor. The finally block restores the cursor even if the walk throws.
        /// </summary>
        private void ReadResourcesFromCache(Calnoza.Utils.Set<ResourceRead> options)
		{
			using (frmProgressBar overviewFrm = new frmProgressBar())
			{
				Application.UseWaitCursor = true;

				try
				{
					overviewFrm.IsProgress = true;
					overviewFrm.Text = Properties.StrResources.stLoadingResources;

					SetStatusBar(Properties.StrResources.stLoadingResources);
					// The kinds are marked as read before the loop, so a file that fails to load
					// is not retried by later EnsureResourcesLoaded calls.
					_ReadOptions.Add(options);

					int Count = 0;
					// DoEvents runs about fifty times per pass, whatever the cache size: with 1000
					// entries the counter is 20, so the UI is pumped on every 20th entry. With
					// fewer than 50 entries it is pumped on every entry.
					int updateCntr = Math.Max(_Cache.Count / 50, 1);
                    foreach (BMResFileRec item in _Cache)
					{
						// Integer division, so progress steps in whole percent and stays below 100
						// during the loop; for example, entry 3 of 8 shows 37. When the cache is
						// empty the loop body never runs, so no division by zero happens.
						SetProgressBar(Count * 100 / _Cache.Count);
						overviewFrm.Progress = Convert.ToInt32(Count * 100 / _Cache.Count);
						Count++;
						if ((Count % updateCntr) == 0)
						{
							Application.DoEvents();
						}
						// Entries with status "D" are skipped from the index alone, before any
						// file is opened.
						if (item.fResStatus == "D")
						{
							continue;
						}
						
						// skip if not the right source/parent source
						if (item.fResRegion != _ResourceRegion)
						{
                            if (item.fResRegion != "WORLD" && item.fResRegion != _ResourceRegionParent)
							{
								continue;
							}
						}
						if(item.fResType == 1 && !options.Contains(ResourceRead.Explosives))
						{
							continue;
						}
						if(item.fResType == 2 && !options.Contains(ResourceRead.Initiating))
						{
							continue;
						}
						if(item.fResType == 3 && !options.Contains(ResourceRead.Extras))
						{
							continue;
						}
						if (item.fResType == 4 && !options.Contains(ResourceRead.Rocks))
						{
							continue;
						}
						if(item.fResType == 5 && !options.Contains(ResourceRead.Drills))
						{
							continue;
						}
						// Types outside 1 to 5 are skipped even though none of the kind checks
						// above matched them.
						if (item.fResType < 1 || item.fResType > 5)
						{
							continue;
						}
						ReadOneResource(_ResourceFolder + item.fFileName);
					}
					// clear the progress bar && status.
					SetProgressBar(0);
					SetStatusBar("");
					overviewFrm.Hide();
				}

				finally
				{
					Application.UseWaitCursor = false;
				}
			}
		}

		/// <summary>
		/// Get a Drill from the list of drill records.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="name"></param>
		/// <param name="diameter"></param>
		/// <param name="Group"></param>
		/// <param name="abbrev"></param>
		/// <param name="maxDepth"></param>
		/// <param name="maxAngle"></param>
		/// <param name="penetrationRate"></param>
		/// <param name="effDiam"></param>
		/// <param name="cost"></param>
		/// <returns></returns>
		public bool GetDrillData(string source, string name, double diameter,
							ref string Group, ref string abbrev, ref double maxDepth, ref double maxAngle,
							ref double penetrationRate, ref double effDiam, ref double cost,
                            ref Guid id)
		{
			// Returns the first drill whose source and name match exactly and whose diameter is
			// within 0.1 of the request; for example, a request for 89.0 matches a record of
			// 89.05. Results go out through the ref parameters, which are left unchanged when
			// nothing matches.
			this.EnsureResourcesLoaded(ResourceRead.Drills);
			foreach(XmlDrillsRec Rec in _Drills)
			{
				if(source == Rec._Source 
					&& Rec.Name == name
					&& Math.Abs(Rec.Diameter - diameter) < 0.1)
				{
                    id = Rec._ID;
					name = Rec.Name;
					Group = Rec.Group;
					abbrev = Rec.Abbrev;
					cost = Rec.DrillCost;
					effDiam = Rec.EffDiam;
					maxAngle = Rec.MaxAngle;
					maxDepth = Rec.MaxDepth;
					penetrationRate = Rec.PenetrationRate;
					return true;
				}
			}
			return false;
		}

		public List<DrillResource> GetDrillPickListData(string source)
		{
			// Lists every loaded drill, one entry per diameter. Records not in production status
			// are left out unless ShowBetaData is on.
			this.EnsureResourcesLoaded(ResourceRead.Drills);
			List<DrillResource> drillData = new List<DrillResource>();

			foreach (XmlDrillsRec Rec in _Drills)
			{
                if (Rec._Status != ResourceStatus.Production && _ShowBetaData == false)
                    continue;
				DrillResource data = new DrillResource();
				data.Source = Rec._Source;
				data.Name = Rec.Name;
				data.Diameter = Rec.Diameter;
				drillData.Add(data);
			}
			return drillData;
		}

			/// <summary>
		/// Get a IS prod from the ISProdsRecs set based on name and delay number.
		/// if there is no delay then delaynumber is set to null.
		/// </summary>
		/// <param name="Source"></param>
		/// <param name="Name"></param>
		/// <param name="PackName"></param>
		/// <param name="DelayNum"></param>
		/// <param name="group"></param>
		/// <param name="abbrev"></param>
		/// <param name="ICICode"></param>
		/// <param name="SurfaceOnly"></param>
		/// <param name="BlockColor"></param>
		/// <param name="BlockSize"></param>
		/// <param name="TieType"></param>
		/// <param name="PropDel"></param>
		/// <param name="PropCV"></param>
		/// <param name="MinDonor"></param>
		/// <param name="MinCord"></param>
		/// <param name="MaxCord"></param>
		/// <param name="Rfail"></param>
		/// <param name="ExpWt"></param>
		/// <param name="Nom1"></param>
		/// <param name="Mean1"></param>
		/// <param name="Std1"></param>
		/// <param name="Nom2"></param>
		/// <param name="Mean2"></param>
		/// <param name="Std2"></param>
		/// <param name="Cordwt"></param>
		/// <param name="UnitLength"></param>
		/// <param name="CompLength"></param>
		/// <param name="ItemsPerCase"></param>
		/// <param name="Cost"></param>
        /// <param name="ebsFamily"></param>
		/// <returns></returns>
        public bool GetISData(string Source, string Name,
                            ref string PackName, string DelayNum,
                            ref string group, ref string abbrev, ref string ICICode,
                            ref bool SurfaceOnly, ref Color BlockColor, ref int BlockSize,
                            ref int TieType, ref double PropDel, ref double PropCV, ref double MinDonor,
                            ref double MinCord, ref double MaxCord, ref double Rfail,
                            ref double ExpWt, ref double Nom1, ref double Mean1, ref double Std1,
                            ref double Nom2, ref double Mean2, ref double Std2, ref double Cordwt,
                            ref double UnitLength, ref double CompLength, ref int ItemsPerCase, ref double Cost,
                            ref Guid id, ref EBSFamily ebsFamily)
		{
			// Source and name must match exactly. A PackName of "*" accepts any pack, and the pack
			// of the first matching record is written back through PackName. DelayNum must equal
			// the record's delay number, which is null for a product without delays.
			this.EnsureResourcesLoaded(ResourceRead.Initiating);

            foreach(XmlISProdsRec Rec in _ISProds)
            {
                if(Source == Rec._Source && Rec.Name == Name)
                {
                    if(PackName == "*" || Rec.PackName == PackName)
                    {
                        if(Rec.DelayNum == DelayNum)
                        {
                            // found the record
                            id = Rec._ID;
                            PackName = Rec.PackName;
                            group = Rec.Group;
                            abbrev = Rec.Abbrev;
                            // When the code contains "@", it is replaced by the delay number with
                            // its dots removed; for example, code "AB@" with delay "2.5" gives
                            // "AB25".
                            string delayNumStr = Rec.DelayNum.Replace(".", "");
                            if(Rec.ICICode.IndexOf("@") == -1)
                            {
                                ICICode = Rec.ICICode;
                            }
                            else
                            {
                                ICICode = Rec.ICICode.Replace("@", delayNumStr);
                            }
                            SurfaceOnly = Rec.SurfaceOnly;
                            // The stored colour integer is read as a Win32 COLORREF, so its low
                            // byte is the red channel.
                            BlockColor = ColorTranslator.FromWin32(Rec.Color);
                            BlockSize = Rec.BlockSize;
                            TieType = Rec.TieType;
                            PropDel = Rec.PropDel; 
                            PropCV = Rec.PropCV;
                            MinDonor = Rec.MinDonor; 
                            MinCord = Rec.MinCord;
                            MaxCord = Rec.MaxCord; 
                            Rfail = Rec.Rfail;
                            ExpWt = Rec.ExpWt; 
                            Nom1 = Rec.nom1; 
                            Mean1 = Rec.mean1;
                            Std1 = Rec.std1; 
                            Nom2 = Rec.nom2; 
                            Mean2 = Rec.mean2;
                            Std2 = Rec.std2; 
                            Cordwt = Rec.Cordwt;
                            UnitLength = Rec.UnitLength; 
                            CompLength = Rec.CompLength;
                            // ItemsPerCase is stored as a double and is rounded to the nearest int
                            // here.
                            ItemsPerCase = Convert.ToInt32(Math.Round(Rec.ItemsPerCase));
                            Cost = Rec.ISCost;
                            ebsFamily = Rec.EbsFamily;
                            return true;
                        }
                    }
                }
            }
            return false;
		}

		public List<ISResource> GetISPickListData(string source)
		{
			// One entry per loaded initiating record, so a product appears once per delay and pack
			// pairing; non-production records are hidden unless ShowBetaData is on.
			this.EnsureResourcesLoaded(ResourceRead.Initiating);
            List<ISResource> isData = new List<ISResource>();

            foreach (XmlISProdsRec Rec in _ISProds)
            {
                if (Rec._Status != ResourceStatus.Production && _ShowBetaData == false)
                    continue;
                ISResource data = new ISResource();
                data.Source = Rec._Source;
                data.Name = Rec.Name;
                data.PackName = Rec.PackName;
                data.DelayNum = Rec.DelayNum;
                data.TieType = Rec.TieType;
                data.Nom1 = Rec.nom1;
                data.Nom2 = Rec.nom2;
                data.SurfaceOnly = Rec.SurfaceOnly;
                data.UnitLength = Rec.UnitLength;
                data.EbsFamily = Rec.EbsFamily;
                isData.Add(data);
            }
			return isData;
		}

		public List<ISResource> GetISLengthsListData(ISResource resource)
		{
			// Returns the packs available for one product and delay: every visible record whose
			// source, name and delay number equal those of the given resource.
			this.EnsureResourcesLoaded(ResourceRead.Initiating);
            List<ISResource> isData = new List<ISResource>();
            foreach (XmlISProdsRec Rec in _ISProds)
            {
                if (Rec._Status != ResourceStatus.Production && _ShowBetaData == false)
                    continue;
                if (Rec._Source == resource.Source && Rec.Name == resource.Name && Rec.DelayNum == resource.DelayNum)
                {
                    ISResource data = new ISResource();
                    data.Source = Rec._Source;
                    data.Name = Rec.Name;
                    data.PackName = Rec.PackName;
                    data.DelayNum = Rec.DelayNum;
                    data.TieType = Rec.TieType;
                    isData.Add(data);
                }
            }
			return isData;
		}

        public bool GetExplData(string source, string name, string packName, double density,
            ref string group, ref string abbrev, ref string iciCode, ref string newGroup,
            ref bool wetProduct, ref bool packaged, ref bool primer, ref bool stemming, ref bool decoupled,
            ref double minPrimeAbove, ref double minPrimeBelow, ref double minPrimDia, ref double maxDepth,
            ref double minDiameter, ref double effEnergy, ref double packDiam,
            ref double packLen, ref double PackWght, ref int itemsPerCase, ref List<CpexDataRec> cpexData,
            ref double cost, ref List<CompressDataRec> CompressData, ref List<Data4D> data4D,
            ref Guid id, ref Guid? cosmosId, ref EBSFamily ebsFamily)
		{
			// Source, name and pack name must match exactly, and density must be within 0.1; for
			// example, a request of 1.15 matches a record of 1.2.
			this.EnsureResourcesLoaded(ResourceRead.Explosives);
            foreach(XmlExplosivesRec Rec in _Explosives)
            {
                if (source == Rec._Source &&
                    Rec.Name == name &&
                    Rec.PackName == packName &&
                    Math.Abs(density - Rec.Density) < 0.1)
                {
                    id = Rec._ID;
                    group = Rec.Group;
                    abbrev = Rec.Abbrev;
                    iciCode = Rec.ICICode;
					wetProduct = Rec.WetProduct;
                    packaged = Rec.Packaged;
                    primer = Rec.Primer;
                    stemming = Rec.Stemming;
                    decoupled = Rec.Decoupled;
                    minPrimeAbove = Rec.MinPrimeAbove;
                    minPrimeBelow = Rec.MinPrimeBelow;
                    minPrimDia = Rec.MinPrimDia;
                    maxDepth = Rec.MaxDepth;
					minDiameter = Rec.MinDiameter;
					effEnergy = Rec.EffEnergy;
					packDiam = Rec.PackDiam;
					packLen = Rec.PackLen;
                    PackWght = Rec.PackWght;
                    ebsFamily = Rec.EbsFamily;
                    itemsPerCase = Convert.ToInt32(Math.Round(Rec.ItemsPerCase));
                    cost = Rec.ExplCost;
                    newGroup = Rec.NewGroup;
                    // *** Clone CPEX data record.
                    cpexData = new List<CpexDataRec>();
                    foreach (CpexDataRec record in Rec.CpexData)
                    {
                        CpexDataRec newRec = new CpexDataRec();
                        newRec.AssignData(record);
                        cpexData.Add(newRec);
                    }
                    // Clone Compressed data record
                    CompressData = new List<CompressDataRec>();
                    foreach (CompressDataRec record in Rec.CompressData)
                    {
                        CompressDataRec newRec = new CompressDataRec();
                        newRec.AssignData(record);
                        CompressData.Add(newRec);
                    }
                    // Clone 4D curve data.
                    data4D = new List<Data4D>();
                    foreach(Data4D record in Rec.Data4D)
                    {
                        Data4D newRec = new Data4D();
                        newRec.AssignData(record);
                        data4D.Add(newRec);
                    }
                    return true;
                }
            }
            return false;
		}

		public List<ExplResource> GetExplPickListData(string source)
		{
			// Lists every visible explosive record, one per package, with non-production records
			// hidden unless ShowBetaData is on.
			this.EnsureResourcesLoaded(ResourceRead.Explosives);
			List<ExplResource> explData = new List<ExplResource>();
			foreach(XmlExplosivesRec Rec in _Explosives)
			{
                if (Rec._Status != ResourceStatus.Production && _ShowBetaData == false)
                    continue;
                ExplResource data = new ExplResource();
                data.Source = Rec._Source;
                data.Name = Rec.Name;
				data.PackName = Rec.PackName;
				data.PackDiam = Rec.PackDiam;
				data.PackLen = Rec.PackLen;
                data.PackWght = Rec.PackWght;
                data.Abbrev = Rec.Abbrev;
                data.Group = Rec.Group;
                data.Density = Rec.Density;
                data.Primer = Rec.Primer;
                data.Stemming = Rec.Stemming;
                data.Decoupled = Rec.Decoupled;
                data.Packaged = Rec.Packaged;
                data.NewGroup = Rec.NewGroup;
                // This passes the record's own CpexData list rather than a copy as GetExplData
                // makes, so changes through the pick-list entry reach the loaded record.
                data.CpexDataRecs = Rec.CpexData;
                data.WetProduct = Rec.WetProduct;
                data.EffEnergy = Rec.EffEnergy;
                data.ICICode = Rec.ICICode;
                data.MinPrimeAbove = Rec.MinPrimeAbove;
                data.MinPrimeBelow = Rec.MinPrimeBelow;
                data.MinPrimDia = Rec.MinPrimDia;
                data.MaxDepth = Rec.MaxDepth;
                data.MinDiameter = Rec.MinDiameter;
                // Convert.ToInt32 rounds a double to the nearest integer, with halves going to the
                // even value.
                data.ItemsPerCase = Convert.ToInt32(Rec.ItemsPerCase);
                data.EbsFamily = Rec.EbsFamily;
                explData.Add(data);
            }
			return explData;
		}

		/// <summary>
		/// Retrieve the extra from the record.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="name"></param>
		/// <param name="subType"></param>
		/// <param name="group"></param>
		/// <param name="abbrev"></param>
		/// <param name="iciCode"></param>
		/// <param name="cost"></param>
		/// <returns></returns>
        public bool GetExtraData(string source, string name,
            ref string subType, ref string group, ref string abbrev,
            ref string iciCode, ref double cost, ref Guid id)
		{
			// Returns the first extra whose source and name match exactly; extras have no package
			// or size to tell records apart.
			this.EnsureResourcesLoaded(ResourceRead.Extras);
            foreach(XmlExtrasRec Rec in _Extras)
            {
                if(source == Rec._Source && Rec.Name == name)
                {
					id = Rec._ID;
					subType = Rec.ExtraType;
					group = Rec.Group;
					abbrev = Rec.Abbrev;
					iciCode = Rec.ICICode;
					cost = Rec.Cost;
                    return true;
                }
            }
            return false;
		}

		public List<ExtraResource> GetExtraPickListData(string source)
		{
			// Lists every visible extra; non-production records are hidden unless ShowBetaData is
			// on.
			this.EnsureResourcesLoaded(ResourceRead.Extras);
			List<ExtraResource> extraData = new List<ExtraResource>();
			foreach(XmlExtrasRec Rec in _Extras)
			{
                if (Rec._Status != ResourceStatus.Production && _ShowBetaData == false)
                    continue;
                ExtraResource data = new ExtraResource();
                data.Source = Rec._Source;
                data.Name = Rec.Name;
				data.SubType = Rec.ExtraType;
				data.Group = Rec.Group;
				data.Abbrev = Rec.Abbrev;
				data.ICICode = Rec.ICICode;
				data.Cost = Rec.Cost;
                extraData.Add(data);
			}
			return extraData;
		}

		/// <summary>
		/// This returns all of the drx records which are records of wireless block type.
		/// </summary>
		/// <returns></returns>
		public List<ISResource> GetDrxListData()
		{
			this.EnsureResourcesLoaded(ResourceRead.Initiating);
            List<ISResource> isData = new List<ISResource>();

            foreach (XmlISProdsRec Rec in _ISProds)
            {
                if (Rec._Status != ResourceStatus.Production && _ShowBetaData == false)
                    continue;
                // A record qualifies either by tie type 15, which ReadISProd assigns to type
                // "WIRELESS", or by one of the two listed families, whatever its tie type.
                if (Rec.TieType == 15 || Rec.EbsFamily == EBSFamily.WebGen100 || Rec.EbsFamily == EBSFamily.WebGen200)
                {
                    ISResource data = new ISResource();
                    data.Source = Rec._Source;
                    data.Name = Rec.Name;
                    data.PackName = Rec.PackName;
                    data.DelayNum = Rec.DelayNum;
                    data.TieType = Rec.TieType;
                    data.Nom1 = Rec.nom1;
                    data.Nom2 = Rec.nom2;
                    data.SurfaceOnly = Rec.SurfaceOnly;
                    data.EbsFamily = Rec.EbsFamily;
                    isData.Add(data);
                }
            }
			return isData;
		}
	}
}
