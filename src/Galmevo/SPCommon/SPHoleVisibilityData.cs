using DevExpress.XtraBars;
using DevExpress.XtraEditors;

using Calnoza.Utils.IO;

namespace Galmevo.SPCommon
{
	/// <summary>
	/// Descriptor of a single hole visibility option
	/// </summary>
	[XSerializable]
	public class SPHoleVisibilityData : System.Xml.Serialization.IXmlSerializable
    {
		private SPHoleVisibilityType _VisType;
		private bool _IsVisible;
		private BarCheckItem _MenuItem;
		private CheckEdit _CheckEdit;

		/// <summary>
		/// initializes a new instance of the <see cref="SPHoleVisibilityData"/> class.
		/// </summary>
		public SPHoleVisibilityData() {}

		/// <summary>
		/// initializes a new instance of the <see cref="SPHoleVisibilityData"/> class.
		/// </summary>
		public SPHoleVisibilityData(SPHoleVisibilityType atype)
		{
			// A new option starts hidden unless the two-argument constructor says otherwise.
			_VisType = atype;
			_IsVisible = false;
		}

		/// <summary>
		/// initializes a new instance of the <see cref="SPHoleVisibilityData"/> class.
		/// </summary>
		public SPHoleVisibilityData(SPHoleVisibilityType atype, bool startVisible)
		{
			_VisType = atype;
			_IsVisible = startVisible;
		}

		/// <summary>
		/// Gets the visibility type.
		/// </summary>
		/// <value>The visibility type.</value>
		public SPHoleVisibilityType VisType => _VisType;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        /// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
        public bool IsVisible { get => _IsVisible;
			set => _IsVisible = value;
		}

        /// <summary>
        /// Gets or sets the menu item.
        /// </summary>
        /// <value>The menu item.</value>
        public BarCheckItem MenuItem { get => _MenuItem;
			set => _MenuItem = value;
		}

        /// <summary>
        /// Gets or sets the check edit.
        /// </summary>
        /// <value>The check edit.</value>
        public CheckEdit CheckEdit { get => _CheckEdit;
			set => _CheckEdit = value;
		}

		/// <summary>
		/// Sets the menu item.
		/// </summary>
		public void SetMenuItem()
		{
			// The menu item is optional; with none bound, only the stored flag holds the state.
			if (_MenuItem != null)
			{
				_MenuItem.Checked = _IsVisible;
			}
		}

		/// <summary>
		/// Sets the check edit.
		/// </summary>
		public void SetCheckEdit()
		{
			// The check edit is optional in the same way as the menu item.
			if (_CheckEdit != null)
			{
				_CheckEdit.Checked = _IsVisible;
			}
		}

		/// <summary>
		/// Assigns the data.
		/// </summary>
		/// <param name="copyFrom">From.</param>
		public void AssignData(SPHoleVisibilityData copyFrom)
		{
			// VisType is not copied, so the target keeps its own type and only takes state and
			// control bindings from copyFrom.
			_IsVisible  = copyFrom._IsVisible;
			_MenuItem   = copyFrom._MenuItem;
			_CheckEdit  = copyFrom._CheckEdit;
		}

		/// <summary> This method is reserved and should not be used. When implementing the IXmlSerializable interface, you should return null (Nothing in Visual Basic) from this method, and instead, if specifying a custom schema is required, apply the System.Xml.Serialization.XmlSchemaProviderAttribute to the class. </summary>
		/// <returns>An <see cref="System.Xml.Schema.XmlSchema"/> that describes the XML representation of the object.</returns>
		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary> Generates an object from its XML representation. </summary>
		/// <param name="reader"> The <see cref="T:System.Xml.XmlReader"/> stream from which the object is deserialized.</param>
		public void ReadXml(System.Xml.XmlReader reader)
		{
			// Only XmlExtendedReader is supported; any other reader gives null here and a
			// NullReferenceException on the next line.
			var lr = reader as XmlExtendedReader;

            // Fields are read in the same order WriteXml writes them: VisType, then IsVisible.
            _VisType = (SPHoleVisibilityType) lr.ReadEnum("VisType", typeof(SPHoleVisibilityType));
			_IsVisible = lr.ReadBool("IsVisible");
		}

		/// <summary> Converts an object into its XML representation. </summary>
		/// <param name="writer"> The <see cref="T:System.Xml.XmlWriter"/> stream to which the object is serialized.</param>
		public void WriteXml(System.Xml.XmlWriter writer)
		{
			// Only XmlExtendedWriter is supported; another writer gives null and then a
			// NullReferenceException.
			var lw = writer as XmlExtendedWriter;

			lw.WriteValue("VisType", _VisType);
			lw.WriteValue("IsVisible", _IsVisible);
		}
	}
}
