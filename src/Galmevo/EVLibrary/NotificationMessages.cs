/*
 * Defines the message types that derive from NotificationMessage, plus a SelectData struct that
 * pairs an entity with extra data. Most message types only hold public fields that their
 * constructors fill, such as an entity, a layer number, a help topic, a tool type or geometry with
 * a colour. The parameterless constructors leave these fields at their defaults.
 * NotificationSelectionChanged and NotificationMassAddDelete have no fields, so the type itself is
 * the only thing a receiver gets.
 */
using System;
using System.Collections.Generic;
using Calnoza.WinForms;
using System.Drawing;
using Galmevo.EVLibrary;

namespace Galmevo.EVLibrary
{
    #region Selection

    /// <summary>
    /// Because this is a struct, assigning it copies both references, so setting Entity or Data on
    /// a copy leaves the original pair unchanged.
    /// </summary>
    public struct SelectData
    {
        public object Entity;
        public object Data;
        public SelectData(object anObject, Object data)
        {
            Entity = anObject;
            Data = data;
        }
    }

    public class NotificationSelectionChanged : NotificationMessage
    {
        public NotificationSelectionChanged()
            : base()
        {
        }
    }
    #endregion Selection

    #region Entity

    public class NotificationCreateEntity : NotificationMessage
    {
        public BaseEntity _Entity;
        public int _LayerNum;
        /// <summary>
        /// This constructor leaves _Entity null and _LayerNum 0, so a receiver sees layer 0 whether
        /// or not a layer was given.
        /// </summary>
        public NotificationCreateEntity()
            : base()
        {
        }
        public NotificationCreateEntity(BaseEntity entity, int layerNum)
            : base()
        {
            this._Entity = entity;
            this._LayerNum = layerNum;
        }
    }
    public class NotificationAddDeleteEntity : NotificationMessage
    {
        public BaseEntity _Entity;
        public NotificationAddDeleteEntity()
            : base()
        {
        }
        public NotificationAddDeleteEntity(BaseEntity entity)
            : base()
        {
            this._Entity = entity;
        }
    }

    public class NotificationMassAddDelete : NotificationMessage
    {
        /// <summary>
        /// Has no fields; receivers get nothing beyond the message type.
        /// </summary>
        public NotificationMassAddDelete() { }
    }
    #endregion Entity

    #region Command
    public class NotificationShowHelp : NotificationMessage
    {
        public string _TopicId;
        public NotificationShowHelp()
            : base()
        {
        }
        public NotificationShowHelp(string topicId)
            : base()
        {
            this._TopicId = topicId;
        }
    }
    public class NotificationDoubleClick : NotificationMessage
    {
        public BaseEntity _Entity;
        public NotificationDoubleClick()
            : base()
        {
        }
        /// <summary>
        /// A null view object gives a null _Entity instead of an exception. Otherwise the entity is
        /// read once, here, so if viewObj.Entity changes later the message still holds the earlier
        /// entity.
        /// </summary>
        public NotificationDoubleClick(EVBaseViewObject viewObj)
            : base()
        {
            if (viewObj == null)
                this._Entity = null;
            else
                this._Entity = viewObj.Entity;
        }
    }
    public class NotificationSnapToGrid : NotificationMessage
    {
        public bool _NewState;
        /// <summary>
        /// With this constructor _NewState stays false.
        /// </summary>
        public NotificationSnapToGrid()
            : base()
        {
        }
        public NotificationSnapToGrid(bool newState)
            : base()
        {
            this._NewState = newState;
        }
    }

    public class NotificationSelectTool : NotificationMessage
    {
        public Type _Tool;
        public NotificationSelectTool()
            : base()
        {
        }
        /// <summary>
        /// The tool is stored as a Type, not as an object, so no tool instance is created when the
        /// message is built.
        /// </summary>
        public NotificationSelectTool(Type tool)
            : base()
        {
            this._Tool = tool;
        }
    }

    public class NotificationDisplayPolygon : NotificationMessage
    {
        public List<EVPolyline> Polygon;
        public Color _Color;
        public NotificationDisplayPolygon()
            : base()
        {
        }
        /// <summary>
        /// The list is kept by reference, so anything added to or removed from it after
        /// construction is also seen by whoever reads Polygon.
        /// </summary>
        public NotificationDisplayPolygon(List<EVPolyline> polygon, Color color)
            : base()
        {
            this.Polygon = polygon;
            this._Color = color;
        }
    }

    public class NotificationDisplaySurface : NotificationMessage
    {
        public EVDelaunay Surface;
        public Color _Color;
        public NotificationDisplaySurface()
            : base()
        {
        }
        /// <summary>
        /// The surface is kept by reference, not copied, so receivers see its current state rather
        /// than its state when the message was built.
        /// </summary>
        public NotificationDisplaySurface(EVDelaunay surface, Color color)
            : base()
        {
            this.Surface = surface;
            this._Color = color;
        }
    }

    public class NotificationDisplayEntity : NotificationMessage
    {
        public BaseEntity _Entity;
        public NotificationDisplayEntity()
            : base()
        {
        }
        public NotificationDisplayEntity(BaseEntity entity)
            : base()
        {
            this._Entity = entity;
        }
    }
    #endregion Command
}
