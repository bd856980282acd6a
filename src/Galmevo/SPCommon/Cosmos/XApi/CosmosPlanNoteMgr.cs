using System;
using System.Collections.Generic;
using System.Linq;
using Cosmos.Holes.Contracts.Get;
using Cosmos.XApi;
using Calnoza.Utils.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Galmevo.SPCommon.Cosmos.XApi
{
    /// <summary>
    /// The plan notes of a blast. Notes read from Cosmos are merged by their Id; notes written
    /// here and not yet sent are kept until they are sent.
    /// </summary>
    [XSerializable]
    public class CosmosPlanNoteMgr : IXmlSerializable, ICloneable
    {
        private readonly List<CosmosPlanNote> _Notes = new List<CosmosPlanNote>();

        public CosmosPlanNoteMgr()
        { }
        public List<CosmosPlanNote> Notes
        {
            get { return _Notes; }
        }

        /// <summary>
        /// Notes still to be sent to Cosmos.
        /// </summary>
        public IEnumerable<CosmosPlanNote> UnsentNotes
        {
            get { return _Notes.Where(x => !x.IsReadOnly && !x.IsDeleted); }
        }

        public void AddNote(CosmosPlanNote note)
        {
            _Notes.Add(note);
        }

        public void RemoveNote(CosmosPlanNote note)
        {
            _Notes.Remove(note);
        }

        public void MergeCosmosPlanNotes(PlanNoteArray source)
        {
            if (source?.Notes == null)
                return;
            foreach (PlanNote planNote in source.Notes)
            {
                CosmosPlanNote existing = _Notes.FirstOrDefault(x => x.Id == planNote.Id);
                if (planNote.IsDeleted)
                {
                    if (existing != null)
                        _Notes.Remove(existing);
                }
                else if (existing != null)
                {
                    existing.AssignData(planNote.ToShotplus());
                }
                else
                {
                    _Notes.Add(planNote.ToShotplus());
                }
            }
            _Notes.Sort((a, b) => a.TimeOccurred.CompareTo(b.TimeOccurred));
        }

        public void AssignData(object anObj)
        {
            CosmosPlanNoteMgr obj = anObj as CosmosPlanNoteMgr;
            if (obj == null)
                throw new System.Exception("CosmosPlanNoteMgr.AssignData anObj is not a CosmosPlanNoteMgr");

            _Notes.Clear();
            _Notes.AddRange(obj._Notes.Select(x => (CosmosPlanNote)x.Clone()));
        }
        public XmlSchema GetSchema()
        {
            return null;
        }
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;
            xmlReader.ReadList("Notes", _Notes);
        }
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;
            xmlWriter.WriteList("Notes", _Notes);
        }
        public object Clone()
        {
            CosmosPlanNoteMgr newObj = new CosmosPlanNoteMgr();
            newObj.AssignData(this);
            return newObj;
        }
    }
}
