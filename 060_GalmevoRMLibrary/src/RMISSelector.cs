using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

using Calnoza.Utils;
using Calnoza.Utils.IO;
using DevExpress.XtraTreeList.Columns;
using DevExpress.Data.Linq;
using DevExpress.XtraBars;

namespace Galmevo.RMLibrary
{
	/// <summary>
	/// Primer, primed cord, signal tube or electric blasting cap detonator which can be selected from .
	/// </summary>
	[XSerializable]
	public class RMISSelector: IXmlSerializable, IComparable, QuateLio.IUndoDataObject
	{
		#region private attributes
		private int _Index;
		private string _XRID;
		private SelectorType _SelType;
		private List<ISResource> _ResPtrs;
		private int _Usage;			//used to determind reference counting
		private RMSelectorMgr _Manager;  //Manager where the resources are stored  
		private bool _Active;
		#endregion

		public int Index
		{
			get
			{
				return _Index;
			}
			set
			{
				_Index = value;
			}
		}
		/// <summary>
		/// Gets the type of this selector.
		/// </summary>
		public SelectorType ItemType
		{
			get
			{
				return _SelType;
			}
		}
		/// <summary>
		/// The stock code unique to these resources.
		/// </summary>
		public string XRID
		{
			get
			{
				return _XRID;
			}
		}
		/// <summary>
		/// The number of design rows which use this.
		/// </summary>
		public int Usage
		{
			get
			{
				return _Usage;
			}
		}
		/// <summary>
		/// Gets the resource at Index i.
		/// </summary>
		/// <param name="i">The index of the resource to get.</param>
		/// <returns>The resource</returns>
		public ISResource this[int i]
		{
			get
			{
				return _ResPtrs[i];
			}
		}
		/// <summary>
		/// Gets the number of resources.
		/// </summary>
		public int Count
		{
			get
			{
				return _ResPtrs.Count;
			}
		}

		/// <summary>
		/// Obtain the device Manager.
		/// </summary>
		public RMSelectorMgr Manager
		{
			get
			{
				return _Manager;
			}
		}
		/// <summary>
		/// Local BLIS row index of selector.
		/// </summary>
		public int BlisIndex { get; set; }

		/// <summary>
		/// Obtain the main selector resource.
		/// </summary>
		public ISResource DeviceResource
		{
			get
			{
				return GetDelayResource();
			}
		}
		/// <summary>
		/// Obtain the cord selector resource.
		/// </summary>
		public ISResource CordResource
		{
			get
			{
				return GetCordResource();
			}
		}
		/// <summary>
		/// Obtain the cord delay selector resource.
		/// </summary>
		public ISResource CordDelayResource
		{
			get
			{
				return GetCordDelayResource();
			}
		}
		/// <summary>
		/// Obtain all the resources.
		/// </summary>
		public List<ISResource> Resources
		{
			get
			{
				return _ResPtrs;
			}
		}
		/// <summary>
		/// Obtain the nominal delay of the device.
		/// </summary>
		public double NomDelay
		{
			get
			{
				return GetNomDelay();
			}
		}
		/// <summary>
		/// Obtain the mean delay of the device.
		/// </summary>
		public double MeanDelay
		{
			get
			{
				return GetMeanDelay();
			}
		}
		/// <summary>
		/// Obtain the variance of the delay.
		/// </summary>
		public double Variance
		{
			get
			{
				return GetVariance();
			}
		}
		/// <summary>
		/// Obtain the propagation delay, used for shock tube if required.
		/// </summary>
		public double PropagationDelay
		{
			get
			{
				return GetPropagationDelay();
			}
		}
		/// <summary>
		/// Obtain the propagation CoV, used for shock tube if required.
		/// </summary>
		public double PropagationCV
		{
			get
			{
				return GetPropagationCV();
			}
		}
		/// <summary>
		/// Obtain compensation length of the device.
		/// </summary>
		public double CompensationLength
		{
			get
			{
				return GetCompensationLength();
			}
		}
		/// <summary>
		/// Obtain the delay number.
		/// </summary>
		public string DelayNumber
		{
			get
			{
				return GetDelayNum();
			}
		}
		/// <summary>
		/// Obtain the device abbreviation.
		/// </summary>
		public string Abbreviation
		{
			get
			{
				return GetAbbrev();
			}
		}
		/// <summary>
		/// Obtain the device colour.
		/// </summary>
		public Color DeviceColor
		{
			get
			{
				return GetColor();
			}
		}
		/// <summary>
		/// Obtain the cord cost.
		/// </summary>
		public double CordCost
		{
			get
			{
				return GetCordCost();
			}
		}

