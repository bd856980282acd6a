/*
 * Builds sorted pick lists of drills, initiation systems, explosives, extras or wireless DRX units
 * from the resources in an RMResourceMgr plus rows returned by RMLibraryMgr.GetDataInterface().
 * GetPickList picks one branch from the qualifier bit flags and filters entries with ISMatch or
 * ExplMatch. It labels them with the Format helpers, most of which append the resource's source
 * when it differs from the manager's, then sorts by name. The constructor registers with
 * NotificationMgr and Dispose unregisters, and settings or units notifications route to
 * InvalidateLists.
 */
using System;
using System.Collections.Generic;
using Calnoza.Utils;
using Calnoza.WinForms;
using Galmevo.RMLibrary.Classes;
using Galmevo.RMLibrary.Properties;
using QuateLio;


namespace Galmevo.RMLibrary
{
	public class RMPickListMgr : INotifyObserver, IDisposable
	{

		// Methods for determining data types

		public static int GetExplosives = 0x1;
		public static int GetBackFill = 0x2;
		public static int GetPrimers = 0x4;
		public static int GetDrills = 0x8;     // Drill
		public static int GetCpexOnly = 0x10;

		public static int GetExtras = 0x20;

		public static int GetSigDets = 0x40;
		public static int GetElectrics = 0x80;
		public static int GetDetCords = 0x100;
		public static int GetWires = 0x200;
		public static int GetCordTies = 0x400;
		public static int GetCordEnds = 0x800;
		public static int GetEBS = 0x1000;
		public static int GetSpecialIS = 0x2000;
		public static int GetGoldets = 0x4000;

		public static int GetNoCords = 0x8000;   // No cords
		public static int GetOther = 0x1000000;   // Other


		/// <summary>
		/// GetAnyPyro leaves out GetEBS while GetAnyIS includes it; both are tested as "any of
		/// these bits" through Contains.
		/// </summary>
		public static int GetAnyPyro = GetSigDets | GetWires | GetElectrics |
																   GetDetCords | GetCordTies | GetCordEnds |
																   GetSpecialIS | GetGoldets;
		public static int GetAnyIS = GetSigDets | GetWires | GetElectrics | GetDetCords |
																		GetCordTies | GetCordEnds | GetEBS | GetSpecialIS | GetGoldets;
		public static int GetAnyExpl = GetExplosives | GetBackFill | GetPrimers;

		// Additional filtering switches:

		public static int GetInhole = 0x10000;
		public static int GetNoPackages = 0x20000; // No package extensions
		public static int GetNoGoldDets = 0x40000;
		public static int GetNoCordTies = 0x80000; // Cord ties and cord ends
		public static int GetIncludePackaged = 0x100000; // show Packaged - used for stemming
		public static int GetWetProduct = 0x200000; // show wet Pump products
		public static int GetNoStemming = 0x400000; // hide stemming products
		public static int GetDryProduct = 0x800000; // show dry products

		public static int GetCosmosOnly = 0x2000000; // appear in Cosmos

		private RMResourceMgr _ResMgr;
		public RMResourceMgr ResourceMgr { get { return _ResMgr; } }

		public RMPickListMgr(RMResourceMgr resMgr)
		{
			_ResMgr = resMgr;
			NotificationMgr.RegisterObserver(this);
		}

