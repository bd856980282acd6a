/*
 * Builds an SptNcvibData export object from one SPTBlast by copying its identification, holes,
 * deck loading, initiators, ties, lead-ins, resource usage, annotations, transform and summary
 * metrics into Blis record types. The static GetData creates a fresh instance and calls
 * PopulateData, which fills each section through its own private getter. GetHoles has to run
 * before GetFiringTimes, GetTieTable and GetLeadins, because it fills _NodeList, and those getters
 * turn node references into hole indices by position in that list. GetTieTypes has to run before
 * GetTieTable, since it writes each selector's BlisIndex, which tie entries then read. Most
 * optional values are paired with a Specified flag that is set only when the value is present.
 */
using QuateLio;
using Galmevo.EVLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

using System.Windows.Forms;   //  Application version

using Galmevo.RMLibrary;
using Galmevo.CommonDesign;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Classes;
using Galmevo.Shotplus.SPT_NCVIB_Data.Classes;


namespace Galmevo.SPTunnels.Ncvib
{
    public class SPTNcvibDataInterface
    {
        /// <summary>
        /// Source blast for every getter. It is also written to: GetHoles may give nodes new Guids,
        /// and GetTieTypes stores BlisIndex on selectors.
        /// </summary>
        private SPTBlast _Blast;
        /// <summary>
        /// Filled only by GetHoles, in _Blast.Nodes order, so a node's position here equals its
        /// exported hole Index. IndexOf returns -1 for a node that was never added. The list is not
        /// cleared between calls, which is one reason GetData builds a new instance for each
        /// export.
        /// </summary>
        private List<BaseNode> _NodeList = new List<BaseNode>();


        /// <summary>
        /// Only stores the blast. Nothing is computed until PopulateData runs.
        /// </summary>
        public SPTNcvibDataInterface(SPTBlast blast)
        {
            _Blast = blast;
        }

        /// <summary>
        /// Entry point. Each call uses its own instance, so _NodeList starts empty and hole indices
        /// begin at 0.
        /// </summary>
        public static SptNcvibData GetData(SPTBlast spBlast)
        {
            return new SPTNcvibDataInterface(spBlast).PopulateData();
        }


        //  --  Private functions.

        //  Main function that creates the structure and populates data
        private SptNcvibData PopulateData()
        {

            //  0. invert the transform here so we get an up-to-date version of the NCVIB transform

            var tc = (SPTTunnelCoordinates)_Blast.Project.TunnelCoordinates.Clone();
            // Works on tc, the object returned by Clone, and tc.Transform is what GetTransform
            // exports at the end of this method.
            tc.GetValidTransform(_Blast.BlastCoordinates);


            var dop = new SptNcvibData();

            // Format version of the produced structure, fixed at 1.
            dop.Version = 1;
            dop.BlastIdentification = GetBlastIdentification();

            dop.BlastDescription = GetBlastDescription();
            dop.BlastDomains = GetBlastDomains();

            dop.Profile = GetProfile();

            // Must come before GetFiringTimes, GetTieTable and GetLeadins, which look up hole
            // indices in _NodeList that this call fills.
            dop.Holes = GetHoles();

            // GetTieTypes assigns selector BlisIndex values that GetTieTable reads on the next
            // line, so these two must stay in this order.
            dop.TieTypes = GetTieTypes();
            dop.TieTable = GetTieTable();

            dop.UsageDesign = GetUsageDesign();
            dop.FiringTimes = GetFiringTimes();

            dop.Annotation = GetAnnotations();

            dop.Leadins = GetLeadins();

            dop.BlastTransform = GetTransform(tc.Transform);
            dop.BlastMetrics = GetMetrics();
            return dop;
        }

