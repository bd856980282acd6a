using System.Collections.Generic;
using System.Drawing;
using Galmevo.EVLibrary;
using Calnoza.WinForms;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Message asking the viewer to draw a polygon in a given colour; the parameterless constructor
    /// leaves both fields unset.
    /// </summary>
    public class NotificationDisplayPolygon : NotificationMessage
    {
        /// <summary>
        /// The list is kept as passed, not copied, so later changes to it show in the message.
        /// </summary>
        public List<EVPolyline> Polygon;
        public Color _Color;

        /// <summary>
        /// Complies with the processing of the (Notification Center) of the singleton class.
        /// </summary>
        public NotificationDisplayPolygon() : base()
        {
        }

        /// <summary>
        /// Instantiate the class to notify the user
        /// </summary>
        /// <param name="polygon">The polygon to display</param>
        /// <param name="color">The display color</param>
        public NotificationDisplayPolygon(List<EVPolyline> polygon, Color color)
            : base()
        {
            Polygon = polygon;
            _Color = color;
        }
    }

    /// <summary>
    /// Message asking the viewer to draw a surface in the given colour.
    /// </summary>
    public class NotificationDisplaySurface : NotificationMessage
    {
        /// <summary>
        /// Holds the passed surface itself, not a copy.
        /// </summary>
        public EVDelaunay Surface;
        public Color _Color;

        /// <summary>
        /// Complies with the processing of the (Notification Center) of the singleton class.
        /// </summary>
        public NotificationDisplaySurface() : base()
        {
        }

        /// <summary>
        /// Instantiate the class to notify the user
        /// </summary>
        /// <param name="surface">The surface to display</param>
        /// <param name="color">The display color</param>
        public NotificationDisplaySurface(EVDelaunay surface, Color color)
            : base()
        {
            Surface = surface;
            _Color = color;
        }
    }

    /// <summary>
    /// Message asking the viewer to show a design entity; it carries no colour, unlike the polygon
    /// and surface messages.
    /// </summary>
    public class NotificationDisplayEntity : NotificationMessage
    {
        public BaseEntity _Entity;

        /// <summary>
        /// Complies with the processing of the (Notification Center) of the singleton class.
        /// </summary>
        public NotificationDisplayEntity() : base()
        {
        }

        /// <summary>
        /// Instantiate the class to notify the user
        /// </summary>
        /// <param name="entity">The entity to display</param>
        public NotificationDisplayEntity(BaseEntity entity)
            : base()
        {
            _Entity = entity;
        }
    }
}