		public PickList GetPickList(int qualifiers, bool isWireless = false, bool isDragon = false)
		{
			// With no resource manager the result is null, not an empty list.
			if (_ResMgr == null) return null;

			PickList pl = new PickList();

			string rid;
			if (Contains(qualifiers, GetDrills))
			{
				foreach (BaseResource res in _ResMgr)
				{
					rid = res.GetRID();
					if (res.ResType == "DRLL")
					{
						pl.AddItem(FormatDrillName((DrillResource)res), rid, "", "");
					}
				}

				// Data-interface drills are added only when the manager doesn't already hold the
				// RID and Exclusions.Check is false for it.
				List<DrillResource> drillList = RMLibraryMgr.GetDataInterface().GetDrillPickListData(_ResMgr.Source);
				if (drillList != null)
				{
					foreach (DrillResource res in drillList)
					{
						rid = res.GetRID();
						if (!_ResMgr.ContainsRID(rid) && !_ResMgr.Exclusions.Check(rid, ""))
						{
							pl.AddItem(FormatDrillName(res), rid, "", "");
						}
					}
				}
			}
			else if (Contains(qualifiers, GetAnyIS))
			{
				string data = "";
				Dictionary<string, string> ridDone = new Dictionary<string, string>();

				// Collects det-cord resources keyed by RID, only when cord ties or cord ends are
				// requested and GetNoCords is clear; each cord-tie entry below is paired with
				// every cord gathered here. Manager cords come first, and only data-interface
				// cords are checked against Exclusions.
				Dictionary<string, ISResource> cordEnds = new Dictionary<string, ISResource>();
				foreach (BaseResource res in _ResMgr)
				{
					if (!Contains(qualifiers, GetNoCords))
					{
						if (Contains(qualifiers, GetCordTies) || Contains(qualifiers, GetCordEnds))
						{
							if (res is ISResource && ((res as ISResource).TieType == (int)ISTieType.DETCORD))
							{
								if (!cordEnds.ContainsKey(res.GetRID()))
								{
									cordEnds.Add(res.GetRID(), res as ISResource);
								}
							}
						}
					}
				}

				List<ISResource> list = RMLibraryMgr.GetDataInterface().GetISPickListData(_ResMgr.Source);
				if (list != null)
				{
					foreach (ISResource res in list)
					{
						if (!Contains(qualifiers, GetNoCords))
						{
							if (Contains(qualifiers, GetCordTies) || Contains(qualifiers, GetCordEnds))
							{
								// Check for duplicates RID
								if ((res != null && res.TieType == (int)ISTieType.DETCORD) &&
									  !cordEnds.ContainsKey(res.GetRID()) && !_ResMgr.Exclusions.Check(res.GetRID(), ""))
								{
									cordEnds.Add(res.GetRID(), res);
								}
							}
						}
					}
				}

				// Manager resources are processed before data-interface ones, so when both hold an
				// RID the manager's entry is the one kept through ridDone.
				foreach (BaseResource res in _ResMgr)
				{
					if (res is ISResource && ISMatch(res as ISResource, qualifiers))
					{
						// With GetNoPackages, resources sold in lengths are keyed by
						// StripPackageInfo's result, so entries whose stripped RIDs coincide give
						// a single item.
						if (Contains(qualifiers, GetNoPackages) && (res as ISResource).SoldInLengths())
						{
							rid = ISResource.StripPackageInfo(res.GetRID());
						}
						else
						{
							rid = res.GetRID();
						}

						if (!ridDone.ContainsKey(rid))
						{
							bool isCordTie = !Contains(qualifiers, GetNoCords) &&
								((res as ISResource).TieType == (int)ISTieType.CORDTIE ||
								 (res as ISResource).TieType == (int)ISTieType.CORDEND);
							if (isCordTie)
							{
								if (!Contains(qualifiers, GetNoCordTies))
								{
									// One tie and two det cords give two entries; each RID joins
									// the tie's full RID and the cord's RID with two literal
									// backslashes, and the data keeps the resource's '|' fields
									// except the first, which becomes "tie name cord name". With
									// no cords collected nothing is added, yet the RID is still
									// marked done.
									foreach (KeyValuePair<string, ISResource> p in cordEnds)
									{
										string data2;
										data = res.GetResourceData();
										string[] strData = data.Split('|');
										strData[0] = res.Name + " " + p.Value.Name;
										data2 = CalnozaUtils.MakeListStr(strData, "|");
										pl.AddItem(FormatISCordTie(res as ISResource, p.Value),
													  res.GetRID() + @"\\" + p.Value.GetRID(),
													  data2,
													  (res as ISResource).EbsFamily.ToString());
									}
								}
							}
							else
							{
								data = res.GetResourceData();
								pl.AddItem(FormatISName(res as ISResource, qualifiers), rid,
											  data, (res as ISResource).EbsFamily.ToString());
							}
							// Marking the RID here skips later duplicates from either source,
							// including other cord ties.
							ridDone.Add(rid, rid);
						}
					}
				}
				if (list != null)
				{
					foreach (ISResource res in list)
					{
						// Data-interface rows must also pass Exclusions; they are then handled
						// exactly like the manager's.
						if (ISMatch(res, qualifiers) && !_ResMgr.Exclusions.Check(res.GetRID(), ""))
						{
							if (Contains(qualifiers, GetNoPackages) && res.SoldInLengths())
							{
								rid = ISResource.StripPackageInfo(res.GetRID());
							}
							else
							{
								rid = res.GetRID();
							}

							if (!ridDone.ContainsKey(rid))
							{
								bool isCordTie = !Contains(qualifiers, GetNoCords) &&
									(res.TieType == (int)ISTieType.CORDTIE ||
									 res.TieType == (int)ISTieType.CORDEND);
								if (isCordTie)
								{
									if (!Contains(qualifiers, GetNoCordTies))
									{
										foreach (KeyValuePair<string, ISResource> p in cordEnds)
										{
											string data2;
											data = res.GetResourceData();
											string[] strData = data.Split('|');
											strData[0] = res.Name + " " + p.Value.Name;
											data2 = CalnozaUtils.MakeListStr(strData, "|");
											pl.AddItem(FormatISCordTie(res, p.Value), res.GetRID() + @"\\" + p.Value.GetRID(), data2, res.EbsFamily.ToString());
										}
									}
								}
								else
								{
									data = res.GetResourceData();
									pl.AddItem(FormatISName(res, qualifiers), rid, data, res.EbsFamily.ToString());
								}
								ridDone.Add(rid, rid);
							}
						}
					}
				}

				// GetInhole adds a direct-initiation entry under "IS," + RID_CORDPRIMED unless
				// that RID was already listed.
				if (Contains(qualifiers, GetInhole) && !ridDone.ContainsKey("IS," + ISResource.RID_CORDPRIMED))
				{
					pl.AddItem(StrResources.stDirectInit, "IS," + ISResource.RID_CORDPRIMED,
						StrResources.stCordPrimed + "|" + ISResource.RID_CORDPRIMED + "||9|0|false", "");
				}

				// Removal runs after every addition, so it covers both sources and the in-hole
				// entry; the subtype compared is the EbsFamily name stored by AddItem.
				if (!isWireless)
				{
					// If not Wireless, remove all resources that are Wireless specific
					pl.Items.RemoveAll(x => WirelessResources.IsWirelessInitiator(x.Name) ||
										   x.SubType == EBSFamily.WebGen100.ToString() || x.SubType == EBSFamily.WebGen200.ToString());
				}
				if (!isDragon)
					pl.Items.RemoveAll(x => x.SubType == EBSFamily.DragonDet.ToString());

			}
			else if (Contains(qualifiers, GetAnyExpl))
			{
				foreach (BaseResource res in _ResMgr)
				{
					rid = res.GetRID();
					if ((res is ExplResource) && ExplMatch(res as ExplResource, qualifiers))
					{
						// GetCosmosOnly drops explosives that have no CosmosID, in both loops.
						if (Contains(qualifiers, GetCosmosOnly))
						{
							if (!res.CosmosID.HasValue)
								continue;
						}
						pl.AddItem(FormatExplName(res as ExplResource, qualifiers), rid, "", (res as ExplResource).EbsFamily.ToString());
					}
				}

				List<ExplResource> sdList = RMLibraryMgr.GetDataInterface().GetExplPickListData(_ResMgr.Source);
				if (sdList != null)
				{
					foreach (ExplResource res in sdList)
					{
						rid = res.GetRID();
						// Exclusions.Check gets the resource's NewGroup here instead of an empty
						// string.
						if (!_ResMgr.ContainsRID(rid) && ExplMatch(res, qualifiers) &&
							 !_ResMgr.Exclusions.Check(rid, res.NewGroup))
						{
							if (Contains(qualifiers, GetCosmosOnly))
							{
								if (!res.CosmosID.HasValue)
									continue;
							}
							pl.AddItem(FormatExplName(res, qualifiers), rid, "", res.EbsFamily.ToString());
						}
					}
				}

				if (!isWireless)
				{
					// Remove all Wireless specific resources if not Wireless
					pl.Items.RemoveAll(x => WirelessResources.IsWirelessBooster(x.Name)
										|| x.SubType == EBSFamily.WebGen100.ToString() || x.SubType == EBSFamily.WebGen200.ToString());
				}
			}
			else if (Contains(qualifiers, GetExtras))
			{
				// Extras are not filtered by qualifiers: every ExtraResource the manager holds is
				// listed.
				foreach (BaseResource res in _ResMgr)
				{
					rid = res.GetRID();
					if ((res is ExtraResource))
					{
						pl.AddItem(FormatExtraName(res as ExtraResource), rid, "", "");
					}
				}

				List<ExtraResource> list = RMLibraryMgr.GetDataInterface().GetExtraPickListData(_ResMgr.Source);
				if (list != null)
				{
					foreach (ExtraResource res in list)
					{
						rid = res.GetRID();
						if (!_ResMgr.ContainsRID(rid) && !_ResMgr.Exclusions.Check(rid, ""))
						{
							pl.AddItem(FormatExtraName(res), rid, "", "");
						}
					}
				}
			}
			else if (Contains(qualifiers, GetOther))
			{
				// Only wireless requests get entries; otherwise an empty list is returned.
				// Duplicates are skipped with pl.ContainsRID, and GetDrxListData is called without
				// the source.
				if (isWireless)
				{
					foreach (BaseResource res in _ResMgr)
					{
						if (res is ISResource && (res as ISResource).TieType == (int)ISTieType.DRX_WIRELESS)
						{
							rid = res.GetRID();
							if (!pl.ContainsRID(rid))
							{
								pl.AddItem(res.Name, rid, "", (res as ISResource).EbsFamily.ToString());
							}
						}
					}

					List<ISResource> Drxlist = RMLibraryMgr.GetDataInterface().GetDrxListData();
					if (Drxlist != null)
					{
						foreach (ISResource res in Drxlist)
						{
							rid = res.GetRID();
							if (!_ResMgr.ContainsRID(rid) && !_ResMgr.Exclusions.Check(rid, "") && !pl.ContainsRID(rid))
							{
								pl.AddItem(res.Name, rid, "", res.EbsFamily.ToString());
							}

						}
					}
				}
			}
			else
			{
				// Reached when no primary bit is set.
				throw new ArgumentException("Internal Error: Invalid pick list primary qualifier");
			}
			pl.Sort();
			return pl;
		}

