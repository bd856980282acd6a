/*
 * Holds an undo record for an initialisation transaction that also carries a loading design
 * version on top of what InitTransType stores. Copying, XML reading and XML writing each run the
 * base class step first and then handle the one extra integer, so the base fields always come
 * before it. Clone makes an empty instance and fills it through AssignData, so cloning and
 * assigning share one copy path.
 */
namespace Galmevo.CommonDesign
{
    #region using

    using System;
    using System.Xml;
    using QuateLio;
    using Calnoza.Utils.IO;

    #endregion

    [XSerializable]
    public class InitDesignTransType : InitTransType, ICloneable, IDesignTransType
    {
        #region data
        /// <summary>
        /// Design version that is copied by AssignData and round-tripped through XML under the
        /// element name "LoadingDesignVersion".
        /// </summary>
        protected int _LoadingDesignVersion;

        /// <summary>
        /// LoadingDesignVersion
        /// </summary>
        public int LoadingDesignVersion
        {
            get { return _LoadingDesignVersion; }
            set { _LoadingDesignVersion = value; }
        }
        #endregion

        #region Constructors

        public InitDesignTransType()
            : base()
        {
        }

        public InitDesignTransType(int loadingDesignVersion, int deck, int iInit, string propertyName, string properyValue)
            : base(deck, iInit, propertyName, properyValue)
        {
            _LoadingDesignVersion = loadingDesignVersion;
        }

        #endregion

        #region IBaseUndoTransaction Interface

        #region AssignData

        /// <summary>
        /// Rejects any object that is not an InitDesignTransType with ArgumentException before
        /// anything is copied, so a failed call leaves this record unchanged. The base fields are
        /// copied first and the version last.
        /// </summary>
        public override void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            InitDesignTransType inst = anObj as InitDesignTransType;
            if (inst == null)
                throw new System.ArgumentException("InitDesignTransType.AssignData() argument is not a InitDesignTransType object");

            base.AssignData(inst, assignType);
            //Assign object properties
            _LoadingDesignVersion = inst._LoadingDesignVersion;
        }

        #endregion

        #region IXmlSerializable Interface

        #region ReadXml

        /// <summary>
        /// The base fields are read first, in the same order WriteXml writes them, and then the
        /// version is read by element name. The reader is expected to be an XmlExtendedReader,
        /// which provides ReadInt.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            XmlExtendedReader r = reader as XmlExtendedReader;
            _LoadingDesignVersion = r.ReadInt("LoadingDesignVersion"); 
        }
        #endregion

        #region WriteXml

        /// <summary>
        /// Mirrors ReadXml: the base fields are written first, then the version, through an
        /// XmlExtendedWriter.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter w = writer as XmlExtendedWriter;
            w.WriteValue("LoadingDesignVersion", _LoadingDesignVersion);
        }

        #endregion

        #endregion IXmlSerializable Interface

        #region ICloneable Interface

        /// <summary>
        /// Reuses AssignData with the Clone assign type, so any field added to AssignData is cloned
        /// as well.
        /// </summary>
        public object Clone()
        {
            //Create new Undo Record
            InitDesignTransType inst = new InitDesignTransType();

            //Assign values from this record
            inst.AssignData(this, UndoManager.AssignDataType.Clone);

            return inst;
        }

        #endregion

        #endregion

    }

}
