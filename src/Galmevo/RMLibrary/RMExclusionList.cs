/*
 * Keeps a set of resource IDs marked as unavailable and answers whether a given ID is excluded,
 * either directly or through wildcard keys built from it. The set is filled by Add, Remove or
 * SetInclusions and trimmed by ClearSource. It is saved or loaded as an XML document whose root is
 * ResourceAvailability, with WriteXml and ReadXml handling the list itself. Clone and AssignData
 * copy the dictionary, so a copy never shares it with its source.
 */
using Calnoza.Utils.IO;
using static QuateLio.UndoManager;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Galmevo.RMLibrary
{
    [XSerializable]
    public class RMExclusionList : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Used as a set: only the keys matter, and every method that adds an entry stores true.
        /// </summary>
        private Dictionary<string, bool> _Exclusions = new Dictionary<string, bool>();

        public RMExclusionList()
        {
        }

        /// <summary>
        /// Yields the resource for each stored key that RMResourceMgr.IsWild does not report as
        /// wild, so wildcard entries are never looked up; lookups happen only as the caller
        /// enumerates.
        /// </summary>
        public IEnumerable<BaseResource> Resources(RMResourceMgr resMgr)
        {
            foreach (KeyValuePair<string, bool> pair in _Exclusions)
            {
                if (!RMResourceMgr.IsWild(pair.Key))
                    yield return resMgr.GetResource(pair.Key);
            }
        }

        /// <summary>
        /// Tries progressively broader keys and stops at the first one present: the RID itself,
        /// then the WildVersionAndSource form, then, for five-part IS or EXPL IDs, a form with more
        /// parts replaced. The group argument matters only for EXPL IDs.
        /// </summary>
        public bool Check(string RID, string group)
        {
            if (_Exclusions.ContainsKey(RID))
                return true;
            // Check explicit wild
            string explicitWild = RMResourceMgr.WildVersionAndSource(RID);
            if (_Exclusions.ContainsKey(explicitWild))
                return true;
            // Check implicit wild
            string[] bits = RMResourceMgr.SplitRID(explicitWild);
            // This replacement is never looked up on its own; it takes effect only together with
            // the IS or EXPL changes below, so other kinds of ID are matched by the first two
            // checks alone.
            bits[1] = "*";  // ignore source
            if (bits[0] == "IS" && bits.Length == 5) // ignore detmethod
            {
                bits[3] = "*";
                explicitWild = RMResourceMgr.BuildRID(bits);
                if (_Exclusions.ContainsKey(explicitWild))
                    return true;
            }
            if (bits[0] == "EXPL" && bits.Length == 5)
            {
                // An empty group is written as "?", so an exclusion stored with "?" in the third
                // part matches EXPL IDs checked without a group; for example, group "" gives parts
                // EXPL, *, ?, * and the fifth part before rebuilding.
                if (group == "")
                    bits[2] = "?";
                else
                    bits[2] = group;
                bits[3] = "*"; // ignore delay
                explicitWild = RMResourceMgr.BuildRID(bits);
                if (_Exclusions.ContainsKey(explicitWild))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The check is needed because Dictionary.Add throws on an existing key; repeated adds
        /// leave one entry.
        /// </summary>
        public void Add(string RID)
        {
            if (!_Exclusions.ContainsKey(RID))
            {
                _Exclusions.Add(RID, true);
            }
        }

        public void Remove(string RID)
        {
            if (_Exclusions.ContainsKey(RID))
            {
                _Exclusions.Remove(RID);
            }
        }

        /// <summary>
        /// Begins by excluding every product, then removes each inclusion; an inclusion not in
        /// allProducts has no effect.
        /// </summary>
        public void SetInclusions(List<string> allProducts, List<string> inclusions)
        {
            _Exclusions.Clear();
            // Initialise exclude all
            foreach (string RID in allProducts)
                Add(RID);
            // Now punch the holes
            foreach(string RID in inclusions)
                Remove(RID);
        }

        public void Clear()
        {
            _Exclusions.Clear();
        }

        /// <summary>
        /// Removes every entry whose second RID part, once trimmed, equals source; keys with fewer
        /// than two parts are kept.
        /// </summary>
        public void ClearSource(string source)
        {
            // Keys are copied first because removing from a Dictionary while enumerating it throws
            // InvalidOperationException.
            List<string> cleanList = new List<string>();
            foreach (KeyValuePair<string, bool> pair in _Exclusions)
            {
                cleanList.Add(pair.Key);
            }
            foreach (string RID in cleanList)
            {
                string[] bits = RMResourceMgr.SplitRID(RID);
                if (bits.Length > 1 && bits[1].Trim() == source)
                    _Exclusions.Remove(RID);
            }
        }

        public bool Contains(string RID)
        {
            return _Exclusions.ContainsKey(RID);
        }

        public int Count
        {
            get { return _Exclusions.Count; }
        }

        /// <summary>
        /// The root name must match the one LoadFromStream sets, or the saved document will not
        /// load.
        /// </summary>
        public void SaveToStream(Stream s)
        {
            XmlExtendedWriter w = new XmlExtendedWriter(s, System.Text.Encoding.UTF8);
            w.XmlRootName = "ResourceAvailability";
            w.Description = "Resource non availability list";
            w.BeginDoc();
            w.WriteValue("RMExclusionList", (object)this);
            w.EndDoc();
            w.Flush();
        }

        /// <summary>
        /// Any exception from opening or writing is handed to
        /// IOExceptionCheck.CheckWritingException together with the file name.
        /// </summary>
        public void SaveToFile(string filename)
        {
            try
            {
                using (Stream fs = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite, FileShare.Read))
                {
                    this.SaveToStream(fs);
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                Calnoza.WinForms.IOExceptionCheck.CheckWritingException(ex, filename);
            }
        }
        
        public void LoadFromStream(Stream s)
        {
            XmlExtendedReader r = new XmlExtendedReader(s);
            r.AddDefaultClasses(this.GetType().Assembly);
            r.XmlRootName = "ResourceAvailability";
            r.BeginDoc();
            // The document is read into a separate object whose keys are then copied, so this list
            // is cleared only after reading has finished.
            RMExclusionList newVersion = (RMExclusionList)r.ReadObjectValue("RMExclusionList");
            r.EndDoc();

            this.Clear();
            foreach (KeyValuePair<string, bool> pair in newVersion._Exclusions)
            {
                this.Add(pair.Key);
            }
        }

        public void LoadFromFile(string filename)
        {
            try
            {
                using (Stream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    this.LoadFromStream(fs);
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                Calnoza.WinForms.IOExceptionCheck.CheckReadingException(ex, filename);
            }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Appends each listed RID to the current dictionary without clearing it first.
        /// </summary>
        public virtual void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xcr = reader as XmlExtendedReader;
            List<string> exclusions = new List<string>();
            xcr.ReadList("Exclusions", exclusions);

            foreach (string RID in exclusions)
                _Exclusions.Add(RID, true);
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xcw = writer as XmlExtendedWriter;
            List<string> exclusions = new List<string>();
            foreach (KeyValuePair<string, bool> pair in _Exclusions)
                exclusions.Add(pair.Key);

            xcw.WriteList("Exclusions", exclusions);
        }

        #endregion

        public override string ToString()
        {
            return "Exclusions " + _Exclusions.Count.ToString();
        }

        #region ICloneable Members

        public object Clone()
        {
            RMExclusionList clone = new RMExclusionList();
            clone.AssignData(this);
            return clone;
        }

        #endregion

        #region IUndoRedoable Members

        public void AssignData(object anObj)
        {
            AssignData(anObj, AssignDataType.Clone);
        }

        /// <summary>
        /// Assign data, optionaaly specifying the type of assignment
        /// </summary>
        /// <param name="anObj">object containing new data</param>
        /// <param name="assignType">the type of assignment to perform</param>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            RMExclusionList data = anObj as RMExclusionList;

            if (data == null)
                throw (new ArgumentException("Attempted AssignData from non RMExclusionList object"));

            // A new dictionary is built from the source's entries, so later changes to either list
            // do not affect the other.
            _Exclusions = new Dictionary<string, bool>(data._Exclusions);
        }
        #endregion
    }
}
