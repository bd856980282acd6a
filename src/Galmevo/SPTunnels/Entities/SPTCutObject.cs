using System;
using System.Drawing;
using System.Xml;

using Calnoza.Utils.IO;

using Galmevo.EVLibrary;
using static QuateLio.UndoManager;
using Galmevo.SPTunnels.ViewObjects;
using Galmevo.SPTunnels.Printing;
using Galmevo.SPTunnels.Entities;
using System.Xml.Serialization;

namespace Galmevo.SPTunnels.Entities
{
    /// <summary>
    /// A serialisable cut object, inherits from BaseGroupEntity, which holds all entities related to the cut
    /// </summary>
    [XSerializable]
    public class SPTCutObject: BaseGroupEntity, IXmlSerializable
    {
        /// <summary>
        /// Base point of the cut; it is included in the extents and moved along with the
        /// sub-entities.
        /// </summary>
        private T3DVector _BasePoint = new T3DVector();

        /// <summary>
        /// Default constructor
        /// </summary>
        public SPTCutObject()
            : base()
        {

        }

        /// <summary>
        /// Constructor with parameters for base point and layer.
        /// Uses the AssignData function to assign apt 
        /// </summary>
        /// <param name="apt">Base point</param>
        /// <param name="aLayer">Layer</param>
        public SPTCutObject(T3DVector apt, ILayer aLayer)
        {
            // Copies the coordinates so later changes to apt do not move the cut.
            _BasePoint.AssignData(apt);
            Layer = aLayer;
        }

        public override T3DVector GetOrigin()
        {
            return _BasePoint;
        }

        public override void GetExtents(T3DRectPrism rect)
        {
            base.GetExtents(rect);
            rect.Include(_BasePoint);
        }

        /// <summary>
        /// Function to move base point, need to alter all related objects
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="grip"></param>
        public override void Move(T3DVector offset, int grip)
        {
            // The base point is offset first, then the base class moves the grouped entities by
            // the same amount.
            _BasePoint.AddOffset(offset.X, offset.Y, offset.Z);
            base.Move(offset, grip);
        }

        /// <summary>
        /// Identifies what class is returned as a member of a specific view object
        /// based on the type of Idataview
        /// in this context, the viewer must be EVOpenGLControl
        /// </summary>
        /// <param name="viewer"></param>
        /// <returns></returns>
        public override IViewObject GetViewObject(IDataView viewer)
        {
            if (viewer is EVOpenGLControl)
            {
                return new SPTCutViewObj(this, viewer);
            }
            return null;
        }

        /// <summary>
        /// Function to draw to an image with the specifice geometry
        /// It preps the 3D rect prism, defines into a view port and then writes the subentities
        /// Subentities refers to holes, since a cut has holes
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="rectangle"></param>
        internal void DrawToImage(Graphics graphics, Rectangle rectangle)
        {
            // Extents cover all sub-entities and the base point, inflated by 0.1 so edge holes are
            // not clipped at the image border.
            T3DRectPrism tPrism = new T3DRectPrism();
            GetExtents(tPrism);
            tPrism.Inflate(0.1);

            IScalePrintViewport tViewPort = new SimpleViewport(tPrism, rectangle);
            foreach (BaseEntity entity in _SubEntities)
            {
                // Sub-entities on hidden layers are left out of the image.
                if (entity.Layer.Visible)
                {
                    entity.PrintRender(graphics, rectangle, tViewPort, 1f);
                }
            }
        }

        #region IXmlSerializable interface
        System.Xml.Schema.XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema()
        {
            return null;
        }
        /// <summary>
        /// After reading from Xml, that reaches the level of the BaseEntity class
        /// it then reads the basepoint
        /// </summary>
        /// <param name="reader"></param>
        void System.Xml.Serialization.IXmlSerializable.ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            XmlExtendedReader extReader = reader as XmlExtendedReader;
            this._BasePoint = (T3DVector)extReader.ReadObjectValue("BasePoint");
        }

        /// <summary>
        /// Writes to Xml to a given level
        /// </summary>
        /// <param name="writer"></param>
        void System.Xml.Serialization.IXmlSerializable.WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter extWriter = writer as XmlExtendedWriter;
            extWriter.WriteValue("BasePoint", this._BasePoint);
        }
        #endregion

        public override object Clone()
        {
            SPTCutObject clone = new SPTCutObject();
            clone.AssignData(this);
            return clone;
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            // The type is checked before base data is copied, so a wrong object leaves this cut
            // unchanged.
            SPTCutObject cutObj = anObj as SPTCutObject;
            if (cutObj == null)
            {
                throw new ArgumentException("Attempted AssignData from non SPTCutObject object");
            }
            base.AssignData(anObj, assignType);
            this._BasePoint.AssignData(cutObj._BasePoint);
        }
    }
}