		/// <summary>
		/// GetPickList builds a new list on each call and nothing is cached in this class, so this
		/// returns at once.
		/// </summary>
		public void InvalidateLists()
		{
			return;
		}

		/// <summary>
		/// True when any bit of test is set: qualifiers 0x40|0x10000 tested against GetAnyIS gives
		/// 0x40, so true.
		/// </summary>
		private bool Contains(int qualifiers, int test)
		{
			return ((qualifiers & test) != 0);
		}

		private string CheckAppendSource(string name, string rid)
		{
			// ridBits[1] is compared with the manager's source; with name "X" and a differing
			// source "B" the result is "X [B]".
			string[] ridBits = RMResourceMgr.SplitRID(rid);

			if (ridBits[1] != _ResMgr.Source)
			{
				return name + " [" + ridBits[1] + "]";
			}
			return name;
		}

		private string FormatDrillName(DrillResource drill)
		{
			string name;

			// Metric shows the raw diameter to one decimal, right-aligned in five characters;
			// otherwise UnitsMgr converts it to two decimals and pads it to five.
			if (UnitsMgr.IsMetric)
				name = string.Format("{0} {1,5:F1} {2}",
										 drill.Name, drill.Diameter, UnitsMgr.UnitStr(UnitType.Length3));
			else
				name = string.Format("{0} {1,5} {2}",
										 drill.Name, UnitsMgr.DisplayStr(drill.Diameter, UnitType.Length3, "F2"),
										 UnitsMgr.UnitStr(UnitType.Length3));

			return CheckAppendSource(name, drill.GetRID());
		}