        /// <summary>
        /// Gathers the summary metrics. Hole and charge ranges come from the two GetBlastMetrics
        /// helpers, which report zeros when the blast has no holes. Totals come from blast-level
        /// calculations.
        /// </summary>
        private BlisBlastMetrics GetMetrics()
        {
            var metrics = new BlisBlastMetrics();

            //  Flags for nullable/unused elements.

            double lenMin, lenMax, diaMin, diaMax;
            int numberOfHoles;

            // Ranges are taken over _Blast.Holes(), so dummy nodes that GetHoles exports do not
            // affect these values.
            GetBlastMetricsHoles(out lenMin, out lenMax, out diaMin, out diaMax, out numberOfHoles);
            metrics.Hole = new BlisBlastMetricsHole();
            metrics.Hole.NumberOfHoles = numberOfHoles;
            metrics.Hole.NumberOfHolesSpecified = true;
            metrics.Hole.HoleDepthMin = lenMin;
            metrics.Hole.HoleDepthMinSpecified = true;
            metrics.Hole.HoleDepthMax = lenMax;
            metrics.Hole.HoleDepthMaxSpecified = true;
            metrics.Hole.HoleDiameterMin = diaMin;
            metrics.Hole.HoleDiameterMinSpecified = true;
            metrics.Hole.HoleDiameterMax = diaMax;
            metrics.Hole.HoleDiameterMaxSpecified = true;

            // Spacing is written only when a burden calculation exists; otherwise its Specified
            // flags are left unset.
            if (_Blast.BurdenCalculation != null)
            {
                metrics.Hole.HoleSpacingMin = _Blast.BurdenCalculation.MinSpacing;
                metrics.Hole.HoleSpacingMinSpecified = true;
                metrics.Hole.HoleSpacingMax = _Blast.BurdenCalculation.MaxSpacing;
                metrics.Hole.HoleSpacingMaxSpecified = true;
            }

            double min, max;
            int maxNumberPerHole;
            string explosiveName;

            // Charge counts and the explosive name are frequency winners, not maxima; see
            // GetBlastMetricsCharges.
            GetBlastMetricsCharges(out min, out max, out maxNumberPerHole, out explosiveName);
            metrics.Charge = new BlisBlastMetricsCharge();
            metrics.Charge.ChargePerHoleMin = min;
            metrics.Charge.ChargePerHoleMinSpecified = true;
            metrics.Charge.ChargePerHoleMax = max;
            metrics.Charge.ChargePerHoleMaxSpecified = true;
            metrics.Charge.ChargesPerHole = maxNumberPerHole;
            metrics.Charge.ChargesPerHoleSpecified = true;
            metrics.Charge.Explosive = explosiveName;
            metrics.Charge.MaxMIC = _Blast.MIC();
            metrics.Charge.MaxMICSpecified = true;
            metrics.Charge.PowderFactor = _Blast.GetPowderFactor();
            metrics.Charge.PowderFactorSpecified = true;
            metrics.Charge.TotalExplosives = _Blast.GetTotalExplosives();
            metrics.Charge.TotalExplosivesSpecified = true;

            metrics.Initiation = new BlisBlastMetricsInitiation();
            // Any blast that is not EBS is reported as pyrotechnic.
            metrics.Initiation.InitiationSystem = _Blast.IsEBS() ? "EBS" : "Pyrotechnic";

            metrics.Size = new BlisBlastMetricsSize();
            // Area and height fall back to 0 when there is no profile, but their Specified flags
            // are still set.
            metrics.Size.Area = (_Blast.Profile == null) ? 0 : _Blast.Profile.ProfileArea;
            metrics.Size.AreaSpecified = true;
            metrics.Size.BlastedRock = 0;
            metrics.Size.BlastVolume = _Blast.BlastVolume();
            metrics.Size.BlastVolumeSpecified = true;
            metrics.Size.TunnelHeight = (_Blast.Profile == null) ? 0 : _Blast.Profile.ProfileMaxHeight();
            metrics.Size.TunnelHeightSpecified = true;

            metrics.LoadEvent = new BlisBlastMetricsLoadEvent();

            // Loading start and end are written only when the header holds a value, and each one
            // is independent of the other.
            if (_Blast.BlastHeader.StartLoadingTime.HasValue)
            {
                metrics.LoadEvent.StartLoading = _Blast.BlastHeader.StartLoadingTime.Value;
                metrics.LoadEvent.StartLoadingSpecified = true;
            }
            if (_Blast.BlastHeader.FinishLoadingTime.HasValue)
            {
                metrics.LoadEvent.EndLoading = _Blast.BlastHeader.FinishLoadingTime.Value;
                metrics.LoadEvent.EndLoadingSpecified = true;
            }

            metrics.Note = new BlisBlastMetricsNote();
            metrics.Note.Notes = _Blast.RoundNotes;

            return metrics;
        }
        /// <summary>
        /// Builds the 4x4 matrix column by column: colN takes MatrixCoeff(N, 0..3). So the first
        /// index passed to MatrixCoeff picks the output column, and the second fills x, y, z, w.
        /// </summary>
        private Blis4Matrix GetTransform(T3DTransform t)
        {
            var result = new Blis4Matrix();

            result.col0 = GetVector(0, t);
            result.col1 = GetVector(1, t);
            result.col2 = GetVector(2, t);
            result.col3 = GetVector(3, t);

            return result;
        }

        /// <summary>
        /// For i = 2, the result is (MatrixCoeff(2,0), MatrixCoeff(2,1), MatrixCoeff(2,2),
        /// MatrixCoeff(2,3)).
        /// </summary>
        private Blis4Vector GetVector(int i, T3DTransform t)
        {
            var result = new Blis4Vector();

            result.x = t.MatrixCoeff(i, 0);
            result.y = t.MatrixCoeff(i, 1);
            result.z = t.MatrixCoeff(i, 2);
            result.w = t.MatrixCoeff(i, 3);

            return result;
        }

        private SptNcvibDataAnnotation GetAnnotations()
        {
            var result = new SptNcvibDataAnnotation();
            // Only text entities on layer ID 7 are exported. A missing layer gives an empty array,
            // not null.
            result.Text = GetText(7);

            return result;
        }
        /// <summary>
        /// Returns null when the blast has no profile. Otherwise it returns the profile points
        /// unchanged, as a polygon that is always marked closed.
        /// </summary>
        private BlisPolygon GetProfile()
        {
            if (_Blast.Profile == null)
                return null;

            List<BlisCoordinates> fcoords = new List<BlisCoordinates>();

            foreach (T3DVector p in _Blast.Profile.CoordsList)
            {
                fcoords.Add(new BlisCoordinates()
                {
                    X = p.X,
                    Y = p.Y,
                    Z = p.Z
                });

            }

            var result = new BlisPolygon();
            result.Coordinate = fcoords.ToArray();
            result.IsClosed = true;

            return result;
        }

        /// <summary>
        /// Emits one record per charge of every hole that has a firing event. Holes without one
        /// contribute nothing. Charge offsets are scaled by hole length: TopLocation 0.25 on a 4.0
        /// hole gives ChargeTop 1.0.
        /// </summary>
        private SptNcvibDataFiringTimes GetFiringTimes()
        {
            var firingTimes = new List<BlisFiringTimes>();


            foreach (BaseHole hole in _Blast.Holes())
            {
                if (!hole.HasFiringEvent())
                    continue;

                // ChargeIndex restarts at 0 for each hole and follows the order of hole.Charges.
                int inxCount = 0;
                foreach(Galmevo.CommonDesign.Classes.ChargeInfo c in hole.Charges)
                {
                    var ft = new BlisFiringTimes();
                    // Relies on GetHoles having filled _NodeList. A hole missing from _Blast.Nodes
                    // would get -1.
                    ft.HoleIndex = _NodeList.IndexOf(hole);
                    ft.ChargeIndex = inxCount;
                    ft.HorizonIndex = c.Horizon;

                    ft.ChargeTop = c.TopLocation * hole.Length;
                    ft.ChargeBottom = c.BottomLocation * hole.Length;
                    ft.ChargeWeight = c.ExplWeight;
                    ft.FiringTime = c.MeanTime;

                    ft.DeviceMeanDelay = c.MeanInholeTime;
                    // The device spread is exported as a standard deviation, so a variance of 4
                    // becomes 2.
                    ft.DeviceStdDev = Math.Sqrt(c.VarianceInholeTime);

                    firingTimes.Add(ft);
                    inxCount++;
                }

            }

            var result = new SptNcvibDataFiringTimes();
            result.FiringTime = firingTimes.ToArray();

            return result;
        }