		#region Constructors
		public RMISSelector()
		{
			_ResPtrs = new List<ISResource>();
			_Index = 0;
			_XRID = "";
			_SelType = SelectorType.ISPAL_SIGTUBE;
			_Usage = 0;
			_Active = false;
		}
		public RMISSelector(int index)
			: this()
		{
			_Index = index;
		}
		/// <summary>
		/// This constructor is only used for unknown devices.
		/// </summary>
		public RMISSelector( int index, string xrid, SelectorType selType )
			: this()
		{
			_Index = index;
			_XRID = xrid;
			_SelType = selType;
		}
		public RMISSelector( int index, RMSelectorMgr mgr, string xrid ) 
			: this()
		{
			_Index = index;
			_Manager = mgr;

			SetByXRID( mgr, xrid );
		}
		#endregion

		#region Functional methods

		/// <summary>
		/// Check if the device resource id is available for the current design.
		/// </summary>
		/// <returns></returns>
		public bool IsAvailable(int i)
		{
			return IsAvailable(_ResPtrs[i]);
		}

		/// <summary>
		/// Check if the device resource id is available for the current design.
		/// </summary>
		/// <returns></returns>
		private bool IsAvailable(ISResource resource)
		{
			if (resource == null)
			{
				throw new ArgumentNullException("resource");
			}
			return !_Manager.Exclusions.Check(resource.GetRID(), "");
		}

		/// <summary>
		/// Get the cost of the current selector type.
		/// </summary>
		/// <param name="ilength">Index of the resource entry to use. If negative then use the default one.</param>
		/// <returns></returns>
		public double DeviceCost( int ilength )
		{
			if( ilength > -1 && ilength < _ResPtrs.Count )
			{
				return _ResPtrs[ilength].Cost;
			}

			// Use the default length.
			if( ilength == -1 )
			{
				return _ResPtrs[_ResPtrs.Count-1].Cost;
			}
			return 0.0;
		}

		/// <summary>
		/// True if empty.
		/// </summary>
		/// <returns></returns>
		public bool IsEmpty()
		{
			return !_Active;
		}

		/// <summary>
		/// Clear the pointer attributes.
		/// </summary>
		public void Clear()
		{
			_Active = false;
			_SelType = SelectorType.ISPAL_SIGTUBE;
		}

		/// <summary>
		/// Set the IS type, get resources and lengths from xrid.
		/// </summary>
		/// <param name="xrid"></param>
		public void SetByXRID( RMSelectorMgr mgr, string xrid )
		{
			if( string.IsNullOrEmpty(xrid) )
			{
				return;
			}
			
			_XRID = xrid;
			_ResPtrs.Clear();

			// A programmable code is rebuilt as "IS,<programmable id>,<delay number>,<mean>", so
			// the stored XRID carries the user's delay; a fourth comma field, when it parses as a
			// number, overrides the resource mean.
			if( xrid.IndexOf( ISResource.RID_PROGRAMMABLE ) > -1 )
			{
				_SelType = SelectorType.ISPAL_USERDEF;

				// The resource is dereferenced without a null check, so an unknown programmable
				// code throws here instead of returning as the other branches do.
				ISResource res = (ISResource)mgr.GetResource( xrid );
				_ResPtrs.Add( res );

				//add in delay time in seconds if supplied.
				string[] words = xrid.Split(',');
				double iMean;
				// Only the original xrid is split here, so a mean of 0.025 in the fourth field
				// sets the user mean to 0.025, and the _XRID rebuilt below carries it.
				if( words.Length > 3 && CalnozaUtils.TryParseDoubleAU(words[3], out iMean ) )
				{
					res.SetUserMean( iMean );
				}
				_XRID = "IS," + ISResource.RID_PROGRAMMABLE + "," + res.DelayNum + "," + System.Xml.XmlConvert.ToString( res.Mean1 );
            } 
			else if (xrid.IndexOf(ISResource.RID_INSTANTANEOUS) > -1)
			{
				// Instantaneous piror to version 6.
				_SelType = SelectorType.ISPAL_INSTANT;

				ISResource res = (ISResource)mgr.GetResource(xrid);
				_ResPtrs.Add(res);
			}
			else if (xrid.IndexOf(ISResource.RID_CORDPRIMED) > -1)
			{
				// Direct IS prior to version 6.
				_SelType = SelectorType.ISPAL_CORDINIT;

				ISResource res = (ISResource)mgr.GetResource(xrid);
				_ResPtrs.Add(res);
			}
			else if( xrid.IndexOf( @"\\" ) > -1 )
			{
				// Stock code is unique to these 2 resources
				_SelType = SelectorType.ISPAL_CORDDEL;     

				int parsePos = xrid.IndexOf(@"\\");
				if (parsePos == -1)
				{
					return;
				}

				string xrid1 = xrid.Substring(0, parsePos);
				string xrid2 = xrid.Substring(parsePos+2);

				ISResource res2= (ISResource)mgr.GetResource(xrid2);
				ISResource res1 = (ISResource)mgr.GetResource(xrid1);
				// If either half is unknown the method returns with the type already set to
				// CORDDEL but no resources and _Active unchanged, so the previous active state is
				// kept.
				if (res1 == null || res2 == null )
				{
					return;
				}
				_ResPtrs.Add( res2);
				_ResPtrs.Add( res1 );

            } else {
				
				// For confirm update check
				ISResource res = (ISResource)mgr.GetResource(xrid);
                // An unknown plain stock code leaves the list cleared and _Active unchanged, which
                // Verify reports as active with no resources when the selector was previously
                // active.
                if (res == null)
                {
					return;
                }

				if( res.TieType == TieType.TIE_PRIMER )
				{
					_SelType = SelectorType.ISPAL_WIRE;
				    _ResPtrs.Add(res);
                }
				else if( res.TieType == TieType.TIE_CORD )  
                {
					_SelType = SelectorType.ISPAL_CORD;
					_ResPtrs.Add( res );	// Only one resource with lengths.
				}
                else
                {
					
					// Want this to be a grouping leg of XRIDs so we can download.
					_XRID = ISResource.StripPackageInfo(xrid);

                    // Assign the correct selector type.
                    if ( res.TieType == TieType.TIE_SIGTUBE )
                    {
						_SelType = SelectorType.ISPAL_SIGTUBE;
                    }
                    else if (res.TieType == TieType.TIE_GOLDDET)
					{
						_SelType = SelectorType.ISPAL_GOLDDET;
					}
					else if (res.TieType == TieType.TIE_ELECTRIC )
                    {
						_SelType = SelectorType.ISPAL_ELECTRIC;
                    }
                    else if (res.TieType == TieType.TIE_EBS )
                    {
						_SelType = SelectorType.ISPAL_EBS;  // E-Soft programmable:
					}
					else if( res.TieType == TieType.TIE_WIRELESS )
                    {
						_SelType = SelectorType.ISPAL_WIRELESS;
                    }
					else if( res.TieType == TieType.TIE_OTHER)
                    {
						_SelType = SelectorType.ISPAL_OTHER;  // Pyrotechnic nonel.
					}
                    else
                    {
						// Most likely explosive or unknown device.
						throw new UnknownDeviceType( Galmevo.RMLibrary.Properties.StrResources.stUnkownTieType );
                    }

                    // Obtain any length resources.
                    mgr.GetISLengthResources(res, _ResPtrs);

                }//end else not unknown resource.

			}//end else not special resource.

			// Reached only when a branch completed; every early return leaves _Active as it was.
			_Active = true;

		}//end SetByXRID

