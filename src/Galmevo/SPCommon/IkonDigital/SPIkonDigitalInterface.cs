/*
 * Turns one SPBlast into an IkonDigitalBlastData object. GetData stores the blast in _Blast and
 * then fills each section from its own builder. The builders share two dictionaries that fill in
 * the order the initializer assigns them. GetHoles records each exported hole's index in
 * _NodeList, and through GetDesignLoading it collects used explosives in _Explosives. GetTieTypes
 * writes BlisIndex onto each selector, and GetTieTable then reads it. Ties, leadins and logging
 * paths turn hole references into indexes through _NodeList, and the explosives list is built from
 * _Explosives last; neither dictionary is ever cleared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Coordinates;
using Galmevo.RMLibrary;
using Galmevo.CommonDesign;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.IkonDigitalData;

namespace Galmevo.SPCommon.IkonDigital
    {
        public class SPIkonDigitalInterface
        {
            #region Private Data

            /// <summary>
            /// Set only by GetData; every builder, including the public GetLoggingPaths, reads it,
            /// so GetData must run first.
            /// </summary>
            private SPBlast _Blast;
            /// <summary>
            /// Maps a hole's Guid to its position in the exported Hole array (the third SPHole
            /// exported maps to 2). GetTieTable, GetLeadins and GetLoggingPaths use it to turn hole
            /// references into indexes.
            /// </summary>
            readonly Dictionary<Guid, int> _NodeList = new Dictionary<Guid, int>();
            /// <summary>
            /// Keyed by the explosive's GRID, and the first resource seen for a key is kept. It is
            /// filled only while deck loading is exported, so the explosives section lists just the
            /// products that appear in some deck.
            /// </summary>
            readonly Dictionary<string, ExplResource> _Explosives = new Dictionary<string, ExplResource>();

            #endregion Private Data

            public SPIkonDigitalInterface()
            {
                
            }

            public IkonDigitalBlastData GetData(SPBlast spBlast)
            {
                _Blast = spBlast;

                // Object initializer assignments run in the order written, and these calls depend
                // on it. Holes must come before TieTable, Leadins, ExplosivesTypes and
                // LoggingPaths, and TieTypes must come before TieTable.
                var result = new IkonDigitalBlastData
                    {
                        Version = 1,
                        VersionSpecified = true,

                        BlastIdentification = GetBlastIdentification(),
                        BlastHeader = GetBlastHeader(),
                        Holes = GetHoles(),
                        TieTypes = GetTieTypes(),
                        TieTable = GetTieTable(),
                        LoggedData = GetLoggedData(),
                        Leadins = GetLeadins(),
                        InactiveMiningZones = GetInactiveMiningZone(),
                        ExplosivesTypes = GetExplosivesTypes(),
                        BlastBounds = GetBlastBounds(),
                        GeoTransform = GetGeoTransform(),
                        LoggingPaths = GetLoggingPaths()
                    };

                return result;
            }

            
            /// <summary>
            /// Exports backfill polylines as closed polygons. If layer 90 is absent or not a
            /// BaseLayer, the returned object keeps Zones unset rather than empty.
            /// </summary>
            private IkonDigitalBlastDataInactiveMiningZones GetInactiveMiningZone()
            {
                var currentInactiveMiningZone = new IkonDigitalBlastDataInactiveMiningZones();
                var zonesResult = new List<IkonDigitalBlastDataInactiveMiningZonesZones>();

                var inflation = _Blast.LayerManager.LayerByID(90) as BaseLayer;

                if (inflation != null)
                {
                    // Only polylines whose PolylineType is mnzeBackfill become zones; other
                    // entities on the layer are ignored.
                    foreach (var polyline in inflation.Entities().OfType<PolylineClass>().Where(x => ((BasePolyline)x).PolylineType == Galmevo.EVLibrary.PolylineClassType.mnzeBackfill))
                    {
                        var localCoordinates = new List<IkonDigitalCoordinates>();
                        var globalCoordinates = new List<IkonDigitalGeoCoordinate>();

                        foreach (var coordinate in ((BasePolyline)polyline).CoordsList)
                        {
                            var localCoord = new IkonDigitalCoordinates
                            {
                                X = coordinate.X,
                                Y = coordinate.Y,
                                Z = coordinate.Z,
                            };
                            localCoordinates.Add(localCoord);

                            // Geo points are added only under a valid transform, so with no
                            // transform each zone carries a full local polygon and an empty geo
                            // polygon. With a valid transform the two arrays match point for
                            // point, with height fixed at 0.
                            if (_Blast.SpatialTransform != null && _Blast.SpatialTransform.IsValid)
                            {
                                var geoCoordinate = _Blast.SpatialTransform.Inverse(coordinate);
                                var globalCoord = new IkonDigitalGeoCoordinate
                                {
                                    latitude = geoCoordinate.Latitude,
                                    longitude = geoCoordinate.Longitude,
                                    hmsl = 0,
                                };
                                globalCoordinates.Add(globalCoord);
                            }
                        }

                        // IsClosed is set true for every zone without checking the source
                        // polyline.
                        var zone = new IkonDigitalBlastDataInactiveMiningZonesZones
                        {
                            GeoCoordinates = new IkonDigitalGeoPolygon
                            {
                                Coordinate = globalCoordinates.ToArray(),
                                IsClosed = true,
                            },
                            LocalCoordinates = new IkonDigitalPolygon
                            {
                                Coordinate = localCoordinates.ToArray(),
                                IsClosed = true,
                            }
                        };
                        zonesResult.Add(zone);
                    }

                    currentInactiveMiningZone.Zones = zonesResult.ToArray();
                }

                return currentInactiveMiningZone;
            }


            /// <summary>
            /// LoggedData is always exported as null.
            /// </summary>
            private IkonDigitalBlastDataLoggedData GetLoggedData()
            {
                return null;
            }

            private IkonDigitalBlastDataHoles GetHoles()
            {
                // Makes node Guids unique before they become dictionary keys: if two nodes share
                // Guid G, the second is given a fresh Guid on the blast itself. The dictionary is
                // used only for this check.
                var nodeIdList = new Dictionary<Guid, BaseNode>();

                foreach (var node in ((INodeOwner)_Blast).Nodes())
                {
                    if (nodeIdList.ContainsKey(node.Guid))
                        node.Guid = Guid.NewGuid();
                    nodeIdList.Add(node.Guid, node);
                }

                var holes = new List<IkonDigitalHoleData>();
                // Only SPHole entries are exported. Index is taken from holes.Count before the
                // add, so indexes run 0..n-1 and match array positions; the same value is passed
                // to both loading builders.
                foreach (var hole in _Blast.Holes().OfType<SPHole>())
                {
                    var holeData = new IkonDigitalHoleData
                    {
                        Index = holes.Count,
                        Guid = hole.Guid.ToString("B"),
                        HoleId = hole.HoleID,
                        
                        DesignCoordinatesNorthingEasting = hole.DesignCoords == null ? null : IkonDigitalDataHelpers.FromXYZ(hole.DesignCoords.X, hole.DesignCoords.Y, hole.DesignCoords.Z),
                        ActualCoordinatesNorthingEasting = IkonDigitalDataHelpers.FromXYZ(((BasePoint)hole).Coords.X, ((BasePoint)hole).Coords.Y, ((BasePoint)hole).Coords.Z),
                        
                        Sequence = hole.DeckSequence(),

                        DesignLoading = GetDesignLoading(hole, holes.Count),
                        Initiators = GetDesignISLoading(hole, holes.Count)
                    };
                    
                    // Latitude/longitude pairs are added only under a valid transform; the design
                    // pair also needs DesignCoords, and height is fixed at 0.
                    if (_Blast.SpatialTransform != null && _Blast.SpatialTransform.IsValid)
                    {
                        if (hole.DesignCoords != null)
                        {
                            var designGeoPos = _Blast.SpatialTransform.Inverse(hole.DesignCoords);
                            holeData.DesignCoordinatesLatitudeLongitude = new IkonDigitalGeoCoordinate
                            {
                                latitude = designGeoPos.Latitude,
                                longitude = designGeoPos.Longitude,
                                hmsl = 0
                            };
                        }
                        var actualGeoPos = _Blast.SpatialTransform.Inverse(((BasePoint)hole).Coords);
                        holeData.ActualCoordinatesLatitudeLongitude = new IkonDigitalGeoCoordinate
                        {
                            latitude = actualGeoPos.Latitude,
                            longitude = actualGeoPos.Longitude,
                            hmsl = 0
                        };
                    }

                    // Added before holes.Add so the stored value equals this hole's index.
                    // Dictionary.Add throws on a repeated Guid, so hole Guids must be unique.
                    _NodeList.Add(hole.Guid, holes.Count);
                    holes.Add(holeData);
                }
                return new IkonDigitalBlastDataHoles { Hole = holes.ToArray() };
            }

            /// <summary>
            /// Builds one initiator per InitPoint of the final loading, in list order, with
            /// InitiatorIndex counting within this hole only. ExDeckIndex mirrors the deck index to
            /// match the reversed deck order of GetDesignLoading: with 4 decks, DeckInx 0 gives 3.
            /// </summary>
            private IkonDigitalInitSysLoadingData GetDesignISLoading(SPHole hole, int holeIndex)
            {
                HoleLoading loading = hole.FinalLoading;
                List<IkonDigitalInitSysLoadingDataInitiator> initList = new List<IkonDigitalInitSysLoadingDataInitiator>();

                foreach (InitiationPoint init in loading.InitPoints)
                {
                    IkonDigitalInitSysLoadingDataInitiator loadingInitiatior = new IkonDigitalInitSysLoadingDataInitiator
                    {
                        DeckIndex = init.DeckInx,
                        ExDeckIndex = loading.Decks.Count - init.DeckInx - 1,
                        Depth = init.Depth,
                        FiringTime = init.Selector.IsEBS() ? init.ProgramTime : hole.NominalTime + init.Selector.NomDelay,
                        HoleIndex = holeIndex,
                        InitiatorIndex = initList.Count,
                        IsEBS = init.Selector.IsEBS(),
                        Product = init.Selector.Abbreviation,
                        PrimerName = init.Primer?.PackName,
                        PrimerWeight = init.Primer != null ? init.PrimerWeight() : 0
                    };

                    initList.Add(loadingInitiatior);
                }
                return new IkonDigitalInitSysLoadingData { initiator = initList.ToArray() };
            }

            /// <summary>
            /// Walks the decks from last to first, and charp numbers them in output order. With 3
            /// decks, source deck 2 becomes DeckIndex 0 and deck 0 becomes 2; currDeckIndex stays
            /// 0, so every deck is included.
            /// </summary>
            private IkonDigitalLoadingData GetDesignLoading(SPHole hole, int holeIndex)
            {
                int charp = 0, currDeckIndex = 0;
                var loading = hole.FinalLoading;
                var decks = new List<IkonDigitalDeckData>();
                for (int i = loading.Decks.Count - 1; i >= currDeckIndex; i--)
                {
                    var deck = loading.Decks[i];
                    var deckData = new IkonDigitalDeckData
                    {
                        DeckIndex = charp,
                        HoleIndex = holeIndex,
                        Explosive = deck.Explosive.PackName,
                        Abbreviation = deck.Explosive.Abbrev,
                        HorizonIndex = deck.Horizon,
                        Length = deck.Length,
                        ChargeWeight = deck.ExplWeight(),
                        DeckType = deck.IsStemming ? "deck" : "expl"
                    };

                    // Registers each deck's explosive for GetExplosivesTypes, once per GRID.
                    if (!_Explosives.ContainsKey(deck.Explosive.GetGRID()))
                        _Explosives.Add(deck.Explosive.GetGRID(), deck.Explosive);

                    charp++;
                    decks.Add(deckData);
                }

                var result = new IkonDigitalLoadingData
                {
                    Decks = decks.ToArray()
                };

                return result;
            }

            private IkonDigitalBlastIdentification GetBlastIdentification()
            {
                var result = new IkonDigitalBlastIdentification
                {
                    Filename = Path.GetFileName(_Blast.DataFileMgr.Filename),
                    SPGuid = _Blast.BlastHeader.Guid.ToString("D"),
                    BlastTrackId = _Blast.BlastHeader.BlastId,

                    Author = _Blast.FileHeader.Author,
                    Shotfirer = _Blast.BlastHeader.ShotFirer,
                    Boretracker = _Blast.BlastHeader.Boretracker,
                    Surveyor = _Blast.BlastHeader.Surveyer,
                    BlastDescription = _Blast.FileHeader.Description,

                    Application = "SHOTPlus 6",
                    Version = Application.ProductVersion,
                    Thumbnail = (_Blast.FileHeader.Thumbnail == null) ? string.Empty : Convert.ToBase64String(_Blast.FileHeader.Thumbnail),
                };

                return result;
            }
            private IkonDigitalBlastHeader GetBlastHeader()
            {
                var result = new IkonDigitalBlastHeader
                {
                    BlastGuid = _Blast.BlastHeader.Guid.ToString(),
                    Location = _Blast.BlastHeader.Location,
                    Mine = _Blast.BlastHeader.Mine,
                    PlanName = _Blast.BlastHeader.BlastId
                };
                return result;
            }
            /// <summary>
            /// Scans every selector slot and skips empty ones. As a side effect, it stores each
            /// kept selector's position in Ties as BlisIndex, which GetTieTable then reads.
            /// </summary>
            private IkonDigitalBlastDataTieTypes GetTieTypes()
            {
                var ties = new List<IkonDigitalTieType>();

                for (int i = 0; i < RMSelectorMgr.NUMBER_SURFITEMS; i++)
                {
                    var selector = _Blast.Resources.GetSelector(i);
                    if (selector.IsEmpty())
                        continue;
                    var tieType = new IkonDigitalTieType
                    {
                        Index = selector.Index,
                        Name = selector.Abbreviation,
                        DelayNumber = int.TryParse(selector.DelayNumber, out var delayNumber) ? delayNumber : 0,
                        Delay = selector.NomDelay,
                        MeanDelay = selector.MeanDelay,
                        StdDev = Math.Sqrt(selector.Variance),
                        PropDelay = selector.PropagationDelay,
                        Color = string.Format("{0:d},{1:d},{2:d}", selector.DeviceColor.R, selector.DeviceColor.G, selector.DeviceColor.B),
                        IsEBS = selector.IsEBS(),
                        SelectorIndex = i,
                        SelectorType = (int) selector.ItemType,
                        RID = selector.XRID
                    };

                    // CustomTime is set, equal to MeanDelay, only for custom-time and
                    // nonel-controlled selectors; for all other types the specified flag is false.
                    if (selector.ItemType == SelectorType.edmCustomTime || selector.ItemType == SelectorType.edmNonelControlled)
                    {
                        tieType.CustomTimeSpecified = true;
                        tieType.CustomTime = selector.MeanDelay;
                    }
                    else
                    {
                        tieType.CustomTimeSpecified = false;
                    }

                    selector.BlisIndex = ties.Count;
                    ties.Add(tieType);
                }

                var result = new IkonDigitalBlastDataTieTypes
                {
                    Ties = ties.ToArray()
                };

                return result;
            }

            /// <summary>
            /// Keeps only ties whose two ends are both SPHoles recorded in _NodeList; any other tie
            /// is dropped without notice.
            /// </summary>
            private IkonDigitalBlastDataTieTable GetTieTable()
            {
                var tieTable = new List<IkonDigitalTieTableType>();
                foreach (var tie in _Blast.Ties.OfType<SPTie>())
                {
                    if (tie.Node1 is SPHole sourceHole && _NodeList.TryGetValue(sourceHole.Guid, out var index1))
                    {
                        if (tie.Node2 is SPHole destHole && _NodeList.TryGetValue(destHole.Guid, out var index2))
                        {
                            tieTable.Add(new IkonDigitalTieTableType
                            {
                                Hole1Index = index1,
                                Hole2Index = index2,
                                TieTypeIndex = tie.Selector.BlisIndex,
                                RID = tie.GetResourceUsed()?.GetGRID()
                            });
                        }
                    }
                }

                var result = new IkonDigitalBlastDataTieTable
                {
                    Tie = tieTable.ToArray()
                };

                return result;
            }
            private IkonDigitalBlastDataLeadins GetLeadins()
            {
                var result = new IkonDigitalBlastDataLeadins();
                var leadins = new List<IkonDigitalLeadin>();
                
                foreach (var leadin in _Blast.Leadins.OfType<SPEBSLeadin>())
                {
                    // Skips leadins not attached to an exported hole.
                    if (!(leadin.Node is SPHole leadinHole) || !_NodeList.TryGetValue(leadinHole.Guid, out var leadinHoleIndex))
                        continue;
                    var data = new IkonDigitalLeadin
                    {
                        LeadinType = IkonDigitalLeadinLeadinType.nonelControlled,
                        Index = leadin.ID,
                        IndexSpecified = true,
                        EbsType = DefaultValues.EBSBlasterModelNames(_Blast.SPDefaultValues.EBSBlasterModel),
                        LoggerType = DefaultValues.EBSLoggerModelNames(leadin.LoggerType),
                        Identifier = _Blast.SPDefaultValues.EBSLoggerAbbrev(leadin.ID),
                        HoleIndex = leadinHoleIndex
                    };
                    leadins.Add(data);
                }

                result.Leadin = leadins.ToArray();
                return result;
            }

            /// <summary>
            /// Returns null without a valid transform; otherwise it copies the three known points,
            /// the elevation offset, the WKT text and the three-point flag.
            /// </summary>
            private IkonDigitalTransform GetGeoTransform()
            {
                if (_Blast.SpatialTransform == null || !_Blast.SpatialTransform.IsValid)
                    return null;

                var transform = new IkonDigitalTransform
                {
                    KnownPoint1 = new IkonDigitalKnownPoint
                    {
                        Easting = _Blast.SpatialTransform.KnownPoint1.Easting,
                        Northing = _Blast.SpatialTransform.KnownPoint1.Northing,
                        Latitude = _Blast.SpatialTransform.KnownPoint1.Latitude,
                        Longitude = _Blast.SpatialTransform.KnownPoint1.Longitude
                    },
                    KnownPoint2 = new IkonDigitalKnownPoint
                    {
                        Easting = _Blast.SpatialTransform.KnownPoint2.Easting,
                        Northing = _Blast.SpatialTransform.KnownPoint2.Northing,
                        Latitude = _Blast.SpatialTransform.KnownPoint2.Latitude,
                        Longitude = _Blast.SpatialTransform.KnownPoint2.Longitude
                    },
                    KnownPoint3 = new IkonDigitalKnownPoint
                    {
                        Easting = _Blast.SpatialTransform.KnownPoint3.Easting,
                        Northing = _Blast.SpatialTransform.KnownPoint3.Northing,
                        Latitude = _Blast.SpatialTransform.KnownPoint3.Latitude,
                        Longitude = _Blast.SpatialTransform.KnownPoint3.Longitude
                    },
                    ElevationOffset = _Blast.SpatialTransform.ElevationOffset,
                    WktTransform = _Blast.SpatialTransform.WktTransform,
                    Use3Known = _Blast.SpatialTransform.UseThreeKnown
                };

                return transform;
            }

            private IkonDigitalBlastDataBlastBounds GetBlastBounds()
            {
                var blastBounds = _Blast.GetBlastBounds(false);
                // Null or empty bounds give a null section rather than an empty one.
                if (blastBounds == null || blastBounds.Count == 0)
                    return null;

                var boundsList = new List<IkonDigitalBlastDataBlastBoundsBounds>();
                foreach (var bounds in blastBounds)
                {
                    var localCoordinates = new List<IkonDigitalCoordinates>();
                    var globalCoordinates = new List<IkonDigitalGeoCoordinate>();

                    foreach (var coordinate in bounds.CoordsList)
                    {
                        var localCoord = new IkonDigitalCoordinates
                        {
                            X = coordinate.X,
                            Y = coordinate.Y,
                            Z = coordinate.Z,
                        };
                        localCoordinates.Add(localCoord);

                        // As with inactive zones, geo polygons are empty unless the transform is
                        // valid, and every bound is marked closed.
                        if (_Blast.SpatialTransform != null && _Blast.SpatialTransform.IsValid)
                        {
                            var geoCoordinate = _Blast.SpatialTransform.Inverse(coordinate);
                            var globalCoord = new IkonDigitalGeoCoordinate
                            {
                                latitude = geoCoordinate.Latitude,
                                longitude = geoCoordinate.Longitude,
                                hmsl = 0,
                            };
                            globalCoordinates.Add(globalCoord);
                        }
                    }

                    boundsList.Add(new IkonDigitalBlastDataBlastBoundsBounds
                    {
                        LocalCoordinates = new IkonDigitalPolygon
                        {
                            IsClosed = true,
                            Coordinate = localCoordinates.ToArray(),
                        },
                        GeoCoordinates = new IkonDigitalGeoPolygon
                        {
                            IsClosed = true, 
                            Coordinate = globalCoordinates.ToArray(),
                        }
                    });
                }

                return new IkonDigitalBlastDataBlastBounds() { Bounds = boundsList.ToArray() };
            }

            /// <summary>
            /// Reads _Explosives, so it yields an empty array unless GetHoles ran first. The order
            /// follows the dictionary's enumeration, not deck order.
            /// </summary>
            private IkonDigitalBlastDataExplosivesTypes GetExplosivesTypes()
            {
                var result = new IkonDigitalBlastDataExplosivesTypes
                {
                    Explosive = _Explosives.Values.Select(x => new IkonDigitalExplosive
                    {
                        Name = x.Name,
                        Abbreviation = x.Abbrev,
                        IsBooster = x.Primer,
                        IsStemming = x.Stemming,
                        IsDecoupled = x.Decoupled,
                        IsPackaged = x.Packaged
                    }).ToArray()
                };
                return result;
            }

            /// <summary>
            /// Creates one path per EBS leadin, listing the export indexes of the SPHoles in its
            /// harness. The _NodeList indexer throws KeyNotFoundException if any such hole was not
            /// exported by GetHoles, so this must run after GetData has built the list.
            /// </summary>
            public IkonDigitalBlastDataLoggingPaths GetLoggingPaths()
            {
                var loggerPaths = new List<IkonDigitalLoggerPath>();
                foreach (var leadin in _Blast.Leadins.OfType<SPEBSLeadin>())
                {
                    loggerPaths.Add(new IkonDigitalLoggerPath
                    {
                        LoggerName = _Blast.SPDefaultValues.EBSLoggerAbbrev(leadin.ID),
                        HoleIndex = leadin.HarnessNodes().OfType<SPHole>().Select(x => _NodeList[x.Guid]).ToArray()
                    });
                }

                var result = new IkonDigitalBlastDataLoggingPaths
                {
                    Paths = loggerPaths.ToArray()
                };

                return result;
            }
        }
    }