        /// <summary>
        /// UpdateConsumption fills the consumption table, and each entry becomes one resource
        /// record. The type code picks the resource type, and the consumption type picks the unit.
        /// A code or consumption type not matched below leaves that field at its default.
        /// </summary>
        private SptNcvibDataUsageDesign GetUsageDesign()
        {
            var resources = new List<BlisResourceUsage>();
            var consum = new RMConsumption();

            _Blast.UpdateConsumption(consum);

            foreach (var kvp in consum.Consumption)
            {
                var res = new BlisResourceUsage();

                #region Set resource type
                // Density is written only for the EX and PK codes, and only when the underlying
                // resource is an ExplResource.
                if (kvp.Value.BlisType == "IS")
                    res.ResourceType = BlisResourceUsageResourceType.Initiator;
                else if (kvp.Value.BlisType == "DR")
                    res.ResourceType = BlisResourceUsageResourceType.Downline;
                else if (kvp.Value.BlisType == "EX")
                {
                    res.ResourceType = BlisResourceUsageResourceType.Explosive;
                    if (kvp.Value.Resource is ExplResource)
                    {
                        res.Density = (kvp.Value.Resource as ExplResource).Density;
                        res.DensitySpecified = true;
                    }
                }
                else if (kvp.Value.BlisType == "MS")
                    res.ResourceType = BlisResourceUsageResourceType.Mesh;
                else if (kvp.Value.BlisType == "PK")
                {
                    res.ResourceType = BlisResourceUsageResourceType.Packaged;
                    if (kvp.Value.Resource is ExplResource)
                    {
                        res.Density = (kvp.Value.Resource as ExplResource).Density;
                        res.DensitySpecified = true;
                    }
                }
                else if (kvp.Value.BlisType == "PR")
                    res.ResourceType = BlisResourceUsageResourceType.Primer;
                else if (kvp.Value.BlisType == "ST")
                    res.ResourceType = BlisResourceUsageResourceType.Stemming;
                else if (kvp.Value.BlisType == "AB")
                    res.ResourceType = BlisResourceUsageResourceType.AffixedBooster;

                #endregion

                #region Set resource name

                // GetRID is called without a null check, so every consumption entry is expected to
                // carry a Resource.
                res.Name = kvp.Value.ResourceString;
                res.Amount = kvp.Value.Quantity;
                res.RID = kvp.Value.Resource.GetRID();

                // The code comes from ICICode for initiation-system and explosive resources. Other
                // resource kinds leave Code unset.
                if (kvp.Value.Resource is ISResource)
                    res.Code = (kvp.Value.Resource as ISResource).ICICode;
                else if (kvp.Value.Resource is ExplResource)
                    res.Code = (kvp.Value.Resource as ExplResource).ICICode;
                #endregion

                #region Set Unit Type

                // Several consumption types share a unit. For example, ISLength, Connector and
                // Base all map to Length, and ISItems, Primer and DueExplosives all map to Count.
                if (kvp.Value.Type == RMConsumptionType.ISLength)
                    res.UnitType = BlisResourceUsageUnitType.Length;
                else if (kvp.Value.Type == RMConsumptionType.ISItems)
                    res.UnitType = BlisResourceUsageUnitType.Count;
                else if (kvp.Value.Type == RMConsumptionType.Connector)
                    res.UnitType = BlisResourceUsageUnitType.Length;
                else if (kvp.Value.Type == RMConsumptionType.Mesh)
                    res.UnitType = BlisResourceUsageUnitType.SquareMeter;
                else if (kvp.Value.Type == RMConsumptionType.Stemming)
                    res.UnitType = BlisResourceUsageUnitType.Weight;
                else if (kvp.Value.Type == RMConsumptionType.Primer)
                    res.UnitType = BlisResourceUsageUnitType.Count;
                else if (kvp.Value.Type == RMConsumptionType.Base)
                    res.UnitType = BlisResourceUsageUnitType.Length;
                else if (kvp.Value.Type == RMConsumptionType.DueExplosives)
                    res.UnitType = BlisResourceUsageUnitType.Count;

                #endregion



                resources.Add(res);
            }

            var result = new SptNcvibDataUsageDesign();
            result.Resource = resources.ToArray();


            return result;
        }

        /// <summary>
        /// Copies X, Y and Z as they are. No transform is applied.
        /// </summary>
        private BlisCoordinates ToLocal(T3DVector p)
        {
            return new BlisCoordinates()
            {
                X = p.X,
                Y = p.Y,
                Z = p.Z
            };
        }
        private BlisCoordinates ToLocal(double X, double Y, double Z)
        {
            return new BlisCoordinates()
            {
                X = X,
                Y = Y,
                Z = Z
            };
        }