		/// <summary>
		/// Check if the device resources have been updated - and refresh pointers.
		/// </summary>
		/// <param name="mgr"></param>
		public void UpdateResources(RMSelectorMgr mgr)
		{
			if( _ResPtrs.Count == 0 || !_Active )
			{
				return;		// No need.
			}

			// Composite codes keep their resources as built by SetByXRID, since re-deriving them
			// from the first resource alone would lose the second resource or the user mean.
			if (_XRID.IndexOf(ISResource.RID_PROGRAMMABLE) > -1 ||
				_XRID.IndexOf(ISResource.RID_INSTANTANEOUS) > -1 ||
				_XRID.IndexOf(ISResource.RID_CORDPRIMED) > -1 ||
				_XRID.IndexOf(@"\\") > -1)
			{
				// Already a complex XRID - no need to update.
			}
			else
			{
				// Update and recreate selectorType also. Shouldn't cause any problems?
				ISResource res = _ResPtrs[0];
				_ResPtrs.Clear();
				if (res.TieType == TieType.TIE_PRIMER)  // primer
				{
					_SelType = SelectorType.ISPAL_WIRE;
					_ResPtrs.Add(res);
				}
				else if (res.TieType == TieType.TIE_CORD)  // Cord
				{
					_SelType = SelectorType.ISPAL_CORD;
					_ResPtrs.Add(res);
				}
				else
				{
					// want this to be a grouping leg of XRIDs so we can download
					_XRID = ISResource.StripPackageInfo(_XRID);

					if (res.TieType == TieType.TIE_SIGTUBE)  // Tube
					{
						_SelType = SelectorType.ISPAL_SIGTUBE;
					}
					else if (res.TieType == TieType.TIE_GOLDDET)  // Gold det
					{
						_SelType = SelectorType.ISPAL_GOLDDET;
					}
					else if (res.TieType == TieType.TIE_ELECTRIC)  // Electric
					{
						_SelType = SelectorType.ISPAL_ELECTRIC;
					}
					else if (res.TieType == TieType.TIE_EBS)  // E-Tec
					{
						_SelType = SelectorType.ISPAL_EBS;
					}
					else if (res.TieType == TieType.TIE_WIRELESS)  // PEBS/Wireless
					{
						_SelType = SelectorType.ISPAL_WIRELESS;
					}
					else if (res.TieType == TieType.TIE_OTHER)  // Other
					{
						_SelType = SelectorType.ISPAL_OTHER;
					}
					else
					{
						// Most likely explosive or unknown.
						throw new UnknownDeviceType(Galmevo.RMLibrary.Properties.StrResources.stUnkownTieType);
					}

					mgr.GetISLengthResources(res, _ResPtrs);
				} 
			}
		}

