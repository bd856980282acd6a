/*
 * Keeps an in-memory list of rock classes in step with one XML file per rock in a shared
 * application-data folder. The constructor fills the list from every .xml file there. AddNew and
 * Update mark rocks as changed, and UpdateLibrary writes only the marked rocks, then clears the
 * marks. Remove drops a rock from both lists and deletes its file at once. Cloning and XML
 * serialization carry only the rock list, not the pending marks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using System.Windows.Forms;
using System.IO;

using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;

using Galmevo.Common;
using static QuateLio.UndoManager;

namespace Galmevo.RMLibrary.Classes {
    /// <summary>
    /// Rock Class manager
    /// </summary>
    [XSerializable]
    public class RMRockClassMgr : IXmlSerializable, ICloneable {
        /// <summary>
        /// Every rock the manager knows, whether loaded from disk or added later; Rocks hands out
        /// this same list object, so callers see and can change it directly.
        /// </summary>
        private List<RMRockClass> _Rocks = new List<RMRockClass>();
        /// <summary>
        /// Rocks waiting for SaveChanges; a rock appears here at most once because AddNew and
        /// Update check before adding.
        /// </summary>
        private List<RMRockClass> _Updated = new List<RMRockClass>();
        public RMRockClassMgr() {
            // Because loading happens here, every new manager, including one made by Clone, starts
            // with whatever files the folder holds at that moment.
            LoadLibrary();
        }
        public List<RMRockClass> Rocks {
            get { return _Rocks; }
        }
        public void UpdateLibrary() {
            // Only rocks marked by AddNew or Update are written; a rock changed without one of
            // those calls is not saved.
            SaveChanges();
        }
        /// <summary>
        /// The rock's file in the common rocks folder, where SaveRock writes and LoadLibrary reads.
        /// </summary>
        public static string GetFileName(RMRockClass rock) {
            return GetFileName(CalnozaWinUtils.AppDataFolder(ROCKS_FOLDER, false), rock);
        }
        /// <summary>
        /// Ensure valid filename from Galmevo Cosmos CaSE / RMRockClass Name.
        /// Resolves issue 16536: Cosmos Rock names may be blank or InvalidFileNameChars.
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="rock"></param>
        /// <returns></returns>
        public static string GetFileName(string folder, RMRockClass rock) {
            string fileName = rock.Name;
            // Strips every character the file system forbids in a name, so a name like "A/B:C"
            // becomes "ABC".
            foreach (char c in Path.GetInvalidFileNameChars()) {
                fileName = fileName.Replace(c.ToString(), "");
            }
            // When nothing is left, as with a blank name or one made only of forbidden characters,
            // the braced form of the rock's GlobalId names the file instead.
            if (fileName == "") {
                fileName = rock.GlobalId.ToString("B");
            }
            // The .xml extension matches the *.xml pattern that LoadLibrary searches for, so saved
            // rocks are found again.
            return Path.Combine(folder, fileName + ".xml");
        }
        public void AddNew(RMRockClass rock) {
            // The main list has no duplicate check, so adding the same rock twice lists it twice,
            // though it is marked for saving only once.
            _Rocks.Add(rock);
            if (_Updated.IndexOf(rock) == -1) {
                _Updated.Add(rock);
            }
        }
        /// <summary>
        /// This method removes the rock-template from the RMRockClassMgr.Rocks list.
        /// It also deletes the xml file that contains the
        /// descriptions and calibrations of the rock-template.
        /// The xml file gets the name of the rock-template with a .xml extension.
        /// </summary>
        /// <param name="rock"></param>
        public void Remove(RMRockClass rock) {
            _Rocks.Remove(rock);
            // The path comes from the rock's current Name, so the file deleted is the one a save
            // under that name would write.
            if (File.Exists(GetFileName(rock))) {
                File.Delete(GetFileName(rock));
            }
            // Dropping the pending mark stops a later UpdateLibrary from writing back the file
            // just deleted.
            if (_Updated.IndexOf(rock) != -1) {
                _Updated.Remove(rock);
            }
        }
        public void Update(RMRockClass rock) {
            if (_Updated.IndexOf(rock) == -1) {
                _Updated.Add(rock);
            }
        }
        public RMRockClass GetRock(Guid globalId) {
            // Returns null when no rock has that GlobalId; if several match, the first in list
            // order wins.
            return _Rocks.FirstOrDefault(x => x.GlobalId == globalId);
        }
        private void LoadLibrary() {
            CalnozaWinUtils.MakeMachineAppDataFolder(ROCKS_FOLDER, inclVersion: false);
            // If the folder still does not exist after the call above, the user sees a message and
            // the list stays empty.
            if (!Directory.Exists(CalnozaWinUtils.AppDataFolder(ROCKS_FOLDER, false))) {
                MessageBox.Show("Unable to create folder " + CalnozaWinUtils.AppDataFolder(ROCKS_FOLDER, false));
                return;
            }
            foreach (string filename in Directory.GetFiles(CalnozaWinUtils.AppDataFolder(ROCKS_FOLDER, false), "*.xml")) {
                // Each file becomes one rock, in the order GetFiles returns them; none are marked
                // as changed, so loading alone causes no rewrites.
                _Rocks.Add(RMRockClass.FromFile(filename));
            }
        }
        private void SaveChanges() {
            foreach (RMRockClass rock in _Updated) {
                SaveRock(rock);
            }
            // If a save throws, this clear is skipped and every mark stays pending, including
            // rocks already written.
            _Updated.Clear();
        }
        /// <summary>
        /// Migrate rock templates from the old per-user to the new single all-user
        /// data folder.
        /// </summary>
        public static void MigrateToCommonAppFolder() {
            #region Rocks
            // Moves from the rocks subfolder that AppUtils gives into the same folder that
            // LoadLibrary and SaveRock use.
            MigrateToCommonAppFolder(AppUtils.GetAppDataSubfolder(ROCKS_FOLDER), CalnozaWinUtils.AppDataFolder(ROCKS_FOLDER, false));
            #endregion
        }
        private static void MigrateToCommonAppFolder(string source, string dest) {
            if (!Directory.Exists(source)) {
                return;
            }
            DirectoryInfo dir = new DirectoryInfo(source);
            FileInfo[] files = dir.GetFiles("*.xml");
            foreach (FileInfo f in files) {
                try {
                    // A file that cannot be moved, for example because the destination already has
                    // a file with that name, stays where it is and the loop goes on.
                    File.Move(f.FullName, Path.Combine(dest, f.Name));
                } catch (Exception) {
                }
            }
        }
        public void SaveRock(RMRockClass rock) {
            SaveRock(rock, CalnozaWinUtils.AppDataFolder(ROCKS_FOLDER, false));
        }
        public void SaveRock(RMRockClass rock, string folder) {
            // Saving to the common rocks folder through this path lets LoadLibrary read the rock
            // back later.
            rock.SaveToFile(GetFileName(folder, rock));
        }
        #region IXmlSerializable Members
        public XmlSchema GetSchema() {
            return null;
        }
        public void ReadXml(XmlReader reader) {
            XmlExtendedReader exReader = reader as XmlExtendedReader;
            exReader.ReadList("Rocks", _Rocks);
        }
        #endregion
        public void WriteXml(XmlWriter writer) {
            XmlExtendedWriter exWriter = writer as XmlExtendedWriter;
            exWriter.WriteList("Rocks", _Rocks);
        }
        #region ICloneable Members
        object ICloneable.Clone() {
            // The new manager first loads from disk in its constructor; AssignData then replaces
            // that list with deep copies of this manager's rocks, and its pending-save list starts
            // empty.
            RMRockClassMgr retVal = new RMRockClassMgr();
            retVal.AssignData(this);
            return retVal;
        }
        #endregion
        public void AssignData(object anObj) {
            AssignData(anObj, default(AssignDataType));
        }
        public void AssignData(object anObj, AssignDataType assignType) {
            var other = anObj as RMRockClassMgr;
            if (other == null) {
                throw new ArgumentException("Attempted AssignData from non RMRMRockClassMgr object");
            }
            // This replaces the list object rather than refilling it, so a list taken earlier from
            // Rocks no longer reflects this manager; existing marks in _Updated are kept.
            _Rocks = CalnozaUtils.DeepCloneList(other._Rocks);
        }

        /// <summary>Name of folder where Rocks are stored</summary>
        public static string ROCKS_FOLDER = @"Rocks";
    }
}