        /// <summary>
        /// Runs two passes over _Blast.Nodes. The first makes every node Guid unique, changing the
        /// blast's own nodes where needed. The second emits one record per node, in node order.
        /// SPTHole nodes get full design, loading and initiator data, and any other node becomes a
        /// dummy record with zeroed geometry.
        /// </summary>
        private SptNcvibDataHoles GetHoles()
        {
            var holes = new List<BlisHoleData>();
            var dict = new Dictionary<Guid, BaseNode>();

            foreach (BaseNode n in _Blast.Nodes)
            {
                // If two nodes share a Guid, the later one gets a new Guid before it is added, so
                // dict.Add never sees a duplicate key and the exported Guids differ.
                if (dict.ContainsKey(n.Guid))
                    n.Guid = Guid.NewGuid();

                dict.Add(n.Guid, n);
            }

            foreach (BaseNode n in _Blast.Nodes)
            {

                var hole = new BlisHoleData();
                // The index is the count before this record is added, so it matches the node's
                // position in _NodeList.
                hole.Index = holes.Count;
                if (n is SPTHole)  // Output a hole or a dummy node?
                {
                    SPTHole hole2 = n as SPTHole;

                    // The "B" format writes the Guid in braces, whereas GetBlastIdentification
                    // uses "D" with no braces.
                    hole.Guid = hole2.Guid.ToString("B");
                    hole.HoleId = hole2.HoleID;
                    hole.Domain = hole2.HoleType;

                    // In design mode, the current length is the design length and no actual length
                    // is flagged. Otherwise DesignLength falls back to 0 when it is unset, and the
                    // current length is reported as actual.
                    if (hole2.DesignMode == DesignModeType.Design)
                    {
                        hole.DesignLength = hole2.Length;
                        hole.ActualLength = hole2.Length;
                        hole.ActualLengthSpecified = false;
                    }
                    else
                    {
                        hole.DesignLength = hole2.DesignLength ?? 0;
                        hole.ActualLength = hole2.Length;
                        hole.ActualLengthSpecified = true;
                    }

                    hole.LoadingLength = hole2.Length;
                    hole.LoadingLengthSpecified = true;
                    hole.Diameter = hole2.Diameter;

                    hole.DesignCoordinates = ToLocal(hole2.DesignCoords);
                    hole.ActualCoordinates = ToLocal(n.Coords);

                    // Convert returns a nullable value, and a null result is exported as 0
                    // degrees.
                    hole.DesignAngle = UnitsMgr.Convert(hole2.DesignAngle, UnitType.Angle) ?? 0;
                    hole.DesignBearing = UnitsMgr.Convert(hole2.DesignBearing, UnitType.Angle) ?? 0;

                    // MAX_FIRING_TIME marks a hole with no firing time, in which case FiringTime
                    // stays unspecified.
                    if (hole2.FirstFiringTime != BaseNode.MAX_FIRING_TIME)
                    {
                        hole.FiringTime = hole2.FirstFiringTime;
                        hole.FiringTimeSpecified = true;
                    }

                    hole.Comment = hole2.Comment;
                    hole.IsDummy = false;

                    hole.Stemming = hole2.StemmingDepth2();
                    hole.StemmingSpecified = true;

                    var loading = hole2.FinalLoading;

                    hole.RuleName = hole2.Loading.TemplateName;

                    hole.EBSFlags = hole2.LoggingException;
                    hole.EBSFlagsSpecified = true;

                    hole.HasLoadingSpecified = true;
                    // HasLoading looks at Loading, while the DesignLoading decks below come from
                    // FinalLoading.
                    hole.HasLoading = !hole2.Loading.IsEmpty;

                    // Powder factor is flagged only when CalcPowderFactor succeeds. The density it
                    // returns is not exported.
                    if (hole2.CalcPowderFactor(out var calcAmount, out var calcDensity))
                    {
                        hole.PowderFactor = calcAmount;
                        hole.PowderFactorSpecified = true;
                    }
                    else
                        hole.PowderFactorSpecified = false;

                    // holes.Count has not yet been incremented, so it equals hole.Index, which
                    // keeps deck and initiator records pointing at this hole.
                    hole.DesignLoading = GetDesignLoading(hole2, holes.Count);
                    hole.InitSysLoading = GetDesignISLoading(hole2, holes.Count);
                    hole.IsLoaded = hole2.IsLoaded();
                    hole.IsPartiallyLoaded = hole2.IsPartiallyLoaded();
                }
                else
                {

                    // Non-hole nodes keep their Guid and position so that ties and lead-ins can
                    // still refer to them. FiringTime takes NominalTime, but its Specified flag is
                    // not set here.
                    hole.Guid = n.Guid.ToString("B");
                    hole.HoleId = "";
                    hole.Domain = 0;

                    hole.DesignLength = 0;
                    hole.Diameter = 0;

                    hole.DesignCoordinates = BlisDataHelpers.FromXYZ(n.Coords.X, n.Coords.Y, n.Coords.Z);

                    hole.DesignAngle = 0;
                    hole.DesignBearing = 0;

                    hole.FiringTime = n.NominalTime;

                    hole.IsDummy = true;

                    hole.Sequence = "";
                }

                // Added for both holes and dummies, keeping _NodeList aligned with the Index
                // values above.
                _NodeList.Add(n);
                holes.Add(hole);
            }

            var result = new SptNcvibDataHoles();
            result.Hole = holes.ToArray();

            return result;
        }