		/// <summary>
		/// Get the best length of resource to match the time required.
		/// </summary>
		/// <param name="required"></param>
		/// <returns></returns>
		public int GetBestLength(double required)
		{
			// Swap out for the type of resources.
			if (SoldInLengths())
			{
				int i = 0;
				// Returns the first available entry whose length is at least the required length,
				// e.g. lengths 4, 6, 9 with 5 required gives index 1; -1 means nothing available
				// is long enough.
				while (i < _ResPtrs.Count && (required > _ResPtrs[i].UnitLength || !IsAvailable(i)))
				{
					i++;
				}
				if (i < _ResPtrs.Count)
				{
					return i;
				}
				return -1;
			}
			else
			{
				// Devices not sold in lengths always use entry 0.
				return 0;
			}
		}//end of GetBestLength

		/// <summary>
		/// Get the length of the resources being used.
		/// </summary>
		/// <param name="inx"></param>
		/// <returns></returns>
		public double GetLengthUsed(int inx )
		{
			// A negative index means the default: the longest available entry, searched from the
			// end; if none is available entry 0 is used anyway, and an empty list throws.
			if (inx < 0)
			{
				// Locate the first available default length
				int i = _ResPtrs.Count-1;
				while (!IsAvailable(i) && i > 0)
				{
					i--;
				}
				return _ResPtrs[i].UnitLength;
			}
			else if (inx < _ResPtrs.Count)
			{
				return _ResPtrs[inx].UnitLength;
			}
			else
			{
				//Shouldn't happen..., fire back some defaults
				return 100.0;
			}
		}

		/// <summary>
		/// Get the resource being used.
		/// </summary>
		/// <param name="inx"></param>
		/// <returns></returns>
		public ISResource GetResourceUsed(int inx)
		{
			if (inx < 0)
			{
				// Locate the first available default length
				int i = _ResPtrs.Count - 1;
				while (!IsAvailable(i) && i > 0)
				{
					i--;
				}
				return _ResPtrs[i];
			}
			else if (inx < _ResPtrs.Count)
			{
				return _ResPtrs[inx];
			}
			else
			{
				//Shouldn't happen..., fire back some defaults
				return _ResPtrs[0];
			}
		}

