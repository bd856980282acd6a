/*
 * Records one resource requirement, a resource with an actual quantity and a design quantity, and
 * turns it into display text and a short type code. A null resource stands for drilling, and then
 * the drill diameter is what the text shows. The same fields round-trip through the extended XML
 * reader and writer and are copied by Clone. UpdateConsumption pushes custom and extra resources
 * into a consumption total.
 */
using System;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using Galmevo.RMLibrary;
using QuateLio;

namespace Galmevo.SPCommon.Classes
{
	/// <summary>
	/// ResourceUsage: Holds an resource requirement for an element of ResourcesUsage
	/// </summary>
	[XSerializable]
	public class ResourceUsage : IXmlSerializable, System.ICloneable
	{
		/// <summary>
		/// Null marks the entry as a drilling requirement rather than a resource, and the type
		/// checks in ResourceString and BlisType rely on that.
		/// </summary>
		private BaseResource _Resource = null;
		private double _Quantity = 0;
		private double _DesignQuantity = 0;
		/// <summary>
		/// Only used when the resource is null; it is set by the diameter constructor, XML reading
		/// or Clone.
		/// </summary>
		private double _DrillDiameter = 0;

		public BaseResource Resource
		{
			get { return _Resource; }
			set { _Resource = value; }
		}

		public double Quantity
		{
			get { return _Quantity;  }
			set { _Quantity = value; }
		}

		public double DesignQuantity
		{
			get { return _DesignQuantity;  }
			set { _DesignQuantity = value; }
		}

		/// <summary>
		/// Builds the label by testing the concrete resource type in order; the is tests are false
		/// for null, so a drilling entry falls through to its own branch.
		/// </summary>
		public string ResourceString
		{
			get 
			{
				if(_Resource is ExplResource)
				{
					ExplResource res = _Resource as ExplResource;

					// Explosive checks run in a fixed order and the first match wins, so a primer
					// always shows name and pack name whatever its other flags are. Density shows
					// two decimals, so 1.2 becomes 1.20.
					if(res.Primer)
						return string.Format("{0}, {1}", res.Name, res.PackName);

					if(res.Stemming && res.Decoupled && res.Packaged)
						return string.Format("{0}", res.PackName);
					if(res.Stemming && res.Packaged)
						return string.Format("{0}", res.PackName);
					if(res.Stemming)
						return string.Format("{0}, {1}", res.Name, res.Density.ToString("f2"));
					// Packaged products add pack diameter and length, each passed through the
					// units manager and shown with two decimals as diameter x length.
					if(res.Packaged && res.Decoupled)
						return string.Format("{0}, {1}, {2}x{3}", res.Name, 
							res.Density.ToString("f2"), 
							UnitsMgr.Convert(
							res.PackDiam,
							UnitType.Diameter
							).ToString("f"), 
							UnitsMgr.Convert(
							res.PackLen,
							UnitType.UT_None
							).ToString("f")
							);
					if(res.Packaged)
						return string.Format("{0}, {1}, {2}x{3}", res.Name, 
							res.Density.ToString("f2"), 
							UnitsMgr.Convert(
							res.PackDiam,
							UnitType.Diameter
							).ToString("f"), 
							UnitsMgr.Convert(
							res.PackLen,
							UnitType.UT_None
							).ToString("f")
							);
					if(res.Decoupled)
						return string.Format("{0}, {1}", res.Name, res.Density.ToString("f2"));
					return string.Format("{0}, {1}", res.Name, res.Density.ToString("f2"));
				}
				else if(_Resource is ISResource)
				{
					ISResource res = _Resource as ISResource;

					// Initiation items are labelled by tie type: some show the count per case,
					// delays show their number and nominal time, custom delays show a nominal
					// range, and the rest show only the pack name.
					if(((ISResource)res).TieType == TieType.TT_PROCORDTrunkDis || ((ISResource)res).TieType == TieType.TT_QUIKTIEPTS)
						return string.Format("{0}, {1}{2}", 
							res.PackName,
							res.ItemsPerCase.ToString(),
							UnitsMgr.UnitStr(UnitType.UT_None));
					else if(res.TieType == TieType.TT_TRUNKCONNECT || 
						res.TieType == TieType.TT_PROCORDConnect ||
						res.TieType == TieType.TT_SURFCORD ||
						res.TieType == TieType.TT_TRUNKLNKBLU)
						return string.Format("{0}", 
							res.PackName);
					else if(res.TieType == TieType.TT_DLAY1stDelay || res.TieType == TieType.TT_ZEROMSDly)
						return string.Format("{0}, #{1} {2}ms", 
							res.PackName,
							res.DelayNum,
							res.Nom1);
					else if(res.TieType == TieType.TT_DLAYCustom)
						return string.Format("{0}, {1}-{2}ms", 
							res.PackName,
							res.Nom1,
							res.Nom2);
					else if(res.TieType == TieType.TT_MainDly || res.TieType == TieType.TT_ADDONsDelay)
						return string.Format("{0}, #{1} {2}ms", 
							res.PackName,
							res.DelayNum,
							res.Nom1);
					else
						return string.Format("{0}", 
							res.PackName);
				}
				else if(_Resource == null)
				{
					// Drilling entry: the fixed drill label followed by the converted diameter
					// with one decimal.
					return string.Format("{0}, {1}", Galmevo.RMLibrary.Properties.StrResources.stDrill, UnitsMgr.Convert(_DrillDiameter, UnitType.Diameter).ToString("f1"));
				}
				else if(_Resource is CustomResource)
				{
					CustomResource res = _Resource as CustomResource;
					return res.Name;
				}
				else
				{
					return _Resource.Name;
				}
			}
		}

