/*
 * Turns one blast into a BLIS data object through GetData, which stores the blast in a field,
 * clears the node list and then runs the private builders in a fixed order. GetHoles fills
 * _NodeList in step with the hole indexes, and the tie table and lead-ins turn nodes into hole
 * numbers with IndexOf on that list. GetTieTypes writes a BlisIndex onto each exported surface
 * selector, and GetTieTable then reads it back from each tie's selector. Firing times are taken
 * from the finished hole array rather than from the blast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using QuateLio;

namespace Galmevo.SPCommon.Blis
{
    /// <summary>
    /// Builds the BLIS exchange data of a blast: its identification, holes, tie types, tie table,
    /// lead-ins, bounds, crest and toe lines, annotation text, hole and material types and firing
    /// times. Holes are numbered in the order of the blast's nodes; ties and lead-ins refer to them
    /// by that number.
    /// </summary>
    public class SPBlisInterface
    {
        /// <summary>
        /// Set by each GetData call; every builder reads the blast from here, so none of them is
        /// meaningful before GetData has stored it.
        /// </summary>
        private SPBlast _Blast;
        /// <summary>
        /// Holds the blast's nodes in hole order, so a node's position here equals its hole Index.
        /// </summary>
        private readonly List<BaseNode> _NodeList = new List<BaseNode>();

        public BlisBlastData GetData(SPBlast blast)
        {
            _Blast = blast;
            // GetHoles only appends, so without this clear a second call would leave the previous
            // blast's nodes in front and shift or misresolve every hole index.
            _NodeList.Clear();

            var data = new BlisBlastData();
            data.BlastIdentification = GetBlastIdentification();
            data.BlastBounds = GetBlastBounds();
            // Holes first: the tie table and lead-ins look their holes up in _NodeList, and the tie
            // table reads the BlisIndex that GetTieTypes gives each selector.
            data.Holes = new BlisBlastDataHoles { Hole = GetHoles() };
            data.TieTypes = new BlisBlastDataTieTypes { Ties = GetTieTypes() };
            data.TieTable = new BlisBlastDataTieTable { Tie = GetTieTable() };
            data.Leadins = new BlisBlastDataLeadins { Leadin = GetLeadins() };
            data.CrestLine = new BlisBlastDataCrestLine { CrestLine = GetLines(SPLayerDefs.PRE_CREST_LAYER) };
            data.ToeLine = new BlisBlastDataToeLine { ToeLine = GetLines(SPLayerDefs.PRE_TOE_LAYER) };
            data.Annotation = new BlisBlastDataAnnotation { Text = GetText(SPLayerDefs.TEXT_LAYER) };
            // A hole or material type's index is its list position; names ["A","B"] become indexes
            // 0 and 1. A null material list yields an empty array.
            data.HoleTypes = new BlisBlastDataHoleTypes { HoleType = blast.HoleTypeNames.Select((n, i) => new BlisHorizonType { Index = i, Name = n }).ToArray() };
            data.MaterialTypes = new BlisBlastDataMaterialTypes { MaterialType = (blast.SPDefaultValues.MaterialTypes ?? new List<string>()).Select((n, i) => new BlisHorizonType { Index = i, Name = n }).ToArray() };
            // Only holes whose FiringTimeSpecified is set are listed. Dummy holes set FiringTime
            // but never the flag, and holes left at MAX_FIRING_TIME never set it, so both are left
            // out.
            data.FiringTimes = new BlisBlastDataFiringTimes { FiringTime = data.Holes.Hole.Where(h => h.FiringTimeSpecified).Select(h => new BlisFiringTimes { HoleIndex = h.Index, FiringTime = h.FiringTime }).ToArray() };
            return data;
        }

        private static BlisCoordinates ToLocal(T3DVector p)
        {
            // A null point gives null coordinates rather than a zero point.
            return p == null ? null : new BlisCoordinates { X = p.X, Y = p.Y, Z = p.Z };
        }

        private BlastIdentification GetBlastIdentification()
        {
            var result = new BlastIdentification();
            result.Filename = System.IO.Path.GetFileName(_Blast.DataFileMgr.Filename);
            // "D" writes the GUID as hyphenated hex without braces, while hole GUIDs use "B",
            // which adds braces.
            result.SPGuid = _Blast.BlastHeader.Guid.ToString("D");
            result.BlastTrackId = _Blast.BlastHeader.BlastId;
            result.BlastTitle = _Blast.FileHeader.Title;
            result.Author = _Blast.FileHeader.Author;
            result.Description = _Blast.FileHeader.Description;
            result.Application = Application.ProductName;
            result.Version = Application.ProductVersion;
            if (_Blast.BlastHeader.FiringTime.HasValue)
                result.FiringTime = XmlConvert.ToString(_Blast.BlastHeader.FiringTime.Value, XmlDateTimeSerializationMode.Utc);
            return result;
        }

        private BlisHoleData[] GetHoles()
        {
            var holes = new List<BlisHoleData>();
            foreach (BaseNode n in _Blast.Nodes)
            {
                var hole = new BlisHoleData();
                // Taken before the hole is added, so indexes run 0, 1, 2… and match the _NodeList
                // positions filled alongside at the end of the loop.
                hole.Index = holes.Count;
                hole.Guid = n.Guid.ToString("B");
                if (n is SPHole h)
                {
                    hole.HoleId = h.HoleID;
                    hole.Domain = h.HoleType;
                    // The design values fall back to the actual ones when no design value is
                    // stored.
                    hole.DesignLength = h.DesignLength ?? h.Length;
                    hole.ActualLength = h.Length;
                    // Actual length, angle and bearing are flagged only outside design mode; the
                    // angle and bearing flags copy this one.
                    hole.ActualLengthSpecified = h.DesignMode != DesignModeType.Design;
                    hole.Diameter = h.Diameter;
                    hole.DesignCoordinates = ToLocal(h.DesignCoords ?? h.Coords);
                    hole.ActualCoordinates = ToLocal(h.Coords);
                    hole.DesignAngle = UnitsMgr.Convert(h.DesignAngle ?? h.Angle, UnitType.Angle);
                    hole.DesignBearing = UnitsMgr.Convert(h.DesignBearing ?? h.Bearing, UnitType.Angle);
                    hole.ActualAngle = UnitsMgr.Convert(h.Angle, UnitType.Angle);
                    hole.ActualAngleSpecified = hole.ActualLengthSpecified;
                    hole.ActualBearing = UnitsMgr.Convert(h.Bearing, UnitType.Angle);
                    hole.ActualBearingSpecified = hole.ActualLengthSpecified;
                    // MAX_FIRING_TIME means the hole has no firing time, so FiringTime and its
                    // flag stay unset.
                    if (h.FirstFiringTime != BaseNode.MAX_FIRING_TIME)
                    {
                        hole.FiringTime = h.FirstFiringTime;
                        hole.FiringTimeSpecified = true;
                    }
                    hole.Comment = h.Comment;
                    // NoWater maps to Dry and NotMeasured to Unknown; every other state is written
                    // as Wet.
                    hole.WaterState = h.WetState == WetStateType.NoWater ? BlisHoleDataWaterState.Dry
                        : h.WetState == WetStateType.NotMeasured ? BlisHoleDataWaterState.Unknown : BlisHoleDataWaterState.Wet;
                    // Optional measurements are written as 0 with the flag cleared when absent, so
                    // a reader can tell 0 from missing.
                    hole.AmountOfWater = h.AmtWaterEx ?? 0.0;
                    hole.AmountOfWaterSpecified = h.AmtWaterEx.HasValue;
                    hole.WetSides = h.WetSidesEx ?? 0.0;
                    hole.WetSidesSpecified = h.WetSidesEx.HasValue;
                    hole.Temperature = h.Temperature ?? 0.0;
                    hole.TemperatureSpecified = h.Temperature.HasValue;
                    hole.Backfill = h.Backfill;
                    hole.BackfillSpecified = true;
                    hole.IsDummy = false;
                }
                else
                {
                    // Other nodes go out as dummies: their place and nominal time only.
                    hole.HoleId = "";
                    hole.DesignCoordinates = ToLocal(n.Coords);
                    hole.FiringTime = n.NominalTime;
                    hole.IsDummy = true;
                    hole.Sequence = "";
                }
                _NodeList.Add(n);
                holes.Add(hole);
            }
            return holes.ToArray();
        }

        private BlisTieType[] GetTieTypes()
        {
            var ties = new List<BlisTieType>();
            // Only the fixed surface slots 0 to NUMBER_SURFITEMS − 1 are exported, and
            // GetSelector(i) is a plain list index; in-hole selectors get no BlisIndex here.
            for (int i = 0; i < RMSelectorMgr.NUMBER_SURFITEMS; i++)
            {
                RMISSelector next = _Blast.Resources.GetSelector(i);
                if (next == null || next.IsEmpty())
                    continue;
                var tie = new BlisTieType();
                tie.Index = next.Index;
                tie.Name = next.Abbreviation;
                tie.DelayNumber = next.DelayNumber;
                tie.Delay = next.NomDelay;
                tie.MeanDelay = next.MeanDelay;
                // The stored spread is a variance, so its square root gives the standard
                // deviation.
                tie.StdDev = Math.Sqrt(next.Variance);
                tie.PropDelay = next.PropagationDelay;
                // Written as decimal "R,G,B", for example "255,0,0"; annotation colours put alpha
                // first instead.
                tie.Color = string.Format("{0:d},{1:d},{2:d}", next.DeviceColor.R, next.DeviceColor.G, next.DeviceColor.B);
                tie.IsEBS = next.IsEBS();
                tie.SelectorIndex = i;
                tie.SelectorType = (int)next.ItemType;
                // BlisIndex is the position in the exported array, not the slot. If only slots 0
                // and 2 are filled, they get BlisIndex 0 and 1 and SelectorIndex 0 and 2.
                next.BlisIndex = ties.Count;
                ties.Add(tie);
            }
            return ties.ToArray();
        }

        private BlisTieTableType[] GetTieTable()
        {
            var ties = new List<BlisTieTableType>();
            foreach (BaseTie t in _Blast.Ties)
            {
                // Ties that are not SPTie, or that have no selector, are left out of the table.
                if (!(t is SPTie tie) || tie.Selector == null)
                    continue;
                var entry = new BlisTieTableType();
                // IndexOf gives -1 for a node that is not among the blast's nodes.
                entry.Hole1Index = _NodeList.IndexOf(tie.Node1);
                entry.Hole2Index = _NodeList.IndexOf(tie.Node2);
                entry.TieTypeIndex = tie.Selector.BlisIndex;
                entry.Bend = tie.Bent == SPTie.BendType.Clockwise ? BlisTieTableTypeBend.Clockwise
                    : tie.Bent == SPTie.BendType.AntiClockwise ? BlisTieTableTypeBend.Anticlockwise : BlisTieTableTypeBend.None;
                // The bend is flagged only when the tie is bent, so None is never written.
                entry.BendSpecified = tie.Bent != SPTie.BendType.None;
                // A program time is written only for ties whose selector is EBS.
                if (tie.Selector.IsEBS())
                {
                    entry.ProgramTime = tie.ProgramDelay;
                    entry.ProgramTimeSpecified = true;
                }
                ties.Add(entry);
            }
            return ties.ToArray();
        }

        private BlisLeadin[] GetLeadins()
        {
            var leads = new List<BlisLeadin>();
            foreach (BaseLeadin l in _Blast.Leadins)
            {
                var leadin = new BlisLeadin();
                if (l is SPEBSLeadin ebs)
                {
                    leadin.Type = BlisLeadinType.EBS;
                    leadin.Index = ebs.ID;
                    leadin.IndexSpecified = true;
                }
                else
                {
                    leadin.Type = BlisLeadinType.Nonelectric;
                    // A non-EBS lead-in that is not an SPLeadin is written with time 0, and the
                    // time is always flagged.
                    leadin.Time = (l as SPLeadin)?.Delay ?? 0.0;
                    leadin.TimeSpecified = true;
                }
                leadin.HoleIndex = _NodeList.IndexOf(l.Node);
                leads.Add(leadin);
            }
            return leads.ToArray();
        }

        private BlisPolygon GetBlastBounds()
        {
            // User-drawn bounds take priority over generated ones, and only the first polyline is
            // exported, always as closed. With neither available the bounds are null.
            List<EVPolyline> bounds = _Blast.UserBlastBounds();
            if (bounds == null || bounds.Count == 0)
                bounds = _Blast.MakeBlastBounds(false);
            if (bounds == null || bounds.Count == 0)
                return null;
            var coords = new List<BlisCoordinates>();
            foreach (T3DVector p in bounds[0].CoordsList)
                coords.Add(ToLocal(p));
            return new BlisPolygon { Coordinate = coords.ToArray(), IsClosed = true };
        }

        private BlisPolygon[] GetLines(int fromLayer)
        {
            var result = new List<BlisPolygon>();
            // A missing layer gives an empty array instead of null.
            if (!(_Blast.LayerManager.LayerByID(fromLayer) is BaseLayer layer))
                return result.ToArray();
            foreach (BaseEntity ent in layer.Entities())
            {
                // Point-type polylines are skipped, and a line is marked closed only when it is a
                // polygon.
                if (ent is PolylineClass line && line.PolylineType != PolylineClassType.Points)
                {
                    var coords = new List<BlisCoordinates>();
                    foreach (T3DVector p in line.CoordsList)
                        coords.Add(ToLocal(p));
                    result.Add(new BlisPolygon { Coordinate = coords.ToArray(), IsClosed = line.PolylineType == PolylineClassType.Polygon });
                }
            }
            return result.ToArray();
        }

        private BlisTextItem[] GetText(int fromLayer)
        {
            var result = new List<BlisTextItem>();
            if (!(_Blast.LayerManager.LayerByID(fromLayer) is BaseLayer layer))
                return result.ToArray();
            foreach (BaseEntity ent in layer.Entities())
            {
                if (ent is TextClass text)
                {
                    result.Add(new BlisTextItem
                    {
                        Coordinates = ToLocal(text.Coords),
                        Text = text.Text,
                        Size = text.TextSize,
                        Angle = UnitsMgr.Convert(text.Bearing, UnitType.Radians),
                        AngleSpecified = true,
                        Color = string.Format("{0},{1},{2},{3}", ent.DrawingColor.A, ent.DrawingColor.R, ent.DrawingColor.G, ent.DrawingColor.B),
                    });
                }
            }
            return result.ToArray();
        }
    }
}