		/// <summary>
		/// Get the longest resource.
		/// </summary>
		/// <returns></returns>
		public int LongestAvailable()
		{
			// Swap out for the type of resources.
			if (SoldInLengths())
			{
				int i = _ResPtrs.Count - 1;
				while (i >= 0 && !IsAvailable(i))
				{
					i--;
				}

				// With nothing available 0 is returned, which callers cannot tell apart from a
				// genuine first entry.
				if( i < 0 )
				{
					return 0;
				}

				return i;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Check if there are lengths configured for the selector.
		/// </summary>
		/// <returns></returns>
		public bool HasLengths()
		{
			// True only when some available entry has a positive length.
			bool b = SoldInLengths() &&  _ResPtrs.Where( x => x.UnitLength > 0.0 ).Where( x => IsAvailable( x ) ).Any();
			return b;
		}

		/// <summary>
		/// Gets the available lengths for the resource.
		/// </summary>
		/// <returns>Lengths in Units as a comma separated list.</returns>
		public string AvailableLengths()
		{
			string s = "";
			if (SoldInLengths())
			{
				// Swap out for the type of resources.
				bool first = true;
				for (int i = 0; i < _ResPtrs.Count; i++)
				{
					if( IsAvailable( i ) )
                    {
						if( !first )
                        {
							s += ", ";
                        }
						// Lengths are shown to one decimal place in the user's length units.
						s += QuateLio.UnitsMgr.DisplayStrWithUnits(_ResPtrs[i].UnitLength, QuateLio.UnitType.LENGTH, "F1");
						first = false;
                    }
				}
			}
			return s;
		}

		/// <summary>
		///  Explosives weight only..
		/// </summary>
		/// <returns></returns>
		public double ExplWieght()
		{
			if (SoldInLengths() && _ResPtrs.Count > 0)
			{
				// ExpWt is divided by 1000, e.g. 500 becomes 0.5; for CORDDEL the delay resource
				// at index 1 supplies it, and user-defined devices use a fixed 0.001.
				return _ResPtrs[0].ExpWt / 1000.0;
			}
			else if( _SelType == SelectorType.ISPAL_CORDDEL && _ResPtrs.Count > 1 )
			{
				return _ResPtrs[1].ExpWt / 1000.0;
			}
			else if (_SelType == SelectorType.ISPAL_USERDEF)
			{
				return 0.001;
			}
			return 0.0;
		}

        /// <summary>
		/// Check if the item type has length.
		/// </summary>
		/// <returns></returns>
		public bool SoldInLengths()
		{
			return _SelType == SelectorType.ISPAL_SIGTUBE
				|| _SelType == SelectorType.ISPAL_GOLDDET 
				|| _SelType == SelectorType.ISPAL_ELECTRIC
				|| _SelType == SelectorType.ISPAL_EBS;
		}

		/// <summary>
		/// Check if the item type has length.
		/// </summary>
		/// <returns></returns>
		public bool SoldByLength()
		{
			return _SelType == SelectorType.ISPAL_WIRE || _SelType == SelectorType.ISPAL_CORD;
		}

		/// <summary>
		/// True if the selector type is EBS, or PEBS.
		/// </summary>
		public bool IsEBS()
		{
			return _SelType == SelectorType.ISPAL_EBS || 
				   _SelType == SelectorType.ISPAL_WIRELESS;
		}

		/// <summary>
		/// True if the selector type is PEBS/Wireless.
		/// </summary>
		public bool IsWireless()
		{
			return _SelType == SelectorType.ISPAL_WIRELESS;
		}

		/// <summary>
		/// Check if the resource is a direct initiated cord.
		/// </summary>
		/// <returns></returns>
		public bool IsCordInit()
		{
			return _SelType == SelectorType.ISPAL_CORDINIT;
		}

		/// <summary>
		/// Check if the resource is cord.
		/// </summary>
		/// <returns></returns>
		public bool IsAnyCord()
		{
			return _SelType == SelectorType.ISPAL_CORDINIT || _SelType == SelectorType.ISPAL_CORD 
				|| _SelType == SelectorType.ISPAL_CORDDEL;
		}

		/// <summary>
		/// Check if the resource is primer.
		/// </summary>
		/// <returns></returns>
		public bool IsWire()
		{
			return _SelType == SelectorType.ISPAL_WIRE;
		}

		/// <summary>
		/// Check if the resource is for programmable ES devices.
		/// </summary>
		/// <returns></returns>
		public bool IsProgramable()
		{
			return _SelType == SelectorType.ISPAL_EBS || 
				   _SelType == SelectorType.ISPAL_WIRELESS || 
				   _SelType == SelectorType.ISPAL_USERDEF;
		}

		/// <summary>
		/// Check if the resource uses gold det detonator.
		/// </summary>
		/// <returns></returns>
		public bool IsGoldDet()
		{
			return _SelType == SelectorType.ISPAL_GOLDDET;
		}

		/// <summary>
		/// Check if the resource is Pyrotechnic.
		/// </summary>
		/// <returns></returns>
		public bool IsPyrotechnic()
		{
			return _SelType == SelectorType.ISPAL_SIGTUBE || _SelType == SelectorType.ISPAL_GOLDDET;
		}

		/// <summary>
		/// Check if the resource has a timing delay that should be stored in the BLIS record.
		/// </summary>
		/// <returns></returns>
		public bool HasDelay()
		{
			return _SelType == SelectorType.ISPAL_SIGTUBE
				|| _SelType == SelectorType.ISPAL_GOLDDET
				|| _SelType == SelectorType.ISPAL_ELECTRIC
				|| _SelType == SelectorType.ISPAL_EBS
				|| _SelType == SelectorType.ISPAL_WIRELESS
				|| _SelType == SelectorType.ISPAL_CORDDEL
				|| _SelType == SelectorType.ISPAL_INSTANT
				|| _SelType == SelectorType.ISPAL_USERDEF;
		}

		/// <summary>
		/// Sets a new manager. For migrating IS selector offline.
		/// </summary>
		/// <param name="manager"></param>
		public void SetNewManager(RMSelectorMgr manager)
		{
			_Manager = manager;
		}
		#endregion

		/// <summary>
		/// Verify the data.
		/// </summary>
		/// <param name="messages"></param>
		/// <returns></returns>
		public bool Verify( List< string > messages )
		{
			bool valid = true;

			if( _Active && string.IsNullOrEmpty( _XRID ) )
			{
				valid = false;
				messages.Add( string.Format( "Selector {0} has missing XRID", _Index ) );
			}

			if( _Active && _ResPtrs.Count == 0 )
			{
				valid = false;
				messages.Add( string.Format( "Selector {0} {1} is active but has no resources", _Index, _XRID ) );
			}

			if( _Manager == null )
			{
				valid = false;
				messages.Add( string.Format( "Selector {0} {1} has null manager", _Index, _XRID ) );
			}

			return valid;
		}

		#region IXmlSerializable

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			XmlExtendedReader xr = reader as XmlExtendedReader;

			_Index = xr.ReadInt("Index");
			_XRID = xr.ReadString("XRID");
			_SelType = ( SelectorType )xr.ReadEnum( "SelType", typeof( SelectorType ) );
			xr.ReadList("Resources", _ResPtrs);
			_Manager = (RMSelectorMgr)xr.ReadObjectValue("Manager");

			//assume reference count 0 to begin with
			_Usage = 0;
			// References are counted once on load, through IncResourceRefs.
			IncResourceRefs();
			// Files without an Active value treat the selector as active when it has resources.
			_Active = xr.ReadBool("Active", _ResPtrs.Count > 0 );
		}

		public void WriteXml(XmlWriter writer)
		{
			XmlExtendedWriter xw = writer as XmlExtendedWriter;

			xw.WriteValue("Index", _Index);
			xw.WriteValue("XRID", _XRID);
			xw.WriteValue("SelType", _SelType);
			xw.WriteListRef("Resources", _ResPtrs);
			xw.WriteObjectRef("Manager", _Manager);
			xw.WriteValue("Active", _Active);
		}
		#endregion

		/// <summary>
		/// Prints this RMISSelector as as string.
		/// </summary>
		public override string ToString()
		{
			return $"{GetType().Name.ToString()}[{_Index}] {_XRID} count {_ResPtrs.Count} active {_Active}";
		}

		/// <summary>
		/// Compare a selector against this selector by stock code.
		/// </summary>
		/// <param name="obj">Selector to compare.</param>
		/// <returns>int to indicate comparison.</returns>
		public int CompareTo(object obj)
		{
			if (obj is RMISSelector selector)
			{
				// Package information is ignored, so length variants of one device compare equal.
				string thisXrid = ISResource.StripPackageInfo(this.XRID);
				string objXrid = ISResource.StripPackageInfo(selector.XRID);
				return thisXrid.CompareTo(objXrid);
			}
			else
			{
				// Anything that is not a selector sorts before this one.
				return 1; // Not a valid comparison
			}
		}

		private void IncResourceRefs()
		{
			foreach (BaseResource res in _ResPtrs)
				res.AddRef();
		}
		public ISResource GetFirstResource()
        {
			return _ResPtrs[0];
        }
		public ISResource GetSecondResource()
		{
			if (_ResPtrs.Count <= 1)
				return null;

			return _ResPtrs[1];
		}
		private ISResource GetCordResource()
        {
			return _ResPtrs[0];
        }
		private ISResource GetDelayResource()
		{
			if (_SelType == SelectorType.ISPAL_SIGTUBE 
				|| _SelType == SelectorType.ISPAL_GOLDDET 
				|| _SelType == SelectorType.ISPAL_ELECTRIC
				|| _SelType == SelectorType.ISPAL_EBS 
				|| _SelType == SelectorType.ISPAL_WIRELESS)
			{
				return _ResPtrs[0];
			}
			else if( _SelType == SelectorType.ISPAL_CORDDEL)
            {
				return _ResPtrs[1]; 
            }
            else
            {
				return _ResPtrs[0];
            }
        }
		private ISResource GetCordDelayResource()
		{
			return _ResPtrs[1];
		}
		private double GetNomDelay()
		{
			if (_SelType == SelectorType.ISPAL_INSTANT)
			{
				return 0.0;
			}
			else if( _SelType == SelectorType.ISPAL_EBS || _SelType == SelectorType.ISPAL_WIRELESS)
			{
				return -1;
			}
			else if (_SelType == SelectorType.ISPAL_CORDDEL)
			{
				return GetCordDelayResource().Nom1;
			}
			else if( _ResPtrs.Count > 0 )
			{
				return _ResPtrs[0].Nom1;
			}
			else
			{
				return 0.0;
			}
		}
		private double GetMeanDelay()
		{
			if (_SelType == SelectorType.ISPAL_INSTANT)
			{
				return 0.0;
			}
			else if( _SelType == SelectorType.ISPAL_EBS || _SelType == SelectorType.ISPAL_WIRELESS)
			{
				return -1;
			}
			else if (_SelType == SelectorType.ISPAL_CORDDEL)
			{
				// For CORDDEL the mean is the delay resource's nominal value, not its Mean1.
				return GetCordDelayResource().Nom1;
			}
			else if( _ResPtrs.Count > 0 )
			{
				return _ResPtrs[0].Mean1;
			}
			else
			{
				return 0.0;
			}
		}
		private double GetVariance()
		{
			if (_SelType == SelectorType.ISPAL_INSTANT)
			{
				return 0.0;
			}
			else if( _SelType == SelectorType.ISPAL_EBS || _SelType == SelectorType.ISPAL_WIRELESS)
			{
				return -1;
			}
			else if (_SelType == SelectorType.ISPAL_CORDDEL)
			{
				double var = GetCordDelayResource().Std1;
				// Variance is the square of Std1, e.g. a standard deviation of 2.0 gives 4.0.
				return var * var;
			}
			else if( _ResPtrs.Count > 0 )
			{
				double var = _ResPtrs[0].Std1;
				return var * var;
			}
			else
			{
				return 0.0;
			}
		}
		private double GetPropagationDelay()
		{
			if (_SelType == SelectorType.ISPAL_INSTANT)
			{
				return 0.0;
			}
			else if( _SelType == SelectorType.ISPAL_EBS || _SelType == SelectorType.ISPAL_WIRELESS)
			{
				return 0.0;
			}
			else if (_SelType == SelectorType.ISPAL_CORDDEL)
			{
				return GetCordDelayResource().PropDel;
			}
			else if( _ResPtrs.Count > 0 )
			{
				return _ResPtrs[0].PropDel;
			}
			else
			{
				return 0.0;
			}
		}
		private double GetPropagationCV()
		{
			if (_SelType == SelectorType.ISPAL_INSTANT)
			{
				return 0.0;
			}
			else if( _SelType == SelectorType.ISPAL_EBS || _SelType == SelectorType.ISPAL_WIRELESS)
			{
				return 0.0;
			}
			else if (_SelType == SelectorType.ISPAL_CORDDEL)
			{
				return GetCordDelayResource().PropCV;
			}
			else if( _ResPtrs.Count > 0 )
			{
				return _ResPtrs[0].PropCV;
			}
			else
			{
				return 0.0;
			}
		}
		private double GetCompensationLength()
		{
			// Only pyrotechnic tube devices have a compensation length.
			if (_SelType != SelectorType.ISPAL_SIGTUBE 
				&& _SelType != SelectorType.ISPAL_GOLDDET)
			{
				return 0.0;
			}
			if( _ResPtrs.Count > 0  )
			{
				return _ResPtrs[0].CompLength;
			}
			else
			{
				return 0.0;
			}
		}
		private string GetDelayNum()
        {
			if( IsEmpty() )
            {
				return "";
            }
			else if( _SelType == SelectorType.ISPAL_CORDDEL )
            {
				return GetCordDelayResource().DelayNum;
            }
			else
			{
				return _ResPtrs[0].DelayNum;
			}
        }
		private string GetAbbrev()
        {
            if( IsEmpty() )
            {
				return Galmevo.RMLibrary.Properties.StrResources.stNotInUse;
            }
			else if (_SelType == SelectorType.ISPAL_CORDDEL)
			{
				// Displayed as cord abbreviation/delay abbreviation, with " #" and the delay
				// number added when one is present.
				string str = GetCordResource().Abbrev + "/" + GetCordDelayResource().Abbrev;
				if (GetCordDelayResource().DelayNum != "")
				{
					str += " #" + GetCordDelayResource().DelayNum;
				}
				return str;
			}
			else if (_SelType == SelectorType.ISPAL_CORDINIT)
			{
				return Galmevo.RMLibrary.Properties.StrResources.stDirectInit;
			}
			else if (_SelType == SelectorType.ISPAL_USERDEF || _SelType == SelectorType.ISPAL_INSTANT || _SelType == SelectorType.ISPAL_WIRELESS)
			{
				return _ResPtrs[0].Abbrev;
			}
			else
			{
				string str = _ResPtrs[0].Abbrev;
				if (_ResPtrs[0].DelayNum != "")
				{
					str += " #" + _ResPtrs[0].DelayNum;
				}
				return str;
            }
        }
		private Color GetColor()
        {
			if( IsEmpty() )
            {
				return Color.Black;
            }
			else if( _SelType == SelectorType.ISPAL_CORDDEL && _ResPtrs.Count > 1 )
            {
				return _ResPtrs[1].BlockColor;
            }
			return _ResPtrs[0].BlockColor;
        }
		private double GetCordCost()
        {
			if (_SelType == SelectorType.ISPAL_CORD || _SelType == SelectorType.ISPAL_CORDDEL )
			{
				return CordResource.Cost;
			}
			return 0.0;
        }
		/// <summary>
		/// Sets the selector type to wireless when the first resource is a wireless device.
		/// </summary>
		public void CheckWirelessResources()
		{
			if (_ResPtrs.Count > 0 && (_ResPtrs[0].TieType == TieType.TIE_WIRELESS))
			{
				_SelType = SelectorType.ISPAL_WIRELESS;
			}
		}
		#region Undo Operations
		/// <summary>
		/// Adds a reference to the specified RMISSelector object.
		/// </summary>
		/// <param name="selector"></param>
		public static void AddRef(RMISSelector selector)
		{
			if (selector != null) selector._Usage++;
		}
		#endregion

		#region IUndoObject Members
		public IList Collection
		{
			get
			{
				return null;
			}
		}
		/// <summary>
		/// Assign data from the specified object.
		/// </summary>
		/// <param name="anObj">Object with data</param>
		/// <param name="assignType">Uses hooks in undo to perform copy of detonators.</param>
		public void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
		{
			RMISSelector rsObj = anObj as RMISSelector;

			if (rsObj == null)
				throw new Exception("RMISSelector.AssignData anObj is not a RMISSelector");

			_Index = rsObj.Index;
			_XRID = rsObj._XRID;
			_SelType = rsObj._SelType;
			// The resource list is copied rather than shared, so the undo copy is not affected by
			// later changes to this list; _Usage and _Manager are not copied.
			CalnozaUtils.CopyList(this._ResPtrs, rsObj._ResPtrs);
			_Active = rsObj._Active;
		}
		public object Clone()
		{
			RMISSelector cloneObj = new RMISSelector();
			cloneObj.AssignData(this, QuateLio.UndoManager.AssignDataType.Normal );
			return cloneObj;
		}
		public void Link()
		{
		}
		public void Unlink()
		{
		}
		public void MarkEdit()
		{
		}
		/// <summary>
		/// Any undo or redo of a selector sends a change notification so the UI can refresh.
		/// </summary>
		public void Invalidate( QuateLio.UndoOperation.UndoOperationType utype)
		{
			// Inform UI of an IS selector change.
			Calnoza.WinForms.NotificationMgr.SendNotification(new Notify_SelectorChg());
		}
		public int UndoSize()
		{
			return 1;
		}
		#endregion
	}
	#region CosmosSurfaceSelectorComparer

