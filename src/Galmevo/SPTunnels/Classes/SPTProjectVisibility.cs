/*
 * Keeps one SPTProjectVisibilityData per SPTProjectVisibilityType. Each entry holds a visibility
 * flag and, optionally, a bound DevExpress BarCheckItem and CheckEdit. The constructor and ReadXml
 * both call EnsureAllExist, so the seven listed types are present with defaults: Face hidden, the
 * rest visible. A flag changes either through SetVisible or through the bound controls'
 * CheckedChanged handlers, and both paths post NotifyProjectVisibilityChanged via NotificationMgr.
 * The Attach methods subscribe those handlers, and DetachProject removes them. SetAllMenuItems and
 * SetAllCheckItems push the stored flags back into the controls. Only the type and the flag are
 * serialised.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Calnoza.WinForms;
using Calnoza.Utils.IO;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Galmevo.SPTunnels.Classes
{
    [XSerializable]
    public class SPTProjectVisibility : IXmlSerializable
    {
        private Dictionary<SPTProjectVisibilityType, SPTProjectVisibilityData> _List = new Dictionary<SPTProjectVisibilityType, SPTProjectVisibilityData>();

        public SPTProjectVisibility()
        {
            EnsureAllExist();
        }
        
        /// <summary>
        /// Uses the dictionary indexer directly, so a type outside the list throws
        /// KeyNotFoundException.
        /// </summary>
        public bool IsVisible(SPTProjectVisibilityType instance)
        {
            return _List[instance].IsVisible;
        }


        public SPTProjectVisibilityData this[SPTProjectVisibilityType id]
        {
            get
            {
                return _List[id];
            }
        }

        /// <summary>
        /// A type not in the list is ignored. Unlike AttachCheckEdit, this does not set the item's
        /// Checked state; call SetAllMenuItems to sync it. Attaching twice subscribes the handler
        /// twice.
        /// </summary>
        public void AttachMenuItem(SPTProjectVisibilityType atype, BarCheckItem barCheckItem)
        {
            if(_List.ContainsKey(atype))
            {
                _List[atype].MenuItem = barCheckItem;
                barCheckItem.CheckedChanged += mnuItem_CheckedChanged;
            }
        }

        public void AttachCheckEdit(SPTProjectVisibilityType atype, CheckEdit checkEdit)
        {
            if(_List.ContainsKey(atype))
            {
                _List[atype].CheckEdit = checkEdit;
                // Checked is set before the handler is subscribed, so this initial sync is not
                // handled as a user change.
                checkEdit.Checked = _List[atype].IsVisible;
                checkEdit.CheckedChanged += checkItem_CheckedChanged;
            }
        }

        /// <summary>
        /// Unsubscribes the handlers but keeps the control references, so SetAllMenuItems and
        /// SetAllCheckItems still write to those controls.
        /// </summary>
        public void DetachProject()
        {
            foreach(var key in _List)
            {
                if(key.Value.MenuItem != null)
                {
                    key.Value.MenuItem.CheckedChanged -= mnuItem_CheckedChanged;
                }
                if(key.Value.CheckEdit != null)
                {
                    key.Value.CheckEdit.CheckedChanged -= checkItem_CheckedChanged;
                }
            }
        }

        public void SetAllMenuItems()
        {
            foreach(var key in _List)
            {
                key.Value.SetMenuItem();
            }
        }

        public void SetAllCheckItems()
        {
            foreach(var key in _List)
            {
                key.Value.SetCheckEdit();
            }
        }

        /// <summary>
        /// The notification is posted even when the type is not in the list. It carries only the
        /// new flag, not the type.
        /// </summary>
        public void SetVisible(SPTProjectVisibilityType aType, bool isVisible)
        {
            if(_List.ContainsKey(aType))
            {
                _List[aType].IsVisible = isVisible;
            }
            NotificationMgr.PostNotification(new NotifyProjectVisibilityChanged(isVisible));
        }

        /// <summary>
        /// Throws ArgumentException when the argument is null or not an SPTProjectVisibility. Only
        /// the flag is copied, and only for types present in both objects; this object's bound
        /// controls stay as they are.
        /// </summary>
        public void AssignData(object anObj)
        {
            SPTProjectVisibility ph = anObj as SPTProjectVisibility;
            if (ph == null)
            {
                throw new System.ArgumentException("Attempted AssignData from non SPTProjectVisibility object");
            }
            foreach(var key in ph._List)
            {
                if(_List.ContainsKey(key.Key))
                {
                    _List[key.Key].IsVisible = key.Value.IsVisible;
                }
            }            
        }

        /// <summary>
        /// Adds only when the type is missing, so an entry already read from a file keeps its flag.
        /// This overload starts the entry hidden.
        /// </summary>
        private void EnsureItExists(SPTProjectVisibilityType atype)
        {
            if(!_List.ContainsKey(atype))
            {
                _List.Add(atype, new SPTProjectVisibilityData(atype, false));
            }
        }

        private void EnsureItExists(SPTProjectVisibilityType atype, bool startVisible)
        {
            if(!_List.ContainsKey(atype))
            {
                _List.Add(atype, new SPTProjectVisibilityData(atype, startVisible));
            }
        }

        /// <summary>
        /// For example, a file holding only SectionProfile set to false gives, after ReadXml,
        /// SectionProfile hidden, Face hidden, and the other five added as visible.
        /// </summary>
        private void EnsureAllExist()
        {
            EnsureItExists(SPTProjectVisibilityType.SectionProfile, true);
            EnsureItExists(SPTProjectVisibilityType.SectionAsDrilled, true);
            EnsureItExists(SPTProjectVisibilityType.SectionBlasted, true);
            EnsureItExists(SPTProjectVisibilityType.SectionDesigned, true);
            EnsureItExists(SPTProjectVisibilityType.SectionShotcrete, true);
            EnsureItExists(SPTProjectVisibilityType.Face, false);
            EnsureItExists(SPTProjectVisibilityType.Shell, true);
        }

        /// <summary>
        /// Updates the entry whose MenuItem is the clicked item, stopping at the first match. The
        /// notification is posted even if no entry matches.
        /// </summary>
        private void mnuItem_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            SPTProjectVisibilityType vType = SPTProjectVisibilityType.SectionDesigned;
            foreach (var item in _List)
            {
                if (item.Value.MenuItem == e.Item)
                {
                    item.Value.IsVisible = (e.Item as BarCheckItem).Checked;
                    vType = item.Key;
                    break;
                }
            }
            NotificationMgr.PostNotification(new NotifyProjectVisibilityChanged((e.Item as BarCheckItem).Checked));
        }

        /// <summary>
        /// Matches the entry by its CheckEdit being the sender, then posts the notification with
        /// the new Checked state.
        /// </summary>
        private void checkItem_CheckedChanged(object sender, System.EventArgs e)
        {
            SPTProjectVisibilityType vType = SPTProjectVisibilityType.SectionDesigned;
            foreach(var item in _List)
            {
                if(item.Value.CheckEdit == sender)
                {
                    item.Value.IsVisible = (sender as CheckEdit).Checked;
                    vType = item.Key;
                    break;
                }
            }
            NotificationMgr.PostNotification(new NotifyProjectVisibilityChanged((sender as CheckEdit).Checked));
        }



        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xReader = reader as XmlExtendedReader;
            xReader.ReadDictionary<SPTProjectVisibilityType, SPTProjectVisibilityData>("List", _List);
            // Fills in any of the seven types the file lacked, using their default visibility.
            EnsureAllExist();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xWriter = writer as XmlExtendedWriter;
            xWriter.WriteDictionary<SPTProjectVisibilityType, SPTProjectVisibilityData>("List", _List);
        }
    }

    [XSerializable]
    public class SPTProjectVisibilityData : IXmlSerializable
    {
        private SPTProjectVisibilityType _VisType;
        private bool _IsVisible;
        private BarCheckItem _MenuItem;
        private CheckEdit _CheckEdit;

        public SPTProjectVisibilityData()
        {
        }

        /// <summary>
        /// This constructor starts the entry hidden.
        /// </summary>
        public SPTProjectVisibilityData(SPTProjectVisibilityType atype)
            : this()
        {
            _VisType = atype;
            _IsVisible = false;
        }

        public SPTProjectVisibilityData(SPTProjectVisibilityType atype, bool startVisible)
            : this()
        {
            _VisType = atype;
            _IsVisible = startVisible;
        }

        public SPTProjectVisibilityType VisType
        {
            get { return _VisType; }
        }

        public bool IsVisible
        {
            get { return _IsVisible; }
            set { _IsVisible = value; }
        }

        public BarCheckItem MenuItem
        {
            get { return _MenuItem; }
            set { _MenuItem = value; }
        }

        public CheckEdit CheckEdit
        {
            get { return _CheckEdit; }
            set { _CheckEdit = value; }
        }

        /// <summary>
        /// Does nothing when no menu item is bound; the same holds for SetCheckEdit with no
        /// CheckEdit.
        /// </summary>
        public void SetMenuItem()
        {
            if (_MenuItem != null)
            {
                _MenuItem.Checked = _IsVisible;
            }
        }

        public void SetCheckEdit()
        {
            if (_CheckEdit != null)
            {
                _CheckEdit.Checked = _IsVisible;
            }
        }

        /// <summary>
        /// Copies the flag and both control references but not _VisType, so the entry keeps its own
        /// type.
        /// </summary>
        public void AssignData(SPTProjectVisibilityData copyFrom)
        {
            _IsVisible = copyFrom._IsVisible;
            _MenuItem = copyFrom._MenuItem;
            _CheckEdit = copyFrom._CheckEdit;
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Only the type and the flag are stored. Bound controls are never serialised, so they must
        /// be attached again after loading.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xReader = reader as XmlExtendedReader;
            _VisType = (SPTProjectVisibilityType)xReader.ReadEnum("VisType", typeof(SPTProjectVisibilityType));
            _IsVisible = xReader.ReadBool("IsVisible");
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xWriter = writer as XmlExtendedWriter;
            xWriter.WriteValue("VisType", _VisType);
            xWriter.WriteValue("IsVisible", _IsVisible);
        }
    }
}