		// Is used in SPDesignBlock to update the block iterator in the SPDesignData to include ResourceUsage data.
		// Applies mostly to custom butt tube items
		public string BlisType
		{
			get
			{
				// Uses the same order as ResourceString: primer beats packaged, which beats
				// stemming, so a packaged stemming product yields PK.
				if(_Resource is ExplResource )
				{
					ExplResource res = _Resource as ExplResource;
					if(res.Primer)
						return "PR";
					else if(res.Packaged)
					{
						return "PK";
					}
					else if(res.Stemming)
						return "ST";
					else if(res.GetGRID() == ExplResource.GRID_AIR)
						return "MS";
					return "EX";
				}
				else if(_Resource is ISResource)
				{
					return "IS";
				}
				else if(_Resource == null)
				{
					// A null resource gets the drilling code.
					return "DR";
				}
				else if(_Resource is CustomResource)
					return "CU";
				else
				{
					return "MS";
				}
			}
		}


		//Constructors
		public ResourceUsage(){}

		/// <summary>
		/// The resource reference is stored as given, and the drill diameter stays 0.
		/// </summary>
		public ResourceUsage(BaseResource resource, double quantity, double designQuantity)
		{
			_Resource = resource;
			_Quantity = quantity;
			_DesignQuantity = designQuantity;
		}

		/// <summary>
		/// Builds a drilling entry: the resource is null, so the display text and type code use the
		/// diameter.
		/// </summary>
		public ResourceUsage(double drillDiamater, double quantity, double designQuantity)
		{
			_Resource = null;
			_Quantity = quantity;
			_DesignQuantity = designQuantity;
			_DrillDiameter = drillDiamater;
		}

		#region IXmlSerializable Members

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Casts to the extended reader, so only that reader type works here; fields are read by
		/// name, and the resource is read back as an object and cast to BaseResource.
		/// </summary>
		public void ReadXml(System.Xml.XmlReader reader)
		{
			XmlExtendedReader xr = (XmlExtendedReader)reader;

			_Resource = (BaseResource)(xr.ReadObjectValue("Resource"));
			_Quantity = xr.ReadDouble("Quantity", _Quantity);
			_DesignQuantity = xr.ReadDouble("DesignQuantity", _DesignQuantity);
			_DrillDiameter = xr.ReadDouble("DrillDiameter", _DrillDiameter);
		}

		/// <summary>
		/// Writes the same four names that ReadXml reads, so keep the two in step when adding
		/// fields.
		/// </summary>
		public void WriteXml(System.Xml.XmlWriter writer)
		{
			XmlExtendedWriter xw = (XmlExtendedWriter)writer;

			xw.WriteValue("Resource", _Resource);
			xw.WriteValue("Quantity", _Quantity);
			xw.WriteValue("DesignQuantity", _DesignQuantity);
			xw.WriteValue("DrillDiameter", _DrillDiameter);
		}

		/// <summary>
		/// use only for display inventory off a hole-by-hole basis in Resource Usage Grid boosters
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			// The copy shares the same resource object and only the numbers are copied; the drill
			// diameter is set separately because this constructor does not take it.
			ResourceUsage newResUsage = new ResourceUsage(_Resource, _Quantity, _DesignQuantity);
			newResUsage._DrillDiameter = _DrillDiameter;

			return newResUsage;
		}
		#endregion

		/// <summary>
		/// Add scheme to design requirement
		/// </summary>
		/// <param name="consumption">Consumption object to add to</param>
		/// <param name="numHoles">The number of holes for cosnumption calcs - if its a spacing design add up the holes to these points</param>
		public void UpdateConsumption(RMConsumption consumption, int numHoles)
		{
			// Only custom and extra resources are added here, both as Items using
			// DesignQuantity; every other resource type adds nothing.
			if(Resource is CustomResource) 
			{
				consumption.Add( Resource, DesignQuantity, RMConsumptionType.Items, false, numHoles);
			}
			else if(Resource is ExtraResource)
			{
				consumption.Add(Resource, DesignQuantity, RMConsumptionType.Items, false, numHoles);
			}

		}
	}
}