        /// <summary>
        /// Creates one initiator record per initiation point in hole.Loading, in list order, so
        /// InitiatorIndex runs 0, 1, 2 within each hole.
        /// </summary>
        private BlisInitSysLoadingData GetDesignISLoading(SPTHole hole, int holeIndex)
        {
            var isInitiators = new List<BlisInitSysLoadingDataInitiators>();



            foreach (InitiationPoint ip in hole.Loading.InitPoints)
            {
                var item = new BlisInitSysLoadingDataInitiators();

                item.DeckIndex = ip.DeckInx;
                item.Depth = ip.Depth;
                
                // Determine actual initiator firing time.
                if (ip.Selector.IsEBS())
                    item.FiringTime = ip.ProgramTime;
                else
                    item.FiringTime = hole.NominalTime + ip.Selector.NomDelay;

                item.HoleIndex = holeIndex;
                item.InitiatorIndex = isInitiators.Count;
                item.IsEBS = ip.Selector.IsEBS();
                item.RID = ip.Selector.XRID;
                // With no primer, the name is null and the weight is 0.
                if (ip.Primer != null)
                {
                    item.PrimerName = ip.Primer.PackName;
                    item.PrimerWeight = ip.PrimerWeight();
                }
                else
                {
                    item.PrimerName = null;
                    item.PrimerWeight = 0;
                }
                item.Product = ip.Selector.Abbreviation;

                isInitiators.Add(item);
            }

            var result = new BlisInitSysLoadingData();
            result.Initiators = isInitiators.ToArray();

            return result;
        }

        /// <summary>
        /// Walks FinalLoading decks from the last down to index 0 (stopDeck), numbering them as it
        /// goes. With three decks, Decks[2] gets DeckIndex 0, Decks[1] gets 1 and Decks[0] gets 2.
        /// </summary>
        private BlisLoadingData GetDesignLoading(SPTHole hole, int holeIndex)
        {
            var decks = new List<BlisDeckData>();
            int deckIndex = 0;
            int stopDeck = 0;
            HoleLoading loading = hole.FinalLoading;

            for (int i = (loading.Decks.Count - 1); i >= stopDeck; i--)
            {
                HoleLoadingDeck deck = loading.Decks[i];

                BlisDeckData ds = new BlisDeckData();

                ds.DeckIndex = deckIndex;
                deckIndex++;

                ds.HoleIndex = holeIndex;
                ds.Explosive = deck.Explosive.PackName;
                ds.SAPCode = deck.Explosive.ICICode;
                // An ICI code of "Air" is exported as "QAIR". Other codes pass through as they
                // are.
                if (ds.SAPCode == "Air")
                    ds.SAPCode = "QAIR";

                ds.Abbreviation = deck.Explosive.Abbrev;
                ds.Horizon = deck.DeckStart;
                ds.Length = deck.Length;
                ds.Weight = deck.ExplWeight();
                ds.Density = deck.Explosive.Density;
                ds.AverageDensitySpecified = false;

                ds.RID = deck.Explosive.GetRID();
                ds.NItems = deck.NItems;

                if (deck.Variable)
                {
                    ds.variable = deck.Variable;
                    ds.variableSpecified = true;
                }

                // MaxLimit is either a length (0 or more) or a mode code. -2 uses the deck's own
                // length, and -3 scales the length up by MaxLimitPC percent. Any other negative
                // value leaves maxlength unset. autolimit is written in each of the three
                // branches.
                if (deck.MaxLimit >= 0)
                {
                    ds.maxlength = deck.MaxLimit;
                    ds.maxlengthSpecified = true;

                    ds.autolimit= deck.AutoLimit;
                    ds.autolimitSpecified = true;
                }
                else if (deck.MaxLimit == -2)
                {
                    ds.maxlength= deck.Length;
                    ds.maxlengthSpecified = true;

                    ds.autolimit = deck.AutoLimit;
                    ds.autolimitSpecified = true;
                }
                else if (deck.MaxLimit == -3)
                {
                    ds.maxlength= deck.Length * (1 + deck.MaxLimitPC / 100);
                    ds.maxlengthSpecified = true;

                    ds.autolimit= deck.AutoLimit;
                    ds.autolimitSpecified = true;
                }

                // MinLimit follows the same coding as MaxLimit, except that -3 scales the length
                // down by MinLimitPC percent. When both limits are set, autolimit is simply
                // written twice with the same value.
                if (deck.MinLimit >= 0)
                {
                    ds.minlength = deck.MinLimit;
                    ds.minlengthSpecified = true;

                    ds.autolimit = deck.AutoLimit;
                    ds.autolimitSpecified = true;
                }
                else if (deck.MinLimit == -2)
                {
                    ds.minlength= deck.Length;
                    ds.minlengthSpecified = true;

                    ds.autolimit= deck.AutoLimit;
                    ds.autolimitSpecified = true;
                }
                else if (deck.MinLimit == -3)
                {
                    ds.minlength = deck.Length * (1 - deck.MinLimitPC / 100);
                    ds.minlengthSpecified = true;

                    ds.autolimit = deck.AutoLimit;
                    ds.autolimitSpecified = true;
                }

                // Compressible explosives also report the deck's own density as an average,
                // alongside the product density written above.
                if (deck.Explosive.IsCompressible())
                {
                    ds.AverageDensitySpecified = true;
                    ds.AverageDensity = deck.Density;
                }

                if (!(string.IsNullOrEmpty(deck.Comment)))
                {
                    ds.Comment = deck.Comment;
                }

                // NItemsSpecified is reset here and set again only for packaged and detonator
                // decks. Any explosive type not listed below is exported as stemming.
                DeckExplosiveType explosiveType = deck.ExplosiveType();
                ds.NItemsSpecified = false; // only specified where relevant
                if (explosiveType == DeckExplosiveType.AirBagDeck)
                {
                    ds.Type = BlisDeckDataType.Airbag;
                }
                else if (explosiveType == DeckExplosiveType.ConventionalPrimeCharge || explosiveType == DeckExplosiveType.NonStandardPrimeCharge)
                {
                    ds.Type = BlisDeckDataType.Packaged;
                    ds.NItemsSpecified = true;
                    ds.NItems = deck.NItems;
                    ds.CoupledSpecified = true;
                    ds.Coupled = !deck.Decoupled;
                }
                else if (explosiveType == DeckExplosiveType.Emulsion || explosiveType == DeckExplosiveType.ColumnEmulsion)
                {
                    ds.Type = BlisDeckDataType.Explosive;
                }
                else if (explosiveType == DeckExplosiveType.Detonator)
                {
                    ds.Type = BlisDeckDataType.detonator;
                    ds.NItemsSpecified = true;
                }
                else
                {
                    ds.Type = BlisDeckDataType.Stemming;
                }

                decks.Add(ds);
            }

            var result = new BlisLoadingData();
            result.Decks = decks.ToArray();

            return result;
        }


