/*
 * Keeps an in-memory list of rock classes loaded from one XML file per rock in a machine app-data
 * folder, plus a queue of rocks awaiting save. AddNew and Update queue a rock, and UpdateLibrary
 * writes every queued rock and then empties the queue. Remove deletes the rock's file at once.
 * File names come from the rock name with invalid characters stripped. MigrateToCommonAppFolder
 * moves XML files from a per-app subfolder into the folder this class reads and writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using Calnoza.Utils.IO;
using Calnoza.Utils;

using Calnoza.WinForms;
using QuateLio;

namespace Galmevo.RMLibrary.Classes
{
    /// <summary>
    /// Class that manages a collection of RMRockClass objects
    /// </summary>
    [XSerializable]
    public class RMRockClassMgr : IXmlSerializable, ICloneable 
    {
        private List<RMRockClass> _Rocks = new List<RMRockClass>();
        /// <summary>
        /// Holds rocks changed since the last UpdateLibrary and is kept free of duplicates by the
        /// IndexOf checks. AssignData and clones do not copy it.
        /// </summary>
        private List<RMRockClass> _Updated = new List<RMRockClass>();

        /// <summary>
        /// Constructor
        /// </summary>
        public RMRockClassMgr()
        {
            // Construction reads the folder from disk, so every new manager, each clone included,
            // does file I/O.
            LoadLibrary();
        }

        public List<RMRockClass> Rocks
        {
            get { return _Rocks; }
        }

        public void UpdateLibrary()
        {
            SaveChanges();
        }

        public static string GetFileName(RMRockClass rock)
        {
            // This uses the AppUtils subfolder, while SaveRock writes to the CalnozaWinUtils
            // folder; the two paths are the source and destination of MigrateToCommonAppFolder.
            return GetFileName( AppUtils.GetAppDataSubfolder(ROCKS_FOLDER), rock);
        }

        public static string GetFileName(string folder, RMRockClass rock)
        {
            // Invalid file-name characters are removed, so "Hard:Rock?" becomes "HardRock.xml". If
            // nothing is left, the GlobalId in braces format is used. Rocks whose names clean to
            // the same text map to the same file.
            var rockName = rock.Name;
            foreach (var c in Path.GetInvalidFileNameChars())
                rockName = rockName.Replace(c.ToString(), "");
            if (rockName == "")
                rockName = rock.GlobalId.ToString("B");

            return Path.Combine(folder, rockName + ".xml");
        }
        
        public void AddNew(RMRockClass rock)
        {
            // The rock list accepts duplicates; only the save queue is deduplicated.
            _Rocks.Add(rock);
            if (_Updated.IndexOf(rock) == -1)
                _Updated.Add(rock);
        }

        public void Remove(RMRockClass rock)
        {
            _Rocks.Remove(rock);

            // Deletes from the same folder SaveRock writes to.
            var fileName = GetFileName(CalnozaWinUtils.AppDataFolder(ROCKS_FOLDER, false), rock);
            // The file is deleted immediately rather than at the next UpdateLibrary. The rock is
            // also dropped from the save queue so it is not written back.
            if (File.Exists(fileName))
                File.Delete(fileName);
            
            if (_Updated.IndexOf(rock) != -1)
                _Updated.Remove(rock);
        }

        public void Update(RMRockClass rock)
        {
            if (_Updated.IndexOf(rock) == -1)
                _Updated.Add(rock);
        }

        /// <summary>
        /// Returns null when no rock has the ID.
        /// </summary>
        public RMRockClass GetRock(Guid globalId)
        {
            return _Rocks.FirstOrDefault(x => x.GlobalId == globalId);
        }

        /// <summary>
        /// Load the Library from the rocks folder
        /// </summary>
        private void LoadLibrary()
        {
            // set up folder path
            CalnozaWinUtils.MakeMachineAppDataFolder( ROCKS_FOLDER, false );

            // If the folder still does not exist, the user is told and the library stays empty.
            if (!Directory.Exists(CalnozaWinUtils.AppDataFolder(ROCKS_FOLDER, false)))
            {
                MessageBox.Show("Unable to create folder " + CalnozaWinUtils.AppDataFolder(ROCKS_FOLDER, false));
                return;
            }

            var files = Directory.GetFiles(CalnozaWinUtils.AppDataFolder(ROCKS_FOLDER, false), "*.xml");
            foreach (var file in files)
            {
                // Files load in the order Directory.GetFiles returns them.
                _Rocks.Add(RMRockClass.FromFile(file));
            }
        }

        /// <summary>
        /// Save any records that have been updated
        /// </summary>
        private void SaveChanges()
        {
            foreach (var rock in _Updated)
            {
                SaveRock(rock);
            }
            // The queue is cleared only after every save succeeds. If SaveRock throws, the queue
            // keeps all its rocks, including those already written.
            _Updated.Clear();
        }

        /// <summary>
        /// This field is public and writable, so changing it redirects every later load, save,
        /// delete and migration.
        /// </summary>
        public static string ROCKS_FOLDER = "Rocks";

        public static void MigrateToCommonAppFolder()
        {
            MigrateToCommonAppFolder(AppUtils.GetAppDataSubfolder(ROCKS_FOLDER), CalnozaWinUtils.AppDataFolder(ROCKS_FOLDER, false));
        }

        private static void MigrateToCommonAppFolder(string source, string dest)
        {
            if (!Directory.Exists(source))
                return;
            var dir = new DirectoryInfo(source);
            foreach (var file in dir.GetFiles("*.xml"))
            {
                try
                {
                    // A failure on one file, such as a file of that name already in the
                    // destination, is swallowed and that source file stays where it is.
                    File.Move(file.FullName, Path.Combine(dest, file.Name));
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        public void SaveRock(RMRockClass rock)
        {
            SaveRock(rock, CalnozaWinUtils.AppDataFolder(ROCKS_FOLDER, false));
        }

        public void SaveRock(RMRockClass rock, string folder)
        {
            rock.SaveToFile(GetFileName(folder, rock));
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            var tr = reader as XmlExtendedReader;
            tr.ReadList("Rocks", this._Rocks);
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            var tw = writer as XmlExtendedWriter;
            tw.WriteList("Rocks", this._Rocks);
        }
        #endregion
        #region IClonable Members

        object ICloneable.Clone()
        {
            // The new manager first loads the library from disk, and then AssignData replaces its
            // rocks with deep clones of this one's.
            var dolly = new RMRockClassMgr();
            dolly.AssignData(this);
            return dolly;
        }

        public void AssignData(object anObj)
        {
            AssignData(anObj, UndoManager.AssignDataType.Normal);
        }

        /// <summary>
        /// Assign data method
        /// </summary>
        /// <param name="anObj">An object (will be cast to the correct object)</param>
        /// <param name="assignType">Changed from "Complete", defines whether the assign should be complete or not.</param>
        public void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            var mgr = anObj as RMRockClassMgr;
            if (mgr == null)
                throw new ArgumentException("Attempted AssignData from non RMRMRockClassMgr object");

            // Only the rock list is replaced; the target's _Updated list is left as it was.
            this._Rocks = CalnozaUtils.DeepCloneList(mgr._Rocks);
        }
        #endregion
    }
}
