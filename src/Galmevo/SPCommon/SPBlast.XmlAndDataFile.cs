/*
 * Loads and saves an SPBlast. ReadXml and WriteXml walk the same sequence of named elements, and
 * DataFileSave and SaveFileShort package that XML as entries of a zip-based data file, together
 * with separately written header, blast header, UI defaults and attachment parts. ReadXml rebuilds
 * the blast's managers and creates a default for most of those the file leaves null. It then
 * points the loaded entities back at this blast and puts each on a layer. CopyXml and PasteXml add
 * the resource selector after the base class's clipboard data, so a paste merges the copied
 * resources into this blast's own. The rest serves the settings dialog, header previews, two-pass
 * printing, and commands that act on the selected holes or polylines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Runtime.CompilerServices;
using System.Text;

using System.Drawing.Design;

using System.IO;
using System.IO.Compression;

using Calnoza.WinForms;
using Calnoza.Utils.IO;

using Galmevo.Blis;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using Galmevo.SPCommon.Blis;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Cosmos.XApi;
using Galmevo.SPCommon.Fragmentation;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCommon.Vibration;
using Galmevo.SPReporting;
using Galmevo.SPCommon.AVM;
using Galmevo.SPCommon.Forms;
using QuateLio;

using DevExpress.XtraEditors;

namespace Galmevo.SPCommon
{
    public partial class SPBlast : SPBaseBlast,
        ITieOwner,
        IBlastContext,
        Galmevo.RMLibrary.IBaseBlastContext,
        IModuleAppSettings,
        IReportDataGenerator,
        ITimingCalculation,
        IHoleVisibilityOwner,
        IMSWVibrationProvider
    {
        #region Stream reading and writing


        #region XML Read and Write

        ////////////////////////////////////////////////////////////////////////////////
        //// XML Reading
        ////////////////////////////////////////////////////////////////////////////////
        public override void ReadXml(XmlReader reader)
        {
            // rd is null unless the caller passes an XmlExtendedReader. The reads below follow
            // exactly the element order WriteXml produces, including the obsolete elements it
            // still writes as null.
            XmlExtendedReader rd = reader as XmlExtendedReader;

            _FileHeader = (FileHeader)rd.ReadObjectValue("FileHeader");
            _FileAttachments = (Attachments)rd.ReadObjectValue("Attachments");

            _BlastHeader = (BlastHeader)rd.ReadObjectValue("BlastHeader");
            _RMSelectorMgr = (RMSelectorMgr)rd.ReadObjectValue("ResourceMgr");
            // The site-resource check is bound to the selector manager just read, so it has to be
            // created after ResourceMgr and is rebuilt on every load. The pick list manager on the
            // next line is built over that same instance.
            CheckForSiteResources = new CheckForSiteResourceHandler(_RMSelectorMgr.ContainsSiteProductGRID);

            _PickListMgr = new RMPickListMgr(_RMSelectorMgr);

            // Each module instance that is about to be replaced is first deregistered from
            // AppSettingsMgr. This applies to the previous defaults, design data and loading rules
            // here, and to the user settings further down.
            AppSettingsMgr.DeRegisterModule(_Defaults);
            _Defaults = (DefaultValues)rd.ReadObjectValue("Defaults");

            AppSettingsMgr.DeRegisterModule(_DesignData);
            AppSettingsMgr.DeRegisterModule(LoadingRules);
            _DesignData = (DesignData)rd.ReadObjectValue("Design");
            // The base class reads its share of the element stream at this point, between Design
            // and Nodes, matching where WriteXml calls base.WriteXml.
            base.ReadXml(reader);

            // check against the current layer deffinitions so that any new layers
            // yet to be added are included.
            if (LayerManager.DefaultLayer == null || !LayerManager.LayerValid(LayerManager.DefaultLayer))
            {
                // Layer 1 is the fallback default when no default layer was restored or the
                // restored one is not valid in the current layer set.
                LayerManager.DefaultLayer = LayerManager.LayerByID(1);
            }

            // ReadList fills the existing list objects passed to it; the list fields themselves
            // are not reassigned.
            rd.ReadList("Nodes", _Nodes);
            rd.ReadList("Rows", _Rows);
            rd.ReadList("Groups", _Groups);

            // still need to be able to load old files with the dip and load links chain so we don't lose the dips and loads
            // previously saved in earlier versions. When these fueses are read they should still remain in memory for the
            // rest of the load cycle to work. 
            // The load and dip links come after the blast entities in the XML file and if they get lost they don't get saved to 
            // disk leaving us with no dips, tails, relief holes, dif loads, row loads, hole loads.

            // So skip over these tags as they are no longer used in the design but we need to keep the loads and dips in
            // the file for now for legacy reasons.
            rd.SkipValue("DipLinks");
            rd.SkipValue("LoadLinks");

            rd.ReadList("Ties", _Ties);
            rd.ReadList("Leadins", _Leadins);
            rd.ReadList("Baselines", _Baselines);
            rd.ReadList("SurveyStations", _SurveyStations);
            rd.ReadList("MonitorPoints", _MonitorPoints);

            // take ownership of the entities
            foreach (BaseEntity be in Entities())
            {
                // Every entity returned by Entities() is pointed back at this blast before it is
                // placed on a layer.
                be.Owner = this;
                // Each goes on the layer it was saved on (the default one if that is gone), as the
                // base's own entities do; a merge moves them from these layers to its own.
                if (be.Layer == null)
                {
                    // Example: an entity saved with LayerID 7 goes back on layer 7 if the layer
                    // manager has that layer, otherwise on the default layer. This is why the
                    // default-layer check above must run before this loop.
                    be.Layer = LayerManager.LayerByID(be.LayerID) ?? LayerManager.DefaultLayer;
                }
                be.AddToLayer();
            }

            // The saved horizon is read here, but the next two lines set both the active horizon
            // and the active charge number to 0, so every load starts at horizon 0, charge 0.
            _ActiveHorizon = rd.ReadInt("ActiveHorizon", 0);

            _ActiveHorizon = 0;
            _ActiveChargeNum = 0;

            // For this and most of the manager objects below, a null from ReadObjectValue is
            // replaced by a new default instance, so these fields are non-null once ReadXml
            // returns.
            _HoleVisibilityMgr = (SPHoleVisibility)rd.ReadObjectValue("HoleVisibilityMgr");
            if (_HoleVisibilityMgr == null)
            {
                _HoleVisibilityMgr = new SPHoleVisibility();
            }

            _EBSFieldReport = (SPEBSFieldReport)rd.ReadObjectValue("EBSFieldReport");
            if (_EBSFieldReport == null)
            {
                _EBSFieldReport = new SPEBSFieldReport();
            }

            // When HorizonMask is absent the mask defaults to ALL_HORIZONS_MASK, the same value
            // GetHorizonMask returns for horizon 0.
            _HorizonCalculationMask = rd.ReadInt("HorizonMask", ALL_HORIZONS_MASK);

            AppSettingsMgr.DeRegisterModule(_UserSettings);
            // The user settings are read before the surface manager and the flyrock calculator,
            // because the default flyrock calculator further down is built from them.
            _UserSettings = (SPUserSettings)rd.ReadObjectValue("UserSettings");
            if (_UserSettings == null)
            {
                _UserSettings = new SPUserSettings();
            }

            _SurfaceMgr = (SPSurfaceMgr)rd.ReadObjectValue("SPSurfaceMgr");
            if (_SurfaceMgr == null)
            {
                _SurfaceMgr = new SPSurfaceMgr();
            }
            // When the loaded surface manager has a face surface, the profile distance calculation
            // is marked invalid via INVLD_PROFILEDIST_CALC.
            if (_SurfaceMgr.FaceSurfaceAvailable)
            {
                Invalidate(SPInvalidationSet.INVLD_PROFILEDIST_CALC);
            }

            // The blast outcomes must be non-null before the resource cost manager default further
            // down, which takes resources from them.
            _BlastOutcomes = (SPBlastOutcomes)rd.ReadObjectValue("SPBlastOutcomes");
            if (_BlastOutcomes == null)
            {
                _BlastOutcomes = new SPBlastOutcomes();
            }

            rd.ReadList("Surfaces", _Surfaces);

            // MSW model - include this in full SPNet files due to size of output
            _MSWModel = (SPMSWModel)rd.ReadObjectValue("MSWModel");

            // The bearing keeps the field's current value when the element is absent, while
            // UseBlastBearing defaults to false.
            _BlastBearing = rd.ReadDouble("BlastBearing", _BlastBearing);
            _UseBlastBearing = rd.ReadBool("UseBlastBearing", false);

            // skip over this as it is no longer required by the Blast
            rd.SkipValue("BMLExportResources");

            // The offset is read right after the data and is kept even when the data is null. A
            // short-format save writes an empty array here, so such a file keeps the offset but
            // not the vibration data.
            _VibrationData = (SPTVibrationDataArray)rd.ReadObjectValue("VibrationData");
            _VibrationDataOffset = rd.ReadDouble("VibrationDataOffset", _VibrationDataOffset);
            if (_VibrationData == null)
            {
                _VibrationData = new SPTVibrationDataArray();
            }
            _EnvironmentalModelling = (EnvironmentalModelling)rd.ReadObjectValue("EnvironmentalModelling");
            if (_EnvironmentalModelling == null)
            {
                _EnvironmentalModelling = new EnvironmentalModelling();
            }
            // The environmental and fragmentation models follow the same null-to-default rule.
            _FragmentationModelling = (FragmentationModelling)rd.ReadObjectValue("FragmentationModelling");
            if (_FragmentationModelling == null)
            {
                _FragmentationModelling = new FragmentationModelling();
            }

            // The reference point, like the MSW model and the AVM domain, is taken as read with no
            // default, so these fields can stay null.
            _ReferencePoint = (ReferencePointClass)rd.ReadObjectValue("ReferencePoint");

            _ResourceCostMgr = (RMResourceCostMgr)rd.ReadObjectValue("RMResourceCostMgr");
            if (_ResourceCostMgr == null)
            {
                // With no cost manager in the file, a new one is seeded from the selector
                // manager's resources and then from the resources listed in the blast outcomes,
                // both of which were read earlier in this method.
                _ResourceCostMgr = new RMResourceCostMgr();
                _ResourceCostMgr.LoadFromResources(_RMSelectorMgr);
                _ResourceCostMgr.LoadFromResources(_BlastOutcomes.Resources.Select(x => x.Resource));
            }

            _RockStrataDefinition = (MwdRockStrataDefinition)rd.ReadObjectValue("RockStrataDefinition");
            if (_RockStrataDefinition == null)
            {
                _RockStrataDefinition = new MwdRockStrataDefinition();
            }

            rd.ReadList("EncoderLinks", _EncoderLinks);

            // Encoder links get their owner set in their own loop, separately from the earlier
            // entity loop, and they are not placed on a layer here.
            foreach (BaseEntity be in _EncoderLinks)
            {
                be.Owner = this;
            }

            _EncoderDataMgr = (EncoderDataMgr)rd.ReadObjectValue("EncoderDataMgr");
            if (_EncoderDataMgr == null)
            {
                // A new EncoderDataMgr receives this blast through its constructor, while a loaded
                // one has its Owner reassigned. Either way the manager refers to this blast.
                _EncoderDataMgr = new EncoderDataMgr(this);
            }
            else
            {
                _EncoderDataMgr.Owner = this;
            }

            _AvmDomain = (AvmDomain)rd.ReadObjectValue("AvmDomain");

            // this needs to occur after the peck data is available - MUST occur after we have read the peck data.
            SetGammaDataRange();

            // this needs to occur after the peck data is available
            _FlyrockCalculator = (FlyrockCalculator)rd.ReadObjectValue("FlyrockCalculator");
            if (_FlyrockCalculator == null)
            {
                // The default flyrock calculator is built from _UserSettings, which is guaranteed
                // non-null by this point.
                _FlyrockCalculator = new FlyrockCalculator(_UserSettings);
            }

            _SpatialTransform = (EVSpatialTransform)rd.ReadObjectValue("SpatialTransform");
            if (_SpatialTransform == null)
            {
                _SpatialTransform = new EVSpatialTransform();
            }

            // Cosmos Plan Notes
            _CosmosPlanNoteMgr = (CosmosPlanNoteMgr)rd.ReadObjectValue("CosmosPlanNoteMgr") ?? new CosmosPlanNoteMgr();
            // Both Cosmos objects apply the same null-to-default rule through the ?? operator.
            _CosmosPlanLevelAccessories = (CosmosPlanLevelAccessories)rd.ReadObjectValue("CosmosPlanLevelAccessories") ?? new CosmosPlanLevelAccessories();

            // Timing Overlap
            rd.ReadList("TimingOverlapSettings", _TimingOverlapSettings);
            // After loading, at least one timing overlap setting always exists; a default one is
            // added when the list comes back empty.
            if (_TimingOverlapSettings.Count == 0)
            {
                _TimingOverlapSettings.Add(new TimingOverlapSettings()); //place the default first
            }

            for (int i = 0; i < _TimingOverlapSettings.Count; i++)
            {
                // Only names equal to string.Empty are replaced, and the index supplies the
                // number. The entry at index 2 becomes "Settings 2", and a lone default entry
                // becomes "Settings 0".
                if (_TimingOverlapSettings[i].Name == string.Empty)
                {
                    _TimingOverlapSettings[i].Name = $"Settings {i}";
                }
            }

        }

        ////////////////////////////////////////////////////////////////////////////////
        //// XML Writing
        ////////////////////////////////////////////////////////////////////////////////
        public override void WriteXml(XmlWriter writer)
        {
            // ReadXml reads this same sequence of elements in this order, so an element added,
            // removed or moved here must be mirrored there.
            XmlExtendedWriter wr = writer as XmlExtendedWriter;

            // data that needs to be at the start of the XML file
            wr.WriteValue("FileHeader", _FileHeader);
            wr.WriteValue("Attachments", _FileAttachments);

            wr.WriteValue("BlastHeader", _BlastHeader);
            wr.WriteValue("ResourceMgr", _RMSelectorMgr);
            wr.WriteValue("Defaults", _Defaults);

            wr.WriteValue("Design", _DesignData);
            // The base class writes its elements between Design and Nodes, where ReadXml calls
            // base.ReadXml.
            base.WriteXml(writer);

            wr.WriteList("Nodes", _Nodes);
            wr.WriteList("Rows", _Rows);
            wr.WriteList("Groups", _Groups);

            // no longer needed
            wr.WriteValue("DipLinks", null);
            // Obsolete elements are still written, as null, so the sequence keeps the DipLinks,
            // LoadLinks and, later, BMLExportResources positions that ReadXml skips over.
            wr.WriteValue("LoadLinks", null);

            wr.WriteList("Ties", _Ties);

            wr.WriteList("Leadins", _Leadins);
            wr.WriteList("Baselines", _Baselines);

            // In short format an empty survey station list is written in place of the real one.
            // The element is still present, so the structure ReadXml expects is unchanged.
            if (wr.ShortFormat)
            {
                wr.WriteList("SurveyStations", new List<SPSurveyStationClass>()); 
            }
            else
            {
                wr.WriteList("SurveyStations", _SurveyStations);
            }

            wr.WriteList("MonitorPoints", _MonitorPoints);

            // The active horizon is written even though ReadXml resets it to 0 after reading it.
            wr.WriteValue("ActiveHorizon", _ActiveHorizon);

            wr.WriteValue("HoleVisibilityMgr", _HoleVisibilityMgr);
            wr.WriteValue("EBSFieldReport", _EBSFieldReport);
            wr.WriteValue("HorizonMask", _HorizonCalculationMask);
            wr.WriteValue("UserSettings", _UserSettings);
            wr.WriteValue("SPSurfaceMgr", _SurfaceMgr);
            wr.WriteValue("SPBlastOutcomes", _BlastOutcomes);

            wr.WriteList("Surfaces", _Surfaces);

            wr.WriteValue("MSWModel", _MSWModel);

            wr.WriteValue("BlastBearing", _BlastBearing);
            wr.WriteValue("UseBlastBearing", _UseBlastBearing);

            wr.WriteValue("BMLExportResources", null);

            // Vibration data is likewise replaced by an empty array in short format, while the
            // offset after it is always written.
            if (wr.ShortFormat)
            {
                wr.WriteValue("VibrationData", new SPTVibrationDataArray()); 
            }
            else
            {
                wr.WriteValue("VibrationData", _VibrationData);
            }
            wr.WriteValue("VibrationDataOffset", _VibrationDataOffset);
            wr.WriteValue("EnvironmentalModelling", _EnvironmentalModelling);
            wr.WriteValue("FragmentationModelling", _FragmentationModelling);
            wr.WriteValue("ReferencePoint", _ReferencePoint);

            wr.WriteValue("RMResourceCostMgr", _ResourceCostMgr);

            wr.WriteValue("RockStrataDefinition", _RockStrataDefinition);

            wr.WriteList("EncoderLinks", _EncoderLinks);

            wr.WriteValue("EncoderDataMgr", _EncoderDataMgr);

            wr.WriteValue("AvmDomain", _AvmDomain);

            wr.WriteValue("FlyrockCalculator", _FlyrockCalculator);

            wr.WriteValue("SpatialTransform", _SpatialTransform);

            // Cosmos Plan Notes
            wr.WriteValue("CosmosPlanNoteMgr", _CosmosPlanNoteMgr);
            wr.WriteValue("CosmosPlanLevelAccessories", _CosmosPlanLevelAccessories);

            // Timing Overlap
            wr.WriteList("TimingOverlapSettings", _TimingOverlapSettings);
        }

        public override void CopyXml(XmlWriter writer)
        {
            // The selector manager is appended after the base class's clipboard data under the
            // Resources element. PasteXml reads it back at the same point, after base.PasteXml.
            base.CopyXml(writer);

            XmlExtendedWriter wr = writer as XmlExtendedWriter;
            wr.WriteValue("Resources", _RMSelectorMgr);
        }

        public override void PasteXml(XmlReader reader)
        {
            base.PasteXml(reader);

            XmlExtendedReader rd = reader as XmlExtendedReader;

            RMSelectorMgr newRR = (RMSelectorMgr)rd.ReadObjectValue("Resources");
            // The pasted resources are merged into the existing selector manager rather than the
            // field being replaced.
            _RMSelectorMgr.MergeResources(newRR);
        }

        #endregion

        #region XML Stream Read and Write


        protected override void MakeDefaultLayers()
        {
            // Each variant gets its own layer set, and
            // unknown variants get the Professional set.
            switch (SPFeatures.Variant)
            {
                case SPFeatures.SPVariant.Shotplus:
                    // The standard Shotplus variant gets two layer sets, the SPI layers and then
                    // the standard ones.
                    SPLayerDefs.EnsureSPILayersPresent(LayerManager);
                    SPLayerDefs.EnsureSPStandardLayersPresent(LayerManager);
                    break;

                case SPFeatures.SPVariant.ShotplusPrem:
                    // The premium set takes one flag, which is true when either the 12- or the
                    // 24-intercept feature is allowed.
                    SPLayerDefs.EnsureSPPremLayersPresent(LayerManager, SPFeatures.Allow12Intercepts || SPFeatures.Allow24Intercepts);
                    break;

                case SPFeatures.SPVariant.Professional:
                default:
                    SPLayerDefs.EnsureSPProLayersPresent(LayerManager);
                    break;
            }
        }

        public byte[] SaveFileShort()
        {
            // Builds the same archive entries as DataFileSave except the attachments and the Blis
            // data, and sets no thumbnail. Every writer is in ShortFormat, so WriteXml leaves out
            // survey stations and vibration data. The archive is returned as a byte array instead
            // of being written through a DataFileMgr.
            var tmpFileName = Path.GetTempFileName();

            FileHeader.RefreshHeader();

            using (var stream = new FileStream(tmpFileName, FileMode.OpenOrCreate))
            using (var mgr = new ZipArchive(stream, ZipArchiveMode.Update))
            {
                // Save the header
                using (var memHeader = new MemoryStream())
                {
                    // Each part is serialized into memory and rewound to position 0 before
                    // AddEntry, so the entry is copied from the start of the written data rather
                    // than from its end.
                    using (var wr = new XmlExtendedWriter(memHeader, Encoding.UTF8) { ShortFormat = true })
                    {
                        wr.WriteRoot(FileHeader);
                        wr.Flush();

                        memHeader.Position = 0;
                        DataFileMgr.AddEntry(mgr, "Header.Xml", memHeader);
                    }
                }

                // Save the BlastHeader
                using (var memHeader = new MemoryStream())
                {
                    using (var wr = new XmlExtendedWriter(memHeader, Encoding.UTF8) { ShortFormat = true })
                    {
                        wr.WriteRoot(BlastHeader);
                        wr.Flush();

                        memHeader.Position = 0;
                        DataFileMgr.AddEntry(mgr, "BlastHeader.Xml", memHeader);
                    }
                }

                // Save the main XML file
                var tmpXMLFile = Path.GetTempFileName();
                // The main blast XML goes through a second temporary file. The writer is closed at
                // the end of its using block before the file is reopened for reading, and the file
                // is deleted once its entry is added.
                using (var wr = new XmlExtendedWriter(tmpXMLFile, Encoding.UTF8) { ShortFormat = true })
                {
                    wr.WriteRoot(this);
                    wr.Flush();
                }
                using (var str = new FileStream(tmpXMLFile, FileMode.Open))
                {
                    DataFileMgr.AddEntry(mgr, "SPNETData.Xml", str);
                }
                File.Delete(tmpXMLFile);

                // Save the UI Defaults
                using (var memHeader = new MemoryStream())
                {
                    using (var wr = new XmlExtendedWriter(memHeader, Encoding.UTF8) { ShortFormat = true })
                    {
                        wr.WriteRoot(UIDefaults);
                        wr.Flush();

                        memHeader.Position = 0;
                        DataFileMgr.AddEntry(mgr, "UIDefaults.Xml", memHeader);
                    }
                }
            }

            // By this point the ZipArchive has been disposed at the end of the using block above,
            // which completes the archive on disk. Only then is the temporary zip read back into
            // memory.
            using (var memStream = new MemoryStream())
            {
                using (var fileStream = new FileStream(tmpFileName, FileMode.Open, FileAccess.Read))
                {
                    var tmpBuf = new byte[fileStream.Length];
                    fileStream.Read(tmpBuf, 0, (int)fileStream.Length);

                    memStream.Write(tmpBuf, 0, (int)fileStream.Length);
                }
                memStream.Position = 0;

                // The temporary zip is deleted once its bytes have been copied, before the array
                // is returned.
                File.Delete(tmpFileName);

                return memStream.ToArray();
            }
        }

        protected override bool DataFileSave(DataFileMgr mgr, bool recovery)
        {
            // do not resave files that have not been modified
            if (!IsDirty && mgr.RecoverySave)
            {
                // Nothing is written and false is returned when mgr.RecoverySave is set and the
                // blast is unchanged. Otherwise every stream of the data file is updated and the
                // method returns true.
                return false;
            }

            FileHeader.RefreshHeader();

            // need this to happen after the header has been updated
            if (mgr.Thumbnail != null)
            {
                // The thumbnail is stored as JPEG bytes on the FileHeader, so it goes into
                // Header.Xml when the header is written next.
                var memThumb = new MemoryStream();
                mgr.Thumbnail.Save(memThumb, System.Drawing.Imaging.ImageFormat.Jpeg);
                FileHeader.Thumbnail = memThumb.ToArray();
            }

            // Save the header
            var memHeader = new MemoryStream();
            using (var wr = new XmlExtendedWriter(memHeader, Encoding.UTF8))
            {
                wr.WriteRoot(FileHeader);
                wr.Flush();

                memHeader.Position = 0;
                // Each stream is rewound to position 0 before UpdateStream so that its whole
                // content is written to the named entry.
                mgr.UpdateStream("Header.Xml", memHeader);
            }

            // Save the BlastHeader
            var memBlastHeader = new MemoryStream();
            using (var wr = new XmlExtendedWriter(memBlastHeader, Encoding.UTF8))
            {
                wr.WriteRoot(BlastHeader);
                wr.Flush();

                memBlastHeader.Position = 0;
                mgr.UpdateStream("BlastHeader.Xml", memBlastHeader);
            }

            // Save the main XML file

            if (USE_FILE_TO_SAVE_DATA_STREAM)
            {
                // USE_FILE_TO_SAVE_DATA_STREAM chooses between writing the main XML through a
                // temporary file and writing it straight into memory; both paths fill the
                // SPNETData.Xml entry with the same XML.
                var tmpXMLFile = Path.GetTempFileName();
                using (var wr = new XmlExtendedWriter(tmpXMLFile, Encoding.UTF8))
                {
                    wr.WriteRoot(this);
                    wr.Flush();
                }
                using (var str = new FileStream(tmpXMLFile, FileMode.Open))
                {
                    mgr.UpdateStream("SPNETData.Xml", str);
                }
                File.Delete(tmpXMLFile);

            }
            else
            {
                // modified 13.8.14 to save the data directly to the data stream instead of writing the data to a file and then to the data stream
                // for the sake of increased performance
                var memData = new MemoryStream();
                using (var wr = new XmlExtendedWriter(memData, Encoding.UTF8))
                {
                    wr.WriteRoot(this);
                    wr.Flush();
                    memData.Position = 0;
                    mgr.UpdateStream("SPNETData.Xml", memData);
                }
            }

            // Save the UI Defaults
            var memUIDef = new MemoryStream();
            using (var wr = new XmlExtendedWriter(memUIDef, Encoding.UTF8))
            {
                wr.WriteRoot(UIDefaults);
                wr.Flush();

                memUIDef.Position = 0;
                mgr.UpdateStream("UIDefaults.Xml", memUIDef);
            }

            // Save the attachment data
            var memAttach = new MemoryStream();
            using (var wr = new XmlExtendedWriter(memAttach, Encoding.UTF8))
            {
                wr.WriteRoot(FileAttachments);
                wr.Flush();

                memAttach.Position = 0;
                // Attachment metadata goes in Attachments\Attachments.Xml, and each attachment
                // stream is stored beside it under its own name. For example, a stream named
                // photo.jpg becomes Attachments\photo.jpg.
                mgr.UpdateStream(@"Attachments\Attachments.Xml", memAttach);
            }

            foreach (var fs in FileAttachments.GetFileStreams())
            {
                mgr.UpdateStream(@"Attachments\" + fs.Name, fs.Stream);
            }

            if (!recovery)
            {
                // The Blis export runs only when recovery is false. The data produced by
                // SPBlisInterface is serialized with XmlSerializer under the Blis XML namespace
                // into the BlisData.Xml entry.
                var blis = new SPBlisInterface();
                var messageToSend = blis.GetData(this);

                // Dump as XML
                var memBlisData = new MemoryStream();
                using (var sw = new StreamWriter(memBlisData, Encoding.UTF8))
                {
                    var blisSerializer = new System.Xml.Serialization.XmlSerializer(messageToSend.GetType(), "http://www.galmevo.com/namespaces/blis");
                    blisSerializer.Serialize(sw, messageToSend);

                    memBlisData.Position = 0;
                    mgr.UpdateStream("BlisData.Xml", memBlisData);
                }
                var tempFilename = FileName == "" ? 
                    Path.GetFileNameWithoutExtension(String.Format(StrResources.stUnnamedBlast, DateTime.Now.ToString("HHmmss"))) 
                    : Path.GetFileNameWithoutExtension(FileName);
            }
            return true;
        }

        #endregion

        #endregion

        #region Interface implementations

        public IModuleAppSettingsPage CreateSettingsPage(string name)
        {
            // Returns the page for either of the two names listed by GetSettingPageNames, and null
            // for any other name.
            if (name == OPTION_PAGE_HEADER)
            {
                return new ucProjectHeader();
            }
            else if (name == OPTION_PAGE_COORDINATESYSTEM)
            {
                return new ucSiteCoordinateSystem();
            }

            return null;
        }

        public ModuleAppSettingsItem[] GetSettingPageNames()
        {
            // Both pages use this blast as their data container.
            return new ModuleAppSettingsItem[] { new ModuleAppSettingsItem { PageName = OPTION_PAGE_HEADER, DataContainer = this },
                new ModuleAppSettingsItem { PageName = OPTION_PAGE_COORDINATESYSTEM, DataContainer = this } };
        }

        //////////////////////////// NEW HORIZON FUNCTIONS //////////////////////////////////

        public static int GetHorizonMask(int ihorizon)  //horizon numbers are a 1 based count. must return a zero based count
        {
            // Horizon 0 stands for all horizons. Horizons 1 to MAX_HORIZONS - 1 map to a single
            // bit: horizon 1 gives 1 << 0 = 1 and horizon 3 gives 1 << 2 = 4. A horizon of
            // MAX_HORIZONS or more falls back to ALL_HORIZONS_MASK.
            if (ihorizon == 0)
            {
                return ALL_HORIZONS_MASK;
            }
            else if (ihorizon < CDDefinitions.MAX_HORIZONS)
            {
                return 1 << (ihorizon - 1);
            }
            return ALL_HORIZONS_MASK;
        }

        ///////////////////////////////////////////////////////////////////////////////

        public static FileHeader ReadFileHeader(string filename)
        {
            try
            {
                // Reads only the Header.Xml entry. The entry is copied into memory, the reader is
                // given the classes of FileHeader's assembly so it can build the root object, and
                // the header is returned. A missing entry or any exception gives null.
                using (var fs = new FileStream(filename, FileMode.OpenOrCreate))
                using (var zip = new ZipArchive(fs, ZipArchiveMode.Update))
                {
                    var zObj = zip.GetEntry("Header.Xml");
                    if (zObj == null)
                    {
                        return null;
                    }

                    using (var ms = new MemoryStream())
                    using (var str = zObj.Open())
                    {
                        str.CopyTo(ms);
                        ms.Position = 0;
                        var rd = new XmlExtendedReader(ms);
                        rd.AddAssemblyClasses(typeof(FileHeader).Assembly);
                        var header = (FileHeader)rd.ReadRoot();
                        rd.Close();

                        return header;
                    }
                }
            }
            catch
            {
                // fail silently - this operation is only for generating previews in the save file dialog.
            }
            return null;
        }

        public static BlastHeader ReadBlastHeader(string filename)
        {
            try
            {
                // Same steps as ReadFileHeader but for the BlastHeader.Xml entry, with the same
                // null result on a missing entry or any exception.
                using (var fs = new FileStream(filename, FileMode.OpenOrCreate))
                using (var zip = new ZipArchive(fs, ZipArchiveMode.Update))
                {
                    var zObj = zip.GetEntry("BlastHeader.Xml");
                    if (zObj == null)
                    {
                        return null;
                    }

                    using (var ms = new MemoryStream())
                    using (var str = zObj.Open())
                    {
                        str.CopyTo(ms);
                        ms.Position = 0;
                        var rd = new XmlExtendedReader(ms);
                        rd.AddAssemblyClasses(typeof(BlastHeader).Assembly);
                        var header = (BlastHeader)rd.ReadRoot();
                        rd.Close();

                        return header;
                    }
                }
            }
            catch
            {
                // fail silently - this operation is only for generating previews in the save file dialog.
            }
            return null;
        }

        #endregion

        #region Printing Specific Functions

        public override void PrintRender(System.Drawing.Graphics gr, System.Drawing.Rectangle rect,
            IScalePrintViewport viewport, float screenPrint)
        {
            // print render the entities that need to be printed first
            foreach (BaseEntity entity in
                    Entities().Where(x => x.Layer.Visible && x.PrintFirst()))
            {
                try
                {
                    entity.PrintRender(gr, rect, viewport, screenPrint);
                }
                catch (Exception e)
                {
                    // An exception from one entity is logged with its type and message, and
                    // printing goes on with the next entity.
                    AppUtils.LogDebug("Exception in PrintRender: " + entity.GetType().ToString());
                    AppUtils.LogDebug(e.Message);
                }
            }

            foreach (BaseEntity entity in
                    Entities().Where(x => x.Layer.Visible && !x.PrintFirst()))
            {
                try
                {
                    entity.PrintRender(gr, rect, viewport, screenPrint);
                }
                catch (Exception e)
                {
                    AppUtils.LogDebug("Exception in PrintRender: " + entity.GetType().ToString());
                    AppUtils.LogDebug(e.Message);
                }
            }
        }


        #endregion

        public void SetTopIntercept()
        {
            // Does nothing when no holes are selected. When Execute returns false, no hole changes
            // and the views are not refreshed.
            if (Selected().OfType<SPHole>().Count() == 0)
            {
                return;
            }

            if (frmSetTopIntercept.Execute(AppUtils.MainForm, out int newTopIntercept))
            {
                foreach (SPHole h in Selected().OfType<SPHole>())
                {
                    h.SetTopIntercept(newTopIntercept);
                }

                RefreshViews(false);
            }
        }

        public void SetHorizon()
        {
            // Same pattern as SetTopIntercept: it needs at least one selected hole, and the chosen
            // horizon is applied to every selected hole before a single refresh.
            if (Selected().OfType<SPHole>().Count() == 0)
            {
                return;
            }

            if (frmSetHorizon.Execute(AppUtils.MainForm, out int newHorizon))
            {
                foreach (SPHole h in Selected().OfType<SPHole>())
                {
                    h.SetHorizon(newHorizon);
                }

                RefreshViews(false);
            }
        }

        public void CreateMidpoints()
        {
            // Only plain polylines with exactly two points qualify. For each one, a point is added
            // at the average of its two coordinates; for example, ends (0,0) and (10,4) give
            // (5,2).
            var selectedPolylines =
                Selected().OfType<PolylineClass>()
                .Where(x => x.PolylineType == PolylineClassType.Polyline && x.Count == 2)
                .ToList();

            if (selectedPolylines.Count == 0)
            {
                // With no qualifying polyline the user is told there is nothing to do, and no undo
                // transaction is started.
                XtraMessageBox.Show(StrResources.stBatterNothingToDo);
                return;
            }

            ILayer worklayer = LayerManager.DefaultLayer;
            // New points go on the default layer, which is made visible so they can be seen.
            worklayer.Visible = true;

            // Every point is recorded in one undo transaction that is committed after the loop, so
            // all midpoints from this call are undone together.
            UndoManager.BeginTransaction(StrResources.stUndoCreateCentreOfGravity);

            foreach (PolylineClass selline in selectedPolylines)
            {
                PointClass pp = new PointClass(0.5 * (selline.CoordsList[0] + selline.CoordsList[1]), worklayer);
                // AddEntity is called with false, and each point is then marked for the add undo
                // and has its display invalidated. A single RefreshViews follows once the
                // transaction is committed.
                AddEntity(pp, false);
                UndoManager.MarkForAddUndo(pp);
                pp.InvalidateDisplay();
            }

            UndoManager.CommitTransaction();
            RefreshViews(false);
        }
    }
}