        /// <summary>
        /// Prefers the user-drawn bounds and falls back to generated ones. Only the first polyline
        /// is used, as a closed polygon, and the result is null when neither source has any bounds.
        /// </summary>
        private BlisPolygon GetBlastBounds()
        {
            List<EVPolyline> bounds = _Blast.UserBlastBounds();

            if (bounds == null || bounds.Count == 0)
                bounds = _Blast.MakeBlastBounds(false);

            if (bounds == null || bounds.Count == 0)
                return null;

            List<BlisCoordinates> fcoords = new List<BlisCoordinates>();

            foreach (T3DVector p in bounds[0].CoordsList)
            {
                BlisCoordinates coord = new BlisCoordinates();
                coord.X = p.X;
                coord.Y = p.Y;
                coord.Z = p.Z;
                fcoords.Add(coord);
            }

            var result = new BlisPolygon();
            result.Coordinate = fcoords.ToArray();
            result.IsClosed = true;

            return result;
        }

        /// <summary>
        /// Exports text entities on the given layer with position, size, angle and colour. The
        /// colour is written as "A,R,G,B", for example "255,0,128,0".
        /// </summary>
        private BlisTextItem[] GetText(int fromLayer)
        {
            // Loop through all the entities on the layer
            var result = new List<BlisTextItem>();
            ILayer interestingLayer = _Blast.LayerManager.LayerByID(fromLayer);

            // Returns an empty array when the layer ID is unknown or the layer is not a BaseLayer,
            // so callers never receive null.
            if (interestingLayer == null || !(interestingLayer is BaseLayer))
                return new BlisTextItem[0];

            foreach (BaseEntity ent in (interestingLayer as BaseLayer).Entities())
            {
                if (ent is TextClass)
                {
                    var text = ent as TextClass;

                    var ourText = new BlisTextItem();

                    ourText.Coordinates = new BlisCoordinates()
                    {
                        X = text.Coords.X,
                        Y = text.Coords.Y,
                        Z = text.Coords.Z
                    };

                    ourText.Text = text.Text;
                    ourText.Size = text.TextSize;
                    // The bearing is converted with the Radians unit type, and the angle is always
                    // flagged as specified.
                    ourText.Angle = UnitsMgr.Convert(text.Bearing, UnitType.Radians);
                    ourText.AngleSpecified = true;
                    ourText.Color = string.Format("{0},{1},{2},{3}", ent.DrawingColor.A, ent.DrawingColor.R, ent.DrawingColor.G, ent.DrawingColor.B);

                    result.Add(ourText);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Exports every polyline on the layer except point sets. A line is marked closed only when
        /// its type is Polygon.
        /// </summary>
        private BlisPolygon[] GetLines(int fromLayer)
        {
            ILayer interestingLayer = _Blast.LayerManager.LayerByID(fromLayer);

            if (interestingLayer == null || !(interestingLayer is BaseLayer))
                return new BlisPolygon[0];

            List<BlisPolygon> result = new List<BlisPolygon>();

            foreach (BaseEntity ent in (interestingLayer as BaseLayer).Entities())
            {
                // Exclude flood fill lines and points 
                if (ent is PolylineClass && (ent as PolylineClass).PolylineType != PolylineClassType.Points)
                {
                    var line = ent as PolylineClass;

                    List<BlisCoordinates> fcoords = new List<BlisCoordinates>();

                    foreach (T3DVector p in line.CoordsList)
                    {
                        BlisCoordinates coord = new BlisCoordinates();
                        coord.X = p.X;
                        coord.Y = p.Y;
                        coord.Z = p.Z;
                        fcoords.Add(coord);
                    }

                    var ourLine = new BlisPolygon();
                    ourLine.Coordinate = fcoords.ToArray();
                    ourLine.IsClosed = (line.PolylineType == PolylineClassType.Polygon);
                    result.Add(ourLine);
                }
            }

            return result.ToArray();
        }
        /// <summary>
        /// Fills the identifying header. Only the file name part of the path is kept, and the blast
        /// Guid uses the "D" format.
        /// </summary>
        private BlastIdentification GetBlastIdentification()
        {
            var result = new BlastIdentification();

            result.Filename = System.IO.Path.GetFileName(_Blast.DataFileMgr.Filename);
            result.SPGuid = _Blast.BlastHeader.Guid.ToString("D");
            result.BlastTrackId = _Blast.BlastHeader.BlastId;
            result.BlastTitle = _Blast.FileHeader.Title;
            result.Author = _Blast.FileHeader.Author;
            result.Description = _Blast.FileHeader.Description;

            result.Application = "SPT";
            // The version reported is the running Windows Forms application's ProductVersion.
            result.Version = Application.ProductVersion;

            // The firing time is written as an XML UTC date-time string, and only when the header
            // holds one.
            if (_Blast.BlastHeader.FiringTime.HasValue)
                result.FiringTime = XmlConvert.ToString(_Blast.BlastHeader.FiringTime.Value, XmlDateTimeSerializationMode.Utc);

            if (_Blast.FileHeader.Thumbnail != null)
                result.Thumbnail = _Blast.FileHeader.Thumbnail;

            return result;
        }

        private BlastDescription GetBlastDescription()
        {
            var result = new BlastDescription();

            // The centre is the origin (0, 0, 0), not a computed point.
            result.BlastCentre = ToLocal(new T3DVector(0, 0, 0));
            result.VolumeDesign = _Blast.BlastVolume();
            result.VolumeDesignSpecified = true;
            result.PowderFactorDesign = _Blast.GetPowderFactor();
            result.PowderFactorDesignSpecified = true;
            result.EnergyFactorDesign = _Blast.GetEnergyFactor();
            result.EnergyFactorDesignSpecified = true;
            result.IsEBS = _Blast.IsEBS();
            result.IsEBSSpecified = true;
            result.MIC = _Blast.MIC();
            result.OverlapTimeWindow = _Blast.OverlapWindow;
            result.OverlapTimeWindowSpecified = true;
            return result;
        }

        /// <summary>
        /// Emits one domain per hole-type default in the blast's design data. Angles pass through
        /// UnitsMgr.Convert, and every domain gets the same loading tolerance from the global
        /// BlastContext.
        /// </summary>
        private SptNcvibDataBlastDomains GetBlastDomains()
        {
            var domains = new List<BlisBlastDomainType>();

            foreach (HoleDesignData defs in _Blast.SPDesignData.HoleDefaults.HoleTypes)
            {
                var holeType = new BlisBlastDomainType();
                holeType.Index = defs.HoleType;
                holeType.Name = defs.Name;

                holeType.Angle = UnitsMgr.Convert(defs.Angle, UnitType.Angle);
                holeType.Diameter = defs.DrillDiameter;

                holeType.LoadingTol = BlastContext.Context.BaseDesignData.NewDeckTolerance;

                holeType.PowderFactorMaxTol = defs.MaxTargetPF;
                holeType.PowderFactorMaxTolSpecified = true;

                holeType.PowderFactorMinTol = defs.MinTargetPF;
                holeType.PowderFactorMinTolSpecified = true;

                holeType.StemmingMaxTol = defs.MaxStemming;
                holeType.StemmingMaxTolSpecified = true;

                holeType.StemmingMinTol = defs.MinStemming;
                holeType.StemmingMinTolSpecified = true;

                domains.Add(holeType);
            }

            var result = new SptNcvibDataBlastDomains();
            result.BlastDomain = domains.ToArray();
            return result;
        }

        /// <summary>
        /// Scans every surface selector slot from 0 to NUMBER_SURFITEMS - 1, skipping empty ones.
        /// The output position is written back to each selector as BlisIndex. If slots 0, 2 and 5
        /// are in use, they become ties 0, 1 and 2, and SelectorIndex keeps 0, 2 and 5.
        /// </summary>
        private SptNcvibDataTieTypes GetTieTypes()
        {
            var ties = new List<BlisTieType>();

            for (int i = 0; i < RMSelectorMgr.NUMBER_SURFITEMS; i++)
            {
                RMISSelector next = _Blast.Resources.GetSelector(i);
                if (next.IsEmpty())
                    continue;

                var tie = new BlisTieType();

                tie.Index = next.Index;
                tie.Name = next.Abbreviation;
                tie.DelayNumber = next.DelayNumber;
                tie.Delay = next.NomDelay;
                tie.MeanDelay = next.MeanDelay;
                tie.StdDev = Math.Sqrt(next.Variance);

                tie.PropDelay = next.PropagationDelay;

                // Unlike text colours, this string has no alpha and is ordered "R,G,B".
                tie.Color = string.Format("{0:d},{1:d},{2:d}", next.DeviceColor.R, next.DeviceColor.G, next.DeviceColor.B);
                tie.IsEBS = next.IsEBS();
                tie.SelectorIndex = i;
                tie.SelectorType = (int)next.ItemType;
                // Only the two custom selector types carry CustomTime, which equals their mean
                // delay.
                if (next.ItemType == SelectorType.MSR_CUSTOM || next.ItemType == SelectorType.SEPRA_CUSTOM)
                {
                    tie.CustomTimeSpecified = true;
                    tie.CustomTime = next.MeanDelay;
                }
                else
                {
                    tie.CustomTimeSpecified = false;
                }

                next.BlisIndex = ties.Count;
                ties.Add(tie);
            }

            SptNcvibDataTieTypes dop = new SptNcvibDataTieTypes();
            dop.Ties = ties.ToArray();

            return dop;
        }

        /// <summary>
        /// Exports only SPTie ties. Hole indices come from _NodeList, and the tie type comes from
        /// the BlisIndex that GetTieTypes set on the selector. A Bend value not listed below leaves
        /// Bend at its default.
        /// </summary>
        private SptNcvibDataTieTable GetTieTable()
        {
            var ties = new List<BlisTieTableType>();

            foreach (BaseTie t in _Blast.Ties)
            {
                if (!(t is SPTie))
                    continue;

                SPTie tie = t as SPTie;

                var tieTableEntry = new BlisTieTableType();

                tieTableEntry.Hole1Index = _NodeList.IndexOf(tie.Node1);
                tieTableEntry.Hole2Index = _NodeList.IndexOf(tie.Node2);

                tieTableEntry.TieTypeIndex = tie.Selector.BlisIndex;

                if (tie.Bent == SPTie.BendType.Clockwise)
                    tieTableEntry.Bend = BlisTieTableTypeBend.Clockwise;
                else if (tie.Bent == SPTie.BendType.AntiClockwise)
                    tieTableEntry.Bend = BlisTieTableTypeBend.Anticlockwise;
                else if (tie.Bent == SPTie.BendType.None)
                    tieTableEntry.Bend = BlisTieTableTypeBend.None;

                // A program time is exported only for EBS selectors.
                if (tie.Selector.IsEBS())
                {
                    tieTableEntry.ProgramTimeSpecified = true;
                    tieTableEntry.ProgramTime = tie.ProgramDelay;
                }
                else
                {
                    tieTableEntry.ProgramTimeSpecified = false;
                }

                ties.Add(tieTableEntry);
            }

            var result = new SptNcvibDataTieTable();
            result.Tie = ties.ToArray();

            return result;
        }

        /// <summary>
        /// An SPLeadin is exported as non-electric with its delay. Every other lead-in is read as
        /// an SPEBSLeadin, with its ID as Index. HoleIndex is the node's position in _NodeList.
        /// </summary>
        private SptNcvibDataLeadins GetLeadins()
        {
            var result = new SptNcvibDataLeadins();

            var leads = new List<BlisLeadin>();

            foreach (BaseLeadin l in _Blast.Leadins)
            {
                var leadin = new BlisLeadin();

                if (l is SPLeadin)
                {
                    leadin.Type = BlisLeadinType.Nonelectric;
                    leadin.TimeSpecified = true;
                    leadin.Time = (l as SPLeadin).Delay;
                    leadin.TimeSpecified = true;

                    leadin.IndexSpecified = false;
                }
                else
                {
                    leadin.Type = BlisLeadinType.EBS;
                    leadin.Index = (l as SPEBSLeadin).ID;
                    leadin.IndexSpecified = true;

                    leadin.TimeSpecified = false;
                }

                leadin.HoleIndex = _NodeList.IndexOf(l.Node);

                leads.Add(leadin);
            }

            result.Leadin = leads.ToArray();

            return result;
        }

        /// <summary>
        /// Starts each minimum at MaxValue and each maximum at MinValue, so the first hole sets
        /// both ends of each range. For lengths 3.2, 4.0 and 3.6, the range is 3.2 to 4.0.
        /// </summary>
        private void GetBlastMetricsHoles(out double minLength, out double maxLength, out double minDiameter, out double maxDiameter, out int numberOfHoles)
        {
            minLength = double.MaxValue;
            maxLength = double.MinValue;
            minDiameter = double.MaxValue;
            maxDiameter = double.MinValue;

            numberOfHoles = 0;

            foreach (BaseHole h in _Blast.Holes())
            {
                double length = h.Length;
                minLength = Math.Min(minLength, length);
                maxLength = Math.Max(maxLength, length);

                double diameter = h.Diameter;
                minDiameter = Math.Min(minDiameter, diameter);
                maxDiameter = Math.Max(maxDiameter, diameter);

                numberOfHoles++;
            }

            // With no holes, the sentinel values would otherwise leak out, so they are replaced
            // with 0.
            if (numberOfHoles == 0)
            {
                minLength = 0;
                maxLength = 0;
                minDiameter = 0;
                maxDiameter = 0;
            }
        }
        /// <summary>
        /// Finds the range of explosive weight per hole, the most common number of charges per
        /// hole, and the most common product in explosive deck 0. When counts are equal, only a
        /// strictly larger count replaces the current winner, so the entry enumerated first is
        /// kept. For example, counts {3:5, 4:2} give 3 charges per hole.
        /// </summary>
        private void GetBlastMetricsCharges(out double min, out double max, out int numberChargesPerHole, out string explosive)
        {
            min = double.MaxValue;
            max = double.MinValue;
            int numHoles = 0;
            Dictionary<int, int> numChargesPerHoleFrequency = new Dictionary<int, int>();
            Dictionary<string, int> mostUsedExplosiveFrequency = new Dictionary<string, int>();

            foreach (BaseHole h in _Blast.Holes())
            {
                double charge = h.Loading.ExplosiveWeight;

                min = Math.Min(min, charge);
                max = Math.Max(max, charge);

                numHoles++;

                int numChargesPerHole = h.Loading.NumberOfCharges();
                if (numChargesPerHoleFrequency.ContainsKey(numChargesPerHole))
                    numChargesPerHoleFrequency[numChargesPerHole] += 1;
                else
                    numChargesPerHoleFrequency.Add(numChargesPerHole, 1);

                // Holes whose deck 0 or its explosive is missing are skipped for the explosive
                // tally but still counted above.
                HoleLoadingDeck d = h.Loading.GetExplosiveDeck(0);
                string explosiveName = d?.Explosive?.PackName;
                if (explosiveName != null)
                {
                    if (mostUsedExplosiveFrequency.ContainsKey(explosiveName))
                        mostUsedExplosiveFrequency[explosiveName] += 1;
                    else
                        mostUsedExplosiveFrequency.Add(explosiveName, 1);
                }
            }

            // With no holes, the method returns zeros and an empty name before either frequency
            // table is read.
            if (numHoles == 0)
            {
                min = 0;
                max = 0;
                numberChargesPerHole = 0;
                explosive = "";
                return;
            }

            numberChargesPerHole = 0;
            int maxNumChargesPerHoleFrequency = 0;
            foreach (KeyValuePair<int, int> kvp in numChargesPerHoleFrequency)
            {
                if (kvp.Value > maxNumChargesPerHoleFrequency)
                {
                    maxNumChargesPerHoleFrequency = kvp.Value;
                    numberChargesPerHole = kvp.Key;
                }
            }


            // Stays empty when no hole had a named explosive in deck 0. The counter is reused from
            // the charge-count search and is reset first.
            explosive = "";
            maxNumChargesPerHoleFrequency = 0;
            foreach (KeyValuePair<string, int> kvp in mostUsedExplosiveFrequency)
            {
                if (kvp.Value > maxNumChargesPerHoleFrequency)
                {
                    maxNumChargesPerHoleFrequency = kvp.Value;
                    explosive = kvp.Key;
                }
            }
        }

    }
}