		private string FormatExtraName(ExtraResource extra)
		{
			var name = string.Format("{0}", extra.Name);

			return CheckAppendSource(name, extra.GetRID());
		}


		private bool ISMatch(ISResource res, int qual)
		{
			// MS matches both GetSigDets and GetGoldets. After a match, GetInhole rejects
			// surface-only resources and GetNoGoldDets rejects MS whichever bit matched it.
			if (
				 (Contains(qual, GetSigDets) && (res.TieType == (int)ISTieType.MS || res.TieType == (int)ISTieType.SILENT || res.TieType == (int)ISTieType.P3304)) ||
				 (Contains(qual, GetElectrics) && res.TieType == (int)ISTieType.ELECTRONIC) ||
				 (Contains(qual, GetDetCords) && res.TieType == (int)ISTieType.DETCORD) ||
				 (Contains(qual, GetWires) && res.TieType == (int)ISTieType.SURFACE_EBS) ||
				 (Contains(qual, GetCordTies) && res.TieType == (int)ISTieType.CORDTIE) ||
				 (Contains(qual, GetCordEnds) && res.TieType == (int)ISTieType.CORDEND) ||
				 (Contains(qual, GetEBS) && res.TieType == (int)ISTieType.DRX) ||
				 (Contains(qual, GetSpecialIS) && res.TieType == (int)ISTieType.DRAGONET) ||
				 (Contains(qual, GetGoldets) && res.TieType == (int)ISTieType.MS)
				)
			{

				if (Contains(qual, GetInhole) && res.SurfaceOnly)
				{
					return false;
				}

				if (Contains(qual, GetNoGoldDets) && res.TieType == (int)ISTieType.MS)
				{
					return false;
				}
				return true;
			}

			return false;
		}

