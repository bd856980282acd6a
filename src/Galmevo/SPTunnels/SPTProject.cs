/*
 * Models a tunnel blasting project stored in one zip archive. It keeps summaries of the archive's
 * blasts, cuts and profiles in a cache saved as ProjectCache.Xml, and loads full blasts by GUID
 * only when asked. AddEntity and RemoveEntity sort drawable entities into typed stores, which
 * Entities, Contains, GetCount and GetCollection then read. Loaders swap the shared BlastContext
 * to the item being read, and most of them put the caller's context back afterwards. Profiles and
 * hole tracks are drawn by switching the shared tunnel transform to a blast's coordinates, so the
 * transform left behind depends on which method ran last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Drawing;

using System.Windows.Forms;
using System.Xml;
using System.Data;

using System.IO.Compression;

using System.Reflection;

using C5;

using QuateLio;

using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Printing;
using Galmevo.SPCommon.Vibration;

using Galmevo.SPReporting.Classes;

using Galmevo.SPTunnels.Forms;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;

namespace Galmevo.SPTunnels
{
    /// <summary>
    /// Summary description for SPTProject
    /// </summary>
    public partial class SPTProject : BaseEntityOwner, Calnoza.WinForms.IModuleAppSettings, IScalePrint,
                                               IPrintManagerTitleSource, IMSWVibrationProvider,
                                               QuateLio.IProjectContext
    {
        /// <summary>
        /// Extensions are checked by lowercasing the file's extension and comparing it with the
        /// dotted form. ReadFile therefore treats FILE.STZ as a project and any other name as a
        /// blast to import, and SaveCache uses the same test to decide whether it may write.
        /// </summary>
        public static string DEFAULT_EXTENSION { get { return "stz"; } }
        public static string DEFAULT_EXTENSION_WITHDOT { get { return ".stz"; } }
        public static string TEMPLATE_EXTENSION { get { return "stt"; } }
        public static string TEMPLATE_EXTENSION_WITHDOT { get { return ".stt"; } }

        /// <summary>
        /// Holds the archive name shared by the whole project. Each blast, cut or profile read here
        /// gets this name copied into its own DataFileMgr before it reads, so they all read from
        /// and save into the same zip file.
        /// </summary>
        private DataFileMgr _DataFileMgr;

        /// <summary>
        /// Both headers start as fresh instances and are replaced by the objects that ReadXml
        /// reads. References taken before a read still point at the old objects.
        /// </summary>
        private FileHeader _FileHeader = new FileHeader();
        private SPTProjectHeader _ProjectHeader = new SPTProjectHeader();
        private SPTProjectVisibility _ProjectVisibilityMgr = new SPTProjectVisibility();

        /// <summary>
        /// Fully loaded blasts and cuts for project-wide work. ReadAllBlasts clears and refills
        /// both lists, ImportBlastByID appends to the blast list, and DeleteBlast removes from it.
        /// Product substitution works only on what these lists hold.
        /// </summary>
        private List<SPTBlast> _AllBlasts = new List<SPTBlast>();
        private List<SPTCutOwner> _AllCuts = new List<SPTCutOwner>();
        /// <summary>
        /// Summaries of the archive's blasts, cuts and profiles. Integer indexes taken by methods
        /// such as OpenBlast, DeleteBlast, MakeBlastCurrent and Chainage are positions in these
        /// lists, so removing a summary shifts the index of every later one.
        /// </summary>
        private SPTProjectCache _Cache = new SPTProjectCache();

        /// <summary>
        /// Holds the project line and a single current transform. GetValidTransform replaces that
        /// transform for a given blast's coordinates, and the drawing and vibration methods below
        /// switch it repeatedly. Only MakeProfile and UpdateProfile wrap the switch in
        /// SaveTransform and RestoreTransform.
        /// </summary>
        private SPTTunnelCoordinates _TunnelCoordinates = new SPTTunnelCoordinates();

        /// <summary>
        /// Set by ReadFile to record which of the three layouts the file had. It stays Unknown
        /// until ReadFile runs.
        /// </summary>
        private FileFormatType _FileFormat;
        /// <summary>
        /// Round type names. The constructor seeds them from user preferences, and ReadXml then
        /// reads the file's list into this same list object.
        /// </summary>
        private List<string> _RoundTypes = new List<string>();

        private UIDefaultValues _UIDefaults;
        /// <summary>
        /// Index into _Cache.Blasts of the selected round, or -1. MakeBlastCurrent(int) sets it.
        /// MakeBlastCurrent(SPTBlast) and ReadFile change _CurrentBlast without touching it, so the
        /// two can refer to different blasts.
        /// </summary>
        private int _CurrentRound = -1;
        private SPTBlast _CurrentBlast;

        /// <summary>
        /// The one tunnel line entity. It is kept outside every typed store, and Entities, Contains
        /// and GetCount treat it as always present, whether or not it was added to a layer.
        /// </summary>
        private SPTTunnelLineClass _TunnelLineEntity = new SPTTunnelLineClass();
        /// <summary>
        /// Typed stores filled by AddEntity: drawn blast profiles, hole track lines and tunnel scan
        /// entities. Every other entity goes into the base class's SurveyEntities.
        /// </summary>
        private HashedArrayList<TunnelProfileObject> _Profiles = new HashedArrayList<TunnelProfileObject>();
        private HashedArrayList<SimpleLineClass> _HoleTrackEntities = new HashedArrayList<SimpleLineClass>();
        private HashedArrayList<SPTTunnelScanEntity> _TunnelScans = new HashedArrayList<SPTTunnelScanEntity>();

        /// <summary>
        /// Per-blast hole track and as-drilled segments, keyed by blast GUID. GetHoleTracks(Guid)
        /// adds the same GUID to both dictionaries together.
        /// </summary>
        private Dictionary<Guid, List<SimpleLineSegment>> _HoleTracks = new Dictionary<Guid, List<SimpleLineSegment>>();
        private Dictionary<Guid, List<SimpleLineSegment>> _AsDrilledTracks = new Dictionary<Guid, List<SimpleLineSegment>>();
        /// <summary>
        /// Null until it is assigned by the property or by ReadXml. SiteId and SiteName return null
        /// while it is null.
        /// </summary>
        private BlastCosmosSettings _CosmosSettings;
        private bool _UseCountryResources = true;
        private string _CountryCode;
        private List<string> _ExclusionList = new List<string>();
        private SPMSWModel _MSWModel;

        public Galmevo.SPCommon.MSW.frmMSWAutoCalc frmMSWCalc { get; set; }

        /// <summary>
        /// The blast used by the vibration calculations. WriteMSWTimingLinkedList and CalculateMSD
        /// open it from _CurrentRound only while it is null. Once loaded, both reuse it until
        /// something assigns this public property again.
        /// </summary>
        public SPTBlast _MswBlast { get; set; }

        public SPTProject() : this(true, false) { }

        /// <summary>
        /// With attach set, DataFileMgr's save event calls DataFileSave, so saving through the
        /// manager writes this project. GetBlastList builds an unattached project that is only read
        /// from. createTunnelLine puts the tunnel line on layer 43 at once, which ReadXml also does
        /// when that layer is empty.
        /// </summary>
        public SPTProject(bool attach, bool createTunnelLine)
        {
            _UIDefaults = new UIDefaultValues();
            _DataFileMgr = new DataFileMgr(Calnoza.WinForms.AppUtils.MainForm);
            _DataFileMgr.AutoRecovery = false;
            if (attach)
            {
                _DataFileMgr.SaveEvent += DataFileSave;
            }

            // The preference path is PREF_NODE_NAME + "/" + PREF_RoundType. With the static values
            // declared below, that is "Project/RoundTypes".
            _RoundTypes.AddRange(Calnoza.Utils.IO.PreferenceMgr.UserData.asStringArray(PREF_NODE_NAME + "/" + PREF_RoundType));

            if (createTunnelLine)
            {
                _TunnelLineEntity.Layer = LayerManager.LayerByID(43);
                AddEntity(_TunnelLineEntity);
            }
            _CosmosSettings = null;
        }

        public FileFormatType FileFormat { get { return _FileFormat; } }

        public UIDefaultValues UIDefaults { get { return _UIDefaults; } }

        public DataFileMgr DataFileMgr { get { return _DataFileMgr; } }

        public FileHeader FileHeader { get { return _FileHeader; } }
        public SPTProjectHeader ProjectHeader { get { return _ProjectHeader; } }

        public SPTTunnelCoordinates TunnelCoordinates { get { return _TunnelCoordinates; } }

        public SPTTunnelLineClass TunnelLineEntity { get { return _TunnelLineEntity; } }

        public SPTBlast CurrentBlast { get { return _CurrentBlast; } }
        /// <summary>
        /// The setter only stores the index. It loads nothing and leaves _CurrentBlast as it is,
        /// but the vibration methods open their blast from this index when _MswBlast is null.
        /// </summary>
        public int CurrentRound
        {
            get { return _CurrentRound; }
            set { _CurrentRound = value; }
        }
        /// <summary>
        /// Counts the cached summaries, not the loaded blasts in AllBlasts. The two can differ
        /// until ReadAllBlasts runs.
        /// </summary>
        public int BlastCount
        {
            get { return _Cache.Blasts.Count; }
        }
        public List<String> RoundTypes { get { return _RoundTypes; } }
        public List<BlastSummary> Blasts { get { return _Cache.Blasts; } }
        public List<SPTCutSummary> Cuts { get { return _Cache.Cuts; } }
        public List<SPTProfileSummary> ProfileCache { get { return _Cache.Profiles; } }
        public HashedArrayList<SPTTunnelScanEntity> TunnelScans { get { return _TunnelScans; } }

        public SPTProjectVisibility ProjectVisibilityMgr { get { return _ProjectVisibilityMgr; } }

        public Dictionary<Guid, List<SimpleLineSegment>> HoleTracks { get { return _HoleTracks; } }
        public Dictionary<Guid, List<SimpleLineSegment>> AsDrilledTracks { get { return _AsDrilledTracks; } }

        public List<SPTBlast> AllBlasts { get { return _AllBlasts; } }
        public List<SPTCutOwner> AllCuts { get { return _AllCuts; } }
        /// <summary>
        /// The setter swaps in the caller's list object. SetExclusions instead copies items into
        /// the existing list, and ReadXml clears and refills it.
        /// </summary>
        public List<string> ExclusionList { get { return _ExclusionList; } set { _ExclusionList = value; } }

        public Guid? SiteId { get { return _CosmosSettings?.SiteID; } }
        public string SiteName { get { return _CosmosSettings?.SiteName; } }
        public BlastCosmosSettings CosmosSettings
        {
            get { return _CosmosSettings; }
            set { _CosmosSettings = value; }
        }
        public bool UseCountryResources
        {
            get { return _UseCountryResources; }
            set { _UseCountryResources = value; }
        }


        public string CountryCode
        {
            get { return _CountryCode; }
            set { _CountryCode = value; }
        }

        /// <summary>
        /// Only assemblies whose lowercased short name matches these patterns may supply classes to
        /// the XML reader.
        /// </summary>
        public override bool CheckAssemblyForLoad(Assembly asm)
        {
            // FullName has the form "Name, Version=..., Culture=..., PublicKeyToken=...", so the
            // part before the first comma is the short name. For example, "Galmevo.SPTunnels,
            // Version=..." becomes "galmevo.sptunnels" and passes the "galmevo" substring test.
            // The exact-name tests match only unqualified names such as "spcommon".
            String[] namePart = asm.FullName.Split(',');
            String asmName = namePart[0].ToLower();

            return (asmName.Contains("shotplus") || asmName.Contains("shotplust") ||
                    asmName.Contains("calnoza") || asmName.Contains("galmevo") ||
                    asmName == "rmlibrary" || asmName == "evlibrary" || asmName == "commondesign" ||
                    asmName == "spcommon" || asmName == "sptunnels");
        }

        /// <summary>
        /// Every entity goes into exactly one store by type. Adding a profile first deletes any
        /// profile with the same OwnerID, so each blast or owner has at most one drawn profile.
        /// </summary>
        public override void AddEntity(BaseEntity entity, bool silent = false)
        {
            // The base class registers the entity first. The typed store it then joins decides
            // which loop in Entities yields it.
            base.AddEntity(entity, silent);
            if (entity is TunnelProfileObject tunnelProfileObject)
            {
                // ToList takes a copy because Delete may call back into RemoveEntity, which
                // changes _Profiles while it is being enumerated.
                var existing = _Profiles.Where(x => x.OwnerID == tunnelProfileObject.OwnerID).ToList();
                if (existing != null && existing.Any())
                {
                    foreach (var profiles in existing)
                    {
                        profiles.Delete(true, false);
                    }
                }

                // Added only after older profiles for the same owner have been deleted, so
                // ProfileByGuid finds this one.
                _Profiles.Add(tunnelProfileObject);
            }
            else if (entity is SimpleLineClass simpleLineClass)
            {
                // Every SimpleLineClass is stored as a hole track, including the lines made for
                // as-drilled holes on layer 41.
                _HoleTrackEntities.Add(simpleLineClass);
            }
            else if (entity is SPTTunnelLineClass)
            {
                // The tunnel line is held apart from all lists and returned by Entities on its
                // own, so it skips the invalidation below.
                return;
            }
            else if (entity is SPTTunnelScanEntity scanEntity)
            {
                _TunnelScans.Add(scanEntity);
            }
            else
            {
                // VibrationMonitors and MonitorPointsEnum search this store for monitor points.
                SurveyEntities.Add(entity);
                // Adding or removing a monitor point posts a notification so that vibration views
                // can refresh.
                if (entity is SPMonitorPointClass)
                    Calnoza.WinForms.NotificationMgr.PostNotification(new NotifyBaselineOrMonitorChanged());
            }
            // Raised once per added entity for every type except the tunnel line. Bulk adds such
            // as UpdateHoleTracks therefore raise it once per line.
            Invalidate(SPInvalidationSet.INVLD_ADDDELETE);
        }

        /// <summary>
        /// Mirrors AddEntity: the base class unregisters the entity, and then it leaves its typed
        /// store. The tunnel line is still passed to the base class but stays in Entities. Removing
        /// a profile does not bring back any profile that AddEntity deleted earlier.
        /// </summary>
        public override void RemoveEntity(BaseEntity entity, bool massive)
        {
            base.RemoveEntity(entity, massive);
            if (entity is TunnelProfileObject)
            {
                _Profiles.Remove((TunnelProfileObject)entity);
            }
            else if (entity is SimpleLineClass)
            {
                _HoleTrackEntities.Remove((SimpleLineClass)entity);
            }
            else if (entity is SPTTunnelLineClass)
            {
                return;
            }
            else if (entity is SPTTunnelScanEntity scanEntity)
            {
                _TunnelScans.Remove(scanEntity);
            }
            else
            {
                // Removing a monitor point posts the same notification as adding one.
                SurveyEntities.Remove(entity);
                if (entity is SPMonitorPointClass)
                    Calnoza.WinForms.NotificationMgr.PostNotification(new NotifyBaselineOrMonitorChanged());
            }
            Invalidate(SPInvalidationSet.INVLD_ADDDELETE);
        }

        /// <summary>
        /// Enumeration order is survey entities, profiles, hole tracks, scans, and finally the
        /// single tunnel line. GetCount and Contains assume that line is always present.
        /// </summary>
        public override IEnumerable<BaseEntity> Entities()
        {
            foreach (BaseEntity entity in SurveyEntities)
            {
                yield return entity;
            }
            foreach (BaseEntity entity in _Profiles)
            {
                yield return entity;
            }
            foreach (BaseEntity entity in _HoleTrackEntities)
            {
                yield return entity;
            }
            foreach (BaseEntity entity in _TunnelScans)
            {
                yield return entity;
            }

            // Yielded last and unconditionally, so PrintRender draws it after all other visible
            // entities.
            yield return _TunnelLineEntity;
        }

        /// <summary>
        /// Yields the drawn profiles in the order they were added.
        /// </summary>
        public IEnumerable<TunnelProfileObject> Profiles()
        {
            foreach (var entity in _Profiles)
                yield return entity as TunnelProfileObject;
        }

        public override bool Contains(BaseEntity entity)
        {
            // The tunnel line is counted as a member even when a different instance is passed in.
            if(entity is SPTTunnelLineClass)
            {
                return true;
            } 
            // Stores are checked in the same order as Entities enumerates them.
            if (SurveyEntities.Contains(entity))
            {
                return true;
            }
            if (_Profiles.Contains<BaseEntity>(entity))
            {
                return true;
            }
            if (_HoleTrackEntities.Contains<BaseEntity>(entity))
            {
                return true;
            }
            if (_TunnelScans.Contains<BaseEntity>(entity))
            {
                return true;
            }
            return false;
        }

        public override int GetCount()
        {
            // Worked case: 10 survey entities, 2 profiles, 5 hole track lines and 1 scan give
            // 10+2+5+1+1 = 19, where the final 1 is the tunnel line.
            return SurveyEntities.Count +
                   _Profiles.Count +
                   _HoleTrackEntities.Count +
                   _TunnelScans.Count +
                   1;
        }

        /// <summary>
        /// The tunnel line falls through to SurveyEntities even though it is not stored there.
        /// </summary>
        public override System.Collections.IList GetCollection(BaseEntity entity)
        {
            if (entity is TunnelProfileObject)
            {
                return _Profiles;
            }
            if (entity is SimpleLineClass)
            {
                return _HoleTrackEntities;
            }
            if (entity is SPTTunnelScanEntity)
            {
                return _TunnelScans;
            }
            return SurveyEntities;
        }


        /// <summary>
        /// View objects come from the layer manager's visible entities rather than from Entities,
        /// so entities on hidden layers produce none. The layer manager is expected to be a
        /// BaseLayerManager.
        /// </summary>
        public override IEnumerable<EVBaseViewObject> ViewObjects(IDataView view)
        {
            var bm = LayerManager as BaseLayerManager;
            foreach (BaseEntity entity in bm.EnumerateVisibleEntities())
            {
                yield return (EVBaseViewObject)entity.GetViewObject(view);
            }
        }

        /// <summary>
        /// Static twin of CheckAssemblyForLoad for readers that run outside an instance context,
        /// such as ReadCache, GetBlastList and ReadTunnelScan. Its name list is identical to the
        /// instance version.
        /// </summary>
        public static bool StaticCheckAssemblyForLoad(Assembly asm)
        {
            String[] namePart = asm.FullName.Split(',');
            String asmName = namePart[0].ToLower();

            return (asmName.Contains("shotplus") || asmName.Contains("shotplust") ||
                    asmName.Contains("calnoza") || asmName.Contains("galmevo") ||
                    asmName == "rmlibrary" || asmName == "evlibrary" || asmName == "commondesign" ||
                    asmName == "spcommon" || asmName == "sptunnels");
        }

        /// <summary>
        /// Every blast and cut in the cache is loaded into memory for project-wide work such as
        /// product substitution. Items that fail to read are skipped without notice, and the blast
        /// context is restored afterwards.
        /// </summary>
        public void ReadAllBlasts()
        {
            IBlastContext oldContext = BlastContext.Context;

            _AllBlasts.Clear();
            _AllCuts.Clear();
            // Both lists are cleared first, so calling this twice does not load any item twice.
            for (int i = 0; i < _Cache.Blasts.Count; i++)
            {
                try
                {
                    // Each blast gets its own SPTBlast and is made the context before its read,
                    // the same pattern the other loaders in this class use.
                    SPTBlast blast = new SPTBlast(true, false, 0);
                    BlastContext.Context = blast;
                    blast.DataFileMgr.Filename = _DataFileMgr.Filename;
                    // Reads the blast stored under the cached GUID from this project's archive.
                    blast.ReadFromFile(true, _Cache.Blasts[i]._Guid);
                    blast.Project = this;
                    _AllBlasts.Add(blast);
                }
                catch { }
            }

            for (int i = 0; i < _Cache.Cuts.Count; i++)
            {
                try
                {
                    // Cuts are read from their folder and, unlike blasts, are given no project
                    // link here.
                    SPTCutOwner cut = new SPTCutOwner(null, false);
                    BlastContext.Context = cut;
                    cut.DataFileMgr.Filename = _DataFileMgr.Filename;
                    // The folder name uses the plain GUID string form, and it must match the form
                    // in which cuts were saved.
                    cut.ReadFileFromFolder(false, "Cuts/" + _Cache.Cuts[i]._Guid + "/");
                    _AllCuts.Add(cut);
                }
                catch { }
            }
            // The shared resource lookups are reset after the bulk load so that the next use
            // rebuilds them.
            RMResourceMgr.SharedCosmosIDLookup = null;
            RMResourceMgr.SharedVariantIDLookup = null;
            // Restored after both loops. Each read sits in its own catch, so a failing item does
            // not skip this step.
            BlastContext.Context = oldContext;
            SaveCache();
        }


        public void SaveCache()
        {
            // The cache is written only into a project file with the project extension. An unsaved
            // project (empty name) or an imported blast file is left untouched.
            if (_DataFileMgr.Filename == "" ||
                Path.GetExtension(_DataFileMgr.Filename).ToLower() != DEFAULT_EXTENSION_WITHDOT)
            {
                return;
            }
            // The cache is written into memory first. The position is reset to 0 so that
            // UpdateStream receives the XML from its start under the name ProjectCache.Xml.
            using (MemoryStream stmWorking = new MemoryStream())
            {
                using (Calnoza.Utils.IO.XmlExtendedWriter writer = new Calnoza.Utils.IO.XmlExtendedWriter(stmWorking, Encoding.UTF8))
                {
                    writer.WriteRoot(_Cache);
                    writer.Flush();
                    stmWorking.Position = 0;
                    DataFileMgr.UpdateStream(_DataFileMgr.Filename, "ProjectCache.Xml", stmWorking);
                }
            }
        }

        public void ReadCache()
        {
            // Cleared first, so a file without ProjectCache.Xml leaves the cache empty rather than
            // holding the previous project's summaries.
            _Cache.Clear();
            using (MemoryStream stmWorking = DataFileMgr.GetStreamFromFile(_DataFileMgr.Filename, "ProjectCache.Xml"))
            {
                if (stmWorking != null)
                {
                    Calnoza.Utils.IO.XmlExtendedReader reader = new Calnoza.Utils.IO.XmlExtendedReader(stmWorking);
                    reader.AddDefaultClasses(StaticCheckAssemblyForLoad);
                    reader.ReadRoot(_Cache);
                    reader.Close();
                    stmWorking.Close();
                }
            }
        }

        public void SetProjectLine(List<T3DVector> points)
        {
            // The transform's line and the drawn tunnel line are set from the same list of points,
            // so both show the same alignment.
            _TunnelCoordinates.SetProjectLine(points);
            _TunnelLineEntity.CoordsList.Clear();
            _TunnelLineEntity.CoordsList.AddRange(points);
        }

        public bool BlastNameExists(string name)
        {
            foreach (BlastSummary b in _Cache.Blasts)
            {
                // Names are compared after trimming and upper-casing, so " Round 1 " and "ROUND 1"
                // count as the same name.
                if (b._Name.Trim().ToUpper() == name.Trim().ToUpper())
                {
                    return true;
                }
            }
            return false;
        }

        public bool BlastGuidExists(Guid guid)
        {
            foreach (BlastSummary b in _Cache.Blasts)
            {
                if (b._Guid == guid)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only the summary is recorded and the cache saved. The blast's own data is not written to
        /// the archive here.
        /// </summary>
        public void AddBlast(SPTBlast blast)
        {
            _Cache.Blasts.Add(new BlastSummary(blast));
            SaveCache();
        }

        public BlastSummary GetBlastDetails(int i)
        {
            // -1 is the no-selection index and gives null. Any other out-of-range index throws
            // from the list indexer.
            if (i == -1) { return null; }
            return _Cache.Blasts[i];
        }

        public int IndexOfCurrentBlast()
        {
            // Matching is by GUID. It returns -1 when there is no current blast, and also when the
            // current blast has no summary, as can happen for a blast made current directly.
            if (_CurrentBlast == null) { return -1; }

            for (int i = 0; i < _Cache.Blasts.Count; i++)
            {
                if (_Cache.Blasts[i]._Guid == _CurrentBlast.BlastHeader.Guid)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Linear search by GUID over the cached cuts, returning -1 when the GUID is absent.
        /// IndexOfProfile below does the same over the profile summaries.
        /// </summary>
        public int IndexOfCut(Guid guid)
        {
            for (int i = 0; i < _Cache.Cuts.Count; i++)
            {
                if (_Cache.Cuts[i]._Guid == guid)
                {
                    return i;
                }
            }
            return -1;
        }

        public int IndexOfProfile(Guid guid)
        {
            for (int i = 0; i < _Cache.Profiles.Count; i++)
            {
                if (_Cache.Profiles[i]._Guid == guid)
                {
                    return i;
                }
            }
            return -1;
        }

        public bool CutNameExists(string name)
        {
            foreach (SPTCutSummary c in _Cache.Cuts)
            {
                if (c._Name.Trim().ToUpper() == name.Trim().ToUpper())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// AddCut uses this to refuse a second save of the same cut.
        /// </summary>
        public bool CutGuidExists(Guid guid)
        {
            foreach (SPTCutSummary c in _Cache.Cuts)
            {
                if (c._Guid == guid)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false and writes nothing when a cut with the same GUID is already cached.
        /// Otherwise the cut is saved into the project file with itself as the blast context, and
        /// the previous context is restored even if the save throws.
        /// </summary>
        public bool AddCut(SPTCutOwner cut)
        {
            if (CutGuidExists(cut.Guid)) { return false; }
            IBlastContext oldContext = BlastContext.Context;
            try
            {
                cut.DataFileMgr.Filename = DataFileMgr.Filename;
                BlastContext.Context = cut;
                cut.SaveToProjectFile();
            }
            finally
            {
                BlastContext.Context = oldContext;
            }
            // The summary is added only after SaveToProjectFile returns. If the save throws, the
            // exception propagates and the cache is left unchanged.
            _Cache.Cuts.Add(new SPTCutSummary(cut));
            SaveCache();
            return true;
        }

        public Bitmap GetCutThumbnail(Guid guid)
        {
            // The thumbnail is looked up under the braced GUID form, with backslash separators,
            // inside the cut's folder.
            return DataFileMgr.GetBitmapFromFile("Cuts\\" + guid.ToString("B") + "\\Thumbnail.jpg");
        }

        public bool ProfileNameExists(string name)
        {
            foreach (SPTProfileSummary p in _Cache.Profiles)
            {
                if (p._Name.Trim().ToUpper() == name.Trim().ToUpper())
                {
                    return true;
                }
            }
            return false;
        }

        public bool ProfileGuidExists(Guid guid)
        {
            foreach (SPTProfileSummary p in _Cache.Profiles)
            {
                if (p._Guid == guid)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only the first profile-type entity of the owner is drawn. It is moved to world
        /// coordinates unless the tunnel uses local coordinates, and it replaces any existing
        /// profile with the same OwnerID.
        /// </summary>
        public bool AddProfile(SPTProfileOwner profile,Guid OwnerId)
        {

            foreach(var item in profile.Entities())
            {
                if (item is TunnelProfileObject tunnelProfileObject)
                {
                    // The clone is detached from its source owner before it joins this project, so
                    // the source owner keeps its own entity.
                    TunnelProfileObject target = (TunnelProfileObject)tunnelProfileObject.Clone();
                    target.Owner = null;
                    // The cloned profile is moved onto this project's layer with the same ID, and
                    // that layer is made visible.
                    target.Layer = LayerManager.LayerByID(item.Layer.ID);
                    target.Layer.Visible = true;
                    target.OwnerID = OwnerId;
                    if (!TunnelCoordinates.UseLocalCoordinates)
                    {
                        foreach (T3DVector p in target.CoordsList)
                        {
                            // Each vertex is overwritten in place with its position under whatever
                            // transform TunnelCoordinates currently holds. No SaveTransform or
                            // GetValidTransform call is made here.
                            TunnelCoordinates.TransformPoint(p, p);
                        }
                    }
                    AddEntity(target);
                    // Undo is recorded only when the caller has an open transaction. Outside one,
                    // the add cannot be undone.
                    if (UndoManager.InTransaction())
                    {
                        UndoManager.MarkForAddUndo(target);
                    }
                    break;
                }
                else if (item is SPTCustomProfileObject polyObject)
                {
                    TunnelProfileCustom se = new TunnelProfileCustom();
                    // Layer 30 holds the drawn tunnel profiles; MakeProfile and UpdateProfile also
                    // use it.
                    se.Layer = LayerManager.LayerByID(30);

                    se.Layer.Visible = true;
                    // The custom profile builds its own vertices from the polygon object. Its
                    // layer is this project's layer 30, not the source entity's layer.
                    se.CreateProfileFromPolyObject(item as SPTCustomProfileObject);
                    se.OwnerID = OwnerId;
                    if (!TunnelCoordinates.UseLocalCoordinates)
                    {
                        foreach (T3DVector p in se.CoordsList)
                        {
                            TunnelCoordinates.TransformPoint(p, p);
                        }
                    }
                    AddEntity(se);
                    if (UndoManager.InTransaction())
                    {
                        UndoManager.MarkForAddUndo(se);
                    }
                    break;
                }
            }

            // The duplicate check comes after the drawn profile has been added, so a profile that
            // is already cached still has its drawing refreshed even though false is returned.
            if (ProfileGuidExists(profile.Guid))
            {
                return false;
            }

            // The owner is pointed at this project's archive before saving, so its data is written
            // there rather than to the file it came from.
            profile.DataFileMgr.Filename = DataFileMgr.Filename;
            profile.SaveToProjectFile();
            _Cache.Profiles.Add(new SPTProfileSummary(profile));
            SaveCache();
            return true;
        }

        public Bitmap GetProfileThumbnail(Guid guid)
        {
            return DataFileMgr.GetBitmapFromFile("Profiles\\" + guid.ToString("B") + "\\Thumbnail.jpg");
        }
        
        public bool IsThisCurrent(int i)
        {
            // Returns false for -1 or when there is no current blast. Otherwise it compares the
            // cached GUID at i with the current blast's GUID.
            if (i == -1 || _CurrentBlast == null)
            {
                return false;
            }
            return (_Cache.Blasts[i]._Guid == _CurrentBlast.BlastHeader.Guid);
        }

        public double Chainage(int i)
        {
            // Reads the chainage stored in the cached summary. Chainage(SPTBlast), by contrast,
            // asks TunnelCoordinates to compute it from the coordinates.
            return _Cache.Blasts[i]._Coordinates.DistanceAlongLine;
        }

        public string BlastName(int i)
        {
            return _Cache.Blasts[i]._Name;
        }

        public string RoundType(int i)
        {
            return _Cache.Blasts[i]._RoundType;
        }

        /// <summary>
        /// Makes the blast current, links it to this project, sets its transform and redraws its
        /// hole tracks. A null blast only clears the current blast and leaves the previous hole
        /// tracks drawn.
        /// </summary>
        public SPTBlast MakeBlastCurrent(SPTBlast blast)
        {
            _CurrentBlast = blast;
            if (blast != null)
            {
                blast.Project = this;
                // The transform is switched to this blast's coordinates and left there, so later
                // drawing uses this blast's placement.
                _TunnelCoordinates.GetValidTransform(blast.BlastCoordinates);
                UpdateHoleTracks();
            }

            return _CurrentBlast;
        }

        /// <summary>
        /// An index of -1 clears the current blast. The blast is reloaded only when the index
        /// refers to a different GUID, so asking again for the current blast is cheap.
        /// </summary>
        public SPTBlast MakeBlastCurrent(int i)
        {
            _CurrentRound = i;
            if (i == -1)
            {
                _CurrentBlast = null;
            }
            else
            {
                // A blast is read from the archive only when none is current or the cached GUID at
                // i differs. Otherwise the existing in-memory instance is kept as it is.
                if (_CurrentBlast == null || _Cache.Blasts[i]._Guid != _CurrentBlast.BlastHeader.Guid)
                {
                    try
                    {
                        _CurrentBlast = new SPTBlast(true, false, 0);
                        // The context is set to the new blast and, on success, left pointing at
                        // it. Unlike OpenBlast, this path does not put the caller's context back.
                        BlastContext.Context = _CurrentBlast;
                        _CurrentBlast.DataFileMgr.Filename = _DataFileMgr.Filename;
                        _CurrentBlast.ReadFromFile(true, _Cache.Blasts[i]._Guid);
                        _CurrentBlast.Project = this;

                        // Of the loaders in this class, only this one loads site or country
                        // resources for the blast.
                        _CurrentBlast.LoadSiteOrCountryResources(Calnoza.WinForms.AppUtils.MainForm, false);

                        // A chainage that is not valid for the alignment is reported to the user,
                        // and GetValidTransform then fixes up a transform so loading can continue.
                        if (!_TunnelCoordinates.IsValidTransform(_CurrentBlast.BlastCoordinates))
                        {
                            DevExpress.XtraEditors.XtraMessageBox.Show(Galmevo.SPTunnels.Properties.strResources.stInvalidChainage);
                        }
                        _TunnelCoordinates.GetValidTransform(_CurrentBlast.BlastCoordinates);
                        UpdateHoleTracks();
                        // Refreshes the cached summary from the blast just loaded, since the
                        // summary may be out of date with the file.
                        _Cache.Blasts[i].UpdateFromBlast(_CurrentBlast);
                        // The refreshed summary is saved at once, so making a blast current can
                        // rewrite ProjectCache.Xml.
                        SaveCache();
                    }
                    catch (Exception ex)
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show(string.Format(Galmevo.SPTunnels.Properties.strResources.stFailedToReadBlast, ex.Message));
                        // After a failed read there is no current blast and the context is set to
                        // null. _CurrentRound keeps the index that was requested.
                        _CurrentBlast = null;
                        BlastContext.Context = _CurrentBlast;
                    }
                }
            }
            return _CurrentBlast;
        }

        /// <summary>
        /// Checks that every cached blast has its data entry in the zip. On a mismatch, the archive
        /// contents and the cache GUIDs are written to the debug log.
        /// </summary>
        public bool VerifyFile()
        {
            if (CompareFileContents())
            {
                return true;
            }
            ListCompareFileContents();
            return false;

        }


        private void ListCompareFileContents()
        {
            // Opened read-only. The debug log gets three groups of folder names, one line per
            // Header.xml entry, followed by the cached GUIDs in braced form.
            using (FileStream zipToOpen = new FileStream(_DataFileMgr.Filename, FileMode.OpenOrCreate, FileAccess.Read))
            {
                using (ZipArchive archive = new ZipArchive(zipToOpen, ZipArchiveMode.Read))
                {

                    Calnoza.WinForms.AppUtils.LogDebug("Contents of zip file - Blasts ---------");
                    foreach (var blast in from x in archive.Entries
                                          where x.FullName.StartsWith("Blasts")
                                             && x.FullName.EndsWith("Header.xml", StringComparison.OrdinalIgnoreCase)
                                          select x)
                    {

                        // Only the folder part of each entry is logged. It carries the braced
                        // GUID, so it can be compared by eye with the cached GUIDs logged below.
                        Calnoza.WinForms.AppUtils.LogDebug(Path.GetDirectoryName(blast.FullName));
                    }

                    Calnoza.WinForms.AppUtils.LogDebug("Contents of zip file - Cuts ---------");
                    foreach (var cut in from x in archive.Entries
                                        where x.FullName.StartsWith("Cuts")
                                           && x.FullName.EndsWith("Header.xml", StringComparison.OrdinalIgnoreCase)
                                        select x)
                    {

                        Calnoza.WinForms.AppUtils.LogDebug(Path.GetDirectoryName(cut.FullName));
                    }


                    Calnoza.WinForms.AppUtils.LogDebug("Contents of zip file - Profiles ---------");
                    foreach (var profile in from x in archive.Entries
                                            where x.FullName.StartsWith("Profiles")
                                             && x.FullName.EndsWith("Header.xml", StringComparison.OrdinalIgnoreCase)
                                            select x)
                    {

                        Calnoza.WinForms.AppUtils.LogDebug(Path.GetDirectoryName(profile.FullName));
                    }
                }
            }

            Calnoza.WinForms.AppUtils.LogDebug("Internal summary - Blasts -----------");
            foreach (BlastSummary b in _Cache.Blasts)
            {
                Calnoza.WinForms.AppUtils.LogDebug(b._Guid.ToString("b"));
            }


            Calnoza.WinForms.AppUtils.LogDebug("Internal summary - Cuts -----------");
            foreach (SPTCutSummary c in _Cache.Cuts)
            {
                Calnoza.WinForms.AppUtils.LogDebug(c._Guid.ToString("b"));
            }


            Calnoza.WinForms.AppUtils.LogDebug("Internal summary - Cuts -----------");
            foreach (SPTProfileSummary c in _Cache.Profiles)
            {
                Calnoza.WinForms.AppUtils.LogDebug(c._Guid.ToString("b"));
            }
        }

        public bool CompareFileContents()
        {
            using (var zipToOpen = new FileStream(_DataFileMgr.Filename, FileMode.OpenOrCreate, FileAccess.Read))
            {
                using (var archive = new ZipArchive(zipToOpen, ZipArchiveMode.Read))
                {
                    // Only blast summaries are checked; cuts and profiles are not compared. The
                    // first missing entry returns false at once, and an empty blast cache returns
                    // true.
                    foreach (BlastSummary b in _Cache.Blasts)
                    {
                        // Entry names use forward slashes and the braced GUID form; the lookup is
                        // exact, so both must match the form the blast was saved in.
                        var path = "Blasts/" + b._Guid.ToString("B") + "/" + "SPTunData.Xml";
                        var entry = archive.GetEntry(path);
                        if (entry == null)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        public IEnumerable<string> BlastNames()
        {
            // Names are yielded lazily from the cache list, so the cache must not change while a
            // caller is still enumerating.
            foreach (BlastSummary b in _Cache.Blasts)
                yield return b._Name;
        }

        public IEnumerable<string> CutNames()
        {
            foreach (SPTCutSummary c in _Cache.Cuts)
                yield return c._Name;
        }

        public IEnumerable<string> ProfileNames()
        {
            foreach (SPTProfileSummary c in _Cache.Profiles)
                yield return c._Name;
        }

        public IEnumerable<IEntity> VibrationMonitors()
        {
            // Only SurveyEntities is searched, which is where AddEntity places monitor points.
            foreach (BaseEntity e in SurveyEntities)
            {
                if (e is SPMonitorPointClass)
                    yield return e as IEntity;
            }
        }

        public SPMonitorPointClass GetVibrationMonitor(int n)
        {
            // n is zero-based over the order of SurveyEntities, and an n at or past the number of
            // monitors returns null. With monitors A, B and C, n = 1 gives B.
            int i = 0;
            foreach (SPMonitorPointClass e in VibrationMonitors())
            {
                if (i == n) return e;
                i++;
            }

            return null;
        }

        /// <summary>
        /// Delegates to the tunnel coordinates, which hold the project line.
        /// </summary>
        public T3DVector ProjectCentre()
        {
            return _TunnelCoordinates.ProjectCentre();
        }

        /// <summary>
        /// A file counts as a project only when it holds ProjectData.Xml.
        /// </summary>
        public static bool IsProject(string filename)
        {
            return DataFileMgr.StreamExists(filename, "ProjectData.Xml");
        }

        /// <summary>
        /// Reads only the blast list. ProjectCache.Xml is tried first; older files are read through
        /// a throwaway unattached project, whose ReadXml loads the list from ProjectData.Xml.
        /// Returns an empty list when neither stream exists.
        /// </summary>
        public static List<BlastSummary> GetBlastList(string filename)
        {
            using (MemoryStream stmWorking = DataFileMgr.GetStreamFromFile(filename, "ProjectCache.Xml"))
            {
                // A cache stream that is found is returned as it stands, without looking at
                // ProjectData.Xml.
                SPTProjectCache pc = new SPTProjectCache();
                if (stmWorking != null)
                {
                    Calnoza.Utils.IO.XmlExtendedReader reader = new Calnoza.Utils.IO.XmlExtendedReader(stmWorking);
                    reader.AddDefaultClasses(StaticCheckAssemblyForLoad);
                    reader.ReadRoot(pc);
                    reader.Close();
                    stmWorking.Close();
                    return pc.Blasts;
                }
            }

            using (MemoryStream stmWorking = DataFileMgr.GetStreamFromFile(filename, "ProjectData.Xml"))
            {
                if (stmWorking == null)
                {
                    return new List<BlastSummary>();
                }

                // The throwaway project is built unattached and without a tunnel line. Reading
                // ProjectData.Xml into it runs ReadXml, which passes any legacy summaries to
                // CreateFromLegacy, and its blast list is returned.
                SPTProject project = new SPTProject(false, false);

                Calnoza.Utils.IO.XmlExtendedReader reader = new Calnoza.Utils.IO.XmlExtendedReader(stmWorking);
                reader.AddDefaultClasses(StaticCheckAssemblyForLoad);
                reader.ReadRoot(project);
                reader.Close();
                stmWorking.Close();
                return project._Cache.Blasts;
            }
        }

        public void RenameBlast(SPTBlast blast)
        {
            // Only the summary's name changes, copied from the blast's file header title. The
            // project is marked modified, but the cache is not saved here. A GUID with no matching
            // summary still marks the project modified.
            foreach (BlastSummary b in _Cache.Blasts)
            {
                if (b._Guid == blast.BlastHeader.Guid)
                {
                    b._Name = blast.FileHeader.Title;
                    break;
                }
            }
            SetModified();
        }

        /// <summary>
        /// The blast's zip entries are removed first, then its drawn profile, its in-memory copy
        /// and its summary. The summary is removed last because the steps before it look up the
        /// GUID through index n.
        /// </summary>
        public void DeleteBlast(int n)
        {
            // The archive is opened for update. The entry removals are written when the ZipArchive
            // is disposed at the end of the using block.
            using (FileStream zipToOpen = new FileStream(_DataFileMgr.Filename, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                using (ZipArchive archive = new ZipArchive(zipToOpen, ZipArchiveMode.Update))
                {
                    // Entry names are copied to a list first, because deleting entries while
                    // enumerating archive.Entries would change the collection.
                    var l = (from x in archive.Entries
                             where x.FullName.StartsWith("Blasts/" + _Cache.Blasts[n]._Guid.ToString("b"),
                                                         StringComparison.OrdinalIgnoreCase)
                             select x.FullName).ToList();
                    foreach (string s in l)
                    {
                        ZipArchiveEntry entry = archive.GetEntry(s);
                        if (entry != null)
                        {
                            entry.Delete();
                        }
                    }
                }
            }

            // The drawn profile is found by OwnerID, which MakeProfile sets to the blast GUID.
            var profile = ProfileByGuid(_Cache.Blasts[n]._Guid);
            if(profile != null)
            {
                profile.Delete(false, false);
            }

            _AllBlasts.RemoveAll(x => x.BlastHeader.Guid == _Cache.Blasts[n]._Guid);
            _Cache.Blasts.RemoveAt(n);
            SaveCache();
        }

        public void DeleteCut(int n)
        {
            // Removes the cut's archive entries and then its summary at index n. No drawn entity
            // or loaded copy is touched here.
            using (FileStream zipToOpen = new FileStream(_DataFileMgr.Filename, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                using (ZipArchive archive = new ZipArchive(zipToOpen, ZipArchiveMode.Update))
                {
                    var l = (from x in archive.Entries
                             where x.FullName.StartsWith("Cuts/" + _Cache.Cuts[n]._Guid.ToString("b"), StringComparison.OrdinalIgnoreCase)
                             select x.FullName).ToList();
                    foreach (string s in l)
                    {
                        ZipArchiveEntry entry = archive.GetEntry(s);
                        if (entry != null)
                        {
                            entry.Delete();
                        }
                    }
                }
            }
            _Cache.Cuts.RemoveAt(n);
            SaveCache();
        }

        /// <summary>
        /// Removes only the drawn profile whose OwnerID is the given GUID. The archive and cache
        /// are not changed, and an unknown GUID does nothing.
        /// </summary>
        public void DeleteProfileFromBlast(Guid guid)
        {
            var profile = ProfileByGuid(guid);
            if (profile != null)
            {
                profile.Delete(false, false);
            }
        }

        public void DeleteProfile(int n)
        {
            // Same steps as DeleteCut, applied to the Profiles folder and the profile summaries.
            using (FileStream zipToOpen = new FileStream(_DataFileMgr.Filename, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                using (ZipArchive archive = new ZipArchive(zipToOpen, ZipArchiveMode.Update))
                {
                    var l = (from x in archive.Entries
                             where x.FullName.StartsWith("Profiles/" + _Cache.Profiles[n]._Guid.ToString("b"),
                                                         StringComparison.OrdinalIgnoreCase)
                             select x.FullName).ToList();
                    foreach (string s in l)
                    {
                        ZipArchiveEntry entry = archive.GetEntry(s);
                        if (entry != null)
                        {
                            entry.Delete();
                        }
                    }
                }
            }
            _Cache.Profiles.RemoveAt(n);
            SaveCache();
        }

        /// <summary>
        /// Reads a blast from any file. With shortFormat its instance data is cleared. It is then
        /// added to memory and the cache, given a new GUID if that one is already taken, saved into
        /// this project and drawn as a profile.
        /// </summary>
        public void ImportBlastByID(string filename, Guid guid, bool shortFormat)
        {
            SPTBlast blast = new SPTBlast(false, false, 0);
            IBlastContext oldContext = BlastContext.Context;
            try
            {
                BlastContext.Context = blast;
                blast.DataFileMgr.Filename = filename;
                blast.ReadFromFile(false, guid);
                // ClearInstanceData runs while the blast is still the context, before the caller's
                // context is put back.
                if (shortFormat) { blast.ClearInstanceData(); }
            }
            finally
            {
                BlastContext.Context = oldContext;
            }
            blast.Project = this;
            // The same instance is added to AllBlasts before any GUID change below, so the list
            // entry ends up carrying the final GUID.
            _AllBlasts.Add(blast);

            if (blast.FileHeader.Title == "")
            {
                blast.FileHeader.Title = Path.GetFileName(filename);
            }
            // A GUID already in the cache is replaced before the summary is built. The summary,
            // the saved data and the drawn profile all then use the new GUID.
            if (BlastGuidExists(blast.BlastHeader.Guid))
            {
                blast.BlastHeader.Guid = Guid.NewGuid();
            }
            BlastSummary summary = new BlastSummary(blast);
            _Cache.Blasts.Add(summary);
            // Pointing the blast at this project's archive before SaveFile writes it here, not
            // back into the source file.
            blast.DataFileMgr.Filename = _DataFileMgr.Filename;
            blast.SaveFile();
            AddProfile(summary);
            SaveCache();
        }

        public SPTBlast DuplicateBlastByID(int n)
        {
            // Duplicates the blast at index n from this project's own archive, with its instance
            // data cleared.
            return DuplicateBlastByID(_DataFileMgr.Filename, _Cache.Blasts[n]._Guid, true);
        }

        /// <summary>
        /// Builds a copy of a blast without adding it to the project or the cache; the caller
        /// decides whether to keep it. It gets a new GUID if its own is already in use.
        /// </summary>
        public SPTBlast DuplicateBlastByID(string filename, Guid guid, bool shortFormat)
        {
            SPTBlast blast = new SPTBlast(false, false, 0);
            IBlastContext oldContext = BlastContext.Context;
            try
            {
                BlastContext.Context = blast;
                blast.DataFileMgr.Filename = filename;
                blast.ReadFromFile(false, guid);
                if (shortFormat) { blast.ClearInstanceData(); }
            }
            finally
            {
                BlastContext.Context = oldContext;
            }
            // Unlike ImportBlastByID, nothing is added to AllBlasts or the cache, and nothing is
            // written to the archive.
            blast.Project = this;

            if (blast.FileHeader.Title == "")
            {
                blast.FileHeader.Title = Path.GetFileName(filename);
            }
            if (BlastGuidExists(blast.BlastHeader.Guid))
            {
                blast.BlastHeader.Guid = Guid.NewGuid();
            }
            SaveCache();
            return blast;
        }

        /// <summary>
        /// Three formats are handled. A file without the project extension is imported as a single
        /// blast. A project file holding SPTunData.xml is the old one-blast format. A project file
        /// without it is the current format.
        /// </summary>
        public void ReadFile(bool attach)
        {
            // Reset before the format is detected, so the previous file's format is not kept.
            _FileFormat = FileFormatType.Unknown;

            // Imported: the file is read as one blast, given a unique GUID, and becomes the
            // current blast. Its title, or the file name when the title is blank, is used as the
            // project title.
            if (Path.GetExtension(_DataFileMgr.Filename).ToLower() != DEFAULT_EXTENSION_WITHDOT)
            {
                _FileFormat = FileFormatType.Imported;

                SPTBlast aBlast = new SPTBlast(attach, false, 0);
                aBlast.DataFileMgr.Filename = _DataFileMgr.Filename;
                aBlast.ReadFile(attach);
                aBlast.Project = this;

                aBlast.SplitWorldCoordinates(this);
                if (!_TunnelCoordinates.IsValidTransform(aBlast.BlastCoordinates))
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(Galmevo.SPTunnels.Properties.strResources.stInvalidChainage);
                }
                if (aBlast.FileHeader.Title == "")
                {
                    aBlast.FileHeader.Title = Path.GetFileName(_DataFileMgr.Filename);
                }
                // A blast whose GUID is already in the cache gets a new one, so the cache never
                // holds two summaries with the same GUID.
                if (BlastGuidExists(aBlast.BlastHeader.Guid))
                {
                    aBlast.BlastHeader.Guid = Guid.NewGuid();
                }

                // This test can no longer be true here: a blank title was already set to the file
                // name (with extension) just above.
                _FileHeader.Title = (aBlast.FileHeader.Title == "" ? Path.GetFileNameWithoutExtension(_DataFileMgr.Filename) : aBlast.FileHeader.Title);
                _FileHeader.Author = aBlast.FileHeader.Author;
                BlastSummary summary = new BlastSummary(aBlast);
                _Cache.Blasts.Add(summary);
                // AddProfile runs before _CurrentBlast is set. The blast is made current directly
                // rather than through MakeBlastCurrent, so _CurrentRound stays unchanged and no
                // hole tracks are drawn.
                AddProfile(summary);
                SaveCache();
                _CurrentBlast = aBlast;
                return;
            }

            // BeginRead and EndRead bracket the archive reads of both project branches. EndRead
            // sits in finally so it runs even when a read throws.
            _DataFileMgr.BeginRead();
            try
            {

                // SPTunData.xml exists only in old single-blast files, so its absence marks the
                // newer project format.
                MemoryStream stmWorking = _DataFileMgr.GetStream("SPTunData.xml");
                if (stmWorking == null)
                {
                    _FileFormat = FileFormatType.NewFormat;
                    using (stmWorking = _DataFileMgr.GetStream("ProjectData.Xml"))
                    {
                        if (stmWorking != null)
                        {
                            Calnoza.Utils.IO.XmlExtendedReader reader = new Calnoza.Utils.IO.XmlExtendedReader(stmWorking);
                            reader.AddDefaultClasses(StaticCheckAssemblyForLoad);
                            // ReadRoot calls this project's ReadXml, which replaces the headers,
                            // coordinates, scans and settings.
                            reader.ReadRoot(this);
                            reader.Close();
                            stmWorking.Close();
                        }
                    }

                    using (stmWorking = _DataFileMgr.GetStream("UIDefaults.Xml"))
                    {
                        if (stmWorking != null)
                        {
                            Calnoza.Utils.IO.XmlExtendedReader reader = new Calnoza.Utils.IO.XmlExtendedReader(stmWorking);
                            reader.AddDefaultClasses(StaticCheckAssemblyForLoad);
                            reader.ReadRoot(UIDefaults);
                            reader.Close();
                            stmWorking.Close();
                        }
                    }

                    // In the new format no blast is current after reading; callers choose one with
                    // MakeBlastCurrent.
                    _CurrentBlast = null;
                    ReadCache();
                    // Each cached blast gets a drawn profile, built from the outline and
                    // coordinates stored in its summary.
                    foreach (BlastSummary s in _Cache.Blasts)
                    {
                        AddProfile(s);
                    }
                }
                else
                {
                    _FileFormat = FileFormatType.OldFormat;

                    // The old format holds a single blast, so it is read with the blast's ReadFile
                    // on the whole file rather than by GUID.
                    SPTBlast aBlast = new SPTBlast(attach, false, 0);
                    // The context is set to the blast read here and is not restored afterwards, so
                    // it stays pointing at this blast, which becomes current below.
                    BlastContext.Context = aBlast;
                    aBlast.DataFileMgr.Filename = _DataFileMgr.Filename;
                    aBlast.ReadFile(attach);
                    aBlast.Project = this;
                    aBlast.SplitWorldCoordinates(this);
                    SaveCache();
                    if (!_TunnelCoordinates.IsValidTransform(aBlast.BlastCoordinates))
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show(Galmevo.SPTunnels.Properties.strResources.stInvalidChainage);
                    }
                    if (aBlast.FileHeader.Title == "")
                    {
                        aBlast.FileHeader.Title = Path.GetFileName(aBlast.DataFileMgr.Filename);
                    }
                    if (BlastGuidExists(aBlast.BlastHeader.Guid))
                    {
                        aBlast.BlastHeader.Guid = Guid.NewGuid();
                    }
                    BlastSummary summary = new BlastSummary(aBlast);
                    _Cache.Blasts.Add(summary);

                    AddProfile(summary);

                    // Made current directly, as in the imported branch, without changing
                    // _CurrentRound.
                    _CurrentBlast = aBlast;
                }
            }
            finally
            {
                _DataFileMgr.EndRead();
            }
            // Both project branches end here. Because the name has the project extension, the
            // cache is written into the archive, so an old single-blast file gains a
            // ProjectCache.Xml holding its one summary.
            SaveCache();
        }

        public void ImportFile(string filename, bool attach)
        {
            // Unlike ImportBlastByID, this reads the blast's whole file with ReadFile and asks the
            // user for a unique name.
            SPTBlast aBlast = new SPTBlast(attach, false, 0);
            IBlastContext oldContext = BlastContext.Context;
            try
            {
                BlastContext.Context = aBlast;
                aBlast.DataFileMgr.Filename = filename;
                aBlast.ReadFile(attach);
            }
            finally
            {
                BlastContext.Context = oldContext;
            }
            aBlast.Project = this;
            // The starting name is the blast's title or, when that is empty, Path.GetFileName of
            // the source, which keeps the extension.
            String name = (aBlast.FileHeader.Title == "" ? Path.GetFileName(filename) : aBlast.FileHeader.Title);
            bool ok = false;
            // Keeps asking until the name is unique. Cancel ends the loop, and the name that was
            // last entered is kept even if it still clashes.
            while (BlastNameExists(name) && !ok)
            {
                if (Calnoza.WinForms.InputBoxEnh.Show(string.Format(Galmevo.SPTunnels.Properties.strResources.stBlastNameExists, name),
                                     Galmevo.SPTunnels.Properties.strResources.stEnterBlastName, out name, name, true, 0) ==
                                     DialogResult.Cancel)
                {
                    ok = true;
                }
            }
            // The chosen name becomes the blast's title before the summary is built, so the
            // summary carries it.
            aBlast.FileHeader.Title = name;
            if (BlastGuidExists(aBlast.BlastHeader.Guid))
            {
                aBlast.BlastHeader.Guid = Guid.NewGuid();
            }
            BlastSummary summary = new BlastSummary(aBlast);
            _Cache.Blasts.Add(summary);

            aBlast.DataFileMgr.Filename = DataFileMgr.Filename;
            aBlast.SaveFile();
            AddProfile(summary);
            SaveCache();
        }

        public void DuplicateBlast(int n)
        {
            // Reads the blast at index n back from this project's own archive, with instance data
            // cleared, and imports it as a new entry at the end of the cache.
            ImportBlastByID(_DataFileMgr.Filename, _Cache.Blasts[n]._Guid, true);
        }

 
        protected virtual bool DataFileSave(DataFileMgr mgr, bool recovery)
        {
            // During a recovery save nothing is written unless the project has changes; a normal
            // save always writes all three streams.
            if (!IsDirty && mgr.RecoverySave) { return false; }

            // Three streams are written: the file header, the project itself through WriteXml, and
            // the UI defaults. ReadFile reads ProjectData.Xml and UIDefaults.Xml back.
            MemoryStream mstream = new MemoryStream();
            using (Calnoza.Utils.IO.XmlExtendedWriter writer = new Calnoza.Utils.IO.XmlExtendedWriter(mstream, Encoding.UTF8))
            {
                writer.WriteRoot(FileHeader);
                writer.Flush();
                mstream.Position = 0;
                mgr.UpdateStream("FileHeader.Xml", mstream);
            }

            MemoryStream mstreamP = new MemoryStream();
            using (Calnoza.Utils.IO.XmlExtendedWriter writerP = new Calnoza.Utils.IO.XmlExtendedWriter(mstreamP, Encoding.UTF8))
            {
                writerP.WriteRoot(this);
                writerP.Flush();
                mstreamP.Position = 0;
                mgr.UpdateStream("ProjectData.Xml", mstreamP);
            }
            MemoryStream mstreamU = new MemoryStream();
            using (Calnoza.Utils.IO.XmlExtendedWriter writerU = new Calnoza.Utils.IO.XmlExtendedWriter(mstreamU, Encoding.UTF8))
            {
                writerU.WriteRoot(UIDefaults);
                writerU.Flush();
                mstreamU.Position = 0;
                mgr.UpdateStream("UIDefaults.Xml", mstreamU);
            }
            // Reached only after all three streams have been handed to the manager. False is
            // returned only for a skipped recovery save.
            return true;
        }

        public void SaveFile()
        {
            // The backup copy count comes from user preferences, with 5 passed as the fallback
            // value.
            _DataFileMgr.MaxBackupCopies = Calnoza.Utils.IO.PreferenceMgr.UserData.asInteger("Recovery/MaxBackupCopies", 5);
            try
            {
                // DataFileSave runs only when BeginSaveExisting returns true. When it returns
                // false, nothing is written, but the finally block still runs.
                if (_DataFileMgr.BeginSaveExisting(false))
                {
                    DataFileSave(_DataFileMgr, false);
                }
            }
            finally
            {
                // EndSave and SaveCache run even when the save throws, so the cache stream is
                // refreshed even after a failed save.
                _DataFileMgr.EndSave(false);
                SaveCache();
            }
        }


        public SPTBlast OpenBlast(int n)
        {
            return OpenBlast(_Cache.Blasts[n]._Guid);
        }

        /// <summary>
        /// Opens a blast without making it current. The caller's blast context is restored even
        /// when the read throws.
        /// </summary>
        public SPTBlast OpenBlast(Guid guid)
        {
            IBlastContext oldContext = BlastContext.Context;
            try
            {
                SPTBlast aBlast = new SPTBlast(false, false, 0);
                BlastContext.Context = aBlast;
                aBlast.DataFileMgr.Filename = _DataFileMgr.Filename;
                aBlast.ReadFromFile(false, guid);
                aBlast.Project = this;
                SaveCache();
                // The chainage is only checked and reported. The shared transform is not switched
                // to this blast, so opening it does not change how the project is drawn.
                if (!_TunnelCoordinates.IsValidTransform(aBlast.BlastCoordinates))
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(Galmevo.SPTunnels.Properties.strResources.stInvalidChainage);
                }
                return aBlast;
            }
            finally
            {
                BlastContext.Context = oldContext;
            }
        }

        /// <summary>
        /// Returns null when the cut cannot be read, and the context is still restored in every
        /// case.
        /// </summary>
        public SPTCutOwner OpenCut(string guid)
        {
            var cut = new SPTCutOwner(null, false);
            cut.DataFileMgr.Filename = DataFileMgr.Filename;
            IBlastContext oldContext = BlastContext.Context;
            try
            {
                BlastContext.Context = cut;
                // The folder name is built from the string exactly as it is passed in.
                cut.ReadFileFromFolder(false, "Cuts/" + guid + "/");            
                // A cut is linked to the project through ProjectContext, whereas blasts are linked
                // through Project.
                cut.ProjectContext = this;
            }
            catch
            {
                return null;
            }
            finally
            {
                BlastContext.Context = oldContext;
            }
            return cut;
        }

        public SPTProfileOwner OpenProfile(string guid)
        {
            // Unlike OpenCut, the blast context is not changed while the profile reads. Any
            // exception from construction or reading gives null.
            try
            {
                var profile = new SPTProfileOwner();
                profile.DataFileMgr.Filename = DataFileMgr.Filename;
                profile.ReadFileFromFolder(false, "Profiles/" + guid + "/");
                return profile;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the first of the letters "A" to "Y" not yet used as a monitor ID, ignoring case.
        /// Returns an empty string when all 25 are taken, since the loop stops before "Z".
        /// </summary>
        public string GetNextMonitorPtID()
        {
            string result = "";
            for (int i = 0; i < 25; i++)
            {
                string candidate = Convert.ToString(Convert.ToChar(65 + i));
                bool found = false;
                foreach (SPMonitorPointClass s in VibrationMonitors())
                {
                    if (s.ID.ToUpper() == candidate)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    result = candidate;
                    break;
                }
            }
            return result;
        }

        protected override void MakeDefaultLayers()
        {
            SPLayerDefs.EnsureSPTProjectLayersPresent(LayerManager);
        }

        /// <summary>
        /// Rebuilds the blast list from the Header.xml entries in the zip. The second path segment
        /// of each entry, as in Blasts/{guid}/Header.xml, is parsed as the GUID. A malformed name
        /// or unreadable blast throws and leaves the cache partly filled.
        /// </summary>
        public void RebuildSummary()
        {
            IBlastContext oldContext = BlastContext.Context;
            try
            {
                _Cache.Blasts.Clear();
                char[] c2 = { '/' };
                using (QuateLio.Forms.frmProgressBar fp = new QuateLio.Forms.frmProgressBar())
                {
                    fp.IsProgress = true;
                    fp.CanCancel = false;
                    fp.FormCaption = Galmevo.SPTunnels.Properties.strResources.stRebuildingSummary;
                    fp.MarqueeText = Galmevo.SPTunnels.Properties.strResources.stRebuildingSummary;
                    fp.Show();

                    using (FileStream zipToOpen = new FileStream(_DataFileMgr.Filename, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                    {
                        using (ZipArchive archive = new ZipArchive(zipToOpen, ZipArchiveMode.Update))
                        {
                            int i = 0;
                            var entriesToInsert = from x in archive.Entries
                                                  where x.FullName.StartsWith("Blasts")
                                                    && x.FullName.EndsWith("Header.xml", StringComparison.OrdinalIgnoreCase)
                                                  select x;
                            // Count walks the matching entries once before the loop. With zero
                            // matches the loop never runs, so the progress division below is never
                            // reached with a zero count.
                            int count = entriesToInsert.Count();
                            foreach (var entry in entriesToInsert)
                            {
                                // For "Blasts/{guid}/Header.xml" the split gives three parts, and
                                // splat[1] is the braced GUID, which the Guid constructor accepts
                                // with its braces.
                                string[] splat = entry.FullName.Split(c2, StringSplitOptions.RemoveEmptyEntries);
                                SPTBlast aBlast = new SPTBlast(false, false, 0);
                                // Each blast is made the context while it reads, and the caller's
                                // context comes back in the finally block.
                                BlastContext.Context = aBlast;
                                aBlast.DataFileMgr.Filename = _DataFileMgr.Filename;
                                aBlast.ReadFromFile(false, new Guid(splat[1]));
                                aBlast.Project = this;

                                _Cache.Blasts.Add(new BlastSummary(aBlast));

                                i++;
                                // Integer progress: with 3 entries the bar steps 33, 66, 100.
                                fp.Progress = Convert.ToInt32(i * 100 / count);
                                // DoEvents lets the progress form repaint while the loop runs on
                                // the UI thread.
                                Application.DoEvents();
                            }
                        }
                    }
                    fp.Close();
                    // Saved only after every entry has been read, so a failure partway does not
                    // write the partial list.
                    SaveCache();
                }
            }
            finally
            {
                BlastContext.Context = oldContext;
            }
        }

        /// <summary>
        /// Refreshes each summary from its blast file and redraws its profile. Corrupt blasts are
        /// skipped and keep their old summary.
        /// </summary>
        public void ReadAllSummaryData()
        {
            IBlastContext oldContext = BlastContext.Context;
            try
            {
                foreach (BlastSummary summ in _Cache.Blasts)
                {
                    try
                    {
                        SPTBlast aBlast = new SPTBlast(false, false, 0);
                        BlastContext.Context = aBlast;
                        aBlast.DataFileMgr.Filename = _DataFileMgr.Filename;
                        aBlast.ReadFromFile(false, summ._Guid);
                        aBlast.Project = this;
                        SaveCache();
                        // The summary is refreshed from the file before the profile is drawn, so
                        // the drawing reflects the updated outline and coordinates.
                        summ.UpdateFromBlast(aBlast);
                        // AddEntity deletes the older profile with the same OwnerID, so repeated
                        // calls replace the drawing instead of stacking copies.
                        AddProfile(summ);
                    }
                    catch (Exception)
                    {
                        // if the file is corrupt
                    }
                }
            }
            finally
            {
                BlastContext.Context = oldContext;
            }
        }

        public void UpdateBlastCoordindates()
        {
            // Redraws each cached blast's profile in place from its summary. Blasts with no drawn
            // profile are skipped by UpdateProfile.
            foreach (BlastSummary blast in _Cache.Blasts)
            {
                UpdateProfile(blast);
            }
        }

        public void UpdateBlastCoordindates(SPTBlast blast)
        {
            foreach (var summary in _Cache.Blasts)
            {
                // Only the first summary with the blast's GUID is updated.
                if (summary._Guid == blast.BlastHeader.Guid)
                {
                    UpdateProfile(summary);
                    break;
                }
            }
        }

        public void UpdateBlastSummary(SPTBlast blast)
        {
            foreach (var summary in _Cache.Blasts)
            {
                if (summary._Guid == blast.BlastHeader.Guid)
                {
                    // The summary is refreshed from the blast before its profile is redrawn from
                    // it.
                    summary.UpdateFromBlast(blast);
                    UpdateProfile(summary);
                    break;
                }
            }
        }

        private BlastSummary SummaryByGuid(Guid guid)
        {
            // Linear search of the cached blasts by GUID, returning null when none matches.
            // UpdateProfile(SPTBlast) uses the cache's own BlastSummaryByGuid instead.
            foreach (var summary in _Cache.Blasts)
            {
                if (summary._Guid == guid)
                {
                    return summary;
                }
            }
            return null;
        }

        public void UpdateProfile(SPTBlast blast)
        {
            var summary = _Cache.BlastSummaryByGuid(blast.BlastHeader.Guid);
            // A blast that is not in the cache is ignored.
            if (summary == null) { return; }
            UpdateProfile(summary);
        }

        /// <summary>
        /// The profile is rebuilt from the summary outline under that blast's own transform.
        /// SaveTransform and RestoreTransform keep the current blast's transform unchanged.
        /// </summary>
        private void UpdateProfile(BlastSummary summary)
        {
            TunnelProfileObject profile = ProfileByGuid(summary._Guid);
            // Nothing happens without a drawn profile or a stored outline. Unlike MakeProfile, an
            // empty but non-null outline still clears the profile's vertices.
            if (profile == null || summary._Profile == null)
            {
                return;
            }
            profile.Layer = LayerManager.LayerByID(30);
            profile.CoordsList.Clear();
            foreach (T3DVector p in summary._Profile)
            {
                profile.CoordsList.Add(new T3DVector(p));
            }

            TunnelCoordinates.SaveTransform();
            TunnelCoordinates.GetValidTransform(summary._Coordinates);

            foreach (T3DVector p in profile.CoordsList)
            {
                TunnelCoordinates.TransformPoint(p, p);
            }
            TunnelCoordinates.RestoreTransform();

            // The tag is the formatted area text, shown with one decimal place in area units, then
            // a line break and the blast name. Here the area is measured on the transformed
            // vertices.
            profile.Tag = string.Format(Galmevo.SPTunnels.Properties.strResources.stAreaOfPolygon, UnitsMgr.DisplayStrWithUnits(Math.Abs(EVGeometricAlgor.Get2DArea(profile.CoordsList)), UnitType.Area, "f1"))
                          + Environment.NewLine + summary._Name;
        }

        public void AddProfile(BlastSummary blast)
        {
            TunnelProfileObject t = MakeProfile(blast);
            if (t != null)
            {
                // New profiles start unselected, so adding one leaves the user's selection as it
                // was.
                t.Selected = false;
                AddEntity(t);
            }
        }

        /// <summary>
        /// Returns null for a blast with no stored outline, so no profile is drawn for it. The area
        /// in the tag is taken from the untransformed outline, which is in the blast's local
        /// coordinates.
        /// </summary>
        private TunnelProfileObject MakeProfile(BlastSummary blast)
        {
            if (blast._Profile == null || blast._Profile.Count == 0)
            {
                return null;
            }
            TunnelProfileObject profile = new TunnelProfileObject();
            profile.Layer = LayerManager.LayerByID(30);
            foreach (T3DVector p in blast._Profile)
            {
                profile.CoordsList.Add(new T3DVector(p));
            }

            TunnelCoordinates.SaveTransform();
            // The chainage warning appears on each call. Reading a project whose blasts have
            // invalid chainages can therefore show one message per blast.
            if (!TunnelCoordinates.IsValidTransform(blast._Coordinates))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Galmevo.SPTunnels.Properties.strResources.stInvalidChainage);
            }
            TunnelCoordinates.GetValidTransform(blast._Coordinates);

            foreach (T3DVector p in profile.CoordsList)
            {
                TunnelCoordinates.TransformPoint(p, p);
            }
            TunnelCoordinates.RestoreTransform();

            // OwnerID links the drawing to the blast GUID. ProfileByGuid, DeleteBlast and
            // UpdateProfile find it through this value.
            profile.OwnerID = blast._Guid;
            profile.Tag = string.Format(Galmevo.SPTunnels.Properties.strResources.stAreaOfPolygon, UnitsMgr.DisplayStrWithUnits(Math.Abs(EVGeometricAlgor.Get2DArea(blast._Profile)), UnitType.Area, "f1"))
                          + Environment.NewLine + blast._Name;
            return profile;
        }

        /// <summary>
        /// Clears layers 46, 47 and 48, then redraws old-format scan sections there as polygons:
        /// designed sections on 46, as-drilled on 47 and blasted on 48. The current blast's
        /// transform is restored in the finally block.
        /// </summary>
        [Obsolete] private void UpdateTunnelScans(SPTBlast blast)
        {
            LayerManager.LayerByID(47).DeleteEntities(false);
            LayerManager.LayerByID(48).DeleteEntities(false);
            LayerManager.LayerByID(46).DeleteEntities(false);
            try
            {
                _DataFileMgr.BeginUpdate();
                // The polygons are added inside a transaction named "ignore", which is aborted at
                // the end rather than committed.
                UndoManager.BeginTransaction("ignore");
                foreach (BlastSummary summary in _Cache.Blasts)
                {
                    _TunnelCoordinates.GetValidTransform(summary._Coordinates);
                    SPTTunnelScan scan;
                    if (blast != null && summary._Guid == blast.BlastHeader.Guid)
                    {
                        scan = _CurrentBlast.TunnelScan;
                    }
                    else
                    {
                        scan = ReadTunnelScan(summary._Guid);
                    }
                    if (scan == null)
                    {
                        scan = CreateTunnelScanEntry(summary._Guid);
                    }
                    foreach (SPTTunnelScanProfile p in scan.DesignedSections)
                    {
                        MakeProfileFromScan(p, LayerManager.LayerByID(46));
                    }
                    foreach (SPTTunnelScanProfile p in scan.AsDrilledSections)
                    {
                        MakeProfileFromScan(p, LayerManager.LayerByID(47));
                    }
                    foreach (SPTTunnelScanProfile p in scan.BlastedSections)
                    {
                        MakeProfileFromScan(p, LayerManager.LayerByID(48));
                    }
                }
                UndoManager.AbortTransaction();
            }
            finally
            {
                _DataFileMgr.EndUpdate();
                if (_CurrentBlast != null) { _TunnelCoordinates.GetValidTransform(_CurrentBlast.BlastCoordinates); }
            }
        }

        [Obsolete]
        private List<SPTTunnelScanProfile> GetTunnelScans(SPTBlast blast)
        {
            // Gathers copies of every designed, as-drilled and blasted section for all cached
            // blasts into one flat list. A per-blast scan file is created where none exists.
            List<SPTTunnelScanProfile> result = new List<SPTTunnelScanProfile>();
            try
            {
                _DataFileMgr.BeginUpdate();
                foreach (BlastSummary summary in _Cache.Blasts)
                {
                    SPTTunnelScan scan;
                    if (blast != null && summary._Guid == blast.BlastHeader.Guid)
                    {
                        scan = _CurrentBlast.TunnelScan;
                    }
                    else
                    {
                        scan = ReadTunnelScan(summary._Guid);
                    }
                    if (scan == null)
                    {
                        scan = CreateTunnelScanEntry(summary._Guid);
                    }
                    foreach (SPTTunnelScanProfile p in scan.DesignedSections)
                    {
                        result.Add(new SPTTunnelScanProfile(p));
                    }
                    foreach (SPTTunnelScanProfile p in scan.AsDrilledSections)
                    {
                        result.Add(new SPTTunnelScanProfile(p));
                    }
                    foreach (SPTTunnelScanProfile p in scan.BlastedSections)
                    {
                        result.Add(new SPTTunnelScanProfile(p));
                    }
                }
            }
            finally
            {
                _DataFileMgr.EndUpdate();
            }
            return result;
        }

        [Obsolete]
        private void MakeProfileFromScan(SPTTunnelScanProfile p, ILayer layer)
        {
            // Each section becomes a closed polygon on the given layer, with the section's points
            // as its vertices.
            PolylineClass pf = new PolylineClass(PolylineClassType.Polygon);
            pf.Layer = layer;
            pf.CoordsList.AddRange(p.Profile);
            AddEntity(pf);
        }

        [Obsolete]
        private SPTTunnelScan ReadTunnelScan(Guid guid)
        {
            // Reads Blasts\{guid}\TunnelScanProfiles.xml using the braced GUID form. A missing
            // stream gives null.
            string filename = string.Format("Blasts\\{0}\\TunnelScanProfiles.xml", guid.ToString("B"));
            using (MemoryStream stmWorking = _DataFileMgr.GetStream(filename))
            {
                if (stmWorking == null) { return null; }
                
                SPTTunnelScan scan = new SPTTunnelScan();

                Calnoza.Utils.IO.XmlExtendedReader reader = new Calnoza.Utils.IO.XmlExtendedReader(stmWorking);
                reader.AddDefaultClasses(StaticCheckAssemblyForLoad);
                reader.ReadRoot(scan);
                reader.Close();
                stmWorking.Close();
                return scan;
            }
        }

        [Obsolete]
        private SPTTunnelScan CreateTunnelScanEntry(Guid guid)
        {
            // Builds the scan from the blast's existing data and writes it into the blast's folder
            // as TunnelScanProfiles.Xml.
            SPTTunnelScan scan = SPTBlast.ReadTunnelScanFromExisting(_DataFileMgr, guid);
            using (MemoryStream stmWorking = new MemoryStream())
            {
                using (Calnoza.Utils.IO.XmlExtendedWriter scanWriter = new Calnoza.Utils.IO.XmlExtendedWriter(stmWorking, Encoding.UTF8))
                {
                    scanWriter.WriteRoot(scan);
                    scanWriter.Flush();
                    stmWorking.Position = 0;
                    string dirName = "Blasts\\" + guid.ToString("B") + "\\";
                    DataFileMgr.UpdateStream(dirName + "TunnelScanProfiles.Xml", stmWorking);
                }
            }

            return scan;
        }

        public void UpdateHoleTracks()
        {
            // With no current blast, this only clears the hole track layers.
            UpdateHoleTracks(_CurrentBlast);
        }

        public void UpdateHoleTracks(int n)
        {
            if (n == -1)
            {
                // The cast selects the SPTBlast overload, which clears the layers and draws
                // nothing for null.
                UpdateHoleTracks((SPTBlast)null);
                return;
            }
            // The in-memory current blast is used when it matches, so its unsaved edits are shown.
            // Any other index loads the blast from the archive.
            if (_CurrentBlast != null && _Cache.Blasts[n]._Guid == _CurrentBlast.BlastHeader.Guid)
            {
                UpdateHoleTracks(_CurrentBlast);
            }
            else
            {
                UpdateHoleTracks(_Cache.Blasts[n]._Guid);
            }
        }

        public void UpdateHoleTracks(Guid guid)
        {
            IBlastContext oldContext = BlastContext.Context;
            try
            {
                // The blast is read into a temporary instance under its own context. After
                // drawing, the shared transform stays on this blast, while the context returns to
                // the caller's.
                SPTBlast aBlast = new SPTBlast(false, false, 0);
                BlastContext.Context = aBlast;
                aBlast.DataFileMgr.Filename = this.DataFileMgr.Filename;
                aBlast.ReadFromFile(false, guid);
                aBlast.Project = this;
                SaveCache();

                _TunnelCoordinates.GetValidTransform(aBlast.BlastCoordinates);
                UpdateHoleTracks(aBlast);
            }
            finally
            {
                BlastContext.Context = oldContext;
            }
        }

        /// <summary>
        /// The hole track layers 3 and 41 are cleared before drawing, so only one blast's tracks
        /// are shown at a time. With a null blast the layers are just cleared.
        /// </summary>
        public void UpdateHoleTracks(SPTBlast blast)
        {
            LayerManager.LayerByID(3).DeleteEntities(false);
            LayerManager.LayerByID(41).DeleteEntities(false);

            if (blast == null) { return; }

            TunnelCoordinates.GetValidTransform(blast.BlastCoordinates);

            // Only SPTHole nodes give tracks. Each line runs from Coords to ToePt, both mapped
            // through the transform set above.
            foreach (var hole in blast.Nodes.OfType<SPTHole>())
            {
                SimpleLineClass line = new SimpleLineClass();
                line.Layer = LayerManager.LayerByID(3);
                // TransformPoint writes its result into the second argument, so the line's own
                // start and end vectors receive the transformed positions.
                _TunnelCoordinates.TransformPoint(hole.Coords, line.StartCoords);
                _TunnelCoordinates.TransformPoint(hole.ToePt, line.EndCoords);
                AddEntity(line);

                // A hole with as-drilled data gets a second line on layer 41; free-standing
                // as-drilled holes are added below on the same layer.
                if (hole.AsDrilled != null)
                {
                    line = new SimpleLineClass();
                    line.Layer = LayerManager.LayerByID(41);
                    _TunnelCoordinates.TransformPoint(hole.AsDrilledCoords, line.StartCoords);
                    _TunnelCoordinates.TransformPoint(hole.AsDrilledToePt, line.EndCoords);
                    AddEntity(line);
                }
            }

            // Entries of blast.AsDrilled are drawn from their Coords and ToePt. GetHoleTracks
            // instead uses their as-drilled points and skips entries without as-drilled data.
            foreach (var sad in blast.AsDrilled)
            {
                SimpleLineClass line = new SimpleLineClass();
                line.Layer = LayerManager.LayerByID(41);
                _TunnelCoordinates.TransformPoint(sad.Coords, line.StartCoords);
                _TunnelCoordinates.TransformPoint(sad.ToePt, line.EndCoords);
                AddEntity(line);
            }
        }

        public TunnelProfileObject ProfileByGuid(Guid guid)
        {
            // Returns the first profile whose OwnerID equals the GUID, or null when there is none.
            // AddEntity keeps at most one profile per owner.
            return _Profiles.FirstOrDefault(p => p.OwnerID == guid);
        }

        /// <summary>
        /// Also returns null when n is at or past the profile count. Blasts without an outline have
        /// no profile, so a valid blast index can still be rejected here.
        /// </summary>
        public TunnelProfileObject ProfileByBlastIndex(int n)
        {
            if (n < 0 || n >= _Profiles.Count || n >= _Cache.Blasts.Count) { return null; }
            Guid guid = _Cache.Blasts[n]._Guid;
            foreach (var profile in _Profiles)
            {
                if (profile.OwnerID == guid) { return profile; }
            }
            return null;
        }

        public void AddScan(SPTTunnelScan scan)
        {
            if (scan == null)
            {
                return;
            }
            // Each blast has at most one scan entity; a scan for a blast that already has one is
            // ignored.
            if (GetScan(scan.BlastGuid) == null)
            {
                // Scan entities are placed on layer 49. IsDirty is set only when one is actually
                // added.
                SPTTunnelScanEntity scanEntity = new SPTTunnelScanEntity(scan, LayerManager.LayerByID(49));
                AddEntity(scanEntity);
                IsDirty = true;
            }
        }

        public SPTTunnelScanEntity GetScan(SPTBlast blast)
        {
            return GetScan(blast.BlastHeader.Guid);
        }

        public SPTTunnelScanEntity GetScan(Guid guid)
        {
            // Linear search by the scan's blast GUID, returning null when no scan belongs to that
            // blast.
            foreach (var e in _TunnelScans)
            {
                if (e.Scan.BlastGuid.Equals(guid))
                {
                    return e;
                }
            }
            return null;
        }

        public void SetExclusions(List<string> items)
        {
            // The existing list object is kept and refilled, so anyone holding ExclusionList sees
            // the new items.
            _ExclusionList.Clear();
            items.ForEach(x => _ExclusionList.Add(x));
        }


        #region Implementation of XMLReadable

        public override void ReadXml(XmlReader reader)
        {
            // The reads below use the same names, in the same order, as WriteXml writes them.
            var xmlReader = reader as Calnoza.Utils.IO.XmlExtendedReader;

            base.ReadXml(reader);
            // The file header is read before anything else of the project's own data, so the
            // version check below runs before further parts are loaded.
            _FileHeader = (FileHeader)xmlReader.ReadObjectValue("FileHeader");

            // A file whose major.minor is newer than the running application is refused by
            // throwing, e.g. a file at 18.2 opened by 18.1 fails while 18.1.9 opened by 18.1.0
            // loads. A missing or unparsable version skips the check.
            if(System.Version.TryParse(FileHeader?.ApplicationVersion, out var fileVersion))
            {
                // Builds whose product version starts with "16.7." skip the version check entirely
                // and can open files of any version.
                if(!Application.ProductVersion.StartsWith("16.7."))
                {
                    var versionOfCurrentApp = new System.Version(Application.ProductVersion);
                    if (fileVersion.Major > versionOfCurrentApp.Major || (fileVersion.Major == versionOfCurrentApp.Major && fileVersion.Minor > versionOfCurrentApp.Minor))
                    {
                        throw new Galmevo.SPCommon.FileSavedByAMoreRecentVersionException(fileVersion);
                    }
                }
            }

            _ProjectHeader = (SPTProjectHeader)xmlReader.ReadObjectValue("ProjectHeader");
            List<BlastSummary> tmpBlasts = new List<BlastSummary>();
            xmlReader.ReadList("Blasts", tmpBlasts);
            // A file without tunnel coordinates gets a fresh default instance rather than null.
            _TunnelCoordinates = (SPTTunnelCoordinates)xmlReader.ReadObjectValue("TunnelCoordinates");
            if (_TunnelCoordinates == null)
            {
                _TunnelCoordinates = new SPTTunnelCoordinates();
            }
            xmlReader.ReadList("RoundTypes", _RoundTypes);
            _TunnelLineEntity.CoordsList.Clear();
            // The drawn tunnel line is rebuilt from the project line just read.
            _TunnelLineEntity.CoordsList.AddRange(_TunnelCoordinates.ProjectLine);
            // The tunnel line is added only when layer 43 is still empty, so reading into a
            // project that already holds the line does not add it twice.
            if (LayerManager.LayerByID(43).Count == 0)
            {
                _TunnelLineEntity.Layer = LayerManager.LayerByID(43);
                AddEntity(_TunnelLineEntity);
            }
            
            List<SPTCutSummary> tmpCuts = new List<SPTCutSummary>();
            xmlReader.ReadList("Cuts", tmpCuts);

            List<SPTProfileSummary> tmpProfiles = new List<SPTProfileSummary>();
            xmlReader.ReadList("ProfileCache", tmpProfiles);

            // Older files keep the summaries inside ProjectData.Xml; CreateFromLegacy merges them
            // into the cache, and newer files supply empty lists because WriteXml always writes
            // them empty.
            _Cache.CreateFromLegacy(tmpBlasts, tmpCuts, tmpProfiles);

            _ProjectVisibilityMgr = (SPTProjectVisibility)xmlReader.ReadObjectValue("ProjectVisibilityMgr");
            if (_ProjectVisibilityMgr == null)
            {
                _ProjectVisibilityMgr = new SPTProjectVisibility();
            }

            // Scans are read straight into their store rather than through AddEntity, so no
            // add-delete invalidation is raised for them here.
            xmlReader.ReadList("Scans", _TunnelScans);
            // Layers 46, 47 and 48 hold polygons built from old-format tunnel scans; they are
            // cleared on every read so that scan polygons are never duplicated.
            LayerManager.LayerByID(47).DeleteEntities(false);
            LayerManager.LayerByID(48).DeleteEntities(false);
            LayerManager.LayerByID(46).DeleteEntities(false);

            _CosmosSettings = (BlastCosmosSettings)xmlReader.ReadObjectValue("CosmosSettings");
            _CountryCode = xmlReader.ReadString("CountryCode");
            _UseCountryResources = xmlReader.ReadBool("UseCountryResources", true);

            _ExclusionList.Clear();
            // The exclusion list is cleared before reading, so the file's list replaces the
            // current one and is not merged into it.
            xmlReader.ReadList("ExcludedProducts", (IList)_ExclusionList);
        }

        public override void WriteXml(XmlWriter writer)
        {
            var xmlWriter = writer as Calnoza.Utils.IO.XmlExtendedWriter;

            // The base class writes its data before the project's own values, matching ReadXml,
            // which also reads the base first.
            base.WriteXml(writer);
            xmlWriter.WriteValue("FileHeader", _FileHeader);
            xmlWriter.WriteValue("ProjectHeader", _ProjectHeader);
            // Summary lists are written empty on purpose: blast, cut and profile summaries live in
            // ProjectCache.Xml, and ReadXml only feeds these lists to CreateFromLegacy for files
            // that still carry them here.
            xmlWriter.WriteList("Blasts", new List<BlastSummary>());
            xmlWriter.WriteValue("TunnelCoordinates", _TunnelCoordinates);
            xmlWriter.WriteList("RoundTypes", _RoundTypes);
            xmlWriter.WriteList("Cuts", new List<SPTCutSummary>());
            xmlWriter.WriteList("ProfileCache", new List<SPTProfileSummary>());
            xmlWriter.WriteValue("ProjectVisibilityMgr", _ProjectVisibilityMgr);
            xmlWriter.WriteList("Scans", _TunnelScans);
            xmlWriter.WriteValue("CosmosSettings", _CosmosSettings);
            xmlWriter.WriteValue("CountryCode", _CountryCode);
            xmlWriter.WriteValue("UseCountryResources", _UseCountryResources);
            xmlWriter.WriteList("ExcludedProducts", _ExclusionList);
        }

        #endregion

        /// <summary>
        /// Public static fields that the constructor reads when it seeds round types. Changing them
        /// changes the preference path used by projects created afterwards.
        /// </summary>
        public static string PREF_NODE_NAME = "Project";
        public static string PREF_RoundType = "RoundTypes";

        #region IModuleAppSettings

        public static string OPTION_PAGE_PROJECT_HEADER = "ProjectHeader";

        public Calnoza.WinForms.IModuleAppSettingsPage CreateSettingsPage(string name)
        {
            // Page names other than these two return null.
            if (name == OPTION_PAGE_PROJECT_HEADER)
            {
                return new ucProjectHeader();
            }
            if (name == SPTDesignSettings.OPTION_PAGE_ROUND_TYPES)
            {
                return new ucProjectRoundTypes();
            }
            return null;
        }

        public Calnoza.WinForms.ModuleAppSettingsItem[] GetSettingPageNames()
        {
            // Two pages are offered, both bound to this project. Their names are the two that
            // CreateSettingsPage accepts.
            Calnoza.WinForms.ModuleAppSettingsItem[] items = new Calnoza.WinForms.ModuleAppSettingsItem[2];

            // ModuleAppSettingsItem is indexed in place, so it must be a struct for these
            // assignments to work on a fresh array.
            items[0].PageName = OPTION_PAGE_PROJECT_HEADER;
            items[0].DataContainer = this;

            items[1].PageName = SPTDesignSettings.OPTION_PAGE_ROUND_TYPES;
            items[1].DataContainer = this;

            return items;
        }

        #endregion

        /// <summary>
        /// Set by ReadFile: Imported for non-project files, OldFormat when SPTunData.xml is
        /// present, and NewFormat otherwise.
        /// </summary>
        public enum FileFormatType { Unknown, Imported, OldFormat, NewFormat }

        public enum SectionVisibility { ProfileSection, DesignSection, AsDrilledSection, BlastedSection, ShotcreteSection }

        #region Project Context methods

        #region Project

        public void ClipPolylinesToPolygon(T3DTransform transform)
        {
            PolylineClass polygon = null;
            int count = 0;
            // Every selected polygon is counted, so selecting two polygons is refused.
            foreach (BaseEntity entity in Selected())
            {
                if ((entity is PolylineClass) && ((entity as PolylineClass).PolylineType == PolylineClassType.Polygon))
                {
                    polygon = entity as PolylineClass;
                    count++;
                }
            }
            // Exactly one selected polygon is required; it also counts among the polylines clipped
            // below.
            if (polygon == null || count > 1)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Galmevo.SPTunnels.Properties.strResources.stSelectOnePolygon);
                return;
            }

            List<T3DVector> aPolygon = new List<T3DVector>();
            // The polygon is projected into the view plane with no offset and a scale of 1, so the
            // 2D inside tests match what the user sees.
            T3DOrthoViewTrans aTrans = new T3DOrthoViewTrans(transform);
            aTrans.Centre.AssignValues(0, 0, 0);
            aTrans.ScaleFactor = 1;
            foreach (T3DVector p in polygon.CoordsList)
            {
                aPolygon.Add(aTrans.Transform(p));
            }

            // Every selected polyline is gathered, whatever its type. The switch below acts only
            // on Points and Polyline, so polygons, the clipping one included, pass through it
            // unchanged.
            List<PolylineClass> polylines = new List<PolylineClass>();
            foreach (BaseEntity entity in Selected())
            {
                if (entity is PolylineClass)
                {
                    polylines.Add(entity as PolylineClass);
                }
            }
            if (polylines.Count == 0) { return; }

            UndoManager.BeginTransaction(Galmevo.SPTunnels.Properties.strResources.stUndoClipPolylines);
            foreach (PolylineClass p in polylines)
            {
                switch (p.PolylineType)
                {
                    case PolylineClassType.Points:
                        // point
                        List<T3DVector> points = Calnoza.Utils.CalnozaUtils.DeepCloneList<T3DVector>(p.CoordsList);
                        // Points outside the projected polygon are removed from the copy, with
                        // 1e-06 as the inside tolerance. The entity is deleted when no points
                        // remain; otherwise its coordinates are replaced by the kept points.
                        EVGeometricAlgor.ClipPointsToPolygon(aPolygon, points, aTrans, 1e-06);
                        if (points.Count == 0)
                        {
                            UndoManager.MarkForDeleteUndo(p);
                            p.Delete(false, false);
                        }
                        else
                        {
                            UndoManager.MarkForEditUndo(p);
                            p.CoordsList = Calnoza.Utils.CalnozaUtils.DeepCloneList<T3DVector>(points);
                            if (p.CoordsList.Count == 1)
                            {
                                p.PolylineType = PolylineClassType.Points;
                            }
                            p.InvalidateDisplay();
                        }
                        break;
                    // Polylines are split into their inside runs by ClipPolyLineToPolygon, which
                    // also deletes the original.
                    case PolylineClassType.Polyline:
                        // polyline
                        ClipPolyLineToPolygon(p, aPolygon, aTrans, 1e-06);
                        break;
                }
            }
            // All deletions, edits and added pieces fall into one undo transaction, which is
            // committed even when nothing changed.
            UndoManager.CommitTransaction();
            RefreshViews();
        }

        /// <summary>
        /// Walks the segments and switches between inside and outside at each crossing. Each inside
        /// run becomes its own new polyline, and the original is deleted. Crossings closer than
        /// 1e-3 to the last kept point are dropped, so that a crossing at a vertex does not toggle
        /// twice.
        /// </summary>
        protected void ClipPolyLineToPolygon(PolylineClass aPolyLine, List<T3DVector> aPolygon, T3DBaseViewTrans Trans, double eps)
        {
            if (aPolyLine.Count < 2) { return; }
            List<EVGeometricAlgor.T4DVector> crossings = new List<EVGeometricAlgor.T4DVector>();
            PolylineClass aNewPolyline = new PolylineClass(PolylineClassType.Polyline);
            T3DVector u1 = new T3DVector();
            T3DVector u2 = new T3DVector();
            T3DVector t1 = new T3DVector();
            Trans.Transform(aPolyLine.CoordsList[0], u1);
            // The first point alone decides whether the output starts inside; after that every
            // crossing flips the state.
            bool firstIn = EVGeometricAlgor.Is2DPtInside(aPolygon, u1, eps);
            if (firstIn)
            {
                aNewPolyline.CoordsList.Add((T3DVector)aPolyLine.CoordsList[0].Clone());
            }
            // Worked case: A is outside, B inside and C outside. Segment AB gives crossing X1,
            // which starts a run, and B is appended because the state is now inside. Segment BC
            // gives X2, which closes the run [X1, B, X2] as a new polyline and flips the state to
            // outside. Nothing is left at the end, and the original A-B-C is deleted.
            for (int i = 0; i < aPolyLine.Count - 1; i++)
            {
                Trans.Transform(aPolyLine.CoordsList[i], u1);
                Trans.Transform(aPolyLine.CoordsList[i + 1], u2);
                EVGeometricAlgor.CountIntersectionsLineToPolygon(u1, u2, aPolygon, crossings, 1e-06);
                for (int j = 0; j < crossings.Count; j++)
                {
                    // Each crossing is mapped back from the view plane to 3D before it is compared
                    // and stored.
                    Trans.Invert(crossings[j], t1);
                    T3DVector last = null;
                    if (aNewPolyline.CoordsList.Count > 0)
                    {
                        last = aNewPolyline.CoordsList[aNewPolyline.CoordsList.Count - 1];
                    }
                    if (last == null || EVGeometricAlgor.Distance3D(last, t1) >= 1e-3)
                    {
                        aNewPolyline.CoordsList.Add(new T3DVector(t1));
                        if (firstIn)
                        {
                            aNewPolyline.Layer = aPolyLine.Layer;
                            AddEntity(aNewPolyline);
                            UndoManager.MarkForAddUndo(aNewPolyline);
                            aNewPolyline.InvalidateDisplay();
                            aNewPolyline = new PolylineClass(PolylineClassType.Polyline);
                        }
                        firstIn = !firstIn;
                    }
                }
                if (firstIn)
                {
                    aNewPolyline.CoordsList.Add(new T3DVector(aPolyLine.CoordsList[i + 1]));
                }
            }
            if (aNewPolyline.Count != 0)
            {
                aNewPolyline.Layer = aPolyLine.Layer;
                AddEntity(aNewPolyline);
                UndoManager.MarkForAddUndo(aNewPolyline);
                aNewPolyline.InvalidateDisplay();
            }
            aPolyLine.Delete(true, false);
        }

        /// <summary>
        /// Horizontal mode gives each new point the height of the nearest old vertex in plan.
        /// Otherwise heights come from the least-squares plane fitted to the old polygon, Z = A +
        /// B·X + C·Y.
        /// </summary>
        private void ExpandPolygon_FixElevations(List<T3DVector> oldPolygon, List<T3DVector> points, bool isHorizontal)
        {
            int i; double dist; T3DVector minPoint; int j;
            if (isHorizontal)
            {
                // The nearest old vertex in plan supplies the height, and the first vertex found
                // wins a tie.
                for (i = 0; i < points.Count; i++)
                {
                    dist = EVGeometricAlgor.Distance2D(points[i], oldPolygon[0]);
                    minPoint = oldPolygon[0];
                    for (j = 1; j < oldPolygon.Count; j++)
                    {
                        if (EVGeometricAlgor.Distance2D(points[i], oldPolygon[j]) < dist)
                        {
                            dist = EVGeometricAlgor.Distance2D(points[i], oldPolygon[j]);
                            minPoint = oldPolygon[j];
                        }
                    }
                    points[i].Z = minPoint.Z;
                }
            }
            else
            {
                double A, B, C;
                EVGeometricAlgor.CalcLeastSquaresPlane(oldPolygon, out A, out B, out C);
                for (i = 0; i < points.Count; i++)
                {
                    // Worked case: with A = 100, B = 0.1 and C = 0, a new point at X = 20 gets Z =
                    // 100 + 0.1·20 = 102.
                    points[i].Z = A + B * points[i].X + C * points[i].Y;
                }
            }
        }

        public void ExpandPolygon(double distance, int expansionType, bool keepOriginal)
        {
            PolylineClass polygon = null;
            PolylineClass newPolygon;

            // The first selected polygon is used, and any others are ignored.
            foreach (BaseEntity entity in Selected())
            {
                if ((entity is PolylineClass) && ((entity as PolylineClass).PolylineType == PolylineClassType.Polygon))
                {
                    polygon = entity as PolylineClass; break;
                }
            }
            if (polygon == null)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Galmevo.SPTunnels.Properties.strResources.stSelectOnePolygon1);
                return;
            }

            UndoManager.BeginTransaction(Galmevo.SPTunnels.Properties.strResources.stUndoExpandPolygon);
            // With keepOriginal, a clone is added and the clone is offset. Otherwise the selected
            // polygon itself is edited under an edit undo mark.
            if (keepOriginal)
            {
                newPolygon = (PolylineClass)polygon.Clone();
                AddEntity(newPolygon);
                UndoManager.MarkForAddUndo(newPolygon);
            }
            else
            {
                newPolygon = polygon;
                UndoManager.MarkForEditUndo(newPolygon);
            }

            List<T3DVector> points = new List<T3DVector>();
            // The distance is negated before the offset is taken.
            EVGeometricAlgor.FindPolygonByOffset(newPolygon.CoordsList, points, -distance);
            // An offset that leaves fewer than 3 points removes any added copy, ends the undo
            // transaction and returns here.
            if (points.Count < 3)
            {
                if (keepOriginal) { newPolygon.Delete(false, false); }
                UndoManager.AbortTransaction();
                return;
            }

            // An expansionType of 0 takes heights from the nearest vertex, and any other value
            // uses the fitted plane. CoordsList still holds the old vertices at this point, so
            // they serve as the source.
            ExpandPolygon_FixElevations(newPolygon.CoordsList, points, expansionType == 0);

            newPolygon.CoordsList.Clear();
            foreach (T3DVector t in points)
            {
                newPolygon.CoordsList.Add(t);
            }

            newPolygon.InvalidateDisplay();
            UndoManager.CommitTransaction();
            RefreshViews();
            IsDirty = true;
        }


        public void MoveCopyEntities(T3DVector offset, bool keepOriginals)
        {
            UndoManager.BeginTransaction(Galmevo.SPTunnels.Properties.strResources.stMoveCopyEntities);
            BaseEntity result;

            List<BaseEntity> selected = new List<BaseEntity>();
            // The selection is copied first, because adding clones changes the entity store while
            // it would be enumerated.
            foreach (var s in Selected()) { selected.Add(s); }
            foreach (BaseEntity entity in selected)
            {
                if (keepOriginals)
                {
                    // With keepOriginals the clone stays in place and the original is moved, so
                    // the copy marks where the entity was.
                    result = (BaseEntity)entity.Clone();
                    AddEntity(result);
                    UndoManager.MarkForAddUndo(result);
                    result.Selected = false;
                    result.InvalidateDisplay();
                }
                UndoManager.MarkForEditUndo(entity);
                // The original is moved in both modes.
                entity.Move(offset, -1);
                entity.InvalidateDisplay();
            }
            UndoManager.CommitTransaction();
            RefreshViews();
            IsDirty = true;
        }

        public void ConvertToPoints(bool deleteOld)
        {
            if (SelectionCount == 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Galmevo.SPTunnels.Properties.strResources.stNoneSelected);
                return;
            }

            List<BaseEntity> newEntities = new List<BaseEntity>();
            UndoManager.BeginTransaction(Galmevo.SPTunnels.Properties.strResources.stUngroupEntities);
            List<BaseEntity> toProcess = new List<BaseEntity>();
            List<BaseEntity> selected = new List<BaseEntity>();
            foreach (var e in Selected()) { selected.Add(e); }
            foreach (BaseEntity entity in selected)
            {
                // ICoordinate is tested before ICoordinateList, so an entity that exposes both
                // yields a single point from Coords. Worked case: one point plus a 4-vertex
                // polygon gives 5 new points, each on its source layer.
                if (entity is ICoordinate)
                {
                    toProcess.Add(entity);
                    PointClass p = new PointClass();
                    p.Layer = entity.Layer;
                    p.Coords.AssignData((entity as ICoordinate).Coords);
                    AddEntity(p);
                    p.InvalidateDisplay();
                    newEntities.Add(p);
                    UndoManager.MarkForAddUndo(p);
                }
                else if (entity is ICoordinateList)
                {
                    toProcess.Add(entity);
                    foreach (T3DVector point in (entity as ICoordinateList).CoordsList)
                    {
                        PointClass p = new PointClass();
                        p.Layer = entity.Layer;
                        p.Coords.AssignData(point);
                        AddEntity(p);
                        p.InvalidateDisplay();
                        newEntities.Add(p);
                        UndoManager.MarkForAddUndo(p);
                    }
                }
            }
            // Delete acts on the selection here, so the selection is cleared and only the
            // originals are reselected before it, and then cleared again.
            SelectNone();
            if (deleteOld && toProcess.Count > 0)
            {
                foreach (BaseEntity entity in toProcess) { entity.Selected = true; }
                Delete(true);
            }
            SelectNone();
            // The transaction is committed only when points were made. Otherwise it is aborted.
            if (newEntities.Count > 0)
            {
                UndoManager.CommitTransaction();
                foreach (BaseEntity entity in newEntities) { entity.Selected = true; }
            }
            else
            {
                UndoManager.AbortTransaction();
            }
        }

        public void GroupPoints(bool deleteOld)
        {
            if (SelectionCount == 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Galmevo.SPTunnels.Properties.strResources.stNoneSelected);
                return;
            }

            UndoManager.BeginTransaction(Galmevo.SPTunnels.Properties.strResources.stGroupEntities);
            bool found = false;
            List<BaseEntity> toProcess = new List<BaseEntity>();
            PolylineClass pline = new PolylineClass(PolylineClassType.Points);

            bool first = true;
            // The new point list takes the layer of the first selected entity, even one that holds
            // no coordinates. Here ICoordinateList is tested first, the reverse of the order in
            // ConvertToPoints.
            foreach (BaseEntity entity in Selected())
            {
                if (first)
                {
                    pline.Layer = entity.Layer;
                    first = false;
                }
                if (entity is ICoordinateList)
                {
                    toProcess.Add(entity);
                    foreach (T3DVector point in (entity as ICoordinateList).CoordsList)
                    {
                        T3DVector p = new T3DVector(point);
                        pline.CoordsList.Add(p);
                        found = true;
                    }
                    continue;
                }
                if (entity is ICoordinate)
                {
                    toProcess.Add(entity);
                    T3DVector p = new T3DVector((entity as ICoordinate).Coords);
                    pline.CoordsList.Add(p);
                    found = true;
                }
            }
            SelectNone();
            if (deleteOld && toProcess.Count > 0)
            {
                foreach (BaseEntity entity in toProcess) { entity.Selected = true; }
                Delete(true);
            }
            SelectNone();
            // The point list is added, selected and committed only when at least one coordinate
            // was gathered. RefreshViews runs either way.
            if (found)
            {
                AddEntity(pline);
                pline.InvalidateDisplay();
                pline.Selected = true;
                UndoManager.MarkForAddUndo(pline);
                UndoManager.CommitTransaction();
            }
            else
            {
                UndoManager.AbortTransaction();
            }
            RefreshViews();
        }

        /// <summary>
        /// Joins the selected lines into one. All loose points become one point list. Each
        /// remaining piece is chained on at whichever of its ends lies nearest to the start or end
        /// of the chain, and reversed when needed so that the nearest ends meet.
        /// </summary>
        public void FormPolyline(Galmevo.EVLibrary.PolylineClassType lineType, bool deleteOld)
        {
            List<BaseEntity> allPoints = new List<BaseEntity>();
            List<BaseEntity> listPoints = new List<BaseEntity>();
            foreach (BaseEntity entity in Selected())
            {
                if (entity is ICoordinateList)
                {
                    allPoints.Add(entity);
                }
                else if (entity is ICoordinate)
                {
                    listPoints.Add(entity);
                }
            }


            // Loose points are merged into one unattached Points polyline, which then joins the
            // other pieces to be chained.
            PolylineClass singlesList = null;
            if (listPoints.Count > 0)
            {
                singlesList = new PolylineClass(PolylineClassType.Points);

                foreach (BaseEntity entity in listPoints)
                {
                    singlesList.CoordsList.Add(new T3DVector((entity as ICoordinate).Coords));
                }
                allPoints.Add(singlesList);
            }

            if (allPoints.Count == 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Galmevo.SPTunnels.Properties.strResources.stNoneSelected);
                return;
            }

            UndoManager.BeginTransaction(Galmevo.SPTunnels.Properties.strResources.stGroupEntities);

            // Loose points are deleted up front. Line pieces are deleted one by one as they are
            // chained.
            if (deleteOld)
            {
                foreach (BaseEntity entity in listPoints)
                {
                    entity.Delete(true, false);
                }
            }

            PolylineClass newPolyline = new PolylineClass(lineType);
            // The layer comes from the last collected piece, falling back to the default layer
            // when that piece has none.
            newPolyline.Layer = allPoints[allPoints.Count - 1].Layer;
            if (newPolyline.Layer == null) { newPolyline.Layer = LayerManager.DefaultLayer; }

            BaseEntity e2 = allPoints[0];
            for (int i = 0; i < (e2 as ICoordinateList).CoordsList.Count; i++)
            {
                newPolyline.CoordsList.Add(new T3DVector((e2 as ICoordinateList).CoordsList[i]));
            }
            if (deleteOld) { e2.Delete(true, false); }
            allPoints.RemoveAt(0);

            while (allPoints.Count > 0)
            {
                // min starts near the largest double, so any real distance tested beats it.
                int index = 0; double min = 1e+308; int startPos = 0;
                int insertPos = 0;
                // Each remaining piece is scored by four end-to-end distances. A later test wins
                // only with a strictly smaller distance, so a tie keeps the earlier pick.
                for (int i = 0; i < allPoints.Count; i++)
                {
                    e2 = allPoints[i];
                    List<T3DVector> l2 = (e2 as ICoordinateList).CoordsList;
                    double m = newPolyline.CoordsList[0].MagnOfDifference(l2[0]); // new start, old start
                    if (m < min)
                    {
                        min = m;
                        index = i;
                        startPos = 0; // old start is l2[0]
                        insertPos = 0;
                    }
                    m = newPolyline.CoordsList[0].MagnOfDifference(l2[l2.Count - 1]); // new start, old end
                    if (m < min)
                    {
                        min = m;
                        index = i;
                        startPos = l2.Count - 1; // old start is l2[l2.Count-1]
                        insertPos = 0;
                    }
                    m = newPolyline.CoordsList[newPolyline.CoordsList.Count - 1].MagnOfDifference(l2[l2.Count - 1]); // new end , old end
                    if (m < min)
                    {
                        min = m;
                        index = i;
                        startPos = l2.Count - 1; // old start is l2[l2.Count-1]
                        insertPos = newPolyline.CoordsList.Count;
                    }
                    m = newPolyline.CoordsList[newPolyline.CoordsList.Count - 1].MagnOfDifference(l2[0]); // new end, old start
                    if (m < min)
                    {
                        min = m;
                        index = i;
                        startPos = 0; // old start is l2[0]
                        insertPos = newPolyline.CoordsList.Count;
                    }
                }
                e2 = allPoints[index];
                // Worked case with piece [P, Q, R]. If R is nearest the chain start, startPos = 2
                // and insertPos = 0, so the test is false: inserting R, Q, P each at 0 gives P, Q,
                // R, then the chain, and R meets the old start. If P is nearest the chain start,
                // the forward loop inserts P, Q, R each at 0, giving R, Q, P, then the chain, so P
                // meets it.
                List<T3DVector> l = (e2 as ICoordinateList).CoordsList;
                // A piece is inserted in forward order when the join is its end point at the
                // front, or its start point at the back; in the other two cases it is inserted in
                // reverse order.
                if (((startPos != 0) ^ (insertPos == 0)))
                {
                    for (int i = 0; i < l.Count; i++)
                    {
                        newPolyline.CoordsList.Insert(insertPos, new T3DVector(l[i]));
                    }
                }
                else
                {
                    for (int i = l.Count - 1; i >= 0; i--)
                    {
                        newPolyline.CoordsList.Insert(insertPos, new T3DVector(l[i]));
                    }
                }
                // The list built from loose points is not in the project, so it is not deleted;
                // the loose points were already removed above when deleteOld is set.
                if (deleteOld && allPoints[index] != singlesList)
                {
                    allPoints[index].Delete(true, false);
                }
                allPoints.RemoveAt(index);
            }




            // Three or more points keep the requested type. Two points become an open polyline and
            // one becomes a single point.
            if (newPolyline.CoordsList.Count < 3) { newPolyline.PolylineType = PolylineClassType.Polyline; }
            if (newPolyline.CoordsList.Count < 2) { newPolyline.PolylineType = PolylineClassType.Points; }
            AddEntity(newPolyline);
            newPolyline.InvalidateDisplay();
            SelectNone();
            newPolyline.Selected = true;
            UndoManager.MarkForAddUndo(newPolyline);
            UndoManager.CommitTransaction();
            RefreshViews();
        }

        public void ConvertCirclesToPolygons(bool deleteOld)
        {
            // Converted polygons go on layer 20, which is made visible at the end. Each circle's
            // vertex list is copied as the polygon outline.
            ILayer layer = LayerManager.LayerByID(20);
            List<CircleClass> toProcess = new List<CircleClass>();

            foreach (BaseEntity entity in Selected())
            {
                if (entity is CircleClass)
                {
                    toProcess.Add(entity as CircleClass);
                }
            }
            if (toProcess.Count == 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Galmevo.SPTunnels.Properties.strResources.stNoneSelected);
                return;
            }

            List<BaseEntity> oldEntities = new List<BaseEntity>();
            List<PolylineClass> newEntities = new List<PolylineClass>();

            UndoManager.BeginTransaction(Galmevo.SPTunnels.Properties.strResources.stConvertCircles);
            foreach (CircleClass circle in toProcess)
            {
                oldEntities.Add(circle);
                PolylineClass newPolygon = new PolylineClass(PolylineClassType.Polygon);
                newPolygon.Layer = layer;
                foreach (T3DVector point in circle.CoordsList)
                {
                    newPolygon.CoordsList.Add(new T3DVector(point));
                }
                AddEntity(newPolygon);
                UndoManager.MarkForAddUndo(newPolygon);
                newPolygon.Selected = false;
                newPolygon.InvalidateDisplay();
                newEntities.Add(newPolygon);
            }

            SelectNone();
            if (deleteOld && oldEntities.Count > 0)
            {
                foreach (BaseEntity entity in oldEntities) { entity.Selected = true; }
                Delete(true);
            }
            SelectNone();
            layer.Visible = true;
            UndoManager.CommitTransaction();

            // The new polygons are not part of the deleted set, so they stay and can be selected.
            foreach (PolylineClass entity in newEntities) // these new entities could be deleted by previous code segment
            {
                entity.Selected = true;
            }
        }

        public void ConvertPolygonsToPolylines()
        {
            List<PolylineClass> polygons = new List<PolylineClass>();
            foreach (BaseEntity entity in Selected())
            {
                if (entity is PolylineClass && (entity as PolylineClass).PolylineType == PolylineClassType.Polygon)
                {
                    polygons.Add(entity as PolylineClass);
                }
            }
            if (polygons.Count > 0)
            {
                UndoManager.BeginTransaction(Galmevo.SPTunnels.Properties.strResources.stUndoConvertToPolylines);
                // Each polygon is opened in place under an edit undo mark. With no polygons
                // selected, no transaction is started.
                foreach (PolylineClass polygon in polygons)
                {
                    UndoManager.MarkForEditUndo(polygon);
                    polygon.PolylineType = PolylineClassType.Polyline;
                    polygon.Invalidate(QuateLio.UndoOperation.UndoOperationType.Edit);
                }
                UndoManager.CommitTransaction();
            }
        }

        public void ConvertPolylinesToPolygons()
        {
            List<PolylineClass> polylines = new List<PolylineClass>();
            foreach (BaseEntity entity in Selected())
            {
                if (entity is PolylineClass && (entity as PolylineClass).PolylineType == PolylineClassType.Polyline)
                {
                    polylines.Add(entity as PolylineClass);
                }
            }
            if (polylines.Count > 0)
            {
                UndoManager.BeginTransaction(Galmevo.SPTunnels.Properties.strResources.stUndoConvertToPolygons);
                // Each polyline is closed in place under an edit undo mark. With none selected, no
                // transaction is started.
                foreach (PolylineClass polyline in polylines)
                {
                    UndoManager.MarkForEditUndo(polyline);
                    polyline.PolylineType = PolylineClassType.Polygon;
                    polyline.Invalidate(QuateLio.UndoOperation.UndoOperationType.Edit);
                }
                UndoManager.CommitTransaction();
            }
        }

        #endregion

        #region Printing

        public RPTProjectHeader MakeReportItem()
        {
            // Filename holds only the file name, while Print_Filename returns the full path.
            RPTProjectHeader item = new RPTProjectHeader();
            item.Title = _FileHeader.Title;
            item.Author = FileHeader.Author;
            item.Description = FileHeader.Description;
            item.Filename = Path.GetFileName(DataFileMgr.Filename);
            item.FileVersion = FileHeader.FileVersion;

            item.MineName = _ProjectHeader.Mine;
            item.Location = _ProjectHeader.Location;
            item.Comment = _ProjectHeader.Comment;
            return item;
        }

        // IPrintManagerTitleSource
        public string Print_Title { get { return _FileHeader.Title; } }
        public string Print_Author { get { return _FileHeader.Author; } }
        public string Print_Description { get { return _FileHeader.Description; } }
        public string Print_Mine { get { return _ProjectHeader.Mine; } }
        public string Print_Location { get { return _ProjectHeader.Location; } }
        public string Print_Filename { get { return _DataFileMgr.Filename; } }

        public void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            // Entities is walked in its own order, so the tunnel line prints last. Entities on
            // hidden layers are skipped.
            foreach (var entity in Entities())
            {
                if (entity.Layer.Visible)
                {
                    entity.PrintRender(gr, rect, viewport, screenPrint);
                }
            }
        }

        #endregion

        #region Vibration monitoring

        void IMSWVibrationProvider.SetModified()
        {
            // Explicit interface implementation that forwards to the base class's SetModified.
            base.SetModified();
        }

        public string FileName
        {
            get { return _DataFileMgr.Filename; }
        }

        public IEnumerable<SPMonitorPointClass> MonitorPointsEnum
        {
            get
            {
                // Same search as VibrationMonitors, but typed as monitor points.
                foreach (BaseEntity entity in this.SurveyEntities)
                {
                    if (entity is SPMonitorPointClass)
                        yield return entity as SPMonitorPointClass;
                }
            }
        }

        public void WriteMSWTimingLinkedList(out MemoryStream aStream, out Int32 totalNodes, out Int32 totalCharges,
                                             double lscale, double wscale, int aFormat, bool useActuals, bool errorIfMissingAFiringEvent = true)
        {
            // The MSW blast is loaded once and reused. The transform is switched to it for the
            // calculation and then set back to the current blast's, so a current blast must exist.
            if (_MswBlast == null) { _MswBlast = OpenBlast(this._CurrentRound); }
            _TunnelCoordinates.GetValidTransform(_MswBlast.BlastCoordinates);
            _MswBlast.WriteMSWTimingLinkedList(out aStream, out totalNodes, out totalCharges, lscale, wscale, aFormat, true);
            _TunnelCoordinates.GetValidTransform(_CurrentBlast.BlastCoordinates);
        }

        public bool CalculateMSD(T3DVector coords, bool useActuals, out int holesMissingData, out string holeID, out double msd, out double dist, out double charge)
        {
            // Same pattern as WriteMSWTimingLinkedList. The result is held until the transform is
            // switched back to the current blast, and then returned.
            if (_MswBlast == null) { _MswBlast = OpenBlast(this._CurrentRound); }
            _TunnelCoordinates.GetValidTransform(_MswBlast.BlastCoordinates);
            bool result = _MswBlast.CalculateMSD(coords, useActuals, out holesMissingData, out holeID, out msd, out dist, out charge);
            _TunnelCoordinates.GetValidTransform(_CurrentBlast.BlastCoordinates);
            return result;
        }

        /// <summary>
        /// Get the model used for vibration monitoring of the current blast.
        /// </summary>
        public SPMSWModel MSWModel
        {
            get
            {
                return _CurrentBlast != null ? _CurrentBlast.MSWModel : null;
            }
            // Without a current blast, the getter returns null and the setter discards the value.
            set
            {
                if (_CurrentBlast != null) { _CurrentBlast.MSWModel = value; }
            }
        }

        /// <summary>
        /// Finds the blast with the greatest chainage strictly below the given one and returns its
        /// tunnel scan. Returns null when no blast lies before that chainage.
        /// </summary>
        public SPTTunnelScan FindPreviousTunnelScan(double chainage)
        {
            double maxChainage = double.MinValue;
            // Guid.Empty marks that no blast has been found yet. Worked case: with blasts at
            // chainages 10, 25 and 40, a chainage of 30 picks the blast at 25. With a chainage of
            // 10, none lies strictly below, so null is returned.
            Guid? lastBlast = Guid.Empty;
            foreach (var summary in _Cache.Blasts)
            {
                if (summary._Coordinates.DistanceAlongLine > maxChainage && summary._Coordinates.DistanceAlongLine < chainage)
                {
                    maxChainage = summary._Coordinates.DistanceAlongLine;
                    lastBlast = summary._Guid;
                }
            }
            if (lastBlast.Equals(Guid.Empty))
            {
                return null;
            }
            // The blast is opened just to read its scan, and OpenBlast restores the caller's
            // context.
            SPTBlast blast = OpenBlast((Guid)lastBlast);
            if (blast != null)
            {
                return blast.TunnelScan;
            }
            return null;
        }

        #endregion

        #region CONVERTING OLD FORMAT TUNNEL SCANS

        private bool FileNeedsConverting()
        {
            // True when any entry under Blasts ends in TunnelScanProfiles.xml, ignoring case.
            using (FileStream zipToOpen = new FileStream(_DataFileMgr.Filename, FileMode.OpenOrCreate, FileAccess.Read))
            {
                using (ZipArchive archive = new ZipArchive(zipToOpen, ZipArchiveMode.Read))
                {
                    return (from x in archive.Entries
                            where x.FullName.StartsWith("Blasts")
                               && x.FullName.EndsWith("TunnelScanProfiles.xml", StringComparison.OrdinalIgnoreCase)
                            select x.FullName).Any();
                }
            }
        }

        private void DeleteTunnelScanProfiles()
        {
            using (FileStream zipToOpen = new FileStream(_DataFileMgr.Filename, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                using (ZipArchive archive = new ZipArchive(zipToOpen, ZipArchiveMode.Update))
                {
                    // Every TunnelScanProfiles.xml under Blasts is removed, using the same
                    // list-then-delete pattern as DeleteBlast.
                    var l = (from x in archive.Entries
                             where x.FullName.StartsWith("Blasts")
                                && x.FullName.EndsWith("TunnelScanProfiles.xml", StringComparison.OrdinalIgnoreCase)
                             select x.FullName).ToList();
                    foreach (string s in l)
                    {
                        ZipArchiveEntry entry = archive.GetEntry(s);
                        if (entry != null) { entry.Delete(); }
                    }
                }
            }
        }

        /// <summary>
        /// Moves old per-blast scan files into project scan entities, after a backup copy has been
        /// made. Any failure is shown to the user, and the context is restored in every case.
        /// </summary>
        public void ConvertTunnelScans()
        {
            if (!FileNeedsConverting())
            {
                return;
            }

            // A backup copy is pushed before anything is changed.
            _DataFileMgr.PushBackupCopy();
            IBlastContext oldContext = BlastContext.Context;
            try
            {
                using (QuateLio.Forms.frmProgressBar fp = new QuateLio.Forms.frmProgressBar())
                {
                    fp.IsProgress = true;
                    fp.CanCancel = false;
                    fp.FormCaption = Galmevo.SPTunnels.Properties.strResources.stConvertingFile;

                    fp.Show();
                    Application.DoEvents();

                    int i = 0;
                    foreach (BlastSummary summary in _Cache.Blasts)
                    {
                        SPTBlast blast = new SPTBlast(false, false, 0);
                        BlastContext.Context = blast;
                        blast.DataFileMgr.Filename = _DataFileMgr.Filename;
                        blast.ReadFromFile(false, summary._Guid);
                        blast.Project = this;

                        // Progress goes halfway through each blast before its scan is added: with
                        // 4 blasts, blast 0 shows 12 and then 25.
                        fp.Progress = Convert.ToInt32((i + 0.5) * 100.0 / (_Cache.Blasts.Count));
                        Application.DoEvents();

                        // AddScan ignores a null scan and a blast that already has a scan entity,
                        // so a repeated run adds no duplicates.
                        AddScan(blast.OldTunnelScan);
                        // Each blast is saved right after its old scan has been moved across.
                        blast.SaveFile();

                        i++;
                        fp.Progress = Convert.ToInt32(i * 100 / (_Cache.Blasts.Count));
                        Application.DoEvents();
                    }
                }
                // Old scan files are removed only after every blast has been processed, so an
                // earlier throw leaves them in place.
                DeleteTunnelScanProfiles();
                // The legacy scan layers are deleted only when they hold no entities.
                ILayer layer = LayerManager.LayerByID(46);
                if (layer.Count == 0) { layer.Delete(false); }
                layer = LayerManager.LayerByID(47);
                if (layer.Count == 0) { layer.Delete(false); }
                layer = LayerManager.LayerByID(48);
                if (layer.Count == 0) { layer.Delete(false); }
                // The project is saved so that the new scan entities reach ProjectData.Xml through
                // WriteXml.
                SaveFile();
                RefreshViews();
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(string.Format(Galmevo.SPTunnels.Properties.strResources.stTunnelScanConversionFailed, ex.Message));
            }
            finally
            {
                BlastContext.Context = oldContext;
            }
        }
        #endregion Converting old format scans

        #region Hole Tracks

        private void GetHoleTracks(Guid guid, out List<SimpleLineSegment> holeTracks, out List<SimpleLineSegment> asDrilled)
        {
            IBlastContext oldContext = BlastContext.Context;
            try
            {
                SPTBlast aBlast = new SPTBlast(false, false, 0);
                BlastContext.Context = aBlast;
                aBlast.DataFileMgr.Filename = this.DataFileMgr.Filename;
                aBlast.ReadFromFile(false, guid);
                aBlast.Project = this;
                SaveCache();

                _TunnelCoordinates.GetValidTransform(aBlast.BlastCoordinates);
                GetHoleTracks(aBlast, out holeTracks, out asDrilled);
                // As a side effect, the cached summary's scan height is refreshed from the loaded
                // blast. The cache is not saved again after this change within this method.
                var summary = _Cache.BlastSummaryByGuid(aBlast.BlastHeader.Guid);
                if(summary != null)
                {
                    summary._ScanHeightFromFloor = aBlast.UserSettings.ScanHeightFromFloor;
                }
            }
            finally
            {
                BlastContext.Context = oldContext;
            }
        }


        private void GetHoleTracks(SPTBlast blast, out List<SimpleLineSegment> holeTracks, out List<SimpleLineSegment> asDrilled)
        {
            holeTracks = null;
            asDrilled = null;

            // A null blast leaves both outputs null, which GetHoleTracks(Guid) treats as nothing
            // to cache.
            if (blast == null) { return; }

            // The transform is switched to this blast and is not restored afterwards.
            TunnelCoordinates.GetValidTransform(blast.BlastCoordinates);

            holeTracks = new List<SimpleLineSegment>();
            asDrilled = new List<SimpleLineSegment>();
            foreach (var hole in blast.Holes())
            {
                // Hole tracks come from Holes(), and the one-argument TransformPoint supplies each
                // segment's two ends.
                holeTracks.Add(new SimpleLineSegment(_TunnelCoordinates.TransformPoint(hole.Coords),
                                                     _TunnelCoordinates.TransformPoint(hole.ToePt)));
            }

            // Only as-drilled entries with AsDrilled data give segments, running from
            // AsDrilledCoords to AsDrilledToePt.
            foreach (var sadHole in blast.AsDrilled)
            {
                if (sadHole.AsDrilled != null)
                {
                    asDrilled.Add(new SimpleLineSegment( _TunnelCoordinates.TransformPoint(sadHole.AsDrilledCoords), 
                                                         _TunnelCoordinates.TransformPoint(sadHole.AsDrilledToePt)));
                }
            }
        }

        /// <summary>
        /// Tracks are loaded once per blast GUID and cached. Later calls for the same GUID return
        /// early, so the entries do not show later edits to that blast.
        /// </summary>
        public void GetHoleTracks(Guid guid)
        {
            if (!_HoleTracks.ContainsKey(guid))
            {
                GetHoleTracks(guid, out var holeTracks, out var asDrilled);
                // Both lists are null only when no blast was given. A failed read throws instead,
                // and nothing is cached.
                if (holeTracks != null && asDrilled != null)
                {
                    _HoleTracks.Add(guid, holeTracks);
                    _AsDrilledTracks.Add(guid, asDrilled);
                }
            }
        }

        #endregion
        #region Chainage

        public double Chainage(SPTBlast blast)
        {
            // Computed from the blast's coordinates by the tunnel coordinates, not read from the
            // cache.
            return Chainage(blast.BlastCoordinates);
        }

        public double Chainage(SPTBlastCoordinates coords)
        {
            return _TunnelCoordinates.Chainage(coords);
        }

        public void SetChainage(SPTBlast blast, double chainage)
        {
            SetChainage(blast.BlastCoordinates, chainage);
        }

        public void SetChainage(SPTBlastCoordinates coords, double chainage)
        {
            // Setting a chainage is also delegated, so the blast's coordinates change through
            // TunnelCoordinates.
            _TunnelCoordinates.SetChainage(coords, chainage);
        }

        #endregion

        #endregion

        #region Product Suggestions
        public RMProductSubstitutions CheckForBMSProductSubstitution()
        {
            // One result collects findings from every loaded blast and cut. It stays empty when
            // ReadAllBlasts has not filled the lists.
            var result = new RMProductSubstitutions();

            foreach (var blast in _AllBlasts)
            {

                // Each item is checked under its own context, which is restored in finally even
                // when a check throws.
                var oldContext = BlastContext.Context;
                BlastContext.Context = blast;
                try
                {
                    blast.CheckForBMSProductSubstitution(result);
                }
                finally
                {
                    BlastContext.Context = oldContext;
                }
            }

            foreach (var cut in _AllCuts)
            {
                var oldContext = BlastContext.Context;
                BlastContext.Context = cut;
                try
                {
                    cut.CheckForBMSProductSubstitution(result);
                }
                finally
                {
                    BlastContext.Context = oldContext;
                }
            }
            return result;
        }

        /// <summary>
        /// Substitutions are applied to every loaded blast and cut, each under its own blast
        /// context, and then resources are made sure of. Only items loaded by ReadAllBlasts are
        /// changed.
        /// </summary>
        public void ApplyProductSubstitutions(RMProductSubstitutions substitutions)
        {
            var oldContext = BlastContext.Context;

            foreach (var blast in _AllBlasts)
            {
                BlastContext.Context = blast;
                blast.ApplyProductSubstitutions(substitutions);
                blast.EnsureResourcesFromBlast();
            }
            foreach (var cut in _AllCuts)
            {
                BlastContext.Context = cut;
                cut.ApplyProductSubstitutions(substitutions);
                cut.EnsureResourcesFromBlast();
            }
            BlastContext.Context = oldContext;
            // INVLD_ALL is raised once, after all items have been changed.
            Invalidate(SPInvalidationSet.INVLD_ALL);
        }
        #endregion
    }
}
