/*
 * Imports an i-kon timing plan into the current blast, read either as plain XML or as
 * TimingPlan.xml inside a zipped IKN archive. Both entry points check the document against an
 * embedded XSD and extra blaster-count rules; the IKN path asks the user whether to go on, while
 * the XML path throws. ImportFromXDocument then maps type names to the blast's resources and
 * matches each hole by GUID, external ID or name, updating it or creating it. It rebuilds each
 * hole's detonators and wires every chain of holes to a leadin and ties, inside one undo
 * transaction that is aborted on any exception. All lookups and edits act on the shared
 * BlastContext.Context, so a blast must be open before importing.
 */
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using static Galmevo.CommonDesign.CDDefinitions;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using Rebex.IO.Compression;

namespace Galmevo.SPCommon.Imports
{
    /// <summary>
    /// Static importer with no fields of its own; every call builds fresh lookup tables from the
    /// current blast context.
    /// </summary>
    public static class ikonTimingPlanFileV1Importer
    {
        /// <summary>
        /// Keys must match the top-level element's type attribute exactly; ImportFromXDocument uses
        /// the indexer on this table, so a name not listed here throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<string, EBSBlasterType> GetBlasterTypes() =>
            new Dictionary<string, EBSBlasterType>()
            {
                {"Blaster 2400S / SURBS",   EBSBlasterType.BLASTER_SURBS},
                {"Blaster 2400S Master/Slave", EBSBlasterType.BLASTER_2400MS},
                {"Blaster 3000", EBSBlasterType.BLASTER_3000},
            };

        /// <summary>
        /// Second-level type names that are missing from this table are reported together with
        /// other missing resources before any edit is made.
        /// </summary>
        private static Dictionary<string, EBSLoggerType> GetLoggerTypes() =>
            new Dictionary<string, EBSLoggerType>() {
                {"i-kon Logger I",   EBSLoggerType.IKON_LOGGER_OLDGEN},
                {"i-kon Logger II", EBSLoggerType.IKON_LOGGER_II},
            };

        /// <summary>
        /// Returns the first wire in the pick list, or null when there is none; ImportFromXDocument
        /// then reports the harness wire as a missing resource.
        /// </summary>
        private static RMISSelector GetWireType()
        {
            RMISSelector wire = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetWires, false, false).Items
                .Select(i => BlastContext.Context.Resources.GetSelector(i.XRID, false)).FirstOrDefault();
            BlastContext.Context.Resources.UpdateTieIndex();
            return wire;
        }

        /// <summary>
        /// Builds the detonator lookup from pick list entries whose names begin with "i-kon", keyed
        /// by the part before " detonator". For example, "i-kon X detonator 10m" gets the key
        /// "i-kon X". When several entries share a key, the first one wins.
        /// </summary>
        private static Dictionary<string, RMISSelector> GetDetonatorTypes()
        {
            var pickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetEBS | RMPickListMgr.GetNoPackages, false, false);
            var ikonDetonators = pickList.Items.Where(i => i.Name.StartsWith("i-kon"));
            var ret = new Dictionary<string, RMISSelector>();
            foreach (var detPickListItem in ikonDetonators)
            {
                var autoChargeName = detPickListItem.Name.IndexOf(" detonator") == -1 ? detPickListItem.Name : detPickListItem.Name.Substring(0, detPickListItem.Name.IndexOf(" detonator"));
                if (!ret.ContainsKey(autoChargeName))
                    ret.Add(autoChargeName, BlastContext.Context.Resources.GetSelector(detPickListItem.XRID, false));
            }