	/// <summary>
	/// Check if a selector is the same.
	/// </summary>
	public class CosmosSurfaceSelectorComparer : RMISSelector, IEqualityComparer<RMISSelector>
	{
		public bool Equals(RMISSelector x, RMISSelector y)
		{
			if (x == null)
			{
				return false;
			}
			if (y == null)
			{
				return false;
			}
			if (x.ItemType != y.ItemType)
			{
				return false;
			}
			if (x.Count != y.Count)
			{
				return false;
			}
			// Cord-with-delay selectors match on cord and delay Cosmos ids, and a missing delay on
			// either side counts as a match.
			if (x.ItemType == SelectorType.ISPAL_CORDDEL)
			{
				ISResource cord1 = x.GetFirstResource();
				ISResource cord2 = y.GetFirstResource();
				if (cord1.CosmosID != cord2.CosmosID || cord1.CosmosVariantID != cord2.CosmosVariantID)
				{
					return false;
				}
				ISResource delay1 = x.GetSecondResource();
				ISResource delay2 = y.GetSecondResource();
				if (delay1 == null || delay2 == null )
				{
					// A missing delay is treated as the same.
					return true;
				}
				if (delay1.CosmosID == delay2.CosmosID && delay1.CosmosVariantID == delay2.CosmosVariantID)
				{
					return true;
				}
			}
			else
			{
				for (int i=0; i < x.Count; i++)
				{
					if (x.Resources[i].CosmosID != y.Resources[i].CosmosID || x.Resources[i].CosmosVariantID != y.Resources[i].CosmosVariantID)
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// The cord-with-delay hash mixes ids with factors 17 and 23, so equal cords and delays
		/// hash alike; the other branch iterates this instance's own resources, not those of obj.
		/// </summary>
		public  int GetHashCode(RMISSelector obj)
		{
			if (obj.ItemType == SelectorType.ISPAL_CORDDEL)
			{
				ISResource cord = obj.GetFirstResource();
				int code = 17;
				code = code * 23 + cord.CosmosID.GetHashCode();
				code = code * 23 + cord.CosmosVariantID.GetHashCode();
				ISResource delay = obj.GetSecondResource();
				if (delay != null)
				{
					code = code * 23 + delay.CosmosID.GetHashCode();
					code = code * 23 + delay.CosmosVariantID.GetHashCode();
				}
				return code;
			}
			else
			{
				int code = 17;
				foreach (ISResource res in this.Resources)
				{
					if (res.CosmosID != null)
					{
						code = code * 23 + res.CosmosID.GetHashCode();
					}
					if (res.CosmosVariantID != null)
					{
						code = code * 23 + res.CosmosVariantID.GetHashCode();
					}
				}
				return code;
			}
		}
	}
	#endregion
	/// <summary>
	/// This class encapsulates the Notification message for a RMLibrary Settings change
	/// </summary>
	public class RMLibrarySettingsChange : Calnoza.WinForms.NotificationMessage
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public RMLibrarySettingsChange()
		{
		}
	}
}
