/*
 * A group entity keeps its members in order and sets each member's Group to itself when the member
 * is added; null members and repeats are ignored. Position queries come from the members, with the
 * origin taken from the first one. Moves are passed to every member as whole moves. Cloning copies
 * the members, while other assignments share them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Calnoza.Utils.IO;
using QuateLio;
using static QuateLio.UndoManager;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Entities grouped into one: they move, select and delete together; the group's origin
    /// is the first entity's, its grips and extents are theirs.
    /// </summary>
    [XSerializable]
    public class BaseGroupEntity : BaseEntity
    {
        protected List<BaseEntity> _SubEntities = new List<BaseEntity>();

        public override IEnumerable<BaseEntity> SubEntities => _SubEntities;

        /// <summary>Adds the entity at the end of the group.</summary>
        public void StoreEntity(BaseEntity entity)
        {
            AddEntity(entity);
        }

        /// <summary>Puts the entity into the group at the given place (the end when past it).</summary>
        public void StoreEntity(BaseEntity entity, int index)
        {
            if (entity == null || _SubEntities.Contains(entity)) return;
            // The index is clamped to 0..Count: with 4 members, an index of -3 inserts first and
            // an index of 10 appends.
            _SubEntities.Insert(Math.Max(0, Math.Min(index, _SubEntities.Count)), entity);
            entity.Group = this;
        }

        public void AddEntity(BaseEntity entity)
        {
            if (entity != null && !_SubEntities.Contains(entity))
            {
                _SubEntities.Add(entity);
                entity.Group = this;
            }
        }

        public override T3DVector GetOrigin()
        {
            // An empty group reports the zero vector as its origin.
            return _SubEntities.Count > 0 ? _SubEntities[0].GetOrigin() : new T3DVector(0, 0, 0);
        }

        public override IEnumerable<T3DVector> Grips()
        {
            // Grips are the members' grips in member order, so their number matches GripCount's
            // sum.
            return _SubEntities.SelectMany(x => x.Grips());
        }

        public override int GripCount() => _SubEntities.Sum(x => x.GripCount());

        public override void GetExtents(T3DRectPrism extents)
        {
            // Every member is given the same prism to add its extents to.
            foreach (BaseEntity entity in _SubEntities)
                entity.GetExtents(extents);
        }

        public override void Move(T3DVector offset, int grip)
        {
            // The whole group moves, whatever grip was dragged.
            foreach (BaseEntity entity in _SubEntities)
                entity.Move(offset, -1);
            // The base move runs after the members, with the grip as given.
            base.Move(offset, grip);
        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            return viewer is EVOpenGLControl ? new EVBaseGroupViewObj(this, viewer) : null;
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            // Members read from XML go through AddEntity, so each gets its Group set and repeats
            // are dropped.
            if (reader is XmlExtendedReader xr && xr.ReadObjectValue("SubEntities") is List<BaseEntity> list)
                foreach (BaseEntity entity in list) AddEntity(entity);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            if (writer is XmlExtendedWriter xw)
                xw.WriteValue("SubEntities", _SubEntities);
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);
            if (anObj is BaseGroupEntity other)
            {
                // With Clone each member is cloned, so the copy owns separate members. Otherwise
                // the same member objects are added, and their Group changes to this group.
                _SubEntities.Clear();
                foreach (BaseEntity entity in other._SubEntities)
                    AddEntity(assignType == AssignDataType.Clone ? (BaseEntity)entity.Clone() : entity);
            }
        }

        public override object Clone()
        {
            var clone = new BaseGroupEntity();
            clone.AssignData(this, AssignDataType.Clone);
            return clone;
        }
    }
}