		private string FormatISName(ISResource InitSys, int qual)
		{
			string name;

			// DRX, det cord and surface wire show no delay: Name with GetNoPackages, PackName
			// otherwise.
			if (InitSys.TieType == (int)ISTieType.DRX ||
				 InitSys.TieType == (int)ISTieType.DETCORD ||
				 InitSys.TieType == (int)ISTieType.SURFACE_EBS)
			{
				// List totals for DRXs, DetCords & Wires
				if (Contains(qual, GetNoPackages))
				{
					name = string.Format("{0}", InitSys.Name);
				}
				else
				{
					name = string.Format("{0}", InitSys.PackName);
				}
			}
			else
			{
				// The cord-primed entry returns its bare name, without the source suffix.
				if (InitSys.PackName == ISResource.RID_CORDPRIMED)
				{
					// Code is IS,CordPrimer
					return InitSys.Name;
				}
				else
				{
					if (Contains(qual, GetInhole) && InitSys.TieType == (int)ISTieType.MS)
					{
						if (Contains(qual, GetNoPackages))
						{
							// Argument 2 is Nom1 and argument 1 is Nom2, so Nom1 = 25 and Nom2 =
							// 500 give "Name ( 25/ 500ms)".
							name = string.Format("{0} ({2,3:F0}/{1,4:F0}ms)", InitSys.Name, InitSys.Nom2, InitSys.Nom1);
						}
						else
						{
							name = string.Format("{0} ({2,3:F0}/{1,4:F0}ms)", InitSys.PackName, InitSys.Nom2, InitSys.Nom1);
						}
					}
					else
					{
						if (Contains(qual, GetNoPackages))
						{
							// Nom1 = 500 and DelayNum = 12 give "Name (  500ms)#12".
							name = string.Format("{0} ({1,5:F0}ms)#{2}", InitSys.Name, InitSys.Nom1, InitSys.DelayNum);
						}
						else
						{
							name = string.Format("{0} ({1,5:F0}ms)#{2}", InitSys.PackName, InitSys.Nom1, InitSys.DelayNum);
						}
					}
				}
			}

			return CheckAppendSource(name, InitSys.GetRID());
		}

