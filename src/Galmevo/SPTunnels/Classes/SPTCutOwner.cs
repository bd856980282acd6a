/*
 * Keeps the entities of one tunnel cut and supplies the design context, surfaces, product
 * resources and file storage that its holes work against. Every entity lives in SurveyEntities,
 * and the editing commands build or change holes from selected points, lines, circles and polygons
 * inside undo transactions, then invalidate layers and refresh views. A cut is saved as a zip
 * archive of four entries (header, cut data written through WriteXml, UI defaults and a
 * thumbnail), either standalone or under a per-cut folder of a project file. Loading reads them
 * back through ReadXml and always finishes with AfterLoading. The face plane acts as the drill
 * bench, and the end plane as the drill floor, whose Z offset is the required advance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;

using System.Xml;
using System.IO;
using System.IO.Compression;

using Galmevo.SPCommon;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Forms;
using Galmevo.SPCommon.Cosmos;

using Galmevo.RMLibrary;
using QuateLio;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Forms;
using DevExpress.XtraEditors;

using Galmevo.SPTunnels.Properties;

using Galmevo.RMLibrary.Classes;
using SPTunnels.Classes;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.SPCommon.Entities;
using System.Xml.Serialization;
using Cosmos.Authentication;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.SPCommon.CountryResources;


namespace Galmevo.SPTunnels.Classes
{
    [XSerializable]
    public partial class SPTCutOwner : BaseEntityOwner, IXmlSerializable, INodeOwner, IBaseTunnelOwner, IScalePrint, IHoleVisibilityOwner, IBlastContext, QuateLio.IBaseBlastContext, IEdevOwner, IVoidCalculatorOwner, IPowderFactorOwner, IModuleAppSettings, ISurfaceMgr, IResourceOwner, IProjectContext
    {
        /// <summary>
        /// The header is the first value WriteXml writes and ReadXml reads. It is also saved as a
        /// separate Header.Xml entry, so OpenFileHeader can show title, author and description
        /// without loading the whole cut.
        /// </summary>
        private FileHeader _FileHeader;
        private BlastHeader _BlastHeader;
        /// <summary>
        /// Names this cut's folder inside a project file (see SaveToProjectFile). The constructor
        /// creates one, and ReadXml replaces a stored value equal to Guid.Empty with a new one.
        /// </summary>
        private Guid _Guid;

        /// <summary>
        /// Reader Writer file Guid. Wraps backing member that guarantees it to be set with a valid value
        /// </summary>
        public Guid Guid { get => _Guid; set => _Guid = value; }

        /// <summary>
        /// These three delays are read and written by ReadXml and WriteXml, which keep their values
        /// across a save and a load.
        /// </summary>
        private double _DefaultEBSInc1;
        private double _DefaultEBSInc2;
        private double _DefaultEBSInc3;

        /// <summary>
        /// Starts at 89 and is saved under "Diameter". ReadXml passes the current value as the
        /// fallback for that read.
        /// </summary>
        private double _DefaultHoleDiameter;

        private HoleLoading _DefaultLoading;

        /// <summary>
        /// The three hole type collections are indexed by hole type number: display name, whether
        /// the type counts as a void, and its colour. The two arrays are sized to
        /// ucSPTHoleTypesPrefs.NUM_HOLE_TYPES.
        /// </summary>
        private List<string> _SPTHoleTypeNames;
        private bool[] _SPTHoleTypeVoid;
        private Color[] _SPTHoleTypeColor;

        private Int32 _HoleInfoFontSizeLeft;
        private Int32 _HoleInfoFontSizeRight;
        /// <summary>
        /// Backs ViewHolesReversed and is passed to SPLeadinTool.FindNearestHole when holes are
        /// picked.
        /// </summary>
        private Boolean _ReverseView;

        private DataFileMgr _DataFileMgr;
        private UIDefaultValues _UIDefaults;
        private SPTEdevManager _EdevManager;
        private SPHoleVisibility _HoleVisibilityMgr;
        private RMSelectorMgr _RMSelectorMgr;
        private RMPickListMgr _PickListMgr;
        private SPEBSUtils _EBSUtils;
        private SPTHoleDesignData _DefaultHoleData;
        private DesignData _DesignData;
        private DefaultValues _Defaults;
        /// <summary>
        /// _EndPlane is returned as the drill floor and its ZOffset is the required advance.
        /// _FacePlane is returned as the drill bench and sits at Z offset 0 in a new cut.
        /// </summary>
        private SPTEndPlane _EndPlane;
        private SPTEndPlane _FacePlane;
        private string _CountryCode;
        private bool _UseCountryResources;

        /// <summary>
        /// MaxTunnelAdvance, DefaultLoadingLength and RequiredAdvance all read the end plane's
        /// ZOffset, so setting RequiredAdvance changes all three.
        /// </summary>
        public double MaxTunnelAdvance => _EndPlane.ZOffset;

        public string FileName { get => _DataFileMgr.Filename; set => _DataFileMgr.Filename = value; }
        public IFileHeader FileHeader => _FileHeader;
        public DataFileMgr DataFileMgr => _DataFileMgr;
        public UIDefaultValues UIDefaults => _UIDefaults;

        public SPHoleVisibility HoleVisibilityMgr => _HoleVisibilityMgr;

        public RMSelectorMgr Resources { get => _RMSelectorMgr; set => _RMSelectorMgr = value; }

        public RMPickListMgr PickLists
        {
            get => _PickListMgr;
            set => _PickListMgr = value;
        }

        public SPEBSUtils EBSUtils => _EBSUtils;

        /// <summary>
        /// ToArray hands out a copy, so changes to the returned array never reach the owner. Use
        /// SetHoleTypeName to rename a type.
        /// </summary>
        public string[] HoleTypeNames => _SPTHoleTypeNames.ToArray();

        public Int32 HoleInfoFontSizeLeft { get => _HoleInfoFontSizeLeft; set => _HoleInfoFontSizeLeft = value; }
        public Int32 HoleInfoFontSizeRight { get => _HoleInfoFontSizeRight; set => _HoleInfoFontSizeRight = value; }

        public SPTEdevManager EdevManager => _EdevManager;

        public string SiteName => CosmosSettings?.SiteName;

        public Guid? SiteId => CosmosSettings?.SiteID;

        /// <summary>
        /// The as-cast gives null when the design data's loading rules are of another type than
        /// OldHoleLoadingRules.
        /// </summary>
        public OldHoleLoadingRules OldLoadingRules => _DesignData.LoadingRules as OldHoleLoadingRules;
        public BlastCosmosSettings CosmosSettings { get; set; }

        public double DefaultLoadingDiameter => SPTBlast.DEFAULT_DRILL_DIAMETER;

        public double DefaultLoadingLength => _EndPlane.ZOffset;

        /// <summary>
        /// Every change of the flag redraws all views through RefreshViews.
        /// </summary>
        public bool ViewHolesReversed
        {
            get => _ReverseView;
            set
            {
                _ReverseView = value;
                RefreshViews();
            }
        }

        public ISurface DrillFloor => _EndPlane;
        public ISurface DrillBench => _FacePlane;
        public double RequiredAdvance { get => _EndPlane.ZOffset; set => _EndPlane.ZOffset = value; }

        public CheckForSiteResourceHandler CheckForSiteResources { get; set; }
        public IProjectContext ProjectContext { get; set; }

        /// <summary>
        /// This owner's own country flag and code are stored here. LoadSiteOrCountryResources reads
        /// the values on ProjectContext instead, and CheckSubstitutions sets them on the project.
        /// </summary>
        public bool UseCountryResources { get => _UseCountryResources; set => _UseCountryResources = value; }

        public string CountryCode { get => _CountryCode; set => _CountryCode = value; }

        public List<string> ExclusionList { get; set; }

        /// <summary>
        /// A null parentBlast builds the cut from user preferences and machine data. Otherwise the
        /// cut takes hole type names, void flags, design data, default values and both planes from
        /// the parent, with design data and defaults assigned in Clone mode. Colours always come
        /// from preferences. attach decides whether this owner and its defaults register with
        /// AppSettingsMgr, and ConvertFile passes false so its temporary owner registers nothing.
        /// </summary>
        public SPTCutOwner(SPTBlast parentBlast, bool attach)
        {
            _DefaultHoleDiameter = 89;

            _SPTHoleTypeNames = new List<string>();
            _SPTHoleTypeVoid = new bool[ucSPTHoleTypesPrefs.NUM_HOLE_TYPES];
            _SPTHoleTypeColor = new Color[ucSPTHoleTypesPrefs.NUM_HOLE_TYPES];

            _HoleInfoFontSizeLeft = 10;
            _HoleInfoFontSizeRight = 10;
            _EdevManager = new SPTEdevManager();
            _HoleVisibilityMgr = new SPHoleVisibility();
            _DefaultHoleData = new SPTHoleDesignData();

            _EndPlane = new SPTEndPlane(false);
            _FacePlane = new SPTEndPlane(true);

            _UseCountryResources = true;

            _Guid = Guid.NewGuid();

            _RMSelectorMgr = new RMSelectorMgr();
            // The pick list manager is built around this selector manager. ReadXml builds a new
            // pick list manager whenever it replaces the selector manager, so the two stay paired.
            _PickListMgr = new RMPickListMgr(_RMSelectorMgr);

            // The delegate is bound to the selector manager created just above.
            CheckForSiteResources = _RMSelectorMgr.ContainsSiteProductGRID;

            // DataFileSave is handed to the data file manager as its save callback.
            _DataFileMgr = new DataFileMgr(AppUtils.MainForm, false, 100000, 0, DataFileSave);
            _FileHeader = new FileHeader();
            _BlastHeader = new BlastHeader();
            // SPEBSUtils and the Edev manager both get this owner as their back reference.
            _EBSUtils = new SPEBSUtils(this);
            _EdevManager.BlastPtr = this;
            _UIDefaults = new UIDefaultValues();
            _DesignData = new DesignData();
            _Defaults = new DefaultValues();

            if (parentBlast == null)
            {
                for (int i = 0; i < ucSPTHoleTypesPrefs.NUM_HOLE_TYPES; i++)
                {
                    _SPTHoleTypeNames.Add(ucSPTHoleTypesPrefs.PreferenceHoleTypeName(i));
                }
                _FacePlane.ZOffset = 0;
                // The machine data value, or SPTBlast.DEFAULT_REQUIRED_ADVANCE when none is
                // stored, becomes the end plane offset. That offset is then the default loading
                // length and the depth used for rock volume.
                _EndPlane.ZOffset = PreferenceMgr.MachineData.asDouble("RequiredAdvance", SPTBlast.DEFAULT_REQUIRED_ADVANCE);

                _SPTHoleTypeVoid = new bool[ucSPTHoleTypesPrefs.NUM_HOLE_TYPES];
                _SPTHoleTypeColor = new Color[ucSPTHoleTypesPrefs.NUM_HOLE_TYPES];
                for (int i = 0; i < ucSPTHoleTypesPrefs.NUM_HOLE_TYPES; i++)
                {
                    _SPTHoleTypeVoid[i] = ucSPTHoleTypesPrefs.PreferenceHoleTypeVoid(i);
                    _SPTHoleTypeColor[i] = ucSPTHoleTypesPrefs.PreferenceHoleTypeColor(i);
                }
            }
            else
            {
                for (int i = 0; i < parentBlast.HoleTypeNames.Length; i++)
                {
                    _SPTHoleTypeNames.Add(parentBlast.HoleTypeNames[i]);
                }

                // Design data and defaults are assigned from the parent in Clone mode. The planes
                // below use plain AssignData.
                _DesignData.AssignData(parentBlast.SPDesignData, QuateLio.UndoManager.AssignDataType.Clone);
                _Defaults.AssignData(parentBlast.SPDefaultValues, QuateLio.UndoManager.AssignDataType.Clone);
                _FacePlane.AssignData(parentBlast.FacePlane);
                _EndPlane.AssignData(parentBlast.EndPlane);

                _SPTHoleTypeVoid = new bool[ucSPTHoleTypesPrefs.NUM_HOLE_TYPES];
                _SPTHoleTypeColor = new Color[ucSPTHoleTypesPrefs.NUM_HOLE_TYPES];
                for (int i = 0; i < ucSPTHoleTypesPrefs.NUM_HOLE_TYPES; i++)
                {
                    // Void flags follow the parent, while colours are still read from preferences
                    // for each type.
                    _SPTHoleTypeVoid[i] = parentBlast.HoleTypeVoid[i];
                    _SPTHoleTypeColor[i] = ucSPTHoleTypesPrefs.PreferenceHoleTypeColor(i);
                }
            }

            // Each new cut starts with hole locations, EBS tags and TPA delays visible.
            _HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.ShowLocations, true);
            _HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.ShowEBSTags, true);
            _HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.ShowTPADelays, true);

            // DeregisterModules removes both registrations made here.
            if (attach)
                RegisterModules();
        }

        /// <summary>
        /// The defaults are registered before the owner itself, and DeregisterModules removes them
        /// in the same order.
        /// </summary>
        private void RegisterModules()
        {
            AppSettingsMgr.RegisterModule(_Defaults);
            AppSettingsMgr.RegisterModule(this);
        }

        public void DeregisterModules()
        {
            AppSettingsMgr.DeRegisterModule(_Defaults);
            AppSettingsMgr.DeRegisterModule(this);
        }

        protected override void MakeDefaultLayers()
        {
            SPLayerDefs.EnsureSPCLayersPresent(LayerManager);
        }

        /// <summary>
        /// Keeps SurveyEntities in step with the base class and invalidates the add/delete set.
        /// Every command here that adds a hole goes through this method. A hole added another way
        /// would be missing from Entities(), Holes() and Nodes().
        /// </summary>
        public override void AddEntity(BaseEntity entity, bool silent = false)
        {
            base.AddEntity(entity, silent);
            SurveyEntities.Add(entity);
            Invalidate(SPInvalidationSet.INVLD_ADDDELETE);
        }

        /// <summary>
        /// Counterpart of AddEntity. The entity leaves both the base class and SurveyEntities, and
        /// the add/delete set is invalidated.
        /// </summary>
        public override void RemoveEntity(BaseEntity entity, bool massive)
        {
            base.RemoveEntity(entity, massive);
            SurveyEntities.Remove(entity);
            Invalidate(SPInvalidationSet.INVLD_ADDDELETE);
        }

        /// <summary>
        /// Enumerates SurveyEntities lazily, so each item is read from the list only when the
        /// caller reaches it.
        /// </summary>
        public override IEnumerable<BaseEntity> Entities()
        {
            foreach (BaseEntity entity in SurveyEntities)
            {
                yield return entity;
            }
        }

        /// <summary>
        /// Membership is tested only against SurveyEntities.
        /// </summary>
        public override bool Contains(BaseEntity entity)
        {
            if (SurveyEntities.Contains(entity))
                return true;
            else
                return false;
        }

        public override int GetCount()
        {
            return SurveyEntities.Count;
        }

        /// <summary>
        /// Filters SurveyEntities to BaseHole instances and keeps list order.
        /// </summary>
        public IEnumerable<BaseHole> Holes()
        {
            foreach (BaseEntity entity in SurveyEntities)
            {
                if (entity is BaseHole)
                    yield return entity as BaseHole;
            }
        }

        /// <summary>
        /// Appends the selector manager under "Resources" after the base content, so product
        /// resources travel with the copied entities.
        /// </summary>
        public override void CopyXml(XmlWriter writer)
        {
            base.CopyXml(writer);
            XmlExtendedWriter ew = writer as XmlExtendedWriter;
            ew.WriteValue("Resources", _RMSelectorMgr);
        }

        /// <summary>
        /// Pasted resources are merged into the existing manager rather than replacing it, so
        /// resources already in this cut are kept.
        /// </summary>
        public override void PasteXml(XmlReader reader)
        {
            base.PasteXml(reader);
            XmlExtendedReader er = reader as XmlExtendedReader;
            RMSelectorMgr resourceMgr = er.ReadObjectValue("Resources") as RMSelectorMgr;
            _RMSelectorMgr.MergeResources(resourceMgr);
        }
        /// <summary>
        /// The same SurveyEntities list is returned whatever entity is passed.
        /// </summary>
        public override IList GetCollection(BaseEntity entity)
        {
            return SurveyEntities;
        }

        public BaseHole FindNearestHole(IEditView EditView, int x, int y)
        {
            return SPLeadinTool.FindNearestHole(this, EditView, x, y, _ReverseView);
        }

        /// <summary>
        /// Handles three notifications and ignores the rest. A visibility change forces the holes
        /// layer visible and redraws it. A product length update recalculates every node, marks the
        /// cut dirty and invalidates quantities. A selector change runs UpdateSelector and
        /// refreshes.
        /// </summary>
        public override void Notification(NotificationMessage anObject)
        {
            if (anObject is NotifyHoleVisibilityChanged)
            {
                // Nothing happens when the holes layer is missing.
                ILayer layer = LayerManager.LayerByID(Galmevo.EVLibrary.StandardLayerID.Holes);
                if (layer != null)
                {
                    if (!layer.Visible)
                        layer.Visible = true;
                    layer.Invalidate(SPInvalidationSet.INVLD_LAYERPROPS);
                    RefreshViews();
                }
            }
            else if (anObject is NotifyProductLengthsUpdate)
            {
                // Each node recomputes its own product length before quantities are invalidated,
                // so totals are rebuilt from the new lengths.
                foreach (BaseNode node in Nodes())
                {
                    node.UpdateProductLength();
                }
                IsDirty = true;
                Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
                RefreshViews();
            }
            else if (anObject is Notify_SelectorChg)
            {
                UpdateSelector();
                RefreshViews();
            }
        }

        /// <summary>
        /// Recomputes product lengths on every node and invalidates the node label layer and the
        /// quantities, timing and hookup sets. It never calls RefreshViews, so Notification does
        /// that afterwards.
        /// </summary>
        public void UpdateSelector()
        {
            foreach (BaseNode node in Nodes())
            {
                node.UpdateProductLength();
            }
            this.LayerManager.LayerByID(StandardLayerID.NodeLaybels).Invalidate(SPInvalidationSet.INVLD_LAYERPROPS);
            this.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
            this.Invalidate(SPInvalidationSet.INVLD_TIMING);
            this.Invalidate(SPInvalidationSet.INVLD_HOOKUP);
        }

        /// <summary>
        /// Calculates the smallest delay step between any two holes that have initiation points
        /// </summary>
        /// <returns></returns>
        public double MinimumInterHoleDelay()
        {
            // Pairs are compared on the nominal delay of the first initiation point's selector.
            // Holes without loading, initiation points or selector are skipped. Differences of 0.1
            // or less count as the same delay. Example: delays 0, 25, 25.05 and 42 give
            // differences 25, 25.05, 42, 17 and 16.95, and the 0.05 pair is dropped, so the result
            // is 16.95. With no qualifying pair the result stays 0.
            BaseEntity item;
            double result = 0.0;
            double minDiff = double.MaxValue;
            // The copy allows indexed access for the pairwise scan. Each pair is visited once: i
            // stops at the second-last entity and j starts after i.
            List<BaseEntity> entities = new List<BaseEntity>(SurveyEntities.Count);
            foreach (BaseEntity entity in SurveyEntities)
                entities.Add(entity);

            for (int i = 0; i < SurveyEntities.Count - 1; i++)
            {
                item = entities[i];
                if (item is Entities.SPTHole)
                {
                    Entities.SPTHole hole1 = item as Entities.SPTHole;
                    if (hole1 == null)
                        continue;
                    if (hole1.Loading == null)
                        continue;
                    if (hole1.Loading.NumInitPoints == 0)
                        continue;
                    if (hole1.Loading.InitPoints[0].Selector == null)
                        continue;

                    for (int j = i + 1; j < SurveyEntities.Count; j++)
                    {
                        item = entities[j];
                        if (item is Entities.SPTHole)
                        {
                            Entities.SPTHole hole2 = item as Entities.SPTHole;
                            if (hole2 == null)
                                continue;
                            if (hole2.Loading == null)
                                continue;
                            if (hole2.Loading.NumInitPoints == 0)
                                continue;
                            if (hole2.Loading.InitPoints[0].Selector == null)
                                continue;
                            double diff = hole1.Loading.InitPoints[0].Selector.NomDelay - hole2.Loading.InitPoints[0].Selector.NomDelay;
                            if (Math.Abs(diff) > 0.1)
                            {
                                if (Math.Abs(diff) < minDiff)
                                    minDiff = Math.Abs(diff);
                            }
                        }
                    }
                }
            }

            if (minDiff < double.MaxValue)
                result = minDiff;
            return result;
        }

        /// <summary>
        /// Takes the convex hull of all SPTHole centres and returns its absolute 2D area, so holes
        /// inside the outline add nothing. Example: holes at (0,0), (2,0), (2,3), (0,3) and (1,1)
        /// give a hull of the four corners with area 6.
        /// </summary>
        public double CutArea()
        {
            List<T3DVector> points = new List<T3DVector>();
            foreach (BaseEntity item in SurveyEntities)
            {
                if (item is Entities.SPTHole)
                {
                    Entities.SPTHole hole = item as Entities.SPTHole;
                    points.Add(hole.Coords);
                }
            }
            // Fewer than three holes cannot form a hull, and the area is 0.
            if (points.Count > 2)
            {
                List<T3DVector> result = new List<T3DVector>();
                EVGeometricAlgor.CreateConvexHull(points, result);

                return Math.Abs(EVGeometricAlgor.Get2DArea(result));
            }
            else
                return 0.0;
        }

        /// <summary>
        /// Returns the owner's own array, so writing an element changes the void setting for that
        /// hole type at once.
        /// </summary>
        public bool[] HoleTypeVoid
        {
            get { return _SPTHoleTypeVoid; }
        }
        /// <summary>
        /// Also returns the live array. WriteXml stores it as ARGB integers.
        /// </summary>
        public Color[] HoleTypeColor
        {
            get { return _SPTHoleTypeColor; }
        }

        /// <summary>
        /// Indexes the void array by the hole's type number, so the type must be below the array
        /// length.
        /// </summary>
        public bool IsVoidHole(SPTHole hole)
        {
            return _SPTHoleTypeVoid[hole.HoleType];
        }

        public void CalcEdevTiming()
        {
            _EdevManager.CalcDelayTimes();
        }
        
        private double sqr(double a)
        {
            return a * a;
        }

        /// <summary>
        /// Finds the first SPTHole, in list order, whose XY centre lies within 0.01 of the point,
        /// ignoring Z, and reports its radius. The radius is the diameter divided by 1000 and
        /// halved, so the default 89 gives 0.0445.
        /// </summary>
        private bool FindNearestHole(T3DVector aPt, out double r)
        {
            foreach (BaseEntity item in SurveyEntities)
            {
                if (item is Entities.SPTHole)
                {
                    Entities.SPTHole hole = item as Entities.SPTHole;
                    if (Math.Sqrt(sqr(aPt.X - hole.Coords.X) + sqr(aPt.Y - hole.Coords.Y)) < 0.01)
                    {
                        r = hole.Diameter / 1000 / 2;
                        return true;
                    }
                }
            }
            r = 0;
            return false;
        }

        /// <summary>
        /// A point that sits on a hole centre moves outwards by that hole's radius, along the line
        /// from the polygon centre through the point. Example: centre (0,0), point (3,4) and radius
        /// 0.0445 give a length of 5, so the point moves by (0.0267, 0.0356). A point on no hole
        /// keeps its position.
        /// </summary>
        private void PushPointOut(T3DVector aPt, T3DVector aCentre)
        {
            double r;
            if (FindNearestHole(aPt, out r))
            {
                double rx = aPt.X - aCentre.X;
                double ry = aPt.Y - aCentre.Y;
                double len = Math.Sqrt(sqr(rx) + sqr(ry));
                // A point at the centre itself has no direction and is left in place, which also
                // avoids dividing by zero.
                if (len > 0.000001)
                {
                    aPt.X = aPt.X + rx * r / len;
                    aPt.Y = aPt.Y + ry * r / len;
                }
            }
        }

        /// <summary>
        /// Returns true if any part of the hole intersects the poly
        /// </summary>
        /// <param name="aPoly"></param>
        /// <param name="aHole"></param>
        /// <param name="aCentre"></param>
        /// <returns></returns>
        private bool CheckHoleInside(List<T3DVector> aPoly, BaseHole aHole, T3DVector aCentre)
        {
            // Works on a clone so the hole's own coordinates stay as they are.
            T3DVector newPt = aHole.Coords.Clone() as T3DVector;
            double r = aHole.Diameter / 2 / 1000;
            double rx = newPt.X - aCentre.X;
            double ry = newPt.Y - aCentre.Y;
            double len = Math.Sqrt(sqr(rx) + sqr(ry));
            // Pulling the centre inward by the radius tests the hole edge nearest the polygon
            // centre. A hole whose centre lies just outside but whose edge reaches in therefore
            // counts. A hole at the centre is tested unshifted.
            if (len > 0.000001)
            {
                newPt.X = newPt.X - rx * r / len;
                newPt.Y = newPt.Y - ry * r / len;
            }

            // The 0.0001 tolerance goes to the point-in-polygon test unchanged.
            return EVGeometricAlgor.Is2DPtInside(aPoly, newPt, 0.0001);
        }

        /// <summary>
        /// Adds the point, then refills the same list with the convex hull of the result, so every
        /// holder of that list sees the grown outline.
        /// </summary>
        private void IncludeHoleInHull(List<T3DVector> aPoly, T3DVector aPt)
        {
            List<T3DVector> newPoly = new List<T3DVector>();
            aPoly.Add(aPt);
            EVGeometricAlgor.CreateConvexHull(aPoly, newPoly);
            aPoly.Clear();
            foreach (T3DVector pt in newPoly)
            {
                aPoly.Add(pt);
            }
        }

        /// <summary>
        /// Calculate void and rock areas from hole locations
        /// Is a convex area containing all the holes
        /// </summary>
        /// <param name="aPoly"></param>
        public void CalculateVoidRatio(List<T3DVector> aPoly, List<SPTHole> aVoids, out double RockArea, out double VoidArea)
        {
            // aPoly is changed in place: vertices on hole centres move out to hole edges, and each
            // void found inside enlarges it. aVoids is cleared first and ends holding the void
            // holes that were counted.
            RockArea = 0;
            VoidArea = 0;
            aVoids.Clear();
            // An outline of fewer than three points leaves both areas at 0 and the polygon
            // untouched.
            if (aPoly.Count < 3)
                return;

            // Need to know where the polygon is
            T3DVector centre = EVGeometricAlgor.Centroid(aPoly);


            // Push all hole centres back to edge of hole
            foreach (T3DVector aPt in aPoly)
            {
                // Each vertex is pushed from the centroid taken before any change, so later pushes
                // do not shift the centre.
                PushPointOut(aPt, centre);
            }

            // Calc void area
            foreach (BaseEntity item in SurveyEntities)
            {
                if (item is Entities.SPTHole)
                {
                    Entities.SPTHole hole = item as Entities.SPTHole;
                    if (hole.IsVoidHole())
                    {
                        if (CheckHoleInside(aPoly, hole, centre))
                        {
                            // Each void adds its full circle area, with the radius found as the
                            // diameter divided by 1000 and halved. Example: diameter 102 gives
                            // radius 0.051 and an area of about 0.00817.
                            VoidArea += Math.PI * sqr(hole.Diameter / 2 / 1000);

                            aVoids.Add(hole);
                            // Project existing poly on hole circumference
                            T3DVector newPt = hole.Coords.Clone() as T3DVector;
                            PushPointOut(newPt, centre);
                            // The hull grows as voids are taken in, so later voids in list order
                            // are tested against the larger outline. The order of SurveyEntities
                            // can therefore change which voids count.
                            IncludeHoleInHull(aPoly, newPt);
                        }
                    }
                }
            }

            // Example: a final hull of 20 with two voids of 0.00817 each gives a rock area of
            // about 19.9837.
            RockArea = Math.Abs(EVGeometricAlgor.Get2DArea(aPoly)) - VoidArea;
        }

        private bool ConfirmHoleDefaults()
        {
            return frmDefaultSPTHoleProps.Execute(AppUtils.MainForm, out _DefaultHoleData);
        }

        /// <summary>
        /// Converts selected polylines into a series of lineholes
        /// </summary>
        private void DrillHoleAlongLines()
        {
            CommonDesign.BlastContext.Context.UndoManager.BeginTransaction(strResources.StDrillHolesAlongLines);
            foreach (BaseEntity item in Selected())
            {
                if (!(item is PolylineClass))
                    continue;
                PolylineClass polyline = item as PolylineClass;
                if (polyline.Count != 2)          // Only handle lines, not complex polys
                    continue;


                // Need to convert a line to a hole design
                SPTHole newHole = new SPTHole();

                newHole.Layer = LayerManager.LayerByID(StandardLayerID.Holes);
                newHole.Owner = this;

                PolarVector holeVector = new PolarVector();
                if (polyline.CoordsList[0].Z > polyline.CoordsList[1].Z)
                {
                    holeVector.AssignStart(polyline.CoordsList[0]);
                    holeVector.AssignEnd(polyline.CoordsList[1]);
                }
                else
                {
                    holeVector.AssignStart(polyline.CoordsList[1]);
                    holeVector.AssignEnd(polyline.CoordsList[0]);
                }

                if (holeVector.c == 0 || holeVector.Length == 0)
                    continue;

                // Project back to Z=0 plane
                holeVector.StartPt.X -= holeVector.a * (holeVector.StartPt.Z - 0) / holeVector.c;
                holeVector.StartPt.Y -= holeVector.b * (holeVector.StartPt.Z - 0) / holeVector.c;
                holeVector.StartPt.Z = 0;

                newHole.Coords.AssignData(holeVector.StartPt);
                newHole.Angle = Math.Asin(holeVector.HorzLength() / holeVector.Length); ;
                if (holeVector.a == 0)
                {
                    if (holeVector.b > 0)
                        newHole.Bearing = 0;
                    else
                        newHole.Bearing = Math.PI;
                }
                else
                {
                    newHole.Bearing = Math.PI / 2 - Math.Atan2(holeVector.b, holeVector.a);
                }
                newHole.Length = polyline.LineLength();
                newHole.DrillMethod = DrillingMethodType.Rotary;
                newHole.Diameter = _DefaultHoleDiameter;

                newHole.DrillHole();
                newHole.Loading.AssignTemplate(_DefaultLoading, newHole, 0.001);
                newHole.CalcInholeTiming();
                AddEntity(newHole);
                CommonDesign.BlastContext.Context.UndoManager.MarkForAddUndo(newHole);
                newHole.ProgramTime = -1;
                newHole.InvalidateDisplay();
            }
            CommonDesign.BlastContext.Context.UndoManager.CommitTransaction();
            RefreshViews();
        }

        /// <summary>
        /// Reads only Header.Xml and Thumbnail.jpg from the archive, without building a cut.
        /// Returns false when the file or the header entry is missing. It also returns false when
        /// the thumbnail entry is missing, with title, author and description already filled and
        /// the thumbnail left null.
        /// </summary>
        public static bool OpenFileHeader(string filename, out string title, out string author, out string description, out Bitmap thumbnail)
        {

            title = "";
            author = "";
            description = "";
            thumbnail = null;

            if (!File.Exists(filename))
                return false;

            using (FileStream openFile = new FileStream(filename, FileMode.Open, FileAccess.Read))
            using (ZipArchive archive = new ZipArchive(openFile, ZipArchiveMode.Read))
            {
                ZipArchiveEntry entry = archive.GetEntry("Header.Xml");
                if (entry == null)
                    return false;
                MemoryStream entryStream = new MemoryStream();
                Stream str = entry.Open();
                str.CopyTo(entryStream);
                entryStream.Position = 0;
                FileHeader fh = new FileHeader();
                XmlExtendedReader reader = new XmlExtendedReader(entryStream);
                // The static assembly filter is used here because no owner instance exists.
                reader.AddDefaultClasses(StaticCheckAssemblyForLoad);
                reader.ReadRoot(fh);
                reader.Close();
                title = fh.Title;
                author = fh.Author;
                description = fh.Description;

                // Reuses the entry and stream variables for the thumbnail. The header values above
                // are already stored in the out parameters.
                entry = archive.GetEntry("Thumbnail.jpg");
                if (entry == null)
                    return false;
                entryStream = new MemoryStream();
                str = entry.Open();
                str.CopyTo(entryStream);
                entryStream.Position = 0;
                // The bitmap is built from an in-memory copy of the entry, so it does not depend
                // on the archive once the using block closes it.
                thumbnail = new Bitmap(entryStream);
            }

            return true;
        }

        /// <summary>
        /// Takes the part of the assembly's full name before the first comma and lowercases it.
        /// Accepts the assembly when that part contains one of the listed fragments or equals one
        /// of the listed module names. Example: a full name starting "SPTunnels," gives "sptunnels"
        /// and is accepted. Any other assembly is left to default loading.
        /// </summary>
        public static bool StaticCheckAssemblyForLoad(System.Reflection.Assembly asm)
        {
            // ignore assemblies not loaded by this product and rely on default loading
            string[] parts = asm.FullName.Split(',');
            string part = parts[0].ToLower();
            if
            (
                part.Contains("shotplus") ||
                part.Contains("shotplust") ||
                part.Contains("calnoza") ||
                part.Contains("galmevo") ||

                part == "rmlibrary" ||
                part == "evlibrary" ||
                part == "commondesign" ||
                part == "spcommon" ||
                part == "sptunnels"
            )
                return true;
            else
                return false;
        }
        /// <summary>
        /// Deletes the existing file first, and a failed delete is ignored. EndSave runs in the
        /// finally block even when BeginSave returns false or writing throws.
        /// </summary>
        public void SaveFile()
        {

            try
            {
                if (!string.IsNullOrEmpty(_DataFileMgr.Filename) && File.Exists(_DataFileMgr.Filename))
                {
                    try
                    {
                        File.Delete(_DataFileMgr.Filename);
                    }
                    catch (Exception)
                    {
                    }
                }

                // The four archive entries are written only when BeginSave agrees to the save.
                if (_DataFileMgr.BeginSave(false))
                    DataFileSave(_DataFileMgr, false);
            }
            finally
            {
                _DataFileMgr.EndSave(false);
            }
        }

        /// <summary>
        /// The choice comes from ProjectContext, so ProjectContext must be set before calling. With
        /// country resources on and a country code set, country products are loaded. With them off
        /// and a site id present, site products are updated from the cache. In every case,
        /// including when neither source loads, the project's exclusions are applied and the
        /// resources updated.
        /// </summary>
        public void LoadSiteOrCountryResources(IWin32Window parent, bool showResults = false)
        {
            if (this.ProjectContext.UseCountryResources && !String.IsNullOrEmpty(CountrySupport.CountryCode))
            {
                LoadCountryResources(parent, showResults);
            }
            if (!this.ProjectContext.UseCountryResources)
            {
                if (ProjectContext.SiteId.HasValue)
                {
                    List<string> problems = new List<string>();
                    int count = 0;
                    // The problem list and count stay local to this call and are not reported on
                    // the site path.
                    CosmosProductMgr.UpdateSiteProductsFromCache(this, ProjectContext.SiteId.Value, problems, ref count, out _, out _, out _);
                }
            }
            // Exclusions are set before UpdateResources so the update sees them.
            Resources.SetExclusions(this.ProjectContext.ExclusionList);
            Resources.UpdateResources();
        }

        /// <summary>
        /// Returns at once unless the project uses country resources and a country code is set.
        /// </summary>
        public void LoadCountryResources(IWin32Window parent, bool showResults = false)
        {
            if (!this.ProjectContext.UseCountryResources || String.IsNullOrEmpty(CountrySupport.CountryCode))
            {
                return;
            }

            List<string> problems = new List<string>();
            int count = 0;

            CosmosProductMgr.UpdateCountryProductsFromCache(CountrySupport.CountryCode, this, problems, ref count, out _);
            // Reports only when showResults is set and a parent window is given. Up to 20 problems
            // go into one error box, then a summary shows the imported count, problem count and
            // country name. A different summary text is used when there were no problems.
            if (showResults && parent != null)
            {
                if (problems.Count > 0)
                {
                    StringBuilder str = new StringBuilder();
                    for (int i = 0; i < Math.Min(problems.Count, 20); i++)
                        str.AppendLine(problems[i]);
                    XtraMessageBox.Show(parent, str.ToString(), strResources.stCosmosProductValidation, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if (problems.Count == 0)
                {
                    XtraMessageBox.Show(parent, string.Format(strResources.stCosmosProductImported4, count, problems.Count, CountrySupport.CountryName), strResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    XtraMessageBox.Show(parent, string.Format(strResources.stCosmosProductImported3, count, problems.Count, CountrySupport.CountryName), strResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Writes the same four entries as a standalone save, but under "Cuts/" plus the Guid in
        /// braces format plus "/" inside an existing project file. ReadFileFromFolder reads them
        /// back from the same prefix.
        /// </summary>
        public void SaveToProjectFile()
        {
            try
            {
                if (_DataFileMgr.BeginSaveExisting(false))
                {
                    DataFileSave(_DataFileMgr, "Cuts/" + _Guid.ToString("b") + "/");
                }
            }
            finally
            {
                _DataFileMgr.EndSave(false);
            }

        }

        /// <summary>
        /// Runs the converter executable from the application folder to turn the cut file into XML
        /// in the temp folder, and waits for it. The XML is then packed into a zip beside the
        /// source with the SPC2 extension. Header and UI defaults come from loading that XML into a
        /// temporary unattached owner. The thumbnail comes from a JPEG beside the temp XML, or from
        /// a built-in placeholder image.
        /// </summary>
        public static bool ConvertFile(string filename, bool silent)
        {
            // Call the converter process to write the cut file out as Xml
            string TempXmlFile = Path.Combine(Path.GetTempPath(), Path.GetFileName(Path.ChangeExtension(filename, ".xml")));
            Process pp = new Process();
            pp.StartInfo.FileName = AppUtils.ExePath() + "SPCConverter.exe";
            // Both paths are quoted, so names containing spaces reach the converter as single
            // arguments.
            pp.StartInfo.Arguments = "\"" + filename + "\" \"" + TempXmlFile + "\"";
            pp.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            pp.Start();
            pp.WaitForExit();
            int iConvertResult = pp.ExitCode;
            pp.Close();

            // Failure is detected by the temp XML file not existing. It is logged, and it is also
            // shown to the user unless silent is set.
            if (!File.Exists(TempXmlFile))
            {
                if (!silent)
                    XtraMessageBox.Show(strResources.stFailedToConvertCutFile + " " + Path.GetFileName(filename));
                AppUtils.LogError("Failed to convert cut file: " + filename);
                return false;
            }

            string NewFilename = Path.ChangeExtension(filename, ".SPC2");

            // OpenOrCreate reuses an SPC2 file already at that path instead of failing, and Update
            // mode lets entries be written into it.
            using (FileStream outerStream = new FileStream(NewFilename, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            using (ZipArchive innerArchive = new ZipArchive(outerStream, ZipArchiveMode.Update))
            using (MemoryStream headerStream = new MemoryStream())
            using (MemoryStream defaultsStream = new MemoryStream())
            using (MemoryStream thumbStream = new MemoryStream())
            {
                // read the file into an object


                SPTCutOwner owner = new SPTCutOwner(null, false);
                var xmlBytes = File.ReadAllBytes(TempXmlFile);
                using (var xmlBytesStream = new MemoryStream(xmlBytes))
                {
                    xmlBytesStream.Position = 0;
                    XmlExtendedReader reader = new XmlExtendedReader(xmlBytesStream);
                    reader.AddDefaultClasses(SPTCutOwner.StaticCheckAssemblyForLoad);
                    reader.ReadRoot(owner);
                    reader.Close();
                }

                using (XmlExtendedWriter writer = new XmlExtendedWriter(headerStream, System.Text.Encoding.UTF8))
                {
                    writer.WriteRoot(owner.FileHeader);
                    writer.Flush();
                    headerStream.Position = 0;
                    DataFileMgr.UpdateStream(innerArchive, "Header.Xml", headerStream);
                }

                // The converted XML is stored as the cut data entry exactly as the converter wrote
                // it, not re-serialised from the owner.
                DataFileMgr.UpdateStream(innerArchive, "SPCutData.Xml", File.OpenRead(TempXmlFile));

                using (XmlExtendedWriter writer = new XmlExtendedWriter(defaultsStream, System.Text.Encoding.UTF8))
                {
                    writer.WriteRoot(owner.UIDefaults);
                    writer.Flush();
                    defaultsStream.Position = 0;
                    DataFileMgr.UpdateStream(innerArchive, "UIDefaults.Xml", defaultsStream);
                }

                Bitmap bmap;
                // Example: a temp file A.xml is paired with A.jpg in the same folder.
                string image = Path.ChangeExtension(TempXmlFile, ".jpg");
                if (File.Exists(image))
                    bmap = new Bitmap(image);
                else
                    bmap = SPTunnels.Properties.Resources.No_image;
                bmap.Save(thumbStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                thumbStream.Position = 0;
                DataFileMgr.UpdateStream(innerArchive, "Thumbnail.jpg", thumbStream);
            }
            return true;
        }

        /// <summary>
        /// Applies the same name tests as StaticCheckAssemblyForLoad. This instance version filters
        /// ReadFile and ReadFileFromFolder, while the static one filters OpenFileHeader and
        /// ConvertFile, so both lists must change together for them to accept the same assemblies.
        /// </summary>
        public override bool CheckAssemblyForLoad(System.Reflection.Assembly asm)
        {
            // ignore assemblies not loaded by this product and rely on default loading
            string[] parts = asm.FullName.Split(',');
            string part = parts[0].ToLower();
            if
            (
                part.Contains("shotplus") ||
                part.Contains("shotplust") ||
                part.Contains("calnoza") ||
                part.Contains("galmevo") ||

                part == "rmlibrary" ||
                part == "evlibrary" ||
                part == "commondesign" ||
                part == "spcommon" ||
                part == "sptunnels"
            )
                return true;
            else
                return false;
        }

        /// <summary>
        /// Reads the cut data into this owner through ReadXml, then the UI defaults, then the
        /// thumbnail into the data file manager, with the wait cursor shown. EndRead and the cursor
        /// restore run in finally even when reading throws. AfterLoading runs only after a read
        /// that did not throw.
        /// </summary>
        public void ReadFile(bool attach)
        {
            Cursor preCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                _DataFileMgr.BeginRead();

                MemoryStream mainStream = _DataFileMgr.GetStream("SPCutData.Xml");
                XmlExtendedReader reader = new XmlExtendedReader(mainStream);
                reader.AddDefaultClasses(CheckAssemblyForLoad);
                reader.ReadRoot(this);
                reader.Close();
                mainStream.Close();

                mainStream = _DataFileMgr.GetStream("UIDefaults.Xml");
                reader = new XmlExtendedReader(mainStream);
                reader.AddDefaultClasses(CheckAssemblyForLoad);
                reader.ReadRoot(UIDefaults);
                reader.Close();
                mainStream.Close();

                mainStream = _DataFileMgr.GetStream("Thumbnail.jpg");
                // The thumbnail entry must exist, since the bitmap is built from its stream
                // directly.
                DataFileMgr.Thumbnail = new Bitmap(mainStream);
            }
            finally
            {
                _DataFileMgr.EndRead();
                Cursor.Current = preCursor;
            }
            // AfterLoading comes after EndRead, so entity post-load work runs with the file no
            // longer open for reading.
            AfterLoading(attach);
        }

        /// <summary>
        /// Same as ReadFile with every entry name prefixed by folder. The prefix is concatenated
        /// directly, so it needs the trailing slash that SaveToProjectFile writes.
        /// </summary>
        public void ReadFileFromFolder(bool attach, string folder)
        {
            Cursor preCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                _DataFileMgr.BeginRead();

                MemoryStream mainStream = _DataFileMgr.GetStream(folder + "SPCutData.Xml");
                XmlExtendedReader reader = new XmlExtendedReader(mainStream);
                reader.AddDefaultClasses(CheckAssemblyForLoad);
                reader.ReadRoot(this);
                reader.Close();
                mainStream.Close();

                mainStream = _DataFileMgr.GetStream(folder + "UIDefaults.Xml");
                reader = new XmlExtendedReader(mainStream);
                reader.AddDefaultClasses(CheckAssemblyForLoad);
                reader.ReadRoot(UIDefaults);
                reader.Close();
                mainStream.Close();

                mainStream = _DataFileMgr.GetStream(folder + "Thumbnail.jpg");
                DataFileMgr.Thumbnail = new Bitmap(mainStream);
            }
            finally
            {
                _DataFileMgr.EndRead();
                Cursor.Current = preCursor;
            }
            AfterLoading(attach);
        }

        /// <summary>
        /// Lets each entity finish loading, then packs the selector manager. With attach only the
        /// defaults are registered again, which pairs with their deregistration in ReadXml. The
        /// owner's own module registration is left as it was.
        /// </summary>
        public virtual void AfterLoading(bool attach)
        {
            // Do post load here
            foreach (BaseEntity item in SurveyEntities)
            {
                item.AfterLoad();
            }
            // Packing runs after every entity's AfterLoad, so all entities have finished loading
            // before the selector manager is packed.
            _RMSelectorMgr.Pack();

            if (attach)
                AppSettingsMgr.RegisterModule(_Defaults);
        }
        /// <summary>
        /// Writes header, cut data, UI defaults and thumbnail as four entries, each serialised to a
        /// memory stream that is rewound before it is handed to the manager.
        /// </summary>
        private bool DataFileSave(DataFileMgr mgr, bool recovery)
        {
            MemoryStream headerStream = new MemoryStream();
            using (XmlExtendedWriter writer = new XmlExtendedWriter(headerStream, System.Text.Encoding.UTF8))
            {
                writer.WriteRoot(FileHeader);
                writer.Flush();
                headerStream.Position = 0;
                mgr.UpdateStream("Header.Xml", headerStream);
            }

            MemoryStream xmlStream = new MemoryStream();
            using (XmlExtendedWriter writer = new XmlExtendedWriter(xmlStream, System.Text.Encoding.UTF8))
            {
                writer.WriteRoot(this);
                writer.Flush();
                xmlStream.Position = 0;
                mgr.UpdateStream("SPCutData.Xml", xmlStream);
            }

            MemoryStream UIDefaultsStream = new MemoryStream();
            using (XmlExtendedWriter writer = new XmlExtendedWriter(UIDefaultsStream, System.Text.Encoding.UTF8))
            {
                writer.WriteRoot(UIDefaults);
                writer.Flush();
                UIDefaultsStream.Position = 0;
                mgr.UpdateStream("UIDefaults.Xml", UIDefaultsStream);
            }

            MemoryStream thumbStream = new MemoryStream();
            // The thumbnail is saved as JPEG from the data file manager, so a thumbnail must be
            // set before saving.
            DataFileMgr.Thumbnail.Save(thumbStream, System.Drawing.Imaging.ImageFormat.Jpeg);
            thumbStream.Position = 0;
            mgr.UpdateStream("Thumbnail.jpg", thumbStream);
            return true;
        }
        /// <summary>
        /// Same four entries with the folder prefix. This public overload is what SaveToProjectFile
        /// calls.
        /// </summary>
        public bool DataFileSave(DataFileMgr mgr, string folder)
        {
            MemoryStream headerStream = new MemoryStream();
            using (XmlExtendedWriter writer = new XmlExtendedWriter(headerStream, System.Text.Encoding.UTF8))
            {
                writer.WriteRoot(FileHeader);
                writer.Flush();
                headerStream.Position = 0;
                mgr.UpdateStream(folder + "Header.Xml", headerStream);
            }

            MemoryStream xmlStream = new MemoryStream();
            using (XmlExtendedWriter writer = new XmlExtendedWriter(xmlStream, System.Text.Encoding.UTF8))
            {
                writer.WriteRoot(this);
                writer.Flush();
                xmlStream.Position = 0;
                mgr.UpdateStream(folder + "SPCutData.Xml", xmlStream);
            }

            MemoryStream UIDefaultsStream = new MemoryStream();
            using (XmlExtendedWriter writer = new XmlExtendedWriter(UIDefaultsStream, System.Text.Encoding.UTF8))
            {
                writer.WriteRoot(UIDefaults);
                writer.Flush();
                UIDefaultsStream.Position = 0;
                mgr.UpdateStream(folder + "UIDefaults.Xml", UIDefaultsStream);
            }

            MemoryStream thumbStream = new MemoryStream();
            DataFileMgr.Thumbnail.Save(thumbStream, System.Drawing.Imaging.ImageFormat.Jpeg);
            thumbStream.Position = 0;
            mgr.UpdateStream(folder + "Thumbnail.jpg", thumbStream);
            return true;
        }

        /// <summary>
        /// Counts by walking the whole entity list on every read of the property.
        /// </summary>
        public int NodeCount
        {
            get
            {
                int result = 0;
                foreach (BaseEntity entity in SurveyEntities)
                    if (entity is BaseNode)
                        result++;
                return result;
            }
        }

        public IEnumerable<BaseNode> Nodes()
        {
            foreach (BaseEntity entity in SurveyEntities)
                if (entity is BaseNode)
                    yield return entity as BaseNode;
        }

        /// <summary>
        /// Reads in the order WriteXml writes: header and resource manager first, then the base
        /// content, then this owner's settings. Missing design data or defaults are replaced with
        /// new instances.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            XmlExtendedReader er = reader as XmlExtendedReader;
            _FileHeader = er.ReadObjectValue("FileHeader") as FileHeader;

            // A new pick list manager is built around the loaded resource manager so the pair
            // stays matched.
            _RMSelectorMgr = er.ReadObjectValue("ResourceMgr") as RMSelectorMgr;
            _PickListMgr = new RMPickListMgr(_RMSelectorMgr);

            base.ReadXml(reader);
            er.ReadList("HoleTypeNames", _SPTHoleTypeNames);
            _EndPlane.ZOffset = er.ReadDouble("RequiredAdvance", _EndPlane.ZOffset);

            _DefaultLoading = er.ReadObjectValue("DefaultLoading") as HoleLoading;
            #pragma warning disable CS0618
            // The drill resource id entry is still written as null by WriteXml, and it is skipped
            // here so the two stay in step.
            er.SkipValue("DefaultDrillRID");
            #pragma warning restore CS0618
            _DefaultEBSInc1 = er.ReadDouble("EBSIncDelay1", _DefaultEBSInc1);
            _DefaultEBSInc2 = er.ReadDouble("EBSIncDelay2", _DefaultEBSInc2);
            _DefaultEBSInc3 = er.ReadDouble("EBSIncDelay3", _DefaultEBSInc3);

            _DesignData = er.ReadObjectValue("DesignData") as DesignData;
            if (_DesignData == null)
                _DesignData = new DesignData();

            // if we have an existing default defaults we must deregister it
            AppSettingsMgr.DeRegisterModule(_Defaults);
            // AfterLoading registers the newly read defaults when the load is attached.
            _Defaults = er.ReadObjectValue("DefaultValues") as DefaultValues;
            if (_Defaults == null)
                _Defaults = new DefaultValues();

            // Pads the name list to at least ten entries from preference names, so files saved
            // with fewer names still have ten.
            while (_SPTHoleTypeNames.Count < 10)
            {
                _SPTHoleTypeNames.Add(ucSPTHoleTypesPrefs.PreferenceHoleTypeName(_SPTHoleTypeNames.Count + 1));
            }
            er.ReadArray("HoleTypeVoid", ref _SPTHoleTypeVoid);
            _Guid = er.ReadGuid("Guid");
            if (_Guid == Guid.Empty)
                _Guid = Guid.NewGuid();

            // Colours are read as ARGB integers. When the entry is absent the colours set by the
            // constructor remain.
            int[] colours = null;
            er.ReadArray<int>("HoleTypeColor", ref colours);
            if (colours != null)
            {
                _SPTHoleTypeColor = colours.Select(x => Color.FromArgb(x)).ToArray();
            }
            _DefaultHoleDiameter = er.ReadDouble("Diameter", _DefaultHoleDiameter);

        }
        /// <summary>
        /// The write order here matches the read order in ReadXml, and the two must change
        /// together.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter ew = writer as XmlExtendedWriter;
            ew.WriteValue("FileHeader", _FileHeader);
            ew.WriteValue("ResourceMgr", _RMSelectorMgr);
            base.WriteXml(writer);

            ew.WriteList("HoleTypeNames", _SPTHoleTypeNames);
            ew.WriteValue("RequiredAdvance", _EndPlane.ZOffset);
            ew.WriteValue("DefaultLoading", _DefaultLoading);
            ew.WriteValue("DefaultDrillRID", null);
            ew.WriteValue("EBSIncDelay1", _DefaultEBSInc1);
            ew.WriteValue("EBSIncDelay2", _DefaultEBSInc2);
            ew.WriteValue("EBSIncDelay3", _DefaultEBSInc3);
            ew.WriteValue("DesignData", _DesignData);
            ew.WriteValue("DefaultValues", _Defaults);
            ew.WriteArray("HoleTypeVoid", _SPTHoleTypeVoid);
            ew.WriteValue("Guid", _Guid);
            // Example: Color.Red is stored as -65536, its ARGB value read as a signed integer.
            ew.WriteArray("HoleTypeColor", _SPTHoleTypeColor.Select(x => x.ToArgb()).ToArray());
            ew.WriteValue("Diameter", _DefaultHoleDiameter);

        }

        /// <summary>
        /// Copy other into this
        /// </summary>
        /// <param name="context"></param>
        public void CopyRules(IBlastContext context)
        {
            // Moves rules through a temporary file: the other context saves its rules with its
            // resources, this owner loads them against its own resources, and then the other
            // context's selectors and resources are merged in. Both contexts' loading rules must
            // be OldHoleLoadingRules.
            string tempPath = Path.GetTempFileName();
            (context.SPDesignData.LoadingRules as OldHoleLoadingRules).SaveToFile(tempPath, context.Resources);
            OldLoadingRules.LoadFromFile(tempPath, Resources);
            this.Resources.MergeSelectorsAndResources(context.Resources);
        }
        /// <summary>
        /// Opens the rules editor on this cut's rules with its undo manager, the default drill
        /// diameter and the required advance as loading length. The cut is marked dirty only when
        /// the dialog returns true.
        /// </summary>
        public void EditRules()
        {
            if (frmEditOldLoadingRules.Execute(AppUtils.MainForm, OldLoadingRules, base.UndoManager, false, DefaultLoadingDiameter, DefaultLoadingLength, 0))
                IsDirty = true;
        }
        /// <summary>
        /// Asks whether to load all holes or only selected ones, and whether to keep initiator
        /// types. Cancelling does nothing. The work runs as one undo transaction, and the counts of
        /// holes tried and holes that succeeded are shown afterwards.
        /// </summary>
        public void ApplyRules()
        {
            bool allHoles;
            bool retainTiming;
            if (!frmAllOrSelectedDlg.Execute(AppUtils.MainForm, strResources.stLoadAllHoles, strResources.stHoles, out allHoles, out retainTiming))
                return;
            UndoManager.BeginTransaction(strResources.stUndoApplyRules);
            ApplyRules(allHoles, out int holeCount, out int successCount, true, retainTiming);
            UndoManager.CommitTransaction();

            RefreshViews();
            MessageBoxEnh.Show(string.Format(strResources.stApplyRulesResult, holeCount, successCount));
        }

        /// <summary>
        /// Rules come from the global blast context's design data, not from this owner's field.
        /// Each chosen hole keeps its initiator times around the rule application, and with
        /// retainTiming also its initiator types. holeCount counts holes tried and successCount
        /// those where ApplyRules returned true.
        /// </summary>
        public void ApplyRules(bool allHoles, out int holeCount, out int successCount, bool provUndo, bool retainTiming)
        {
            holeCount = 0;
            successCount = 0;
            // The loop visits only the node entities in the survey list.
            foreach (BaseNode item in Nodes())
            {
                if (item is SPTHole)
                {
                    if (allHoles || item.Selected)
                    {
                        SPTHole hole = item as SPTHole;
                        holeCount++;
                        if (provUndo)
                            UndoManager.MarkForEditUndo(item);

                        // Times are saved before the rules replace the loading, so they can be put
                        // back on success.
                        hole.SaveInitiatorTimes();
                        if (retainTiming)           // Retain initiator types?
                            hole.SaveInitiators();
                        if (CommonDesign.BlastContext.Context.SPDesignData.LoadingRules.ApplyRules(((BaseHole)item).Loading, (ILoadingRulesHoleData)hole, true, true, out _, out _))
                        {
                            if (retainTiming)
                                hole.RestoreInitiators(false);

                            hole.RestoreInitiatorTimes();
                            item.Invalidate(UndoOperation.UndoOperationType.Edit);
                            successCount++;
                        }
                    }
                }
                IsDirty = true;
            }
        }

        /// <summary>
        /// Clearing needs a Yes answer and is a single undo step over the rules object.
        /// </summary>
        public void ClearRules()
        {
            if (MessageBoxEnh.Show(strResources.stAreYouSure, strResources.stClearRules, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.IsDirty = true;
                UndoManager.BeginTransaction(strResources.stUndoClearRules);
                UndoManager.MarkForEditUndo(OldLoadingRules);
                OldLoadingRules.Clear();
                UndoManager.CommitTransaction();
            }
        }
        /// <summary>
        /// Wraps the hole properties dialog so callers get the data as an object. The result is
        /// null and false when the dialog is cancelled.
        /// </summary>
        private bool GetHoleDesignData(out object holeDataObject)
        {
            SPTHoleDesignData holeData;
            if (frmDefaultSPTHoleProps.Execute(AppUtils.MainForm, out holeData))
            {
                holeDataObject = holeData;
                return true;
            }
            else
            {
                holeDataObject = null;
                return false;
            }
        }

        /// <summary>
        /// Needs at least one selected entity. An entity with one coordinate gets one hole, and one
        /// with a coordinate list gets a hole per vertex, so a three-point polyline gives three
        /// holes. New holes are left selected.
        /// </summary>
        public void AddHolesAtPoints()
        {
            if (SelectionCount == 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(strResources.stNoneSelected);
                return;
            }

            object holeData;
            if (!GetHoleDesignData(out holeData))
                return;

            int holesAdded = 0;
            UndoManager.BeginTransaction(strResources.stAddAtPoints);

            BaseHole hole;
            // The selection is copied and cleared first, so new holes can be selected as they are
            // made without disturbing the loop.
            List<BaseEntity> clist = new List<BaseEntity>();
            foreach (BaseEntity item in Selected())
            {
                clist.Add(item);
            }
            SelectNone();

            foreach (BaseEntity item in clist)
            {
                // Special added case (05.01.2017) if more than one entity is selected treat each seperately!

                if (item is ICoordinate)
                {
                    // ICoordinate is tested first, so an entity that has both interfaces gets just
                    // one hole.
                    hole = MakeHoleAtPoint((item as ICoordinate).Coords, holeData);
                    AddEntity(hole);
                    hole.DrillHole();
                    UndoManager.MarkForAddUndo(hole);
                    hole.Invalidate(UndoOperation.UndoOperationType.Add);
                    hole.Selected = true;
                    holesAdded++;
                }
                else if (item is ICoordinateList)
                {
                    foreach (T3DVector pt in (item as ICoordinateList).CoordsList)
                    {
                        hole = MakeHoleAtPoint(pt, holeData);
                        AddEntity(hole);
                        hole.DrillHole();
                        UndoManager.MarkForAddUndo(hole);
                        hole.Invalidate(UndoOperation.UndoOperationType.Add);
                        hole.Selected = true;
                        holesAdded++;
                    }
                }

            }

            // The transaction is committed and the holes layer shown only when a hole was added.
            // Otherwise the transaction is aborted.
            if (holesAdded > 0)
            {
                UndoManager.CommitTransaction();
                LayerManager.LayerByID(StandardLayerID.Holes).Visible = true;
                DevExpress.XtraEditors.XtraMessageBox.Show(string.Format(strResources.stHolesAddedAtPoints, holesAdded));
            }
            else
            {
                UndoManager.AbortTransaction();
            }
        }
        /// <summary>
        /// The loop leaves the casts of the last selected item, and the check below requires
        /// exactly one selected entity that is a circle, polyline or simple line. Circles go to
        /// AddHolesAlongCircle with the dialog's hole count and start angle. Lines and polylines go
        /// to the spacing overload of AddHolesAlongSelectedLines.
        /// </summary>
        public void AddHolesAlongSelectedLines()
        {
            CircleClass circle = null;
            PolylineClass polyline = null;
            SimpleLineClass lineSegment = null;

            object holeData;

            foreach (BaseEntity item in Selected())
            {
                circle = item as CircleClass;
                polyline = item as PolylineClass;
                lineSegment = item as SimpleLineClass;
            }

            if (SelectionCount != 1 || (circle == null && polyline == null && lineSegment == null))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(strResources.stYouMustSelectOneLineOrCircle);
                return;
            }

            if (!GetHoleDesignData(out holeData))
                return;

            // Circles and polygon-type polylines are passed to the dialog as closed shapes.
            bool isPolyogon = circle != null || (polyline != null && polyline.PolylineType == PolylineClassType.Polygon);
            double length = 0.0;
            if (polyline != null)
                length = polyline.LineLength();
            else if (lineSegment != null)
                length = lineSegment.Length;

            frmAddHolesToLines.CircleAngleMode circleMode;

            if (frmAddHolesToLines.Execute(AppUtils.MainForm, circle != null, circle == null ? 0 : circle.Radius, length, isPolyogon, out int numHoles, out double spacing, out double startAngle, out circleMode))
            {
                if (circle != null)
                {
                    // The start angle from the dialog is subtracted from a quarter turn. A start
                    // angle of 0 gives pi/2, which puts the first hole at the circle centre plus
                    // (0, radius).
                    AddHolesAlongCircle(holeData, circle, numHoles, Math.PI / 2 - startAngle, circleMode);
                }
                else
                {
                    AddHolesAlongSelectedLines(holeData, spacing);
                }
            }
        }

        /// <summary>
        /// Edits the loading of the first chosen hole. On OK, that loading becomes a template for
        /// the other chosen holes, each keeping its own initiator times. Example: with three
        /// selected holes the dialog edits the first, and the other two receive its loading.
        /// Nothing happens when no hole is chosen, and cancelling aborts the transaction.
        /// </summary>
        public void EditLoading(bool all)
        {
            List<BaseEntity> holes = new List<BaseEntity>();
            foreach (BaseNode item in Nodes())
            {
                if (item is Entities.SPTHole)
                {
                    if (all || item.Selected)
                    {
                        holes.Add(item);
                    }
                }
            }
            if (holes.Count == 0)
                return;
            UndoManager.BeginTransaction(strResources.stUndoAddLoading);

            SPTHole hole = (SPTHole)holes[0];
            UndoManager.MarkForEditUndo(hole);

            // Charge group and display are always offered. The rule field and horizon pages depend
            // on feature flags, and a read-only file opens the dialog read-only.
            int options = (int)(frmEditLoadingDlg.EditOpts.ShowChargeGroup | frmEditLoadingDlg.EditOpts.CanDisplay);
            if (SPFeatures.AdvLoadingRules)
                options |= (int)frmEditLoadingDlg.EditOpts.ShowRuleAppliedField;
            if (SPFeatures.UseHorizons)
                options |= (int)(frmEditLoadingDlg.EditOpts.ShowHorizonGroupsPage | frmEditLoadingDlg.EditOpts.ShowHorizonMass | frmEditLoadingDlg.EditOpts.ShowRuleAppliedField);
            if (_DataFileMgr.ReadOnly)
                options |= (int)frmEditLoadingDlg.EditOpts.FormReadonly;

            if (frmEditLoadingDlg.Execute(AppUtils.MainForm, hole.Loading, options, null, null, null))
            {
                // Rules already applied don't apply new ones!
                hole.Invalidate(UndoOperation.UndoOperationType.Edit);

                // Starts at 1 because the first hole was edited directly by the dialog.
                for (int i = 1; i < holes.Count; i++)
                {
                    SPTHole otherHole = (SPTHole)holes[i];

                    UndoManager.MarkForEditUndo(otherHole);
                    otherHole.SaveInitiatorTimes();
                    otherHole.Loading.AssignTemplate(hole.Loading, otherHole, 0.001);
                    otherHole.RestoreInitiatorTimes();
                    otherHole.Invalidate(UndoOperation.UndoOperationType.Edit);
                }
                UndoManager.CommitTransaction();
                RefreshViews();
            }
            else
                UndoManager.AbortTransaction();
        }
        /// <summary>
        /// Empties every chosen hole in one undo transaction, keeping initiator times and, with
        /// retainTiming, initiator types. In-hole timing is then recalculated and the hole data and
        /// timing sets invalidated.
        /// </summary>
        public void EmptyHoles(bool all, bool retainTiming)
        {

            UndoManager.BeginTransaction(strResources.stEmptyHoles);
            foreach (BaseNode item in Nodes())
            {
                if (item is BaseHole)
                {
                    if (all || item.Selected)
                    {
                        SPTHole hole = item as SPTHole;
                        UndoManager.MarkForEditUndo(item);
                        // Saving before EmptyHole lets the times survive the loading being
                        // cleared.
                        hole.SaveInitiatorTimes();
                        if (retainTiming)           // Retain initiator types?
                            hole.SaveInitiators();
                        hole.Loading.EmptyHole();
                        if (retainTiming)
                            hole.RestoreInitiators(false);
                        hole.RestoreInitiatorTimes();
                        hole.CalcInholeTiming();
                    }
                }
            }
            UndoManager.CommitTransaction();
            Invalidate(SPInvalidationSet.INVLD_HOLEDATA);
            Invalidate(SPInvalidationSet.INVLD_TIMING);
            IsDirty = true;
        }
        /// <summary>
        /// Add holes evenly spaced around a circle
        /// </summary>
        /// <param name="holeData">Hole Design data</param>
        /// <param name="numHoles">number of holes</param>
        protected void AddHolesAlongCircle(object holeData, CircleClass circle, Int32 numHoles, double startAngle, frmAddHolesToLines.CircleAngleMode circleAngleMode)
        {
            // Places numHoles holes evenly around the circle at Z 0, starting at startAngle
            // measured from +X and stepping by 2 pi / numHoles. Example: with 4 holes and
            // startAngle 0 they land at centre plus (r,0), (0,r), (-r,0) and (0,-r). New holes are
            // left unselected. numHoles 0 adds nothing and aborts the transaction.
            int holesAdded = 0;
            UndoManager.BeginTransaction(strResources.stAddHolesToCircle);
            BaseHole hole;

            double angle = startAngle;
            T3DVector newPt = new T3DVector();

            for (int i = 0; i < numHoles; i++)
            {
                newPt.AssignValues(circle.Coords.X + circle.Radius * Math.Cos(angle), circle.Coords.Y + circle.Radius * Math.Sin(angle), 0);
                hole = MakeHoleAtPoint(newPt, holeData);

                // Outwards sets bearing to pi/2 minus the angle, and inwards to 3 pi/2 minus it.
                // At angle 0 that gives pi/2 and 3 pi/2. Any other mode keeps the bearing that
                // came from the hole data.
                if (circleAngleMode == frmAddHolesToLines.CircleAngleMode.Outwards)
                {
                    hole.Bearing = Math.PI / 2 - angle;
                }
                else if (circleAngleMode == frmAddHolesToLines.CircleAngleMode.Inwards)
                {
                    hole.Bearing = 3 * Math.PI / 2 - angle;
                }
                hole.DrillHole();

                AddEntity(hole);
                UndoManager.MarkForAddUndo(hole);

                hole.Selected = false;
                hole.InvalidateDisplay();
                // Reusing newPt is possible because MakeHoleAtPoint receives its values before the
                // next iteration overwrites them.
                angle += (Math.PI * 2) / numHoles;

                holesAdded++;
            }
            if (holesAdded > 0)
            {
                UndoManager.CommitTransaction();
                LayerManager.LayerByID((int)StandardLayerID.Holes).Visible = true;
                DevExpress.XtraEditors.XtraMessageBox.Show(string.Format(strResources.stHolesAdded, holesAdded));
                RefreshViews();
            }
            else
            {
                UndoManager.AbortTransaction();
            }
        }
        public void MoveCopyEntities(T3DVector offset, bool keepOriginals)
        {
            UndoManager.BeginTransaction(strResources.stMoveCopyEntities);
            BaseEntity newEntity;
            List<BaseEntity> selList = new List<BaseEntity>();
            foreach (BaseEntity item in Selected())
            {
                selList.Add(item);
            }
            // Entities() selects based on GPS Coords so there can be some subtle problems
            // If the markUndo crosses the boundarys of a GPS grid then the entity may move buckets
            // and therefore becomes unretrievable for the Move operation. Thus we select a coherent list
            // and move them all. The Selected() call could have been just a good as selecting all (previous code)
            // but this seems to simplify the flow. Note GPS projection will always create usually small inconsistencies
            // so we need to make sure we get ALL we want. Other approach to use "MoveXY" could have worked as well.
            foreach (BaseEntity item in selList)
            {
                // With keepOriginals a clone is added where the entity stands, unselected, and the
                // original is moved, so the moved entities keep their selection.
                if (keepOriginals)
                {
                    newEntity = item.Clone() as BaseEntity;
                    AddEntity(newEntity);
                    UndoManager.MarkForAddUndo(newEntity);
                    newEntity.Selected = false;
                    newEntity.InvalidateDisplay();
                }
                UndoManager.MarkForEditUndo(item);
                item.Move(offset, -1);
                item.InvalidateDisplay();
            }

            UndoManager.CommitTransaction();
            RefreshViews();
            IsDirty = true;
        }

        /// <summary>
        /// Gives the offset points elevations. Horizontal mode copies the Z of the original vertex
        /// nearest in XY, so each new point keeps a height from the outline it came from.
        /// </summary>
        private void ExpandPolygon_FixElevations(List<T3DVector> oldPolygon, List<T3DVector> points, bool isHorizontal)
        {
            if (isHorizontal)
            {
                // Horizontal mode
                for (int i = 0; i < points.Count; i++)
                {
                    double r = EVGeometricAlgor.Distance2D(points[i], oldPolygon[0]);
                    T3DVector lclosest = oldPolygon[0];
                    for (int j = 1; j < oldPolygon.Count; j++)
                    {
                        if (EVGeometricAlgor.Distance2D(points[i], oldPolygon[j]) < r)
                        {
                            r = EVGeometricAlgor.Distance2D(points[i], oldPolygon[j]);
                            lclosest = oldPolygon[j];
                        }
                    }

                    points[i].Z = lclosest.Z;
                }
            }
            else
            {
                // Expand by surface normal along the slope of the ground
                double a, b, c;
                // Fits a least-squares plane to the original vertices and evaluates Z = a + bX +
                // cY at each new point. Example: a 100, b 0.1, c 0 gives Z 102 at X 20.
                EVGeometricAlgor.CalcLeastSquaresPlane(oldPolygon, out a, out b, out c);
                for (int i = 0; i < points.Count; i++)
                {
                    points[i].Z = a + b * points[i].X + c * points[i].Y;
                }
            }
        }
        /// <summary>
        /// Only the first selected polygon is used. With keepOriginal the clone is reshaped and the
        /// original kept. Otherwise the polygon itself is edited.
        /// </summary>
        public void ExpandPolygon(double distance, int expansionType /* horizontal=0 or slope direction=1*/, bool keepOriginal)
        {
            // We are expanding a selected polygon, get the seleced one
            PolylineClass polyline = null;
            foreach (BaseEntity item in Selected())
            {
                if (item is PolylineClass && (item as PolylineClass).PolylineType == PolylineClassType.Polygon)
                {
                    polyline = item as PolylineClass;
                    break;
                }
            }
            if (polyline == null)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(strResources.stSelectOnePolygon1);
                return;
            }

            // Expand it
            UndoManager.BeginTransaction(strResources.stUndoExpandPolygon);
            PolylineClass newPoly;
            if (keepOriginal)
            {
                newPoly = polyline.Clone() as PolylineClass;
                AddEntity(newPoly);
                UndoManager.MarkForAddUndo(newPoly);
            }
            else
            {
                newPoly = polyline;
                UndoManager.MarkForEditUndo(newPoly);
            }

            List<T3DVector> newPoint = new List<T3DVector>();
            // The distance is passed negated to the offset routine.
            EVGeometricAlgor.FindPolygonByOffset(newPoly.CoordsList, newPoint, -distance);

            // With fewer than three points the method returns here; aborting the undo transaction
            // also takes back any clone already added.
            if (newPoint.Count < 3)
            {
                UndoManager.AbortTransaction();
                return;
            }

            // recalculate elevations...
            // Keep the same plane as the original polygon
            // Stop pts following topo outside the mining area

            ExpandPolygon_FixElevations(newPoly.CoordsList, newPoint, expansionType == 0);

            // The offset points replace the polygon's vertices in the same undo step.
            newPoly.CoordsList.Clear();
            foreach (T3DVector pt in newPoint)
                newPoly.CoordsList.Add(pt);
            newPoly.InvalidateDisplay();

            UndoManager.CommitTransaction();
            RefreshViews();
            IsDirty = true;
        }
        /// <summary>
        /// The as-cast gives null hole data when the object passed is of another type than
        /// SPTHoleDesignData.
        /// </summary>
        private BaseHole MakeHoleAtPoint(T3DVector p, object holeData)
        {
            return MakeHoleAtPoint(p, holeData as SPTHoleDesignData);
        }
        /// <summary>
        /// The new hole goes on the holes layer and is drilled once here. Callers drill it again
        /// after changing bearing or angle.
        /// </summary>
        private Entities.SPTHole MakeHoleAtPoint(T3DVector p, SPTHoleDesignData holeData)
        {
            Entities.SPTHole hole = new Entities.SPTHole(p, holeData);

            hole.Layer = LayerManager.LayerByID(StandardLayerID.Holes);
            // Each hole takes the next id from the global design data, which is then advanced, so
            // ids follow the order in which holes are made.
            hole.HoleID = CommonDesign.BlastContext.Context.SPDesignData.NextHoleID;
            CommonDesign.BlastContext.Context.SPDesignData.NextHoleID = CommonDesign.BaseHole.ChangeHoleIDHole(hole.HoleID, true);
            hole.DrillHole();
            return hole;
        }

        /// <summary>
        /// Walks each selected coordinate list and places a hole at its first point, then one every
        /// spacing along the path. Leftover distance carries from one segment into the next.
        /// Polygons also walk the closing segment back to the start. Example: a line from (0,0) to
        /// (10,0) with spacing 4 gets holes at 0, 4 and 8. The leftover 2 carries into a next
        /// segment, whose first hole lands 2 along it.
        /// </summary>
        public void AddHolesAlongSelectedLines(object holeData, double spacing)
        {
            int holesAdded = 0;

            // Add holes along selected lines as desired
            UndoManager.BeginTransaction(strResources.stAddAlongLine);
            BaseHole hole;

            // Sort out countours and boundaries
            T3DVector sP = new T3DVector();
            T3DVector vec = new T3DVector();
            T3DVector lastHoleP = new T3DVector();

            // The selection is copied and cleared before holes are made, because each new hole is
            // selected as it is added.
            List<BaseEntity> olist = new List<BaseEntity>();
            foreach (BaseEntity item in Selected())
            {
                olist.Add(item);
            }
            SelectNone();
            // Iterate over polylines.
            foreach (BaseEntity item in olist)
            {
                if (item is ICoordinateList)
                {
                    ICoordinateList icl = item as ICoordinateList;
                    if (item is PolylineClass && (item as PolylineClass).PolylineType == PolylineClassType.Contour)
                        continue;             // skip contours
                                              // Iterate over a polyline

                    if (icl.CoordsList.Count < 2)
                        continue;

                    // Put a hole at start
                    sP.AssignData(icl.CoordsList[0]);
                    // The first segment's direction sets the start hole's bearing and slice
                    // direction, a quarter turn from its horizontal angle.
                    vec.AssignData(icl.CoordsList[1]);
                    vec.SubVector(icl.CoordsList[0]);
                    hole = MakeHoleAtPoint(sP, holeData);
                    // Rotate direction 90 degrees seperate these up so they pack over the front the leadin
                    hole.Bearing = vec.HorzAngle() + Math.PI / 2;
                    hole.SliceDir = hole.Bearing;
                    hole.DrillHole();
                    AddEntity(hole);
                    UndoManager.MarkForAddUndo(hole);
                    hole.Invalidate(UndoOperation.UndoOperationType.Add);
                    hole.Selected = true;
                    holesAdded++;

                    // Work through the rest of the line
                    double tDone = 0;
                    // Contours and lists with fewer than two points were skipped above, so at
                    // least one segment exists here.
                    for (int i = 0; i < icl.CoordsList.Count; i++)
                    {
                        if (i < icl.CoordsList.Count - 1)
                        {
                            vec.AssignData(icl.CoordsList[i + 1]);
                        }
                        else
                        {
                            // Open lines stop at the last vertex. Polygons add a closing segment
                            // from the last vertex back to the first.
                            if (item is PolylineClass && (item as PolylineClass).PolylineType == PolylineClassType.Polygon)
                                vec.AssignData(icl.CoordsList[0]);
                            else
                                break;
                        }
                        vec.SubVector(icl.CoordsList[i]);
                        double mag = vec.Magnitude();
                        vec.Normalize();
                        lastHoleP.AssignData(icl.CoordsList[i]);
                        // Keeps stepping while more than the remaining gap to the next hole is
                        // left on this segment. tDone holds how much of that gap earlier segments
                        // already covered.
                        while (mag > spacing - tDone)
                        {
                            sP.AssignData(vec);
                            sP.Scale(spacing - tDone);
                            sP.AddVector(lastHoleP);
                            mag -= spacing - tDone;
                            tDone = 0;

                            hole = MakeHoleAtPoint(sP, holeData);
                            // Rotate direction 90 degrees seperate these up so they pack over the front the leadin
                            hole.Bearing = vec.HorzAngle() + Math.PI / 2;
                            hole.SliceDir = hole.Bearing;
                            hole.DrillHole();
                            AddEntity(hole);
                            UndoManager.MarkForAddUndo(hole);
                            hole.Invalidate(UndoOperation.UndoOperationType.Add);
                            hole.Selected = true;
                            holesAdded++;

                            lastHoleP.AssignData(sP);
                        }
                        // The unused rest of this segment adds to the gap carried into the next
                        // one.
                        tDone += mag;
                    }
                }
            }
            if (holesAdded > 0)
            {
                UndoManager.CommitTransaction();
                LayerManager.LayerByID((int)StandardLayerID.Holes).Visible = true;
                DevExpress.XtraEditors.XtraMessageBox.Show(string.Format(strResources.stHolesAdded, holesAdded));
            }
            else
            {
                UndoManager.AbortTransaction();
            }
        }
        /// <summary>
        /// Makes one hole per selected two-point centreline polyline or simple line, forced to
        /// rotary drilling. The higher end becomes the start, which is carried along the line to Z
        /// 0 to form the collar. The length runs from that collar to the lower end.
        /// </summary>
        public void DrillHolesAlignedWithLines()
        {
            object holeData;
            if (!GetHoleDesignData(out holeData))
                return;
            (holeData as SPTHoleDesignData).DrillMethod = DrillingMethodType.Rotary;
            int holesAdded = 0;
            PolarVector holeVector;

            UndoManager.BeginTransaction(strResources.stDrillHolesAlignedWithLines);
            BaseHole hole;

            // Only two-point centreline polylines and simple lines qualify, so the loop below can
            // read exactly two coordinates.
            List<BaseEntity> olist = new List<BaseEntity>();
            foreach (BaseEntity item in Selected())
            {
                if ((item is PolylineClass && (item as PolylineClass).PolylineType == PolylineClassType.Centreline && (item as PolylineClass).CoordsList.Count == 2) || item is SimpleLineClass)
                    olist.Add(item);
            }
            if (olist.Count == 0)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(strResources.stNoLinesSelectedToDrillAlong);
                // The transaction begun above is aborted on this return.
                UndoManager.AbortTransaction();
                return;
            }
            SelectNone();

            holeVector = new PolarVector();
            foreach (BaseEntity item in olist)
            {
                ICoordinateList icl = item as ICoordinateList;
                // Choosing the higher Z end as start means the collar is taken from the upper end
                // of the line.
                if (icl.CoordsList[0].Z > icl.CoordsList[1].Z)
                {
                    holeVector.AssignStart(icl.CoordsList[0]);
                    holeVector.AssignEnd(icl.CoordsList[1]);
                }
                else
                {
                    holeVector.AssignStart(icl.CoordsList[1]);
                    holeVector.AssignEnd(icl.CoordsList[0]);
                }
                // Lines with holeVector.c below 0.01 in size, or length below 0.1, are skipped
                // before the division that follows.
                if (Math.Abs(holeVector.c) < 0.01 || holeVector.Length < 0.1)
                    continue;
                // Project back to Z=0 plane
                holeVector.StartPt.X -= holeVector.a * (holeVector.StartPt.Z - 0) / holeVector.c;
                holeVector.StartPt.Y -= holeVector.b * (holeVector.StartPt.Z - 0) / holeVector.c;
                holeVector.StartPt.Z = 0;
                hole = MakeHoleAtPoint(holeVector.StartPt, holeData);
                // Angle is the arcsine of horizontal length over length. Example: 3 over 5 gives
                // asin 0.6, about 0.6435.
                hole.Angle = Math.Asin(holeVector.HorzLength() / holeVector.Length); ;
                // When a is 0 the bearing is 0 for positive b and pi otherwise. Else it is pi/2
                // minus atan2(b, a), so a 1, b 0 gives pi/2 and a 1, b 1 gives pi/4.
                if (holeVector.a == 0)
                {
                    if (holeVector.b > 0)
                        hole.Bearing = 0;
                    else
                        hole.Bearing = Math.PI;
                }
                else
                {
                    hole.Bearing = Math.PI / 2 - Math.Atan2(holeVector.b, holeVector.a);
                }

                // Projected back to the Z = 0 plane
                if (icl.CoordsList[0].Z > icl.CoordsList[1].Z)
                    hole.Length = holeVector.StartPt.MagnOfDifference(icl.CoordsList[1]);
                else
                    hole.Length = holeVector.StartPt.MagnOfDifference(icl.CoordsList[0]);

                // We are going to oversloop this hole to rotate sideways so set the front!
                hole.SliceDir = hole.Bearing;

                // Drilled again after angle, bearing, length and slice direction are set, so the
                // drilled path uses these values.
                hole.DrillHole();
                AddEntity(hole);
                UndoManager.MarkForAddUndo(hole);

                hole.InvalidateDisplay();
                hole.Invalidate(UndoOperation.UndoOperationType.Add);
                hole.Selected = true;
                holesAdded++;
            }
            if (holesAdded > 0)
            {

                UndoManager.CommitTransaction();
                LayerManager.LayerByID((int)StandardLayerID.Holes).Visible = true;
                DevExpress.XtraEditors.XtraMessageBox.Show(string.Format(strResources.stHolesAdded, holesAdded));
            }
            else
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(strResources.stNoHolesAdded);
                UndoManager.AbortTransaction();
            }
            RefreshViews();
        }

        /// <summary>
        /// A blank stored name falls back to the preference name for the same index.
        /// </summary>
        public string SPTHoleTypeNames(int i)
        {
            string s = _SPTHoleTypeNames[i];
            if (s != "")
                return s;
            else
                return ucSPTHoleTypesPrefs.PreferenceHoleTypeName(i);
        }

        /// <summary>
        /// The index is not checked, so i must lie within the name list.
        /// </summary>
        public void SetHoleTypeName(int i, string s)
        {
            _SPTHoleTypeNames[i] = s;
        }

        /// <summary>
        /// Draws only entities on visible layers, in Entities() order.
        /// </summary>
        public void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            foreach (BaseEntity entity in Entities())
            {
                if (entity.Layer.Visible)
                {
                    entity.PrintRender(gr, rect, viewport, screenPrint);
                }
            }
        }

		void IBlastContext.SetModified()
        {
            base.SetModified();
        }

        public IBlastHeaderContext BlastHeader => _BlastHeader;
        public IBaseDesignContext BaseDesignData => _DesignData;

        public ISPDesignContext SPDesignData => _DesignData;

        public IDefaultsContext SPDefaultValues => _Defaults;

        /// <summary>
        /// Members that throw NotSupportedException have no use on a cut, and code reaching this
        /// owner through its interfaces must avoid them.
        /// </summary>
        public IAttachmentsContext FileAttachments => throw new NotSupportedException();

        public ISurfaceMgr SurfaceMgr => this;
        public bool Readonly => DataFileMgr.ReadOnly;

        /// <summary>
        /// Always reads -1 and ignores writes. HoleTargetRadius below reads 0 and throws on writes.
        /// </summary>
        public int ActiveHorizon { get => -1; set { } }
        public int HorizonCalculationMask { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        public int GetLastEBSLeadinID() => throw new NotSupportedException();
        public bool IsEBSLeadinInUse(int id) => throw new NotSupportedException();

        public double HoleTargetRadius
        {
            get => 0;
            set => throw new NotSupportedException();
        }

        public double VisualiseToTime { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        /// <summary>
        /// Returns true at the first hole with EBS whose initiation point selector's first resource
        /// name, upper-cased from its second to fifth characters, equals "EDEV".
        /// </summary>
        public bool HasEdevLoaded()
        {
            foreach (BaseNode node in Nodes())
            {
                if (node is BaseHole hole && hole.ContainsEBS())
                {
                    foreach (var ip in hole.Loading.InitPoints)
                    {
                        var tagname = ip.Selector.Resources[0].Name;
                        if (tagname.Substring(1, 4).ToUpper() == "EDEV")
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes in-hole initiation from each chosen SPTHole node in one undo transaction, then
        /// invalidates timing and quantities and marks the cut modified. RemoveEbsTiming follows
        /// the same steps.
        /// </summary>
        public void RemoveInholeInitiation(bool allHoles)
        {
            UndoManager.BeginTransaction(strResources.stRemoveTiming);

            foreach (var h in Nodes().OfType<Entities.SPTHole>())
                if (allHoles || h.Selected)
                {
                    UndoManager.MarkForEditUndo(h);
                    h.RemoveInholeInitiation();
                }

            Invalidate(SPInvalidationSet.INVLD_TIMING);
            Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
            UndoManager.CommitTransaction();
            SetModified();
        }

        public void RemoveEbsTiming(bool allHoles)
        {
            UndoManager.BeginTransaction(strResources.stRemoveTiming);

            foreach (var h in Nodes().OfType<Entities.SPTHole>())
                if (allHoles || h.Selected)
                {
                    UndoManager.MarkForEditUndo(h);
                    h.RemoveEbsTiming();
                }

            Invalidate(SPInvalidationSet.INVLD_TIMING);
            Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
            UndoManager.CommitTransaction();
            SetModified();
        }

        /// <summary>
        /// Recalculates in-hole timing for every hole and redraws each one. No undo step or dirty
        /// flag is recorded.
        /// </summary>
        public void UpdateHoleTiming()
        {
            foreach (BaseNode node in Nodes())
            {
                BaseHole hole = node as BaseHole;
                if (hole != null)
                {
                    hole.CalcInholeTiming();
                    hole.InvalidateDisplay();
                }
            }
        }

        /// <summary>
        /// Names not offered by GetSettingPageNames give null.
        /// </summary>
        public IModuleAppSettingsPage CreateSettingsPage(string name)
        {
            if (name == OPTION_PAGE_HEADER)
                return new ucCutHeader();

            else if (name == SPTBlast.OPTION_PAGE_HOLE_TYPES)
                return new ucSPTHoleTypesPrefs();

            else
                return null;
        }

        /// <summary>
        /// A mutable static field that CreateSettingsPage and GetSettingPageNames both compare
        /// against.
        /// </summary>
        public static string OPTION_PAGE_HEADER = "Cut header";

        /// <summary>
        /// Both pages use this owner as their data container.
        /// </summary>
        public ModuleAppSettingsItem[] GetSettingPageNames()
        {
            ModuleAppSettingsItem[] retArray = new ModuleAppSettingsItem[2];

            retArray[0].PageName = OPTION_PAGE_HEADER;
            retArray[0].DataContainer = this;

            retArray[1].PageName = SPTBlast.OPTION_PAGE_HOLE_TYPES;
            retArray[1].DataContainer = this;

            return retArray;
        }
        public IEnumerable<ISurface> Surfaces()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Only the bench and the first floor are mapped. Other surface ids give null.
        /// </summary>
        public ISurface SurfaceByID(SPSurfaceType id)
        {
            if (id == SPSurfaceType.DrillBench)
                return _FacePlane;
            else if (id == SPSurfaceType.DrillFloor1)
                return _EndPlane;
            else
                return null;
        }

        public bool BenchSurfaceAvailable => true;

        /// <summary>
        /// Every floor index is reported available, and the floor methods below ignore their floor
        /// argument because the single end plane serves all floors.
        /// </summary>
        public bool FloorSurfaceAvailable(int floor)
        {
            return true;
        }

        public bool DrapePointOnBench(T3DVector point)
        {
            return _FacePlane.DrapePointOnSurface(point);
        }

        /// <summary>
        /// Builds a unit-length vector from the point with the bearing and pi minus the angle, and
        /// intersects it with the face plane. A return of 0 from FindLineIntercept counts as a hit.
        /// </summary>
        public bool ProjectPointOnBench(T3DVector point, double angle, double bearing, out T3DVector result)
        {
            PolarVector vector = new PolarVector(point, bearing, Math.PI - angle, 1.0);
            int index = 0;
            if (_FacePlane.FindLineIntercept(vector, true, out result, ref index) == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Same intersection as ProjectPointOnBench, against the end plane.
        /// </summary>
        public bool DrapePointOnFloor(T3DVector point, double angle, double bearing, out T3DVector result, int floor)
        {
            PolarVector vector = new PolarVector(point, bearing, Math.PI - angle, 1.0);
            int index = 0;
            if (_EndPlane.FindLineIntercept(vector, true, out result, ref index) == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Takes a ready-made vector and intersects it with the end plane.
        /// </summary>
        public bool DrapePointOnFloor(PolarVector vec, out T3DVector result, int floor)
        {
            int index = 0;
            if (_EndPlane.FindLineIntercept(vec, true, out result, ref index) == 0)
                return true;
            return false;
        }

        public bool FindCollarZ(double x, double y, out double z)
        {
            throw new NotSupportedException();
        }

        public void RegisterSurface(SPSurfaceType id, ISurface surface, IUndoManager undoMgr)
        {
            throw new NotSupportedException();
        }

        public bool IsEBSLIILeadinInUse() => throw new NotSupportedException();
        public bool IsEBSNoneLIILeadinInUse() => throw new NotSupportedException();
        public bool DoSubMSLIILoggersExist() => throw new NotSupportedException();
        public void RemoveSubMSModeForAllLIILoggers() => throw new NotSupportedException();

        public bool IsWirelessInUse() => throw new NotSupportedException();
        public bool IsNonWirelessInUse() => throw new NotSupportedException();
        public void RemoveWireless() => throw new NotSupportedException();
        public void RemoveNonWireless() => throw new NotSupportedException();
        /// <summary>
        /// Rock volume is the hull's area times the required advance. Example: hull area 12 and
        /// advance 4 give 48. Explosive mass sums ExplWeight over holes whose edge nearest the hull
        /// centre lies inside the hull. Fewer than three points give 0 for both, and the hull list
        /// is filled for the caller.
        /// </summary>
        public void PowderFactorCalculator(IEnumerable<T3DVector> poly, List<T3DVector> hull, out double rockVolume, out double explosiveMass)
        {
            rockVolume = 0;
            explosiveMass = 0;

            if (poly.Count() < 3)
                return;

            EVGeometricAlgor.CreateConvexHull(poly.ToList(), hull);

            T3DVector centre = EVGeometricAlgor.Centroid(hull);
            foreach (BaseHole hole in Holes())
            {
                if (CheckHoleInside(hull, hole, centre))
                    explosiveMass += hole.ExplWeight;
            }

            rockVolume = Math.Abs(GeometricCalculations.PolygonArea(hull)) * RequiredAdvance;
        }

        /// <summary>
        /// Collects substitutions from the resources, every hole and the loading rules into the
        /// manager passed in, and returns that same manager.
        /// </summary>
        public RMProductSubstitutions CheckForBMSProductSubstitution(RMProductSubstitutions substitutionMgr)
        {
            // Check design resources
            Resources.FindProductSubstitutions(substitutionMgr);
            // Check holes
            foreach (BaseHole node in Holes())
            {
                node.FindProductSubstitutions(substitutionMgr);
            }
            // Check iITEMS
            OldLoadingRules.FindProductSubstitutions(substitutionMgr);

            return substitutionMgr;
        }
        /// <summary>
        /// Has each hole and the loading rules ensure their resources are present in this owner's
        /// resources.
        /// </summary>
        public void EnsureResourcesFromBlast()
        {
            foreach (BaseHole node in this.Holes())
            {
                node.EnsureResourcesFromBlast(Resources);
            }
            OldLoadingRules.EnsureResourcesFromBlast(Resources);
        }

        /// <summary>
        /// Applies substitutions in the same three places CheckForBMSProductSubstitution searches,
        /// then marks the cut dirty and invalidates everything for redraw.
        /// </summary>
        public void ApplyProductSubstitutions(RMProductSubstitutions substitutions)
        {
            _RMSelectorMgr.ApplyProductSubstitutions(substitutions);
            // Apply changes to holes
            foreach (BaseHole node in Holes())
            {
                node.ApplyProductSubstitutions(substitutions);
            }
            // Check ITEMS
            OldLoadingRules.ApplyProductSubstitutions(substitutions);

            this.IsDirty = true;
            // Force redraw
            this.Invalidate(SPInvalidationSet.INVLD_ALL);
        }

        /// <summary>
        /// Declared async void, so callers cannot await it. Collects substitutions and stops when
        /// none are found. Otherwise it asks whether to use cached country products, pick a site or
        /// cancel, loads or picks accordingly, and then opens the substitution editor.
        /// </summary>
        public async void CheckSubstitutions()
        {
            AppUtils.LogInfo("Checking for product sustitutions");
            RMProductSubstitutions substitutions = new RMProductSubstitutions();
            substitutions = CheckForBMSProductSubstitution(substitutions);
            // A null result or a count of zero ends the method after logging.
            if (substitutions == null || substitutions.Count <= 0)
            {
                AppUtils.LogInfo("No product substitutions found");
                return;
            }
            AppUtils.LogInfo(string.Format($"{substitutions.Count} product substitutions found"));
            substitutions.DebugDump();

            int choice = 1;
            bool Error = false;
            string ErrorMessage = "";

            // The buttons return 1 for cached country data, 2 for site selection and 3 for cancel.
            choice = MessageBoxEnh.Show(strResources.stUpdateProducts, strResources.stBlastIQInvalidProducts, null, MessageBoxIcon.Question, new[] { new MessageBoxEnhButton(string.Format(strResources.stCountryListProducts, CountrySupport.CountryCode), 1, strResources.stUseCachedCountryData, true, false), new MessageBoxEnhButton(strResources.stSelectBlastIQSite, 2, strResources.stSelectBlastIQSiteTip, false, false), new MessageBoxEnhButton(strResources.stCancel, 3, strResources.stCancelTip, false, true) });

            if (choice == 3)
            {
                XtraMessageBox.Show(AppUtils.MainForm, strResources.stUpdateProducts2, strResources.stBlastIQInvalidProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Choice 1 also switches the project to country resources with the current country
                // code. ProjectContext must be an SPTProject for these casts.
                if (choice == 1)
                {
                    ((SPTProject)ProjectContext).UseCountryResources = true;
                    ((SPTProject)ProjectContext).CountryCode = CountrySupport.CountryCode;

                    // With no cached data, the code awaits a reachability check before offering
                    // the country and site picker. An unreachable service or a cancelled picker
                    // sets an error message.
                    if (CountrySupport.CachedDataExists())
                    {
                        List<string> problems = new List<string>();
                        int count = 0;
                        CosmosProductMgr.LoadCountryProductsFromCache(CountrySupport.CountryCode, null, problems, ref count, out _);
                        if (problems.Count > 0)
                        {
                            frmListMappingProblems.Execute(AppUtils.MainForm, problems);
                            XtraMessageBox.Show(AppUtils.MainForm, string.Format(strResources.stCosmosProductImported3, count, problems.Count, CountrySupport.CountryCodeToName(CountrySupport.CountryCode)), strResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            XtraMessageBox.Show(AppUtils.MainForm, string.Format(strResources.stCosmosProductImported4, count, problems.Count, CountrySupport.CountryCodeToName(CountrySupport.CountryCode)), strResources.stCosmosProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        var isReachable = await CosmosAuthenticator.Instance.CosmosReachable();

                        if (isReachable)
                        {
                            if (!frmPickCountrySite.Execute(AppUtils.MainForm, this))
                            {
                                Error = true;
                                ErrorMessage = strResources.stUpdateProducts5;
                            }
                        }
                        else
                        {
                            Error = true;
                            ErrorMessage = strResources.stUpdateProducts6;
                        }
                    }
                }
                else if (choice == 2)
                {
                    // Choice 2 goes straight to the picker, and cancelling it sets an error
                    // message.
                    if (!frmPickCountrySite.Execute(AppUtils.MainForm, this))
                    {
                        Error = true;
                        ErrorMessage = strResources.stUpdateProducts8;
                    }
                }
                else
                {
                    return;
                }

            }
            finally
            {
                // The cursor is set back to Default, not to the one shown before.
                Cursor.Current = Cursors.Default;
            }

            // A message set above is shown and ends the method, so the substitution editor never
            // opens after a failed load.
            if (ErrorMessage != "")
            {
                if (Error)
                    XtraMessageBox.Show(AppUtils.MainForm, ErrorMessage, strResources.stBlastIQInvalidProducts, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    XtraMessageBox.Show(AppUtils.MainForm, ErrorMessage, strResources.stBlastIQInvalidProducts, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Accepting the editor applies the substitutions and clears undo history, so earlier
            // steps cannot be undone afterwards. A warning follows when some substitutions remain
            // unresolved.
            if (frmEditProductSubstitutionsDlg.Execute(AppUtils.MainForm, PickLists, (SPTProject)ProjectContext, substitutions))
            {
                ApplyProductSubstitutions(substitutions);
                UndoManager.Clear();
                IsDirty = true;
                RefreshViews();
                if (substitutions.HasUnResolved())
                    DevExpress.XtraEditors.XtraMessageBox.Show(AppUtils.MainForm, strResources.stUpdateProducts4, strResources.stBlastIQInvalidProducts, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // Cancelling the editor leaves the cut unchanged and shows the same warning.
                DevExpress.XtraEditors.XtraMessageBox.Show(AppUtils.MainForm, strResources.stUpdateProducts4, strResources.stBlastIQInvalidProducts, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
        }
    }
}
