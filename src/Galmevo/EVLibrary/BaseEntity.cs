using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using QuateLio;
using static QuateLio.UndoManager;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Anything drawn in a model: it lives on one layer of its owner, can be selected, moved by its
    /// grips, edited, undone, printed and written to XML.
    /// </summary>
    public abstract partial class BaseEntity : IEntity, IUndoDataObject, IXmlSerializable, ICloneable
    {
        protected ILayer _Layer;
        protected IEntityOwner _Owner;
        private int _LayerID = -1;
        private bool _DisplayInvalid = true;
        /// <summary>Set by entities whose editable values are shown read-only (holes, monitor points).</summary>
        protected bool _IsEditableReadOnly;

        public ILayer Layer
        {
            get { return _Layer; }
            set
            {
                _Layer = value;
                if (value != null) _LayerID = value.ID;
            }
        }

        public IEntityOwner Owner
        {
            get { return _Owner; }
            set { _Owner = value; }
        }

        /// <summary>The group entity this entity was put in, if any.</summary>
        public BaseEntity Group { get; set; }

        public bool Immobile { get; set; }
        public bool UnSelectable { get; set; }
        /// <summary>True for entities that keep their own Immobile/UnSelectable states, whatever their layer.</summary>
        public bool UseOwnStates { get; set; }

        private Color? _DrawingColor;
        /// <summary>The entity's own colour (as imported or chosen); the layer's until one is set.</summary>
        public Color DrawingColor
        {
            get { return _DrawingColor ?? (_Layer != null ? _Layer.LayerColor : Color.Black); }
            set { _DrawingColor = value; }
        }
        public bool MovedFlag { get; set; }
        public bool DeletedFlag { get; set; }
        public bool DisplayInvalid => _DisplayInvalid;

        public string ClassName => GetType().Name;

        /// <summary>True while the owner holds this entity in its selection.</summary>
        public bool Selected
        {
            get { return _Owner != null && _Owner.IsSelected(this); }
            set
            {
                if (_Owner == null) return;
                if (value) _Owner.Select(this, false, false);
                else _Owner.Deselect(this, false);
            }
        }

        public virtual IEnumerable<BaseEntity> SubEntities
        {
            get { yield break; }
        }

        /// <summary>A name that tells this entity apart in messages.</summary>
        public virtual string GetID() => ClassName;

        public virtual bool IsVisible() => _Layer == null || _Layer.Visible;

        public virtual bool CanGroup() => true;

        /// <summary>Puts this entity on its layer, so the layer's views draw it.</summary>
        public void AddToLayer()
        {
            _Layer?.Add(this);
            DeletedFlag = false;
        }

        /// <summary>Takes the entity off its layer and out of the owner; undoable unless silent.</summary>
        public virtual void Delete(bool provUndo)
        {
            if (provUndo && _Owner != null) _Owner.UndoManager.MarkForDeleteUndo(this);
            Unlink(); // off its layer and out of the links it made (a tie leaves its nodes), as undo of an add does
            DeletedFlag = true;
            _Owner?.RemoveEntity(this, !provUndo);
            InvalidateCalculations();
        }

        /// <summary>As Delete; massive deletes leave the owner's per-entity updates to one notice afterwards.</summary>
        public virtual bool Delete(bool provUndo, bool massive)
        {
            if (provUndo && _Owner != null) _Owner.UndoManager.MarkForDeleteUndo(this);
            Unlink(); // off its layer and out of the links it made (a tie leaves its nodes), as undo of an add does
            DeletedFlag = true;
            _Owner?.RemoveEntity(this, massive);
            if (!massive) InvalidateCalculations();
            return true;
        }

        /// <summary>Adds to messages what is wrong with this entity; false when something is.</summary>
        public virtual bool Verify(List<string> messages) => true;

        /// <summary>False for entities that may not be copied to the clipboard.</summary>
        public virtual bool CanCopy() => true;

        private object _ReportData;

        /// <summary>The entity's report record, built by MakeReportItem when none is cached.</summary>
        public object ReportData
        {
            get
            {
                if (_ReportData == null) MakeReportItem();
                return _ReportData;
            }
            set { _ReportData = value; }
        }

        /// <summary>Builds the report record and stores it in ReportData; entities without one leave it empty.</summary>
        protected virtual void MakeReportItem() { }

        /// <summary>"Select like": an entity of the same kind.</summary>
        public virtual bool IsLike(IEntity testEntity) => testEntity != null && testEntity.GetType() == GetType();

        /// <summary>"Select exact": an entity of the same kind on the same layer.</summary>
        public virtual bool IsExact(IEntity testEntity) => IsLike(testEntity) && testEntity.Layer == Layer;

        /// <summary>Called before a pasted entity joins its new owner.</summary>
        public virtual void BeforePaste() { }

        /// <summary>Called once all pasted entities have joined.</summary>
        public virtual void AfterPaste() { }

        /// <summary>Called once all entities of a load or paste are in their owner.</summary>
        public virtual void AfterLoad() { }

        /// <summary>Moves the entity to another owner (after a paste or merge).</summary>
        public virtual void SetNewManager(IEntityOwner newOwner)
        {
            _Owner = newOwner;
        }

        public virtual void InvalidateDisplay()
        {
            _DisplayInvalid = true;
        }

        public void ValidateDisplay()
        {
            _DisplayInvalid = false;
        }

        public virtual void InvalidateCalculations()
        {
            _Owner?.Invalidate(SPInvalidationSet.INVLD_ADDDELETE);
        }

        /// <summary>Tells the owner which of its data states this entity has made stale.</summary>
        public void Invalidate(IInvalidationSet mask)
        {
            _Owner?.Invalidate(mask);
        }

        /// <summary>A number the owner's tools may mark the entity with (e.g. to tell newly imported data from what was there).</summary>
        public int Handle { get; set; }

        /// <summary>True for an entity printed in the first pass, under the others (e.g. holes under what drapes over them); false by default.</summary>
        public virtual bool PrintFirst()
        {
            return false;
        }

        /// <summary>The colour to draw with: black for black-and-white output, else the layer's.</summary>
        public virtual Color GetColor(bool blackAndWhite, bool useLayerColor)
        {
            if (blackAndWhite) return Color.Black;
            if (!useLayerColor && _DrawingColor.HasValue) return _DrawingColor.Value;
            return _Layer != null ? _Layer.LayerColor : Color.Black;
        }

        #region Geometry

        public abstract T3DVector GetOrigin();

        public virtual IEnumerable<T3DVector> Grips()
        {
            yield return GetOrigin();
        }

        public virtual int GripCount() => 1;

        public virtual T3DVector GetGrip(int grip) => GetOrigin();

        public virtual IEnumerable<T3DVector> GetExtentPoints() => Grips();

        public virtual void GetExtents(T3DRectPrism extents)
        {
            foreach (T3DVector p in GetExtentPoints()) extents.Include(p);
        }

        public virtual IEnumerable<Classes.SimpleLineSegment> GetLineSegments()
        {
            yield break;
        }

        public virtual bool CheckForViewCulling(IEditView editor) => false;

        /// <summary>Records the entity for undo before a move; subclasses shift their points.</summary>
        public virtual void Move(T3DVector offset, int grip)
        {
            _Owner?.UndoManager.MarkForEditUndo(this);
        }

        /// <summary>Records the entity for undo before a move that does not go through the base Move.</summary>
        protected void StartMove()
        {
            _Owner?.UndoManager.MarkForEditUndo(this);
        }

        public virtual void TransformMove(T3DTransform aMoveTrans, double scale, double angle, T3DTransform rotate, bool provUndo)
        {
            if (provUndo) _Owner?.UndoManager.MarkForEditUndo(this);
        }

        public virtual void AfterMove()
        {
            MovedFlag = true;
            InvalidateDisplay();
            InvalidateCalculations();
        }

        #endregion

        #region Display, text and printing

        /// <summary>The object that draws this entity in a view; entities that draw nothing have none.</summary>
        public virtual IViewObject GetViewObject(IDataView viewer) => null;

        public virtual string GetStatusString() => GetType().Name;

        public virtual void AddInformation(List<string> info, int grip)
        {
            if (_Layer != null) info.Add(_Layer.Name);
        }

        public virtual string CopyText() => GetStatusString();

        public virtual bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip) => false;

        public virtual void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
        }

        public virtual bool WriteDXF(StringBuilder sb, int bestColor) => false;

        /// <summary>Drawing order among entities: lower ranks are drawn first.</summary>
        protected virtual int GetRank() => 0;

        public int Rank => GetRank();

        #endregion

        #region Undo

        public virtual void AssignData(object anObj)
        {
            AssignData(anObj, AssignDataType.Clone);
        }

        public virtual void AssignData(object anObj, AssignDataType assignType)
        {
            if (anObj is BaseEntity other)
            {
                Layer = other.Layer;
                _Owner = other._Owner;
                Immobile = other.Immobile;
                UnSelectable = other.UnSelectable;
                UseOwnStates = other.UseOwnStates;
                _DrawingColor = other._DrawingColor;
                Group = other.Group;
            }
            InvalidateDisplay();
        }

        public virtual object Clone() => MemberwiseClone();

        public virtual int UndoSize() => 1;

        // The undo manager calls this while it marks the entity for edit undo: nothing more to record here.
        public virtual void MarkEdit()
        {
        }

        public void Invalidate(UndoOperation.UndoOperationType utype)
        {
            InvalidateDisplay();
            InvalidateCalculations();
        }

        #endregion

        #region XML

        public XmlSchema GetSchema() => null;

        /// <summary>Reads the layer number; the entity is put on that layer when its owner is set.</summary>
        public virtual void ReadXml(XmlReader reader)
        {
            if (reader is XmlExtendedReader xr)
            {
                _LayerID = xr.ReadInt("Layer", -1);
                Immobile = xr.ReadBool("Immobile", false);
                int argb = xr.ReadInt("DrawingColor", 0);
                if (argb != 0) _DrawingColor = Color.FromArgb(argb);
            }
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            if (writer is XmlExtendedWriter xw)
            {
                xw.WriteValue("Layer", _Layer != null ? _Layer.ID : _LayerID);
                xw.WriteValue("Immobile", Immobile);
                xw.WriteValue("DrawingColor", _DrawingColor.HasValue ? _DrawingColor.Value.ToArgb() : 0);
            }
        }

        public int LayerID => _LayerID;

        #endregion
    }
}