            return ret;
        }

        /// <summary>
        /// ToDictionary throws ArgumentException on duplicate keys, so two existing holes with the
        /// same HoleID, ExternalID or GUID make the import fail before the transaction starts.
        /// Holes without a GUID or external ID are left out of those two lookups.
        /// </summary>
        private static void GetExistingHolesByIDs(
            out Dictionary<Guid, BaseHole> byGUID,
            out Dictionary<string, BaseHole> byExternalID,
            out Dictionary<string, BaseHole> byName)
        {
            SPBlast blast = BlastContext.Context as SPBlast;

            var allHoles = blast.Holes();
            
            byGUID = allHoles.Where(h => h.HoleGuid.HasValue).ToDictionary(h => h.HoleGuid.Value, h => h);
            byExternalID = allHoles.Where(h => !string.IsNullOrEmpty(h.ExternalID)).ToDictionary(h => h.ExternalID, h => h);
            byName = allHoles.ToDictionary(h => h.HoleID, h => h);
        }

        /// <summary>
        /// Returns false only when the user declines to continue after validation problems;
        /// otherwise it imports and returns true.
        /// </summary>
        public static bool ImportFromIKNFile(IWin32Window parent, string filename)
        {
            if (!System.IO.File.Exists(filename))
                throw new System.IO.FileNotFoundException("The specified file was not found.", filename);

            var xml = OpenIKNFile(filename);

            var validationErrors = ValidateAgainstSchema(xml);

            if (validationErrors.Any())
            {
                var messages = validationErrors.Select(x => x.Message).ToList();
                // At most 20 messages are shown; a different header text is chosen when there are
                // 20 or more, so the user can tell the list may be cut short.
                var msgText = messages.Count < 20 ? StrResources.stIKNImportFailedSchema : StrResources.stIKNImportFailedSchema1;
                msgText += Environment.NewLine + string.Join(Environment.NewLine, messages.Take(Math.Min(messages.Count, 20)));
                msgText += Environment.NewLine + StrResources.stDoYouWantToProceed;
                if (XtraMessageBox.Show(parent, msgText, StrResources.stWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return false;
            }

            ImportFromXDocument(xml);
            return true;
        }

        /// <summary>
        /// Non-interactive variant: any validation problem throws. A single error becomes the inner
        /// exception directly, while several are wrapped in an AggregateException.
        /// </summary>
        public static void ImportFromXMLFile(string filename)
        {
            if (!System.IO.File.Exists(filename))
                throw new System.IO.FileNotFoundException("The specified file was not found.", filename);

            var xml = XDocument.Load(filename);

            var validationErrors = ValidateAgainstSchema(xml);

            if (validationErrors.Any())
            {
                var inner = validationErrors.Count() == 1 ? validationErrors.First() : new AggregateException(validationErrors);
                throw new InvalidOperationException("Invalid IKN file.", inner);
            }

            ImportFromXDocument(xml);
        }

        /// <summary>
        /// Reads the TimingPlan.xml entry at the archive root. XDocument.Load reads the whole
        /// stream before the archive is disposed. Any failure, including a missing entry, is
        /// rethrown as InvalidOperationException.
        /// </summary>
        private static XDocument OpenIKNFile(string filename)
        {
            if (!System.IO.File.Exists(filename))
                throw new System.IO.FileNotFoundException("The specified file was not found.", filename);

            try
            {
                using (var zipArchive = new ZipArchive(filename, ArchiveOpenMode.Open, ArchiveAccessMode.Read))
                {
                    ZipItem tpFile = zipArchive.GetItem(@"\TimingPlan.xml");
                    return XDocument.Load(tpFile.Open());
                }
            }
            catch (Exception e)
            {
                throw new InvalidOperationException("Invalid IKN file.", e);
            }
        }

        /// <summary>
        /// The lookups are built and checked before the undo transaction begins, so missing
        /// resources or malformed numbers fail without touching the blast.
        /// </summary>
        private static void ImportFromXDocument(XDocument xml)
        {
            SPBlast blast = BlastContext.Context as SPBlast;

            var blasterTypeXrefs = GetBlasterTypes();
            var detonatorxrefs = GetDetonatorTypes();
            var loggerTypeXrefs = GetLoggerTypes();
            var wireType = GetWireType();

            GetExistingHolesByIDs(out var holesByGUID, out var holesByExternalID, out var holesByName);

            // Deferred query over four levels: top-level elements (blaster type), their children
            // (logger id and type), holes, then detonators. It is enumerated again at each use,
            // which re-parses the attributes every time.
            var loggers = from logger in xml.Root.Elements()
                          select new
                          {
                              // This id is used in the leadin number, so it must be an integer.
                              ID = XmlConvert.ToInt32(logger.Attribute("id").Value),
                              Type = logger.Attribute("type").Value,
                              Loggers = from hole in logger.Elements()
                                        select new
                                        {
                                            ID = XmlConvert.ToInt32(hole.Attribute("id").Value),
                                            Type = loggerTypeXrefs.TryGetValue(hole.Attribute("type").Value, out var loggerType) ? (EBSLoggerType?)loggerType : null,
                                            TypeName = hole.Attribute("type").Value,
                                            Holes = from h in hole.Elements()
                                                    select new
                                                    {
                                                        ID = h.Attribute("id").Value,
                                                        GUID = Guid.TryParse(h.Attribute("id").Value, out var guid) ? (Guid?)guid : null,
                                                        Name = h.Attribute("name").Value,
                                                        Angle = ConvertAngle(XmlConvert.ToDouble(h.Attribute("angle").Value)),
                                                        Bearing = UnitsMgr.ConvertExternal(XmlConvert.ToDouble(h.Attribute("bearing").Value), UnitType.Bearing),
                                                        DrillDiameter = XmlConvert.ToDouble(h.Attribute("diameter").Value),
                                                        Length = XmlConvert.ToDouble(h.Attribute("length").Value),
                                                        Location = new T3DVector(XmlConvert.ToDouble(h.Attribute("x").Value), XmlConvert.ToDouble(h.Attribute("y").Value), XmlConvert.ToDouble(h.Attribute("z").Value)),
                                                        Detonators = (from d in h.Elements()
                                                                      select new
                                                                      {
                                                                          // A null Type marks a detonator name that has no
                                                                          // match; it is collected as missing below.
                                                                          Type = detonatorxrefs.TryGetValue(d.Attribute("type").Value, out var det) ? det : null,
                                                                          TypeName = d.Attribute("type").Value,
                                                                          Depth = XmlConvert.ToDouble(d.Attribute("depth").Value),
                                                                          FiringTime = XmlConvert.ToDouble(d.Attribute("firingTime").Value)
                                                                      }).OrderBy(d => d.Depth)
                                                    }
                                        }
                          };

            // Forcing this list evaluates every element, so XmlConvert format errors surface here.
            // Union removes repeated names, and detonator names get " detonator" appended back for
            // the message.
            var missingTypes = loggers.SelectMany(l => l.Loggers).Where(h => !h.Type.HasValue).Select(h => h.TypeName)
                .Union(loggers.SelectMany(l => l.Loggers).SelectMany(h => h.Holes).SelectMany(h => h.Detonators).Where(d => d.Type == null).Select(d => d.TypeName + " detonator")).ToList();
            if (wireType == null)
                missingTypes.Add(StrResources.stHarnessWire);
            if (missingTypes.Any())
                throw new MissingResourceException(missingTypes);

            // Only the first top-level element sets the blaster model; First throws when the root
            // has no children.
            EBSBlasterType requiredBlasterType = blasterTypeXrefs[loggers.First().Type];

            // Every hole, loading, leadin and tie change below belongs to this one transaction.
            blast.UndoManager.BeginTransaction(StrResources.stAddHole);

            // Update blaster type on the design default values
            if (blast.SPDefaultValues.EBSBlasterModel != requiredBlasterType)
            {
                blast.UndoManager.MarkForEditUndo(blast.SPDefaultValues as DefaultValues);
                blast.SPDefaultValues.EBSBlasterModel = requiredBlasterType;
            }

            try
            {
                foreach (var logger in loggers)
                {
                    foreach (var hole in logger.Loggers)
                    {
                        // prevHole is reset for each second-level element, so the first hole of
                        // each chain gets a leadin and later holes are tied to the one before.
                        BaseHole prevHole = null;
                        foreach (var h in hole.Holes)
                        {
                            BaseHole bhole = null;

                            // if guid, external id or name matches an existing hole
                            if ((h.GUID.HasValue && holesByGUID.TryGetValue(h.GUID.Value, out bhole)) || holesByExternalID.TryGetValue(h.ID, out bhole) || holesByName.TryGetValue(h.Name, out bhole))
                            {
                                // Update the properties of the hole
                                blast.UndoManager.MarkForEditUndo(bhole);
                                bhole.DesignAngle = h.Angle;
                                // The chained assignment sets both the design bearing and SliceDir
                                // to the imported bearing.
                                bhole.DesignBearing = bhole.SliceDir = h.Bearing;
                                bhole.DesignCoords.AssignValues(h.Location);
                                bhole.DesignDiameter = h.DrillDiameter;
                                bhole.ExternalID = h.ID;
                                bhole.HoleID = h.Name;
                                bhole.DesignLength = h.Length;
                                // A GUID already on the hole is kept; the file's GUID only fills
                                // an empty one.
                                if (!bhole.HoleGuid.HasValue && h.GUID.HasValue)
                                    bhole.HoleGuid = h.GUID;

                                bhole.UpdateBestAvailableData(false);
                            }
                            else
                            {
                                // New holes are placed with the vertical drilling method. HoleGuid
                                // is then set to the file's value, which is null when the id is
                                // not a GUID.
                                bhole = SPHole.AddHole(blast, h.Location, new HoleDesignData() { Angle = h.Angle, Bearing = h.Bearing, DrillDiameter = h.DrillDiameter, DrillMethod = DrillingMethodType.Vertical, Length = h.Length }, Guid.NewGuid(), false);

                                // Set the properties of the new hole
                                bhole.ExternalID = h.ID;
                                bhole.HoleID = h.Name;
                                bhole.HoleGuid = h.GUID;

                                bhole.UpdateBestAvailableData(false);
                                // Only newly created holes get an import snapshot.
                                bhole.MakeSnapshot(HoleUpdateSource.Import);
                            }

                            // Existing initiation points are discarded, so the file fully defines
                            // each hole's detonators.
                            blast.UndoManager.MarkForEditUndo(bhole.Loading);
                            bhole.Loading.InitPoints.Clear();
                            foreach (var d in h.Detonators)
                            {
                                var initPoint = new InitiationPoint(d.Type, d.Depth, d.FiringTime);
                                bhole.Loading.AddInitPt(initPoint, 0);
                                initPoint.Depth = d.Depth;
                            }

                            if (prevHole == null)
                            {
                                // Create new leadin wiring
                                var leadinNumber = hole.ID + (logger.ID - 1) * 12;
                                // Each top-level element gets a block of 12 leadin numbers; for
                                // example, second-level id 3 under top-level id 2 gives 3 + 12 =
                                // 15.
                                var leadin = blast.GetEBSLeadin(leadinNumber);
                                // With no leadin of that number, one is created at this hole using
                                // the second-level type. Otherwise an existing leadin is moved
                                // here only if it sits on another hole.
                                if (leadin == null)
                                    SPEBSLeadin.AddToNode(blast, bhole, leadinNumber, string.Empty, string.Empty, hole.Type.Value, false);
                                else
                                {
                                    // The leadin is unlinked before its node changes and linked
                                    // again afterwards, so it is moved off the old hole rather
                                    // than attached to both.
                                    if (leadin.Node != bhole)
                                    {
                                        blast.UndoManager.MarkForEditUndo(leadin);
                                        leadin.Unlink();
                                        leadin.Node = bhole;
                                        leadin.Link();
                                        leadin.Invalidate(UndoOperation.UndoOperationType.Edit);
                                    }
                                }
                            }
                            else
                            {
                                // Add new tie
                                SPTie.AddTie(prevHole, bhole, wireType, SPTie.BendType.None);
                            }
                            // Each hole is invalidated whether it was updated or created, and then
                            // becomes the tie source for the next hole in the chain.
                            bhole.Invalidate(UndoOperation.UndoOperationType.Edit);
                            prevHole = bhole;
                        }
                    }
                }

                // The check runs after all wiring, on the highest leadin id in the blast. For
                // example, two top-level elements can reach 24, which must not exceed what the
                // blaster model supports. If it does, the catch below rolls back everything.
                if (DefaultValues.MaxEBSHardwareLoggers(requiredBlasterType) < blast.GetLastEBSLeadinID())
                    throw new InsufficientLoggersSupportedByBlasterTypeException();

                blast.UndoManager.CommitTransaction();
            }
            catch
            {
                blast.UndoManager.AbortTransaction();
                throw;
            }
        }

        /// <summary>
        /// Gathers schema errors through a callback instead of stopping at the first one, then adds
        /// the blaster-count rules as extra exceptions.
        /// </summary>
        private static IEnumerable<Exception> ValidateAgainstSchema(XDocument xml)
        {
            // create the XMLSchemaSet and assign it to the document
            var schemaSet = new XmlSchemaSet();
            using (var schemaStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Galmevo.SPCommon.Imports.ikonTimingPlan.i-kon Timing Plan v1.xsd"))
                schemaSet.Add("http://schemas.vendor.example/i-kon/1", XmlReader.Create(schemaStream));

            var exceptions = new List<Exception>();
            // With a handler given, Validate reports problems to it rather than throwing; only
            // entries that carry an exception are recorded.
            xml.Validate(schemaSet, (o, e) =>
            {
                if (e.Exception != null)
                    exceptions.Add(e.Exception);
            });

            // One entry per top-level element. More than two are allowed only when all are
            // "Blaster 3000". Exactly two are allowed only when each is "Blaster 3000" or "Blaster
            // 2400S Master/Slave". For example, two "Blaster 2400S / SURBS" fail the second rule.
            var blasterTypes = xml.Root.Elements().Select(b => b.Attribute("type").Value).ToList();
            if (blasterTypes.Count > 2 && blasterTypes.Any(t => t != "Blaster 3000"))
                exceptions.Add(new XmlSchemaValidationException("The specified blaster type(s) does not support more than two blasters."));
            else if (blasterTypes.Count > 1 && blasterTypes.Any(t => t != "Blaster 3000" && t != "Blaster 2400S Master/Slave"))
                exceptions.Add(new XmlSchemaValidationException("The specified blaster type(s) does not support multiple blasters."));
            return exceptions;
        }

        // Clamps the angle to 0-90 degrees and converts it to external units
        internal static double ConvertAngle(double angleDegrees)
        {
            // Angles above 180 are brought down in 360-degree steps before clamping: 350 becomes
            // -10 and then 0, 100 becomes 90, and 45 stays 45.
            while (angleDegrees > 180.0)
                angleDegrees -= 360.0;
            // The clamped degree value is converted with the angle unit type, so the result is in
            // external units, not degrees.
            return UnitsMgr.ConvertExternal(Math.Max(Math.Min(angleDegrees, 90.0), 0.0), UnitType.Angle);
        }
    }
}