		private string FormatISCordTie(ISResource Delay, ISResource Cord)
		{
			// Delay name, Nom1 in three characters, delay number, then the cord's PackName: "T(
			// 17ms)#3 Cord"; the source suffix follows the delay's RID.
			string name = string.Format("{1}({3,3:F0}ms)#{2} {0}",
											Cord.PackName, Delay.Name, Delay.DelayNum, Delay.Nom1);

			return CheckAppendSource(name, Delay.GetRID());
		}


		private bool ExplMatch(ExplResource res, int qual)
		{
			// Only this exact mask takes the shortcut, which ignores every other rule; with any
			// further bit set, GetCpexOnly is ignored and the rules below apply.
			if (qual == (GetExplosives | GetCpexOnly))
			{
				return (res.HasCpexRecords() || res.HasIdexRecords() || res.Stemming);
			}

			// GetWetProduct keeps only wet or stemming explosives and GetDryProduct only dry or
			// stemming ones; with both set, only stemming passes.
			if (
				 (Contains(qual, GetPrimers) && res.Primer) ||  // any primer
				 (Contains(qual, GetIncludePackaged) && res.Packaged && !res.Stemming) || // SHOT only products
				 (Contains(qual, GetExplosives) && !res.Primer && // wet/packed signals & explosive
				  ((!Contains(qual, GetWetProduct) || res.WetProduct || res.Stemming) && (!Contains(qual, GetDryProduct) || !res.WetProduct || res.Stemming))) || // stemming qual also OK
				 (Contains(qual, GetBackFill) && res.Stemming && !res.Packaged && !res.Decoupled) // StemPac/decoupled not allowed
				 )
			{
				// GetNoStemming rejects stemming after any rule has matched.
				if (!Contains(qual, GetNoStemming) || !res.Stemming)
				{
					return true;
				}
			}

			return false;
		}

		private string FormatExplName(ExplResource ExplSys, int qual)
		{
			var density = ExplSys.Density.ToString("F2");
			// One trailing zero is dropped: 1.20 becomes "1.2" and 1.00 becomes "1.0".
			if (density[density.Length - 1] == '0')
				density = density.Substring(0, density.Length - 1);
			string name = ExplSys.PackName;
			if (ExplSys.Stemming)
			{
				name = $"{ExplSys.PackName}({density})";
			}

			// Air never gets the source suffix.
			if (ExplSys.GetRID() == ExplResource.RID_AIR)
				return name;

			return CheckAppendSource(name, ExplSys.GetRID());
		}

		public void Notification(NotificationMessage anObject)
		{
			// Only settings and units changes trigger InvalidateLists; other messages are ignored.
			if (anObject is RMLibrarySettingsChange || anObject is RMLibraryUnitsChange)
			{
				InvalidateLists();
			}
		}

		public void Dispose()
		{
			// Undoes the constructor's registration with NotificationMgr.
			NotificationMgr.UnRegisterObserver(this);
		}
	}
}
