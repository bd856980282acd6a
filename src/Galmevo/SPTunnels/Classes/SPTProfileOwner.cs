/*
 * Owns the entities of one tunnel profile document and keeps its SurveyEntities list in step with
 * the base owner on every add and remove; adding a custom profile deletes the one FindProfile
 * already finds. The document is stored as an archive of four streams, Header.Xml,
 * SPProfileData.Xml, UIDefaults.Xml and Thumbnail.jpg, either at the root of its own file or under
 * a per-profile folder prefix inside a project file. Reads run between DataFileMgr.BeginRead and
 * EndRead and are followed by AfterLoading. Older profile files are turned into this archive form
 * by an external converter process. The editing commands (paste, move or copy, polygon expansion,
 * arc fillets on the profile outline, and conversions between points, circles, polylines and
 * polygons) wrap their changes in UndoManager transactions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Properties;
using QuateLio;

namespace Galmevo.SPTunnels.Classes
{
    [XSerializable]
    public partial class SPTProfileOwner : BaseEntityOwner, IXmlSerializable, IScalePrint, IBlastContext, IBaseBlastContext
    {
        /// <summary>
        /// Used three ways: as the 2D pick distance for vertices and segments in AddArcToProfile,
        /// as the shortest edge length the fillet helpers accept, and squared (0.01) as the
        /// smallest determinant FindEnclosedCircle accepts before it treats two edges as parallel.
        /// </summary>
        private const double PROFILE_HIT_TEST = 0.1;

        public static string OPTION_PAGE_HEADER = "Project header";

        #region Fields/Properties

        /// <summary>
        /// Backing field for ViewHolesReversed; within this class it is changed only through that
        /// property, so each change comes with a view refresh.
        /// </summary>
        private bool _ReverseView = false;   //sort of mimicking drillholes
        /// <summary>
        /// Identity of the profile, new per instance and replaced by the stored value in ReadXml;
        /// SaveToProjectFile uses it to name the folder that holds this profile's streams inside a
        /// project file.
        /// </summary>
        private Guid _Guid;
        private FileHeader _FileHeader;
        /// <summary>
        /// Handles the archive on disk; the constructor hands it the private DataFileSave overload
        /// as its save callback, and FileName, ReadFile and SaveFile all go through it.
        /// </summary>
        private readonly DataFileMgr _DataFileMgr;
        private readonly UIDefaultValues _UIDefaults;

        public Guid Guid
        {
            get { return _Guid; }
            set { _Guid = value; }
        }

        public string FileName
        {
            get { return _DataFileMgr.Filename; }
            set { _DataFileMgr.Filename = value; }
        }

        public IFileHeader FileHeader { get { return _FileHeader; } }
        public DataFileMgr DataFileMgr { get { return _DataFileMgr; } }
        public UIDefaultValues UIDefaults { get { return _UIDefaults; } }
        public string SiteName { get { return CosmosSettings?.SiteName; } }
        public Guid? SiteId { get { return CosmosSettings?.SiteID; } }
        /// <summary>
        /// Looks at BlastContext.Context, taking the settings of an SPTBlast first and of an
        /// SPTCutOwner otherwise, and yields null when the context is neither or has no settings;
        /// SiteName and SiteId pass that null on. Assigning to it has no effect.
        /// </summary>
        public BlastCosmosSettings CosmosSettings { get { return (BlastContext.Context as SPTBlast)?.CosmosSettings ?? (BlastContext.Context as SPTCutOwner)?.CosmosSettings; } set { } }
        public Galmevo.RMLibrary.CheckForSiteResourceHandler CheckForSiteResources { get; set; }
        public IProjectContext ProjectContext { get; set; }

        #endregion

        /// <summary>
        /// Each new owner gets a fresh Guid, which ReadXml overwrites when a stored one is read,
        /// and a DataFileMgr wired to the bool overload of DataFileSave so that saves started by
        /// the manager write the four document streams.
        /// </summary>
        public SPTProfileOwner()
            : base()
        {
            _Guid = Guid.NewGuid();
            _DataFileMgr = new DataFileMgr(AppUtils.MainForm, false, 100000, 0, DataFileSave);
            _FileHeader = new FileHeader();
            _UIDefaults = new UIDefaultValues();
        }
        /// <summary>
        /// The setter refreshes all views on every assignment, even when the value is unchanged.
        /// </summary>
        public bool ViewHolesReversed
        {
            get 
            { 
                return _ReverseView; 
            }
            set
            {
                _ReverseView = value;
                RefreshViews();
            }
        }

        /// <summary>
        /// Returns the first SPTCustomProfileObject in SurveyEntities in list order, or null when
        /// there is none; AddEntity and AddArcToProfile both rely on this lookup.
        /// </summary>
        public SPTCustomProfileObject FindProfile()
        {
            foreach (BaseEntity entity in SurveyEntities)
            {
                if (entity is SPTCustomProfileObject)
                    return (entity as SPTCustomProfileObject);
            }
            return null;
        }

        /// <summary>
        /// Reports the type of the first TunnelProfileObject in list order, and Custom when the
        /// list holds none, so an empty document reads as custom.
        /// </summary>
        public TunnelProfileObject.ProfileTypeEnum FindProfileType()
        {
            foreach (BaseEntity entity in SurveyEntities)
            {
                if (entity is TunnelProfileObject)
                    return (entity as TunnelProfileObject).ProfileType;
            }
            return TunnelProfileObject.ProfileTypeEnum.Custom;
        }

        /// <summary>
        /// Replaces a standard-shaped profile with an editable custom one. The loop has no break,
        /// so when several non-custom TunnelProfileObjects exist the last one in the list is
        /// converted; with none the method returns without change.
        /// </summary>
        public void ConvertStandardToCustomProfile()
        {
            TunnelProfileObject stdProfile = null;
            foreach (BaseEntity entity in SurveyEntities)
            {
                if (entity is TunnelProfileObject && ((entity as TunnelProfileObject).ProfileType != TunnelProfileObject.ProfileTypeEnum.Custom))
                    stdProfile = entity as TunnelProfileObject;
            }
            if (stdProfile == null)
                return;
            SPTCustomProfileObject customProfile = new SPTCustomProfileObject();
            customProfile.Layer = stdProfile.Layer;
            // AddRange copies the vector references, so the new profile shares its vertex objects
            // with the standard one, which is deleted right after.
            customProfile.CoordsList.AddRange(stdProfile.CoordsList);
            customProfile.StartPoint = stdProfile.StartPoint;
            customProfile.EndPoint = stdProfile.EndPoint;
            // The new profile is added before the standard one is deleted; through AddEntity this
            // also deletes any custom profile already present.
            AddEntity(customProfile);
            stdProfile.Delete(true, false);
        }

        /// <summary>
        /// Besides ensuring the shared SP layers exist, turns on labels for layer 30, the same
        /// layer Paste puts converted profiles on; a missing layer 30 is skipped without error.
        /// </summary>
        protected override void MakeDefaultLayers()
        {
            SPLayerDefs.EnsureSPPLayersPresent(LayerManager);
            var layer30 = LayerManager.LayerByID(30);
            if (layer30 != null)
            {
                layer30.ShowLabels = true;
            }
        }

        /// <summary>
        /// The base owner gets the entity first, then any custom profile already found is deleted,
        /// then the entity is appended to SurveyEntities and the add/delete invalidation is raised.
        /// The search for the existing profile comes before the new entity is appended below.
        /// </summary>
        public override void AddEntity(BaseEntity entity, bool silent = false)
        {
            base.AddEntity(entity, silent);
            //If this is a custom profile then delete any existing one
            if (entity is SPTCustomProfileObject)
            {
                var profile = FindProfile();
                if (profile != null)
                    profile.Delete(true, true);
            }

            SurveyEntities.Add(entity);
            Invalidate(SPInvalidationSet.INVLD_ADDDELETE);
        }

        /// <summary>
        /// Mirrors AddEntity: removes from the base owner, then from SurveyEntities, then raises
        /// the same add/delete invalidation.
        /// </summary>
        public override void RemoveEntity(BaseEntity entity, bool massive)
        {
            base.RemoveEntity(entity, massive);
            SurveyEntities.Remove(entity);
            Invalidate(SPInvalidationSet.INVLD_ADDDELETE);
        }

        /// <summary>
        /// Yields the SurveyEntities lazily, one at a time, so the list is read as the caller
        /// iterates rather than copied up front.
        /// </summary>
        public override IEnumerable<BaseEntity> Entities()
        {
            foreach (BaseEntity entity in SurveyEntities)
            {
                yield return entity;
            }
        }

        public override bool Contains(BaseEntity entity)
        {
            if (SurveyEntities.Contains(entity))
                return true;
            return false;
        }

        public override int GetCount()
        {
            return SurveyEntities.Count;
        }

        /// <summary>
        /// Returns null for any TunnelProfileObject and SurveyEntities for every other entity.
        /// </summary>
        public override IList GetCollection(BaseEntity entity)
        {
            if (entity is TunnelProfileObject)
                return null;
            return SurveyEntities;
        }

        /// <summary>
        /// Runs only when the clipboard holds "EntityStream" data, which is read back as a
        /// MemoryStream with the root name "EntityClipStream". Everything happens inside one undo
        /// transaction, in three ordered passes: all entities are added and marked for undo first,
        /// then each gets AfterLoad, then each gets AfterPaste.
        /// </summary>
        public override void Paste()
        {
            if (Clipboard.ContainsData("EntityStream"))
            {
                SelectNone();
                UndoManager.BeginTransaction(strResources.stPasteSelection);
                MemoryStream instream = (MemoryStream)Clipboard.GetData("EntityStream");
                XmlExtendedReader reader = new XmlExtendedReader(instream);
                reader.AddDefaultClasses(CheckAssemblyForLoad);
                reader.XmlRootName = "EntityClipStream";
                reader.BeginDoc();

                PasteXml(reader);
                List<BaseEntity> NewObjects = new List<BaseEntity>();
                reader.ReadList("Entities", NewObjects);
                foreach (BaseEntity entity in NewObjects)
                {
                    // A pasted TunnelProfileObject is not added itself: a new
                    // SPTCustomProfileObject on layer 30 takes its vertices, and since AddEntity
                    // deletes the current custom profile, pasting a profile replaces the one in
                    // the document. Only the vertices are carried over, not start or end points.
                    if (entity is TunnelProfileObject)
                    {
                        SPTCustomProfileObject profile = new SPTCustomProfileObject();
                        profile.Layer = LayerManager.LayerByID(30);
                        profile.CoordsList.AddRange((entity as TunnelProfileObject).CoordsList);
                        profile.BeforePaste();
                        AddEntity(profile);
                        UndoManager.MarkForAddUndo(profile);
                        profile.InvalidateCalculations();
                        profile.InvalidateDisplay();
                        profile.Selected = true;
                    }
                    else
                    {
                        // Other entities are added as read and then re-pointed at this owner
                        // through SetNewManager before being marked for undo.
                        entity.BeforePaste();
                        AddEntity(entity);
                        entity.SetNewManager(this);
                        UndoManager.MarkForAddUndo(entity);
                        entity.InvalidateCalculations();
                        entity.InvalidateDisplay();
                        entity.Selected = true;
                    }
                }

                foreach (BaseEntity entity in NewObjects)
                {
                    entity.AfterLoad();
                }
                foreach (BaseEntity entity in NewObjects)
                {
                    entity.AfterPaste();
                }
                reader.EndDoc();
                UndoManager.CommitTransaction();
            }
        }

        public override void Notification(NotificationMessage anObject)
        {
        }

        /// <summary>
        /// Load a header from a file
        /// </summary>
        /// <param name="filename">FIle</param>
        /// <param name="title">Title string when returned</param>
        /// <param name="author">Author string when returned</param>
        /// <param name="description">Description string when returned</param>
        /// <param name="thumbnail">Thumbnail image when retuned</param>
        /// <returns></returns>
        public static bool OpenFileHeader(string filename, out string title, out string author, out string description, out Bitmap thumbnail)
        {
            // All out values are cleared first, so a false return from a missing file or a missing
            // Header.Xml entry leaves them empty or null. A missing Thumbnail.jpg also returns
            // false, but by then title, author and description are already filled.
            title = "";
            author = "";
            description = "";
            thumbnail = null;
            if (!File.Exists(filename))
                return false;
            using (FileStream archiveStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                using (ZipArchive archive = new ZipArchive(archiveStream, ZipArchiveMode.Read))
                {
                    ZipArchiveEntry entry = archive.GetEntry("Header.Xml");
                    if (entry == null)
                        return false;
                    MemoryStream memStream = new MemoryStream();
                    Stream stream = entry.Open();
                    stream.CopyTo(memStream);
                    memStream.Position = 0;
                    FileHeader fh = new FileHeader();
                    XmlExtendedReader rd = new XmlExtendedReader(memStream);
                    rd.AddDefaultClasses(StaticCheckAssemblyForLoad);
                    rd.ReadRoot(fh);
                    rd.Close();
                    title = fh.Title;
                    author = fh.Author;
                    description = fh.Description;

                    entry = archive.GetEntry("Thumbnail.jpg");
                    if (entry == null)
                        return false;
                    memStream = new MemoryStream();
                    stream = entry.Open();
                    stream.CopyTo(memStream);
                    memStream.Position = 0;
                    thumbnail = new Bitmap(memStream);
                }
            }
            return true;
        }

        /// <summary>
        /// Filters which assemblies the XML reader may load types from. The simple name is the text
        /// before the first comma of FullName, lower-cased, and it passes if it contains one of
        /// four fragments or equals one of five names; for example "Galmevo.SPCommon, Version=...,
        /// Culture=neutral" gives "galmevo.spcommon", which contains "galmevo" and passes.
        /// </summary>
        public static bool StaticCheckAssemblyForLoad(Assembly asm)
        {
            string[] asmName = asm.FullName.Split(new char[] { ',' });
            string shortName = asmName[0].ToLower();
            return (shortName.Contains("shotplus") || shortName.Contains("shotplust") || shortName.Contains("calnoza") || shortName.Contains("galmevo") ||
                    shortName == "rmlibrary" || shortName == "evlibrary" || shortName == "commondesign" || shortName == "spcommon" || shortName == "sptunnels");
        }

        /// <summary>
        /// Deletes the existing file before BeginSave so the save starts with nothing on disk at
        /// that path; a failed delete is swallowed and the save still goes ahead. DataFileSave runs
        /// only when BeginSave returns true, while EndSave runs in every case through the finally
        /// block, including when BeginSave returns false or throws.
        /// </summary>
        public void SaveFile()
        {
            try
            {
                if (!string.IsNullOrEmpty(_DataFileMgr.Filename) && File.Exists(_DataFileMgr.Filename))
                {
                    try
                    {
                        // Delete the file first
                        File.Delete(_DataFileMgr.Filename);
                    }
                    catch (Exception)
                    {
                        // Ignore any errors
                    }
                }
                if (_DataFileMgr.BeginSave(false))
                    DataFileSave(_DataFileMgr, false);
            }
            finally
            {
                _DataFileMgr.EndSave(false);
            }
        }


        /// <summary>
        /// Writes into an existing archive such as a project file, putting the four streams under
        /// "Profiles/{guid}/"; the "b" format wraps the Guid in braces, giving names like
        /// "Profiles/{xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}/Header.Xml". ReadFileFromFolder must be
        /// given the same prefix to read it back.
        /// </summary>
        public void SaveToProjectFile()
        {
            try
            {
                if (_DataFileMgr.BeginSaveExisting(false))
                    DataFileSave(_DataFileMgr, "Profiles/" + _Guid.ToString("b") + "/");
            }
            finally
            {
                _DataFileMgr.EndSave(false);
            }
        }

        /// <summary>
        /// Takes a profile file (.SPP) and converts it to an SPP2 file.
        /// Runs the conversion utility as an external process.
        /// </summary>
        /// <param name="filename">Source file</param>
        /// <param name="silent"></param>
        /// <returns></returns>
        public static bool ConvertFile(string filename, bool silent)
        {
            //Run the conversion utility
            string tempProfileFile = Path.Combine(Path.GetTempPath(), Path.GetFileName(Path.ChangeExtension(filename, ".xml")));
            // The converter writes its XML to the temp folder under the source name with an .xml
            // extension, so "Tunnel1.SPP" becomes "Tunnel1.xml" there; both paths are passed
            // quoted, so a path with spaces stays one argument.
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            proc.StartInfo.FileName = AppUtils.ExePath() + "SPPConverter.exe";
            proc.StartInfo.Arguments = ("\"" + filename + "\" \"" + tempProfileFile + "\"");
            proc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            // A leftover file from an earlier run is removed first, so the File.Exists check after
            // the process exits sees only this run's output.
            if (File.Exists(tempProfileFile))
                File.Delete(tempProfileFile);
            proc.Start();
            // Blocks until the converter exits; success needs both a zero exit code and the output
            // file.
            proc.WaitForExit();
            int exitCode = proc.ExitCode;
            proc.Close();

            if (exitCode != 0 || !File.Exists(tempProfileFile))
            {
                if (!silent)
                    DevExpress.XtraEditors.XtraMessageBox.Show(strResources.stFailedToConvertProfileFile + " " + Path.GetFileName(filename));
                AppUtils.LogError("Failed to convert profile file: " + filename);
                return false;
            }

            //Now we need to create a new file with the .SPP2 extension
            string newFileName = Path.ChangeExtension(filename, ".SPP2");
            // The .SPP2 file sits next to the source; OpenOrCreate with Update mode means an
            // existing .SPP2 at that path is opened and its entries updated rather than the file
            // being created anew.
            using (FileStream archiveStream = new FileStream(newFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            using (ZipArchive archive = new ZipArchive(archiveStream, ZipArchiveMode.Update))
            using (MemoryStream memStream = new MemoryStream())
            using (MemoryStream memStream2 = new MemoryStream())
            using (MemoryStream memStream3 = new MemoryStream())
            {
                // The converted XML is parsed into a fresh owner only to obtain a FileHeader and
                // UIDefaults to write alongside it.
                SPTProfileOwner profile = new SPTProfileOwner();
                using (MemoryStream mem2 = new MemoryStream(File.ReadAllBytes(tempProfileFile)))
                {
                    mem2.Position = 0;
                    XmlExtendedReader rd = new XmlExtendedReader(mem2);
                    rd.AddDefaultClasses(StaticCheckAssemblyForLoad);
                    rd.ReadRoot(profile);
                    rd.Close();
                }
                using (XmlExtendedWriter wr1 = new XmlExtendedWriter(memStream, Encoding.UTF8))
                {
                    wr1.WriteRoot(profile.FileHeader);
                    wr1.Flush();
                    memStream.Position = 0;
                    DataFileMgr.UpdateStream(archive, "Header.Xml", memStream);
                }
                // The converter output is stored unchanged as SPProfileData.Xml, not re-serialised
                // from the parsed owner.
                DataFileMgr.UpdateStream(archive, "SPProfileData.Xml", File.OpenRead(tempProfileFile));
                using (XmlExtendedWriter wr2 = new XmlExtendedWriter(memStream2, Encoding.UTF8))
                {
                    wr2.WriteRoot(profile.UIDefaults);
                    wr2.Flush();
                    memStream2.Position = 0;
                    DataFileMgr.UpdateStream(archive, "UIDefaults.Xml", memStream2);
                }
                string jpgName = Path.ChangeExtension(tempProfileFile, ".jpg");
                // Uses a .jpg of the same name beside the temp XML, for example "Tunnel1.jpg" in
                // the temp folder, or the built-in No_image resource when there is none.
                Image jpg = File.Exists(jpgName) ? new Bitmap(jpgName) : Resources.No_image;
                jpg.Save(memStream3, ImageFormat.Jpeg);
                memStream3.Position = 0;
                DataFileMgr.UpdateStream(archive, "Thumbnail.jpg", memStream3);
            }
            return true;
        }

        #region Serialization/deserialization

        /// <summary>
        /// Instance version of StaticCheckAssemblyForLoad with the same name test; Paste passes it
        /// to the clipboard reader.
        /// </summary>
        public override bool CheckAssemblyForLoad(Assembly asm)
        {
            string[] asmName = asm.FullName.Split(new char[] { ',' });
            string shortName = asmName[0].ToLower();
            return (shortName.Contains("shotplus") || shortName.Contains("shotplust") || shortName.Contains("calnoza") || shortName.Contains("galmevo") ||
                    shortName == "rmlibrary" || shortName == "evlibrary" || shortName == "commondesign" || shortName == "spcommon" || shortName == "sptunnels");
        }

        /// <summary>
        /// Reads the owner's own file, whose name must already be set through FileName. Streams are
        /// read in a fixed order: SPProfileData.Xml into this owner through ReadXml, then
        /// UIDefaults.Xml, then Thumbnail.jpg into the manager's thumbnail. EndRead always runs,
        /// but AfterLoading is reached only when all three reads succeed, since an exception leaves
        /// the method after the finally block.
        /// </summary>
        public void ReadFile(bool attach)
        {
            try
            {
                _DataFileMgr.BeginRead();
                MemoryStream instream = _DataFileMgr.GetStream("SPProfileData.Xml");
                XmlExtendedReader rd = new XmlExtendedReader(instream);
                rd.AddDefaultClasses(StaticCheckAssemblyForLoad);
                rd.ReadRoot(this);
                rd.Close();
                instream.Close();
                instream = _DataFileMgr.GetStream("UIDefaults.Xml");
                rd = new XmlExtendedReader(instream);
                rd.AddDefaultClasses(StaticCheckAssemblyForLoad);
                rd.ReadRoot(UIDefaults);
                rd.Close();
                instream.Close();
                instream = _DataFileMgr.GetStream("Thumbnail.jpg");
                DataFileMgr.Thumbnail = new Bitmap(instream);
            }
            finally
            {
                _DataFileMgr.EndRead();
            }
            AfterLoading(attach);
        }

        /// <summary>
        /// Same read sequence as ReadFile with folder prefixed to every stream name; the prefix
        /// must include its trailing slash, as the "Profiles/{guid}/" built by SaveToProjectFile
        /// does.
        /// </summary>
        public void ReadFileFromFolder(bool attach, string folder)
        {
            try
            {
                _DataFileMgr.BeginRead();
                MemoryStream instream = _DataFileMgr.GetStream(folder + "SPProfileData.Xml");
                XmlExtendedReader rd = new XmlExtendedReader(instream);
                rd.AddDefaultClasses(StaticCheckAssemblyForLoad);
                rd.ReadRoot(this);
                rd.Close();
                instream.Close();
                instream = _DataFileMgr.GetStream(folder + "UIDefaults.Xml");
                rd = new XmlExtendedReader(instream);
                rd.AddDefaultClasses(StaticCheckAssemblyForLoad);
                rd.ReadRoot(UIDefaults);
                rd.Close();
                instream.Close();
                instream = _DataFileMgr.GetStream(folder + "Thumbnail.jpg");
                DataFileMgr.Thumbnail = new Bitmap(instream);
            }
            finally
            {
                _DataFileMgr.EndRead();
            }
            AfterLoading(attach);
        }

        /// <summary>
        /// Gives every survey entity its AfterLoad call once the whole document is read; attach is
        /// not read in this body.
        /// </summary>
        public virtual void AfterLoading(bool attach)
        {
            foreach (BaseEntity entity in SurveyEntities)
                entity.AfterLoad();
        }

        /// <summary>
        /// Save callback handed to DataFileMgr in the constructor. Writes the four streams in the
        /// order header, profile data, UI defaults, thumbnail, each serialised into its own
        /// MemoryStream that is rewound to 0 before UpdateStream reads it; recovery is not read in
        /// this body and the result is always true.
        /// </summary>
        private bool DataFileSave(DataFileMgr mgr, bool recovery)
        {
            MemoryStream headerstream = new MemoryStream();
            using (XmlExtendedWriter wwr1 = new XmlExtendedWriter(headerstream, Encoding.UTF8))
            {
                wwr1.WriteRoot(FileHeader);
                wwr1.Flush();
                headerstream.Position = 0;
                mgr.UpdateStream("Header.Xml", headerstream);
            }

            MemoryStream datastream = new MemoryStream();
            using (XmlExtendedWriter wwr = new XmlExtendedWriter(datastream, Encoding.UTF8))
            {
                wwr.WriteRoot(this);
                wwr.Flush();
                datastream.Position = 0;
                mgr.UpdateStream("SPProfileData.Xml", datastream);
            }

            MemoryStream defstream = new MemoryStream();
            using (XmlExtendedWriter wwr2 = new XmlExtendedWriter(defstream, Encoding.UTF8))
            {
                wwr2.WriteRoot(UIDefaults);
                wwr2.Flush();
                defstream.Position = 0;
                mgr.UpdateStream("UIDefaults.Xml", defstream);
            }

            MemoryStream jpgstream = new MemoryStream();
            // The thumbnail is re-encoded as JPEG on every save.
            DataFileMgr.Thumbnail.Save(jpgstream, ImageFormat.Jpeg);
            jpgstream.Position = 0;
            mgr.UpdateStream("Thumbnail.jpg", jpgstream);
            return true;
        }

        /// <summary>
        /// Same four streams as the callback above but with folder prefixed to each name; an empty
        /// folder gives the root names.
        /// </summary>
        public bool DataFileSave(DataFileMgr mgr, string folder)
        {
            MemoryStream headerstream = new MemoryStream();
            using (XmlExtendedWriter wwr1 = new XmlExtendedWriter(headerstream, Encoding.UTF8))
            {
                wwr1.WriteRoot(FileHeader);
                wwr1.Flush();
                headerstream.Position = 0;
                mgr.UpdateStream(folder + "Header.Xml", headerstream);
            }

            MemoryStream datastream = new MemoryStream();
            using (XmlExtendedWriter wwr = new XmlExtendedWriter(datastream, Encoding.UTF8))
            {
                wwr.WriteRoot(this);
                wwr.Flush();
                datastream.Position = 0;
                mgr.UpdateStream(folder + "SPProfileData.Xml", datastream);
            }

            MemoryStream defstream = new MemoryStream();
            using (XmlExtendedWriter wwr2 = new XmlExtendedWriter(defstream, Encoding.UTF8))
            {
                wwr2.WriteRoot(UIDefaults);
                wwr2.Flush();
                defstream.Position = 0;
                mgr.UpdateStream(folder + "UIDefaults.Xml", defstream);
            }

            MemoryStream jpgstream = new MemoryStream();
            DataFileMgr.Thumbnail.Save(jpgstream, ImageFormat.Jpeg);
            jpgstream.Position = 0;
            mgr.UpdateStream(folder + "Thumbnail.jpg", jpgstream);
            return true;
        }

        /// <summary>
        /// Counts the BaseNode entities by walking the whole list on every get.
        /// </summary>
        public int NodeCount
        {
            get
            {
                int Count = 0;
                foreach (BaseEntity entity in SurveyEntities)
                {
                    if (entity is BaseNode)
                        Count++;
                }
                return Count;
            }
        }

        #endregion

        /// <summary>
        /// Reads in the order WriteXml writes: FileHeader, then the base owner's content, then
        /// Guid; the reader is cast to XmlExtendedReader and used without a null check. A Guid that
        /// reads as Guid.Empty is replaced by a new one, so such profiles still get distinct folder
        /// names when saved into a project file.
        /// </summary>
        public override void ReadXml(System.Xml.XmlReader reader)
        {
            XmlExtendedReader rd = reader as XmlExtendedReader;

            _FileHeader = (FileHeader)rd.ReadObjectValue("FileHeader");
            base.ReadXml(reader);
            _Guid = rd.ReadGuid("Guid");
            if (_Guid == Guid.Empty)
                _Guid = Guid.NewGuid();
        }

        /// <summary>
        /// The write order must match ReadXml, which takes FileHeader first and Guid last.
        /// </summary>
        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter wr = writer as XmlExtendedWriter;

            wr.WriteValue("FileHeader", _FileHeader);
            base.WriteXml(writer);
            wr.WriteValue("Guid", _Guid);
        }

        /// <summary>
        /// Copies the selection into a list first, so the loop visits only the entities selected at
        /// the start and not the clones it adds.
        /// </summary>
        public void MoveCopyEntities(T3DVector offset, bool keepOriginals)
        {
            UndoManager.BeginTransaction(strResources.stMoveCopyEntities);
            BaseEntity newObject;
            List<BaseEntity> selectedList = new List<BaseEntity>();
            foreach (BaseEntity entity in Selected())
                selectedList.Add(entity);
            foreach (BaseEntity entity in selectedList)
            {
                // With keepOriginals a clone is left behind at the old position, unselected, and
                // it is the original entity that moves, so the selection follows the moved entity.
                if (keepOriginals)
                {
                    newObject = (BaseEntity)entity.Clone();
                    AddEntity(newObject);
                    UndoManager.MarkForAddUndo(newObject);
                    newObject.Selected = false;
                    newObject.InvalidateDisplay();
                }
                UndoManager.MarkForEditUndo(entity);
                entity.Move(offset, -1);
                entity.InvalidateDisplay();
            }
            UndoManager.CommitTransaction();
            RefreshViews();
            IsDirty = true;
        }

        /// <summary>
        /// Gives the offset vertices elevations taken from the old outline. Horizontal mode copies
        /// the Z of the nearest old vertex in plan, with ties going to the earlier vertex since
        /// only a strictly smaller distance wins. Otherwise a least squares plane z = a + b·x + c·y
        /// is fitted to the old vertices; with a = 100, b = 0.5, c = 0 a point at x = 2 gets z =
        /// 101. oldPolygon must hold at least one vertex.
        /// </summary>
        private void ExpandPolygon_FixElevations(List<T3DVector> oldPolygon, List<T3DVector> points, bool isHorizontal)
        {
            //Fix elevations of newly calculated points
            if (isHorizontal)
            {
                //Nearest neighbour
                for (int i = 0; i < points.Count; ++i)
                {
                    double bestValue = EVGeometricAlgor.Distance2D(points[i], oldPolygon[0]);
                    T3DVector best = oldPolygon[0];
                    for (int j = 1; j < oldPolygon.Count; ++j)
                    {
                        if (EVGeometricAlgor.Distance2D(points[i], oldPolygon[j]) < bestValue)
                        {
                            bestValue = EVGeometricAlgor.Distance2D(points[i], oldPolygon[j]);
                            best = oldPolygon[j];
                        }
                    }
                    points[i].Z = best.Z;
                }
            }
            else
            {
                //Least squares plane
                double a, b, c;
                EVGeometricAlgor.CalcLeastSquaresPlane(oldPolygon, out a, out b, out c);
                for (int i = 0; i < points.Count; ++i)
                {
                    points[i].Z = a + b * points[i].X + c * points[i].Y;
                }
            }
        }

        /// <summary>
        /// Works on the first selected polygon only. The offset is applied to a clone when
        /// keepOriginal is set, otherwise to the polygon itself. expansionType 0 picks
        /// nearest-vertex elevations and any other value the fitted plane.
        /// </summary>
        public void ExpandPolygon(double distance, int expansionType, bool keepOriginal)
        {
            //find polygon
            PolylineClass poly = null;
            foreach (BaseEntity entity in Selected())
            {
                if (entity is PolylineClass && (entity as PolylineClass).PolylineType == PolylineClassType.Polygon)
                {
                    poly = entity as PolylineClass;
                    break;
                }
            }
            if (poly == null)
            {
                XtraMessageBox.Show(strResources.stSelectOnePolygon1);
                return;
            }

            //Create undo and new
            UndoManager.BeginTransaction(strResources.stUndoExpandPolygon);
            PolylineClass newPoly;
            if (keepOriginal)
            {
                newPoly = (PolylineClass)poly.Clone();
                AddEntity(newPoly);
                UndoManager.MarkForAddUndo(newPoly);
            }
            else
            {
                newPoly = poly;
                UndoManager.MarkForEditUndo(newPoly);
            }

            //Calculate new verts
            List<T3DVector> newVerts = new List<T3DVector>();
            // The distance is negated here, so a positive distance argument becomes a negative
            // offset for FindPolygonByOffset.
            EVGeometricAlgor.FindPolygonByOffset(newPoly.CoordsList, newVerts, -distance);
            // With fewer than three vertices the result is not a polygon, so the method returns
            // early. Any cloned polygon is removed and the undo transaction opened above is aborted.
            if (newVerts.Count < 3)
            {
                if (keepOriginal)
                    RemoveEntity(newPoly, false);
                UndoManager.AbortTransaction();
                return;
            }

            //Fix Z up
            ExpandPolygon_FixElevations(newPoly.CoordsList, newVerts, (expansionType == 0));

            //Commit new vert list
            newPoly.CoordsList.Clear();
            // The old vertices, used above as the elevation source, are dropped only just before
            // this loop, which swaps in the new outline.
            foreach (T3DVector vert in newVerts)
                newPoly.CoordsList.Add(vert);

            //Refresh
            newPoly.InvalidateDisplay();
            UndoManager.CommitTransaction();
            RefreshViews();
            IsDirty = true;
        }

        /// <summary>
        /// Rounds one corner or one edge of the custom profile with an arc of the given radius,
        /// picked by the point (x1, y1). The work is done on a clone whose vertices are rotated so
        /// the picked corner or edge sits at the front, and only the finished vertex list is copied
        /// to the real profile inside an undo transaction. Returns false when there is no profile,
        /// nothing is hit, or no valid arc exists.
        /// </summary>
        public bool AddArcToProfile(double x1, double y1, double radius)
        {
            SPTCustomProfileObject profile = FindProfile();
            if (profile == null)
                return false;
            T3DVector pt = new T3DVector(x1, y1, 0);
            SPTCustomProfileObject pc = (SPTCustomProfileObject)FindProfile().Clone();
            // The start and end markers are kept as positions so they can be re-attached by
            // nearest vertex after the vertex list changes.
            T3DVector LeftMarker = pc.LeftMarker;
            T3DVector RightMarker = pc.RightMarker;

            // Reversing when the signed area is positive fixes the winding direction of the clone,
            // which decides the sign of the determinant in FindEnclosedCircle and so which corners
            // it accepts.
            if (EVGeometricAlgor.Get2DArea(pc.CoordsList) > 0)
                pc.CoordsList.Reverse();

            // Vertices are tested before segments, so a click within PROFILE_HIT_TEST of a vertex
            // always gives a corner fillet even when it is also near an edge.
            for (int i = 0; i < pc.CoordsList.Count; i++)           //First test if we have hit a vertex
            {
                if (EVGeometricAlgor.Distance2D(pt, pc.CoordsList[i]) < PROFILE_HIT_TEST)
                {
                    // Rotates the list left (i + n - 1) mod n times, moving the vertex before the
                    // hit to index 0, the hit corner to 1 and the next one to 2. With n = 5 and i
                    // = 0 it rotates 4 times, so old vertices 4, 0 and 1 end up at 0, 1 and 2.
                    for (int j = 1; j <= (i + pc.CoordsList.Count - 1) % pc.CoordsList.Count; j++)
                    {
                        pc.CoordsList.Add(pc.CoordsList[0]);
                        pc.CoordsList.RemoveAt(0);
                    }
                    T3DVector pt1, pt2, ptc;
                    double EnclosedAngle;
                    // Finds the two tangent points and the arc centre for the corner; pt1 lies on
                    // the edge back toward index 0 and pt2 on the edge toward index 2.
                    if (!FindEnclosedCircle(pc.CoordsList[0], pc.CoordsList[1], pc.CoordsList[2], radius, out pt1, out pt2, out ptc, out EnclosedAngle))
                        return false;
                    // The corner vertex is replaced by pt2; the arc points and then pt1 are
                    // inserted ahead of it at index 1, so the final order is previous vertex, pt1,
                    // arc points, pt2, next vertex.
                    pc.CoordsList.RemoveAt(1);
                    pc.CoordsList.Insert(1, pt2);
                    double angle;
                    // Start angle of pt2 around the centre; a vertical radius is set to plus or
                    // minus π/2 directly instead of going through Atan2.
                    if (pt2.X - ptc.X == 0)
                    {
                        if (pt2.Y - ptc.Y > 0)
                            angle = Math.PI / 2;
                        else
                            angle = -Math.PI / 2;
                    }
                    else
                        angle = Math.Atan2(pt2.Y - ptc.Y, pt2.X - ptc.X);
                    // Starts at 10 steps and doubles until each step is at most 5 degrees. A 90
                    // degree arc gives 9 degrees at 10 steps, then 4.5 at 20, so 20 steps and 19
                    // inserted points.
                    int samples = 10;
                    while (Math.Abs(EnclosedAngle / samples) > 5 * (Math.PI / 180))
                        samples *= 2;
                    for (int angleCtr = 1; angleCtr < samples; angleCtr++)
                    {
                        // Each point steps one step angle further from pt2 and is inserted at
                        // index 1, ahead of the points already placed, so in list order the arc
                        // runs from pt1's end to pt2. New points take the centre's Z, which is 0.
                        angle += EnclosedAngle / samples;
                        pc.CoordsList.Insert(1, new T3DVector(ptc.X + Math.Cos(angle) * radius, ptc.Y + Math.Sin(angle) * radius, ptc.Z));
                    }
                    pc.CoordsList.Insert(1, pt1);
                    // Only the copy back to the real profile is undoable; the edits made on the
                    // clone above are outside the transaction.
                    UndoManager.BeginTransaction(strResources.stAddArcToProfile);
                    SPTCustomProfileObject profile2 = FindProfile();
                    UndoManager.MarkForEditUndo(profile2);
                    profile2.CoordsList.Clear();
                    profile2.CoordsList.AddRange(pc.CoordsList);
                    // StartPoint and EndPoint are re-set to the indices nearest the saved markers,
                    // since the inserted points shift every index after the corner.
                    profile2.StartPoint = profile2.IndexOfNearest(LeftMarker);
                    profile2.EndPoint = profile2.IndexOfNearest(RightMarker);
                    UndoManager.CommitTransaction();
                    profile2.InvalidateDisplay();
                    pc.RestoreMarkers();
                    return true;
                }
            }
            for (int i = 0; i < pc.CoordsList.Count; i++)          //No vertex selected, test if we hit a segment
            {
                // The segment test runs only when no vertex was hit; the edge from the last vertex
                // back to the first is included through the modulo.
                if (EVGeometricAlgor.DistancePointToLineSegment(pt, pc.CoordsList[i], pc.CoordsList[(i + 1) % pc.CoordsList.Count]) < PROFILE_HIT_TEST)
                {
                    // Rotates left i times, so the edge's start vertex lands at index 0 and its
                    // end at 1; with n = 5 and i = 3, old vertices 3 and 4 move to 0 and 1.
                    for (int j = 1; j <= (i + pc.CoordsList.Count) % pc.CoordsList.Count; j++)
                    {
                        pc.CoordsList.Add(pc.CoordsList[0]);
                        pc.CoordsList.RemoveAt(0);
                    }
                    T3DVector ptc;
                    double EnclosedAngle;
                    // An edge keeps both its end vertices: the arc points are inserted between
                    // them, starting from ptEnd's angle and stepping toward ptStart, with the same
                    // 5 degree step rule as the corner case.
                    if (!CalculateCentre(pc.CoordsList[0], pc.CoordsList[1], radius, out ptc, out EnclosedAngle))
                        return false;
                    T3DVector ptStart = pc.CoordsList[0];
                    T3DVector ptEnd = pc.CoordsList[1];
                    double angle;
                    if (ptEnd.X - ptc.X == 0)
                    {
                        if (ptEnd.Y - ptc.Y > 0)
                            angle = Math.PI / 2;
                        else
                            angle = -Math.PI / 2;
                    }
                    else
                        angle = Math.Atan2(ptEnd.Y - ptc.Y, ptEnd.X - ptc.X);
                    int samples = 10;
                    while (Math.Abs(EnclosedAngle / samples) > 5 * (Math.PI / 180))
                        samples *= 2;
                    for (int angleCtr = 1; angleCtr < samples; angleCtr++)
                    {
                        angle += EnclosedAngle / samples;
                        pc.CoordsList.Insert(1, new T3DVector(ptc.X + Math.Cos(angle) * radius, ptc.Y + Math.Sin(angle) * radius, ptc.Z));
                    }
                    UndoManager.BeginTransaction(strResources.stAddArcToProfile);
                    SPTCustomProfileObject profile2 = FindProfile();
                    UndoManager.MarkForEditUndo(profile2);
                    profile2.CoordsList.Clear();
                    profile2.CoordsList.AddRange(pc.CoordsList);
                    pc.RestoreMarkers();
                    profile2.StartPoint = profile2.IndexOfNearest(LeftMarker);
                    profile2.EndPoint = profile2.IndexOfNearest(RightMarker);
                    UndoManager.CommitTransaction();
                    profile2.InvalidateDisplay();
                    return true;
                }
            }
            // Reached only when the point is within PROFILE_HIT_TEST of no vertex and no segment.
            NotificationMgr.PostNotification(new NotificationInformError(strResources.stRadiusToolArcMissed));
            SystemSounds.Beep.Play();
            return false;
        }

        /// <summary>
        /// Fits a circle of the given radius tangent to the edges p2→p1 and p2→p3 at corner p2.
        /// Returns the tangent points p4 (on p2→p1) and p5 (on p2→p3), the centre pc and the
        /// turning angle of the arc, all with Z 0; on any failure it posts a notification, beeps
        /// and returns false with null outputs.
        /// </summary>
        private bool FindEnclosedCircle(T3DVector p1, T3DVector p2, T3DVector p3, double radius, out T3DVector p4, out T3DVector p5, out T3DVector pc, out double EnclosedAngle)
        {
            p4 = null; p5 = null; pc = null; EnclosedAngle = 0;
            try
            {
                double a1 = p1.X - p2.X;
                double b1 = p1.Y - p2.Y;
                double seg1 = Math.Sqrt(a1 * a1 + b1 * b1);
                if (seg1 < PROFILE_HIT_TEST)
                {
                    NotificationMgr.PostNotification(new NotificationInformError(strResources.stRadiusToolLineSegmentTooSmall));
                    SystemSounds.Beep.Play();
                    return false;
                }
                // (a1, b1) becomes the unit direction from the corner toward p1; edges shorter
                // than PROFILE_HIT_TEST are rejected just above, so this division never sees a
                // near-zero length.
                a1 /= seg1;
                b1 /= seg1;
                double a2 = p3.X - p2.X;
                double b2 = p3.Y - p2.Y;
                double seg2 = Math.Sqrt(a2 * a2 + b2 * b2);
                if (seg2 < PROFILE_HIT_TEST)
                {
                    NotificationMgr.PostNotification(new NotificationInformError(strResources.stRadiusToolLineSegmentTooSmall));
                    SystemSounds.Beep.Play();
                    return false;
                }
                a2 /= seg2;
                b2 /= seg2;
                // det is the cross product of the two unit directions, the sine of the angle
                // between them; below 0.01 in size the edges count as parallel.
                double det = a1 * b2 - a2 * b1;
                if (Math.Abs(det) < PROFILE_HIT_TEST * PROFILE_HIT_TEST)
                {
                    NotificationMgr.PostNotification(new NotificationInformError(strResources.stRadiusToolParallelLineSegments));
                    SystemSounds.Beep.Play();
                    return false;
                }
                // Because both directions are unit length, d1 and d2 both reduce to radius·(1 +
                // cos t)/sin t, the tangent distance from the corner for the angle t between the
                // edges. With perpendicular edges (1, 0) and (0, 1), det = 1 and cos t = 0, so
                // both equal the radius.
                double d1 = radius * (a1 * a1 + b1 * b1 + b2 * b1 + a1 * a2) / det;
                double d2 = radius * (b2 * b2 + a2 * a2 + b2 * b1 + a1 * a2) / det;
                // A negative distance, which a negative det gives for a positive radius, or a
                // tangent point beyond the far end of its edge leaves no valid fillet on this
                // corner.
                if ((d1 < 0) || (d1 > seg2) || (d2 < 0) || (d2 > seg1))
                {
                    NotificationMgr.PostNotification(new NotificationInformError(strResources.stRadiusToolNoValidSolution));
                    SystemSounds.Beep.Play();
                    return false;
                }
                p4 = new T3DVector(p2.X + a1 * d2, p2.Y + b1 * d2, 0);
                p5 = new T3DVector(p2.X + a2 * d1, p2.Y + b2 * d1, 0);
                // The centre is radius away from p4, perpendicular to the p2→p1 edge. In the
                // example above with radius 2, p4 = p2 + (2, 0), p5 = p2 + (0, 2) and pc = p2 +
                // (2, 2).
                pc = new T3DVector(p4.X - b1 * radius, p4.Y + a1 * radius, 0);
                // The arc turns through π minus the corner angle; for the right-angled example
                // acos(0) gives 90 degrees.
                EnclosedAngle = Math.Acos(-b1 * b2 - a1 * a2);
                return true;
            }
            catch (Exception)
            {
                NotificationMgr.PostNotification(new NotificationInformError(strResources.stRadiusToolGeneralException));
                SystemSounds.Beep.Play();
                return false;
            }
        }

        /// <summary>
        /// Finds the centre of a circle of the given radius through p1 and p2 and the central angle
        /// between them, which is at most π since it comes from Acos. The centre sits on the
        /// perpendicular bisector, to the right of the direction p1→p2, and has Z 0.
        /// </summary>
        private bool CalculateCentre(T3DVector p1, T3DVector p2, double radius, out T3DVector pc, out double EnclosedAngle)
        {
            pc = null; EnclosedAngle = 0;
            try
            {
                double a1 = p2.X - p1.X;
                double b1 = p2.Y - p1.Y;
                double seg = Math.Sqrt(a1 * a1 + b1 * b1);
                if (seg < PROFILE_HIT_TEST)
                {
                    NotificationMgr.PostNotification(new NotificationInformError(strResources.stRadiusToolLineSegmentTooSmall));
                    SystemSounds.Beep.Play();
                    return false;
                }
                a1 /= seg;
                b1 /= seg;
                double midX = (p2.X + p1.X) / 2;
                double midY = (p2.Y + p1.Y) / 2;
                // The chord can't be longer than the diameter; a radius of exactly seg/2 puts the
                // centre on the midpoint.
                if (radius < seg / 2)
                {
                    NotificationMgr.PostNotification(new NotificationInformError(strResources.stRadiusToolRadiusTooSmall));
                    SystemSounds.Beep.Play();
                    return false;
                }
                // Distance from the chord midpoint to the centre. With p1 = (0, 0), p2 = (2, 0)
                // and radius 2 this is √3, giving pc = (1, -1.73) and an enclosed angle of 60
                // degrees, which AddArcToProfile splits into 20 steps.
                double pcDist = Math.Sqrt(radius * radius - seg * seg / 4);
                pc = new T3DVector(midX + b1 * pcDist, midY - a1 * pcDist, 0);
                T3DVector t1 = new T3DVector(p1.X - pc.X, p1.Y - pc.Y, 0);
                T3DVector t2 = new T3DVector(p2.X - pc.X, p2.Y - pc.Y, 0);
                t1.Normalize();
                t2.Normalize();
                EnclosedAngle = Math.Acos(t1.DotProduct(t2));
                return true;
            }
            catch (Exception)
            {
                NotificationMgr.PostNotification(new NotificationInformError(strResources.stRadiusToolGeneralException));
                SystemSounds.Beep.Play();
                return false;
            }
        }

        /// <summary>
        /// Prints entities in list order, skipping any whose layer is hidden.
        /// </summary>
        public void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            foreach (BaseEntity obj in Entities())
            {
                if (obj.Layer.Visible == true)
                    obj.PrintRender(gr, rect, viewport, screenPrint);
            };
        }
        #region IBlastContext Interface
        /// <summary>
        /// Explicit interface member that forwards to the owner's own SetModified.
        /// </summary>
        void IBlastContext.SetModified()
        {
            SetModified();
        }
        #endregion

        #region IBlastContext Interface
        /// <summary>
        /// Always reports 0 and ignores assignments.
        /// </summary>
        public double HoleTargetRadius
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        #endregion

        /// <summary>
        /// Turns each selected entity into point entities on its own layer: one point for an
        /// ICoordinate, checked first, or one per vertex for an ICoordinateList; other selected
        /// entities are left alone. The selection is copied before the loop so the points added
        /// during it are not visited.
        /// </summary>
        public void ConvertToPoints(bool deleteOld)
        {
            if (SelectionCount == 0)
            {
                XtraMessageBox.Show(Galmevo.SPTunnels.Properties.strResources.stNoneSelected);
                return;
            }
            List<BaseEntity> newEntities = new List<BaseEntity>();
            UndoManager.BeginTransaction(strResources.stConvertToPoints);
            List<BaseEntity> oldEntities = new List<BaseEntity>();
            List<BaseEntity> selectedEntities = new List<BaseEntity>();
            foreach (BaseEntity entity in Selected())
                selectedEntities.Add(entity);
            foreach (BaseEntity entity in selectedEntities)
            {
                if (entity is ICoordinate)
                {
                    oldEntities.Add(entity);
                    PointClass newPoint = new PointClass();
                    newPoint.Layer = entity.Layer;
                    newPoint.Coords.AssignData((entity as ICoordinate).Coords);
                    AddEntity(newPoint);
                    newPoint.InvalidateDisplay();
                    newEntities.Add(newPoint);
                    UndoManager.MarkForAddUndo(newPoint);
                }
                else
                {
                    if (entity is ICoordinateList)
                    {
                        oldEntities.Add(entity);
                        foreach (T3DVector coord in (entity as ICoordinateList).CoordsList)
                        {
                            PointClass newPoint = new PointClass();
                            newPoint.Layer = entity.Layer;
                            newPoint.Coords.AssignData(coord);
                            AddEntity(newPoint);
                            newPoint.InvalidateDisplay();
                            newEntities.Add(newPoint);
                            UndoManager.MarkForAddUndo(newPoint);
                        }
                    }
                }
            }
            // Originals are removed by selecting only them and calling Delete, inside the same
            // transaction as the new points.
            SelectNone();
            if (deleteOld && oldEntities.Count > 0)
            {
                foreach (BaseEntity entity in oldEntities)
                    entity.Selected = true;
                this.Delete(true);
            }
            SelectNone();
            // The transaction is committed only when at least one point was made and aborted
            // otherwise; the new points become the selection after the commit.
            if (newEntities.Count > 0)
            {
                UndoManager.CommitTransaction();
                foreach (BaseEntity entity in newEntities)
                {
                    entity.Selected = true;
                }
            }
            else
                UndoManager.AbortTransaction();
        }

        /// <summary>
        /// Collects the vertices of every selected list entity and the position of every selected
        /// single-coordinate entity, in selection order, into one new open polyline.
        /// </summary>
        public void ConvertToGroupPoints(bool deleteOld)
        {
            if (SelectionCount == 0)
            {
                XtraMessageBox.Show(Galmevo.SPTunnels.Properties.strResources.stNoneSelected);
                return;
            }

            UndoManager.BeginTransaction(strResources.stGroupEntities);
            bool elementsExist = false;
            List<BaseEntity> oldEntities = new List<BaseEntity>();

            PolylineClass polyline = new PolylineClass(PolylineClassType.Polyline);

            // The new polyline takes the layer of the first selected entity, whatever its kind.
            bool layerNotDefined = true;
            foreach (BaseEntity entity in Selected())
            {
                if (layerNotDefined)
                {
                    polyline.Layer = entity.Layer;
                    layerNotDefined = false;
                }

                // ICoordinateList is tested first and the continue skips the ICoordinate test, so
                // an entity implementing both contributes its vertex list only. Each vertex is
                // copied into a new T3DVector.
                if (entity is ICoordinateList)
                {
                    oldEntities.Add(entity);
                    foreach (T3DVector coord in (entity as ICoordinateList).CoordsList)
                    {
                        T3DVector newCoord = new T3DVector(coord);
                        polyline.CoordsList.Add(newCoord);
                        elementsExist = true;
                    }
                    continue;
                }
                if (entity is ICoordinate)
                {
                    oldEntities.Add(entity);
                    T3DVector newCoord = new T3DVector((entity as ICoordinate).Coords);
                    polyline.CoordsList.Add(newCoord);
                    elementsExist = true;
                }
            }
            SelectNone();
            // Originals are deleted before the polyline is added, all within the one transaction.
            if (deleteOld && oldEntities.Count > 0)
            {
                foreach (BaseEntity entity in oldEntities)
                    entity.Selected = true;
                this.Delete(true);
            }
            SelectNone();

            // With no vertices collected the transaction is aborted and nothing is added; views
            // are refreshed either way.
            if (elementsExist)
            {
                AddEntity(polyline);
                polyline.InvalidateDisplay();
                polyline.Selected = true;
                UndoManager.MarkForAddUndo(polyline);
                UndoManager.CommitTransaction();
            }
            else
                UndoManager.AbortTransaction();

            RefreshViews();
        }


        /// <summary>
        /// Joins the selected polylines and loose points into one polyline of lineType. Loose
        /// points first form a temporary chain that is never added. Pieces are then attached
        /// greedily, nearest end first, to either end of the growing chain, reversing a piece where
        /// needed. The originals are deleted when deleteOld is set.
        /// </summary>
        public void FormPolyline(PolylineClassType lineType, bool deleteOld)
        {
            // Pick coordinates forming a Limit Closed Line or a Line Segment [sorts] 
            // and link to form a new "sorted", "Polyline".
            List<BaseEntity> oldEntities = new List<BaseEntity>();
            // Loose points are gathered apart from list entities; any other selected entity is
            // ignored.
            List<BaseEntity> coords = new List<BaseEntity>();
            foreach (BaseEntity entity in Selected())
            {
                if (entity is ICoordinateList)
                {
                    oldEntities.Add(entity);
                }
                else
                {
                    if (entity is ICoordinate)
                    {
                        coords.Add(entity);
                    }
                }
            }

            PolylineClass popupLine = null;
            // The points become a temporary polyline in selection order, appended last so it is
            // joined like any other piece; it never enters the document.
            if (coords.Count > 0)
            {
                popupLine = new PolylineClass(PolylineClassType.Polyline);
                foreach (BaseEntity entity in coords)
                {
                    popupLine.CoordsList.Add(new T3DVector((entity as ICoordinate).Coords) );
                }
                oldEntities.Add(popupLine);
            }
            if (oldEntities.Count == 0)
            {
                XtraMessageBox.Show(Galmevo.SPTunnels.Properties.strResources.stNoneSelected);
                return;
            }

            UndoManager.BeginTransaction(strResources.stJoinToPolyline);
            // With deleteOld the loose points are deleted at once, as their coordinates are
            // already copied into popupLine.
            if (deleteOld)
                foreach (BaseEntity entity in coords)
                    entity.Delete(true);

            PolylineClass newLine = new PolylineClass(lineType);
            // The layer comes from the last piece; when loose points were selected that is
            // popupLine, and a null layer falls back to the manager's default layer.
            newLine.Layer = oldEntities[oldEntities.Count - 1].Layer;
            if (newLine.Layer == null)
                newLine.Layer = LayerManager.DefaultLayer;

            // The first piece seeds the chain with copies of its vertices in their own order and
            // is then taken off the list.
            BaseEntity testEntity = oldEntities[0];
            for (int i = 0; i < (testEntity as ICoordinateList).CoordsList.Count; ++i )    
                newLine.CoordsList.Add(new T3DVector((testEntity as ICoordinateList).CoordsList[i]));
            if (deleteOld)
                testEntity.Delete(true);
            oldEntities.RemoveAt(0);

            while (oldEntities.Count > 0)
            {
                // find the nearest to the current chain
                int nearest = 0;
                // Starts far above any real distance so the first comparison always wins.
                double nearestDist = 1e308;
                int chainEnd = 0;
                int listEnd = 0;
                // Four ends are compared for each remaining piece: chain start to piece start,
                // chain start to piece end, chain end to piece end and chain end to piece start.
                // chainEnd records which end of the piece matched (0 or its last index) and
                // listEnd where to insert in the chain (0 for the front, Count for the back). Only
                // a strictly smaller distance wins, so ties go to the earlier test and the earlier
                // piece.
                for (int i = 0; i < oldEntities.Count; ++i)
                {
                    testEntity = oldEntities[i];
                    List<T3DVector> vertsList = (testEntity as ICoordinateList).CoordsList;
                    double dist = newLine.CoordsList[0].MagnOfDifference(vertsList[0]);
                    if (dist < nearestDist)
                    {
                        nearestDist = dist;
                        nearest = i;
                        chainEnd = 0;
                        listEnd = 0;
                    }
                    dist = newLine.CoordsList[0].MagnOfDifference(vertsList[vertsList.Count - 1]);
                    if (dist < nearestDist)
                    {
                        nearestDist = dist;
                        nearest = i;
                        chainEnd = vertsList.Count - 1;
                        listEnd = 0;
                    }
                    dist = newLine.CoordsList[newLine.CoordsList.Count - 1].MagnOfDifference(vertsList[vertsList.Count - 1]);
                    if (dist < nearestDist)
                    {
                        nearestDist = dist;
                        nearest = i;
                        chainEnd = vertsList.Count - 1;
                        listEnd = newLine.CoordsList.Count;
                    }
                    dist = newLine.CoordsList[newLine.CoordsList.Count - 1].MagnOfDifference(vertsList[0]);
                    if (dist < nearestDist)
                    {
                        nearestDist = dist;
                        nearest = i;
                        chainEnd = 0;
                        listEnd = newLine.CoordsList.Count;
                    }
                }
                BaseEntity e2 = oldEntities[nearest];
                List<T3DVector> verts = (e2 as ICoordinateList).CoordsList;
                // The test picks the feed order that puts the matched piece end next to the chain.
                // Inserting at a fixed index reverses the input order, so for front-to-start,
                // piece [A, B, C] is fed forward and ends up C, B, A ahead of the chain with A
                // touching it; for back-to-start it is fed in reverse and ends up A, B, C after
                // the chain.
                if ((chainEnd != 0) ^ (listEnd == 0))
                {
                    for (int i = 0; i < verts.Count; ++i)
                    {
                        newLine.CoordsList.Insert(listEnd, new T3DVector(verts[i]));
                    }
                }
                else
                {
                    for (int i = verts.Count - 1; i >= 0; --i)
                    {
                        newLine.CoordsList.Insert(listEnd, new T3DVector(verts[i]));
                    }
                }
                // popupLine is skipped because it was never added; the points it came from were
                // deleted earlier.
                if (deleteOld && oldEntities[nearest] != popupLine)
                    oldEntities[nearest].Delete(true);
                oldEntities.RemoveAt(nearest);
            }
            // A result with fewer than three vertices becomes an open polyline whatever lineType
            // asked for.
            if (newLine.CoordsList.Count < 3)
                newLine.PolylineType = PolylineClassType.Polyline;
            if (newLine.CoordsList.Count < 2)
                newLine.PolylineType = PolylineClassType.Polyline;

            AddEntity(newLine);
            newLine.InvalidateDisplay();
            SelectNone();
            newLine.Selected = true;
            UndoManager.MarkForAddUndo(newLine);
            UndoManager.CommitTransaction();
            RefreshViews();
        }

        /// <summary>
        /// New shapes go on layer 20, which is made visible at the end, not on the circle's own
        /// layer. A circle whose IsComplete is true becomes a closed polygon, otherwise an open
        /// polyline, built from copies of its vertices.
        /// </summary>
        public void ConvertCirclesToPolygons(bool deleteOld)
        {
            ILayer bmap = LayerManager.LayerByID(20);
            List<CircleClass> selectedEntities = new List<CircleClass>();
            foreach (BaseEntity entity in Selected())
            {
                if (entity is CircleClass)
                    selectedEntities.Add(entity as CircleClass);
            }

            if (selectedEntities.Count == 0)
            {
                XtraMessageBox.Show(Galmevo.SPTunnels.Properties.strResources.stNoneSelected);
                return;
            }

            List<BaseEntity> oldEntities = new List<BaseEntity>();
            List<PolylineClass> newEntities = new List<PolylineClass>();
            UndoManager.BeginTransaction(strResources.stConvertCircles);
            foreach (CircleClass circle in selectedEntities)
            {
                oldEntities.Add(circle);
                PolylineClass newPoly = new PolylineClass(circle.IsComplete ? PolylineClassType.Polygon : PolylineClassType.Polyline);
                newPoly.Layer = bmap;
                foreach (T3DVector vert in circle.CoordsList)
                {
                    newPoly.CoordsList.Add(new T3DVector(vert));
                }
                AddEntity(newPoly);
                UndoManager.MarkForAddUndo(newPoly);
                newPoly.Selected = false;
                newPoly.InvalidateDisplay();
                newEntities.Add(newPoly);
            }
            SelectNone();
            // Originals are deleted by selecting them and calling Delete, inside the same
            // transaction as the new shapes.
            if (deleteOld && oldEntities.Count > 0)
            {
                foreach (BaseEntity entity in oldEntities)
                    entity.Selected = true;
                Delete(true);
            }
            SelectNone();
            bmap.Visible = true;
            UndoManager.CommitTransaction();
            foreach (PolylineClass poly in newEntities)
            {
                poly.Selected = true;
            }
        }

        /// <summary>
        /// Only the type flag of each selected polygon changes; its vertices stay as they are.
        /// Nothing is recorded for undo when no polygon is selected.
        /// </summary>
        public void ConvertPolygonsToPolylines()
        {
            List<PolylineClass> polys = new List<PolylineClass>();
            foreach (BaseEntity entity in Selected())
            {
                if ((entity is PolylineClass) && ((entity as PolylineClass).PolylineType == PolylineClassType.Polygon))
                    polys.Add(entity as PolylineClass);
            }
            if (polys.Count > 0)
            {
                UndoManager.BeginTransaction(strResources.stUndoConvertToPolylines);
                foreach (PolylineClass poly in polys)
                {
                    UndoManager.MarkForEditUndo(poly);
                    poly.PolylineType = PolylineClassType.Polyline;
                    poly.Invalidate(QuateLio.UndoOperation.UndoOperationType.Edit);
                }
                UndoManager.CommitTransaction();
            }
        }

        /// <summary>
        /// Reverse of ConvertPolygonsToPolylines: each selected open polyline is flagged as a
        /// polygon with its vertices unchanged, and no transaction is opened when none is selected.
        /// </summary>
        public void ConvertPolylinesToPolygons()
        {
            List<PolylineClass> polys = new List<PolylineClass>();
            foreach (BaseEntity entity in Selected())
            {
                if ((entity is PolylineClass) && ((entity as PolylineClass).PolylineType == PolylineClassType.Polyline))
                    polys.Add(entity as PolylineClass);
            }
            if (polys.Count > 0)
            {
                UndoManager.BeginTransaction(strResources.stUndoConvertToPolygons);
                foreach (PolylineClass poly in polys)
                {
                    UndoManager.MarkForEditUndo(poly);
                    poly.PolylineType = PolylineClassType.Polygon;
                    poly.Invalidate(QuateLio.UndoOperation.UndoOperationType.Edit);
                }
                UndoManager.CommitTransaction();
            }
        }
    }
}
