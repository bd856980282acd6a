/*
 * Exports the blast's consumption quantities as CSV text, keeps its entities in per-type
 * collections, and saves the blast into a data file. ExportQuantitiesList fills a consumption set,
 * counts its records by group, sorts them, then writes initiation, explosives and drilling
 * sections and a hole summary into a UTF-8 memory stream. AddEntity and RemoveEntity call the base
 * first and then route each entity to one typed collection; Entities, Contains and GetCount walk
 * the same collections, so all five must change together. SaveFile wraps DataFileSave between
 * BeginSaveExisting and EndSave, and DataFileSave writes headers, data, defaults, attachments, a
 * thumbnail and vibration data under a folder named by the blast GUID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using Galmevo.SPTunnels.Ncvib;
using Galmevo.SPTunnels.Forms;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Properties;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPReporting;
using QuateLio;
using Galmevo.WinForms;
using Galmevo.CommonDesign;
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Calnoza.Utils;
using C5;

using Galmevo.SPCommon.Vibration;


using Calnoza.Utils.IO;
using Galmevo.SPCommon.Printing;

namespace Galmevo.SPTunnels
{
    public partial class SPTBlast : SPBaseBlast, IBlastContext, QuateLio.IBaseBlastContext, IModuleAppSettings, IScalePrint,
                            IReportDataGenerator, ITimingCalculation, IBaseTunnelOwner, IHoleVisibilityOwner, IEdevOwner,
                            ITieOwner, IVoidCalculatorOwner, IPowderFactorOwner, ISurfaceMgr, IPrintManagerTitleSource,
                            IMonitorPointOwner
    {
        public override void ExportQuantitiesList(out MemoryStream aStream)
        {
            // A fixed en-US culture gives '.' as the decimal separator, so formatted numbers never
            // add a comma inside the comma-separated rows.
            CultureInfo culture = new CultureInfo("en-US");
            RMConsumption consumption = new RMConsumption();
            // The consumption set is filled here; its values are the only records the sections
            // below read.
            UpdateConsumption(consumption);

            StringBuilder builder = new StringBuilder();

            // These counters go into each section heading, and a section is written only when its
            // counter is above zero.
            int numExpl = 0;
            int numInitSys = 0;
            int numDrill = 0;

            int count;

            // Every record goes into one list regardless of type, so each section loops the whole
            // list and picks its own types with a switch.
            List<ConsumptionItem> records = new List<ConsumptionItem>();

            foreach (var kvp in consumption.Consumption)
            {
                if (kvp.Value.Type == RMConsumptionType.TIE_INIT ||
                    kvp.Value.Type == RMConsumptionType.TIE_FEEDER)
                {
                    numInitSys++;
                }
                if (kvp.Value.Type == RMConsumptionType.POWDER ||
                    kvp.Value.Type == RMConsumptionType.BULK_EMULSION ||
                    kvp.Value.Type == RMConsumptionType.EMULSION_CARTRIDGE ||
                    kvp.Value.Type == RMConsumptionType.CHARGE_WATER)
                {
                    // Records whose resource is air are not counted as explosives; the explosives
                    // section skips the same records, so the heading count matches its rows.
                    if (!kvp.Value.Resource.GetRID().Equals(ExplResource.RID_AIR))
                        numExpl++;
                }
                if (kvp.Value.Type == RMConsumptionType.DrillLength)
                {
                    numDrill++;
                }

                records.Add(kvp.Value);
            }
            // ConsumptionItem.Compare sets the order of rows within every section, since each
            // section walks this one sorted list.
            records.Sort(new Comparison<ConsumptionItem>(ConsumptionItem.Compare));

            if (numInitSys > 0)
            {
                // The heading is one quoted cell: heading text, item label and count, e.g. three
                // initiation records give a cell ending in " 3".
                builder.AppendLine(string.Format("\"{0} {1} {2:d}\"", strResources.stQuantInitSysHeading, strResources.stQuantNumItems, numInitSys));
                builder.AppendLine(string.Format("\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\"", strResources.stQuantItem, strResources.stQuantType, strResources.stQuantProduct, strResources.stQuantDelay, strResources.stQuantAmount));
                count = 1;
                foreach (ConsumptionItem record in records)
                {
                    switch (record.Type)
                    {
                        case RMConsumptionType.TIE_INIT:

                            ISResource prod = record.Resource as ISResource;

                            // Length-based, timed and electronic ties are listed by product name
                            // with a per-unit length; other tie types fall to the shorter row with
                            // the pack name.
                            if ((prod.TieType == (int)BaseTie.Type.LENGTH) ||
                                (prod.TieType == (int)BaseTie.Type.LENGTH_NO_DELAY_VALUE) ||
                                (prod.TieType == (int)BaseTie.Type.LENGTH_NO_DELAY) ||
                                (prod.TieType == (int)BaseTie.Type.LENGTH_TIME) ||
                                (prod.TieType == (int)BaseTie.Type.ELECTRONIC))
                            {
                                // Item number, numeric consumption type and product name start the
                                // row; the delay cell and amount follow in the next appends.
                                builder.Append(string.Format("{0:d},{1:d},\"{2}\",", count, (int)record.Type, prod.Name));

                                // Non-electronic ties show nominal delay rounded to whole
                                // milliseconds plus the delay number; electronic ties show a fixed
                                // label instead.
                                if (prod.TieType != (int)BaseTie.Type.ELECTRONIC)
                                    builder.Append(string.Format("\"{0} ms #{1}\",", prod.Nom1.ToString("f0", culture), prod.DelayNum));
                                else
                                    builder.Append(string.Format("\"{0}\",", strResources.stQuantElectronic));

                                // The amount is the quantity rounded to whole items, e.g. 11.6
                                // prints 12, followed by the unit length converted to display
                                // length units with one decimal.
                                if (record.Error)
                                    builder.Append(string.Format("{0},\"({1}{2})+ {3}\"", Math.Round(record.Quantity).ToString("f0", culture), UnitsMgr.Convert(prod.UnitLength, UnitType.Length).ToString("f1", culture), UnitsMgr.UnitStr(UnitType.Length), strResources.stQuantItems));
                                else
                                    builder.Append(string.Format("{0},\"({1}{2}) +{3}\"", Math.Round(record.Quantity).ToString("f0", culture), UnitsMgr.Convert(prod.UnitLength, UnitType.Length).ToString("f1", culture), UnitsMgr.UnitStr(UnitType.Length), strResources.stQuantItems));
                                // The row was built with Append calls, so this ends it.
                                builder.AppendLine();
                            }
                            else
                            {
                                // Shown with pack name, delay and rounded quantity in items,
                                // without a unit length.
                                builder.AppendLine(string.Format("{0:d},{1:d},\"{2}\",\"{3} ms #{4}\",{5},\"{6}\"", count, (int)record.Type, prod.PackName, prod.Nom1.ToString("f0", culture), prod.DelayNum, Math.Round(record.Quantity).ToString("f0", culture), strResources.stQuantItems));
                            }
                            break;
                        case RMConsumptionType.TIE_FEEDER:

                            ISResource prodFeed = record.Resource as ISResource;

                            // Feeder quantity is a length, so it is converted to display length
                            // units with one decimal and printed with the unit string in its own
                            // cell.
                            builder.AppendLine(string.Format("{0:d},{1:d},\"{2}\",\"{3}\",{4},\"{5}\"", count, (int)record.Type, prodFeed.PackName, strResources.stQuantNoDelay, UnitsMgr.Convert(record.Quantity, UnitType.Length).ToString("f1", culture), UnitsMgr.UnitStr(UnitType.Length)));
                            break;
                    }
                    count++;
                }
            }

            if (numExpl > 0)
            {
                // Explosives rows use six columns, adding a units cell that the initiation rows
                // leave out.
                builder.AppendLine(string.Format("\"{0} {1} {2:d}\"", strResources.stQuantExplosivesHeading, strResources.stQuantNumItems, numExpl));
                builder.AppendLine(string.Format("\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\"", strResources.stQuantItem, strResources.stQuantType, strResources.stQuantProduct, strResources.stQuantSubtype, strResources.stQuantAmount, strResources.stQuantUnits));
                count = 1;
                foreach (ConsumptionItem record in records)
                {
                    switch (record.Type)
                    {
                        // Each explosive type has its own unit: powder in items, bulk emulsion in
                        // deck weight, cartridges in length and charge water in volume.
                        case RMConsumptionType.POWDER:

                            ExplResource ppowExpl = record.Resource as ExplResource;

                            // Powder puts the resource name in the product cell and its pack name
                            // in the subtype cell, unlike the other explosive rows, which use pack
                            // name and density.
                            builder.Append(string.Format("{0:d},{1:d},\"{2}\",", count, (int)record.Type, record.Resource.Name));
                            builder.Append(string.Format("\"{0}\",", ppowExpl.PackName));
                            builder.AppendLine(string.Format("\"{0}\",\"{1}\"", Math.Round(record.Quantity).ToString("f0", culture), strResources.stQuantItems));

                            // In this section count advances only for rows actually written, so
                            // item numbers run 1, 2, 3 without gaps.
                            count++;
                            break;
                        case RMConsumptionType.BULK_EMULSION:

                            ExplResource bemulExpl = record.Resource as ExplResource;

                            builder.Append(string.Format("{0:d},{1:d},\"{2}\",", count, (int)record.Type, bemulExpl.PackName));
                            // Density is printed with two decimals and a fixed g/cc label; it is
                            // not passed through the unit converter.
                            builder.Append(string.Format("\"{0} g/cc\",", bemulExpl.Density.ToString("f2", culture)));
                            builder.AppendLine(string.Format("{0},\"{1}\"", UnitsMgr.Convert(record.Quantity, UnitType.DeckWeight).ToString("f1", culture), UnitsMgr.UnitStr(UnitType.DeckWeight)));
                            count++;
                            break;
                        case RMConsumptionType.EMULSION_CARTRIDGE:

                            ExplResource empex = record.Resource as ExplResource;

                            builder.Append(string.Format("{0:d},{1:d},\"{2}\",", count, (int)record.Type, empex.PackName));
                            builder.Append(string.Format("\"{0} g/cc\",", empex.Density.ToString("f2", culture)));
                            builder.AppendLine(string.Format("{0},\"{1}\"", UnitsMgr.Convert(record.Quantity, UnitType.Length).ToString("f1", culture), UnitsMgr.UnitStr(UnitType.Length)));
                            count++;
                            break;
                        case RMConsumptionType.CHARGE_WATER:

                            ExplResource cw = record.Resource as ExplResource;
                            // Air records are skipped without advancing count, keeping the
                            // numbering contiguous and matching numExpl.
                            if (!cw.GetRID().Equals(ExplResource.RID_AIR))
                            {
                                builder.Append(string.Format("{0:d},{1:d},\"{2}\",", count, (int)record.Type, cw.PackName));
                                builder.Append(string.Format("\"{0} g/cc\",", cw.Density.ToString("f2", culture)));
                                builder.AppendLine(string.Format("{0},\"{1}\"", UnitsMgr.Convert(record.Quantity, UnitType.Volume).ToString("f1", culture), UnitsMgr.UnitStr(UnitType.Volume)));
                                count++;
                            }
                            break;
                    }
                }
            }

            if (numDrill > 0)
            {
                builder.AppendLine(string.Format("\"{0} {1} {2:d}\"", strResources.stQuantDrillingHeading, strResources.stQuantNumItems, numDrill));
                builder.AppendLine(string.Format("\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\"",
                    strResources.stQuantItem, strResources.stQuantType, strResources.stQuantProduct, strResources.stQuantSubtype, strResources.stQuantAmount, strResources.stQuantUnits));
                count = 1;
                foreach (ConsumptionItem record in records)
                {
                    switch (record.Type)
                    {
                        case RMConsumptionType.DrillLength:
                            // Drill records made from the holes carry no resource, only the drill
                            // diameter; such a row is named as a drill.
                            DrillResource drillRes = record.Resource as DrillResource;
                            // The subtype cell joins the converted drill diameter, formatted by
                            // the DIAMETER decimal setting, with its unit string; the length uses
                            // the culture's default number format rather than a fixed decimal
                            // count.
                            builder.AppendLine(string.Format(
                                "{0:d},{1:d},\"{2}\",\"{3}{4}\",{5},\"{6}\"",
                                count,
                                (int)record.Type,
                                drillRes?.Name ?? RMLibrary.Properties.StrResources.stDrill,
                                UnitsMgr.Convert(record.DrillDiameter, UnitType.Diameter).ToString(UIEditControlsMgr.DecimalFormatStr("DIAMETER"), culture),
                                UnitsMgr.UnitStr(UnitType.Diameter),
                                UnitsMgr.Convert(record.Quantity, UnitType.Length).ToString(culture),
                                UnitsMgr.UnitStr(UnitType.Length)
                           ));
                            count++;
                            break;
                    }
                }
            }

            // The hole summary is written even when all three sections were empty, one quoted
            // label and its count per line.
            Dictionary<CountHoleTypes, int> counts = CountHoles();

            builder.AppendLine('"' + strResources.stQuantHoleSummary + '"');
            builder.AppendLine('"' + strResources.stQuantNumHolesSum + "\"," + counts[CountHoleTypes.nHoles].ToString());
            builder.AppendLine('"' + strResources.stQuantNumBlastHoleSum + "\"," + counts[CountHoleTypes.nBlast].ToString());
            builder.AppendLine('"' + strResources.stQuantNumIkon + "\"," + counts[CountHoleTypes.nIkon].ToString());
            builder.AppendLine('"' + strResources.stQuantNumDummyHoles + "\"," + counts[CountHoleTypes.nDummy].ToString());
            builder.AppendLine('"' + strResources.stQuantNumNotFiring + "\"," + counts[CountHoleTypes.nNotFire].ToString());
            builder.AppendLine('"' + strResources.stQuantNumNotConnected + "\"," + counts[CountHoleTypes.nNotConn].ToString());
            builder.AppendLine('"' + strResources.stQuantNumNoLeadin + "\"," + counts[CountHoleTypes.nNoLeadin].ToString());
            builder.AppendLine('"' + strResources.stQuantNumNoLogger + "\"," + counts[CountHoleTypes.nNoLogger].ToString());

            // The whole text is encoded as UTF-8, and the out parameter is always assigned a
            // stream the caller can read from its start.
            aStream = new MemoryStream(UTF8Encoding.UTF8.GetBytes(builder.ToString()));
            aStream.Position = 0;
        }

        /// <summary>
        /// This is now overridden so that SPT and blast floor entities go into separate lists
        /// </summary>
        public override void AddEntity(BaseEntity entity, bool silent = false)
        {
            // The base class handles its own bookkeeping first; afterwards the type tests run in
            // order and only the first match receives the entity, with anything unmatched going
            // into SurveyEntities.
            base.AddEntity(entity, silent);

            if (entity is TunnelProfileObject)
            {
                // A blast holds one profile, so any previous profile is deleted before the new one
                // replaces it.
                _Profile?.Delete(true, false);

                _Profile = entity as TunnelProfileObject;


                // Runs after the assignment so the end plane is built from the new profile.
                SetEndPlaneProfile();

                NotificationMgr.PostNotification(new NotificationProfileChanged());
            }
            else if (entity is BaseNode)
            {
                _Nodes.Add((BaseNode)entity);
            }
            else if (entity is BaseTie)
            {
                _Ties.Add(((BaseTie)entity));
            }
            else if (entity is BaseLeadin)
            {
                _Leadins.Add((BaseLeadin)entity);
            }
            else if (entity is SPTBaseline)
            {
                _Baselines.Add((SPTBaseline)entity);

                NotificationMgr.PostNotification(new NotifyBaselineOrMonitorChanged());
            }
            else if (entity is SPTAsDrilled)
            {
                _AsDrilled.Add((SPTAsDrilled)entity);
            }
            else if (entity is SPTHarness)
            {
                _Harnesses.Add((SPTHarness)entity);
            }
            else if (entity is SPTCommonDelayClass)
            {
                // Common-delay links are kept by the delay manager, not a plain list, and Entities
                // reads them back from its Links.
                _CommonDelayMgr.Add((SPTCommonDelayClass)entity);
            }
            else
            {
                SurveyEntities.Add(entity);
            }

            // Every add marks the blast invalid for add/delete, whatever collection took the
            // entity.
            Invalidate(SPInvalidationSet.INVLD_ADDDELETE);
        }

        public override void RemoveEntity(BaseEntity entity, bool massive)
        {
            base.RemoveEntity(entity, massive);

            if (entity is TunnelProfileObject)
            {
                // Removing the profile also deletes the project's stored profile for this blast,
                // looked up by the blast header GUID.
                _Project.DeleteProfileFromBlast(this.BlastHeader.Guid);
                _Profile = null;

                NotificationMgr.PostNotification(new NotificationProfileChanged());
            }
            else if (entity is BaseNode)
            {
                // The delay manager is told of the node's deletion, with the massive flag passed
                // on, before the node leaves _Nodes.
                _CommonDelayMgr.DeleteNode((BaseNode)entity, massive);
                _Nodes.Remove((BaseNode)entity);
            }
            else if (entity is BaseTie)
            {
                _Ties.Remove(((BaseTie)entity));
            }
            else if (entity is BaseLeadin)
            {
                _Leadins.Remove((BaseLeadin)entity);
            }
            else if (entity is SPTBaseline)
            {
                _Baselines.Remove((SPTBaseline)entity);

                NotificationMgr.PostNotification(new NotifyBaselineOrMonitorChanged());
            }
            else if (entity is SPTAsDrilled)
            {
                _AsDrilled.Remove((SPTAsDrilled)entity);
            }
            else if (entity is SPTHarness)
            {
                _Harnesses.Remove((SPTHarness)entity);
            }
            else if (entity is SPTCommonDelayClass)
            {
                _CommonDelayMgr.Remove((SPTCommonDelayClass)entity);
            }
            else
            {
                // Entities matching none of the typed branches are removed from SurveyEntities,
                // mirroring where AddEntity put them.
                SurveyEntities.Remove(entity);
            }

            // As in AddEntity, each removal triggers the add/delete invalidation.
            Invalidate(SPInvalidationSet.INVLD_ADDDELETE);
        }

        public override IEnumerable<BaseEntity> Entities()
        {
            // The iterator is lazy: the profile comes first, then survey entities, nodes, ties,
            // lead-ins, baselines, as-drilled, harnesses and delay links, read only when the
            // caller enumerates.
            if (_Profile != null)
                yield return _Profile;

            foreach (BaseEntity entity in SurveyEntities)
                yield return entity;
            foreach (BaseEntity hole in _Nodes)
                yield return hole;
            foreach (BaseEntity tie in _Ties)
                yield return tie;
            foreach (BaseEntity leadin in _Leadins)
                yield return leadin;
            foreach (BaseEntity baseline in _Baselines)
                yield return baseline;
            foreach (BaseEntity asDrilled in _AsDrilled)
                yield return asDrilled;
            foreach (BaseEntity harness in _Harnesses)
                yield return harness;

            foreach (BaseEntity nodeLink in _CommonDelayMgr.Links)
                yield return nodeLink;
        }

        /// <summary>
        /// Overview Entities are entities which should be viewed from the surface (used in tunnel)
        /// </summary>
        public IEnumerable<BaseEntity> OverviewEntities()
        {
            // Only the profile and the holes are yielded; ties, lead-ins and the rest are left out
            // of this view.
            if (_Profile != null)
                yield return _Profile;

            foreach (BaseEntity hole in _Nodes)
                yield return hole;
        }

        public override bool Contains(BaseEntity entity)
        {
            // The profile matches by reference to the single stored profile rather than by list
            // lookup.
            if (entity is TunnelProfileObject && _Profile == (TunnelProfileObject)entity)
                return true;

            if (entity is BaseNode && _Nodes.Contains((BaseNode)entity))
                return true;
            if (entity is BaseTie && _Ties.Contains((BaseTie)entity))
                return true;
            if (entity is BaseLeadin && _Leadins.Contains((BaseLeadin)entity))
                return true;
            if (entity is SPTBaseline && _Baselines.Contains((SPTBaseline)entity))
                return true;
            if (entity is SPTAsDrilled && _AsDrilled.Contains((SPTAsDrilled)entity))
                return true;
            if (entity is SPTHarness && _Harnesses.Contains((SPTHarness)entity))
                return true;
            if (entity is SPTCommonDelayClass && _CommonDelayMgr.Links.Contains((SPTCommonDelayClass)entity))
                return true;
            // Any entity not found in its typed collection is still checked against
            // SurveyEntities, where unmatched types are stored.
            if (SurveyEntities.Contains(entity))
                return true;

            return false;
        }

        public override int GetCount()
        {
            // Sums the same collections Entities yields, counting the profile as one when present,
            // so the two agree on size.
            return SurveyEntities.Count
                + _Nodes.Count
                + _Ties.Count
                + _Leadins.Count
                + _Baselines.Count
                + _AsDrilled.Count
                + _Harnesses.Count
                + (_Profile != null ? 1 : 0)
                + _CommonDelayMgr.Links.Count;
        }

        public void SaveFile()
        {
            // EndSave runs in the finally block whether BeginSaveExisting refused, DataFileSave
            // threw, or the save succeeded.
            try
            {
                if (_DataFileMgr.BeginSaveExisting(false))
                    DataFileSave(_DataFileMgr, false);
            }
            finally
            {
                _DataFileMgr.EndSave(false);
            }
        }

        #region FileIO

        protected override bool DataFileSave(DataFileMgr mgr, bool recovery)
        {
            // The "B" format wraps the GUID in braces, so every part lands under a folder like
            // Blasts/{guid}/.
            string destination = "Blasts/" + _BlastHeader.Guid.ToString("B") + "/";

            using (MemoryStream memStream = new MemoryStream())
            {
                using (XmlExtendedWriter xmlWriter = new XmlExtendedWriter(memStream, UTF8Encoding.UTF8))
                {
                    // Each part is written to its own memory stream, flushed so the XML bytes are
                    // in the stream, rewound to the start, and handed to the manager under its
                    // file name.
                    xmlWriter.WriteRoot(this.FileHeader);
                    xmlWriter.Flush();
                    memStream.Position = 0;
                    mgr.UpdateStream(destination + "Header.Xml", memStream);
                }
            }

            using (MemoryStream memStream = new MemoryStream())
            {
                using (XmlExtendedWriter xmlWriter = new XmlExtendedWriter(memStream, UTF8Encoding.UTF8))
                {
                    xmlWriter.WriteRoot(BlastHeader);
                    xmlWriter.Flush();
                    memStream.Position = 0;
                    mgr.UpdateStream(destination + "BlastHeader.Xml", memStream);
                }
            }

            using (MemoryStream memStream = new MemoryStream())
            {
                using (XmlExtendedWriter xmlWriter = new XmlExtendedWriter(memStream, UTF8Encoding.UTF8))
                {
                    // The blast object itself is serialized as the main tunnel data part.
                    xmlWriter.WriteRoot(this);
                    xmlWriter.Flush();
                    memStream.Position = 0;
                    mgr.UpdateStream(destination + "SPTunData.Xml", memStream);
                }
            }

            using (MemoryStream memStream = new MemoryStream())
            {
                using (XmlExtendedWriter xmlWriter = new XmlExtendedWriter(memStream, UTF8Encoding.UTF8))
                {
                    xmlWriter.WriteRoot(UIDefaults);
                    xmlWriter.Flush();
                    memStream.Position = 0;
                    mgr.UpdateStream(destination + "UIDefaults.Xml", memStream);
                }
            }

            using (MemoryStream memStream = new MemoryStream())
            {
                using (XmlExtendedWriter xmlWriter = new XmlExtendedWriter(memStream, UTF8Encoding.UTF8))
                {
                    xmlWriter.WriteRoot(FileAttachments);
                    xmlWriter.Flush();
                    memStream.Position = 0;
                    // The attachment index sits in an Attachments subfolder, named with a
                    // backslash separator unlike the other part names.
                    mgr.UpdateStream(destination + @"Attachments\Attachments.Xml", memStream);
                }
            }

            // Each attachment stream is stored beside the index, under its own name.
            foreach (FileAttachmentStream fas in FileAttachments.GetFileStreams())
            {
                mgr.UpdateStream(destination + @"Attachments\" + fas.Name, fas.Stream);
            }

            // A thumbnail is written only on a non-recovery save and only when the manager holds
            // an image, encoded as JPEG.
            if (!mgr.RecoverySave && mgr.Thumbnail != null)
            {
                MemoryStream memStream = new MemoryStream();
                mgr.Thumbnail.Save(memStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                memStream.Position = 0;
                mgr.UpdateStream(destination + "Thumbnail.jpg", memStream);
            }

            // Vibration data is gathered once and stored twice: as namespaced XML and as JSON.
            SptNcvibData vibData = SPTNcvibDataInterface.GetData(this);

            MemoryStream memStreamVib = new MemoryStream();
            using (StreamWriter xmlWriter = new StreamWriter(memStreamVib, UTF8Encoding.UTF8))
            {
                // The serializer is built for the runtime type of the data object, so a derived
                // type is written with its own members.
                XmlSerializer xmlSer = new XmlSerializer(vibData.GetType(), "http://www.blastdesign.example/namespaces/sptncvib");
                xmlSer.Serialize(xmlWriter, vibData);
                memStreamVib.Position = 0;
                mgr.UpdateStream(destination + "SPT_NCVIB_Data.Xml", memStreamVib);
            }
            MemoryStream memStreamJson = new MemoryStream();

            using (StreamWriter streamWriter = new StreamWriter(memStreamJson, UTF8Encoding.UTF8))
            {
                // Json.NET serializes the same data object; the file name carries the blast GUID
                // in braces, like the folder.
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(vibData);
                streamWriter.Write(json);
                streamWriter.Flush();
                memStreamJson.Position = 0;
                mgr.UpdateStream(destination + "Ncvib_" + _BlastHeader.Guid.ToString("B") + ".json", memStreamJson);
            }

            // The method returns true whenever it completes; any failure surfaces as an exception
            // to the caller.
            return true;
        }

        #endregion  // FileIO



    }
}
