/*
 * Options is an XML-bound data class for an "options" element, holding five optional scalar
 * settings (four doubles and a DownAngle enum) and four optional ColourType child elements. Each
 * scalar pairs a value field with an IsValid flag. Getters throw LtInvalidStateException until a
 * value is set or its flag is turned on. The attribute on each property tells the
 * LiquidTechnologies runtime the element name, the value conversion and which flag marks the
 * element as present. A colour is null when absent, and assigning one renames its element to match
 * its slot. Both constructors run Init to reset every member to absent, and Clone copies values
 * and flags and clones each non-null colour.
 */
using System;
using LiquidTechnologies.Runtime.Net20;

namespace Galmevo.BML
{
#region Galmevo.BML.Options

	/// <summary>
	/// Maps the class to an "options" element in the bml namespace, whose children form a sequence.
	/// </summary>
	[LiquidTechnologies.Runtime.Net20.XmlObjectInfoAttribute(LiquidTechnologies.Runtime.Net20.XmlObjectBase.XmlElementGroupType.Sequence, LiquidTechnologies.Runtime.Net20.XmlObjectBase.XmlElementType.Class, "options", "http://www.galmevo.com/namespaces/bml", true, false)]		
	public class Options : Galmevo.BMLLib.XmlCommonBase
	{
		/// <summary>
		/// Each m_IsValid flag records whether its paired value is present; while a flag is false,
		/// its value field holds the default set by Init.
		/// </summary>
		protected bool m_IsValidWarmThreshold;
		protected double m_WarmThreshold;
		protected bool m_IsValidHotThreshold;
		protected double m_HotThreshold;
		protected bool m_IsValidExtremeThreshold;
		protected double m_ExtremeThreshold;
		protected Enumerations.DownAngleType m_DownAngle;
		protected bool m_IsValidDownAngle;
		protected bool m_IsValidDewaterThreshold;
		protected double m_DewaterThreshold;
		/// <summary>
		/// For each colour field, null means the matching child element is absent.
		/// </summary>
		protected ColourType m_ColdColour;
		protected ColourType m_WarmColour;
		protected ColourType m_HotColour;
		protected ColourType m_ExtremeColour;

		public Options()
		{
			// The parameterless constructor uses the element name "options"; the other constructor
			// lets the same content appear under a different element name.
			_elementName = "options";
			Init();
		}

		public Options(string elementName)
		{
			_elementName = elementName;
			Init();
		}
			
		protected override void Init()
		{
			// Init sets this shared static to 0 every time any instance is constructed, not just
			// once per instance.
			Galmevo.BMLLib.Registration.iRegistrationIndicator = 0;
			m_WarmThreshold = (double) 0;
			m_IsValidWarmThreshold = false;
			m_HotThreshold = (double) 0;
			m_IsValidHotThreshold = false;
			m_ExtremeThreshold = (double) 0;
			m_IsValidExtremeThreshold = false;
			m_DownAngle = Enumerations.DownAngleType.Zero;
			m_IsValidDownAngle = false;
			m_DewaterThreshold = (double) 0;
			m_IsValidDewaterThreshold = false;
			m_ColdColour = null;
			m_WarmColour = null;
			m_HotColour = null;
			m_ExtremeColour = null;
		}	

		public override object Clone()
		{
			// Building the copy through the constructor runs Init first, so any member not copied
			// below keeps its reset default.
			Options toReturn = new Options(_elementName);
			toReturn.m_WarmThreshold = m_WarmThreshold;
			toReturn.m_IsValidWarmThreshold = m_IsValidWarmThreshold;
			toReturn.m_HotThreshold = m_HotThreshold;
			toReturn.m_IsValidHotThreshold = m_IsValidHotThreshold;
			toReturn.m_ExtremeThreshold = m_ExtremeThreshold;
			toReturn.m_IsValidExtremeThreshold = m_IsValidExtremeThreshold;
			toReturn.m_DownAngle = m_DownAngle;
			toReturn.m_IsValidDownAngle = m_IsValidDownAngle;
			toReturn.m_DewaterThreshold = m_DewaterThreshold;
			toReturn.m_IsValidDewaterThreshold = m_IsValidDewaterThreshold;
			toReturn.m_ColdColour = null;
			// Each colour is copied through its own Clone rather than shared, so changing a colour
			// on the copy does not touch the original.
			if (m_ColdColour != null) toReturn.m_ColdColour = (ColourType) ((XmlObjectBase)m_ColdColour).Clone();
			toReturn.m_WarmColour = null;
			if (m_WarmColour != null) toReturn.m_WarmColour = (ColourType) ((XmlObjectBase)m_WarmColour).Clone();
			toReturn.m_HotColour = null;
			if (m_HotColour != null) toReturn.m_HotColour = (ColourType) ((XmlObjectBase)m_HotColour).Clone();
			toReturn.m_ExtremeColour = null;
			if (m_ExtremeColour != null) toReturn.m_ExtremeColour = (ColourType) ((XmlObjectBase)m_ExtremeColour).Clone();
			
			return toReturn;
		}
		
		/// <summary>
		/// TargetNamespace returns the same URI as the public Namespace property.
		/// </summary>
		protected override string TargetNamespace {get {return "http://www.galmevo.com/namespaces/bml";}}	
			

		/// <summary>
		/// Binds this property to an optional "warmThreshold" element, parsed as a double after
		/// trimming whitespace. IsValidWarmThreshold decides whether the element is present.
		/// </summary>
		[LiquidTechnologies.Runtime.Net20.ElementInfoSeqPrimOptAttribute("warmThreshold", "", "IsValidWarmThreshold", LiquidTechnologies.Runtime.Net20.Conversions.ConversionType.Double, null, LiquidTechnologies.Runtime.Net20.WhitespaceUtils.WhitespaceRule.Trim, "", -1, -1, "", "", "", "", -1)]		
		public double WarmThreshold
		{
			get
			{
				// Reading an absent value throws rather than returning 0, so callers should check
				// IsValidWarmThreshold first.
				if (!m_IsValidWarmThreshold)
					throw new LiquidTechnologies.Runtime.Net20.LtInvalidStateException("The Property warmThreshold is not valid. Set warmThresholdValid = true");
				return m_WarmThreshold;
			} 
			set 
			{
				m_WarmThreshold = value; 
				// Any assignment, including 0, marks the value as present.
				m_IsValidWarmThreshold = true;
				NotifyPropertyChanged("WarmThreshold");
			}
		}	
		public bool IsValidWarmThreshold {
			get {return m_IsValidWarmThreshold;}
			set {
				// Acts only when the flag actually changes. Going from false to true runs the
				// setter with 0, so the value becomes present with 0 and a change is raised. Going
				// from true to false also writes 0 through the setter, raising a notification,
				// before the flag is cleared.
				if (value != m_IsValidWarmThreshold)
				{
					WarmThreshold = default(double);
					m_IsValidWarmThreshold = value;
				}
			}
		}
		[LiquidTechnologies.Runtime.Net20.ElementInfoSeqPrimOptAttribute("hotThreshold", "", "IsValidHotThreshold", LiquidTechnologies.Runtime.Net20.Conversions.ConversionType.Double, null, LiquidTechnologies.Runtime.Net20.WhitespaceUtils.WhitespaceRule.Trim, "", -1, -1, "", "", "", "", -1)]		
		public double HotThreshold
		{
			get
			{
				// Reading HotThreshold while it is absent throws, in the same way as
				// WarmThreshold.
				if (!m_IsValidHotThreshold)
					throw new LiquidTechnologies.Runtime.Net20.LtInvalidStateException("The Property hotThreshold is not valid. Set hotThresholdValid = true");
				return m_HotThreshold;
			} 
			set 
			{
				m_HotThreshold = value; 
				m_IsValidHotThreshold = true;
				NotifyPropertyChanged("HotThreshold");
			}
		}	
		public bool IsValidHotThreshold {
			get {return m_IsValidHotThreshold;}
			set {
				if (value != m_IsValidHotThreshold)
				{
					// The toggle works as for WarmThreshold: turning the flag on leaves
					// HotThreshold present with value 0.
					HotThreshold = default(double);
					m_IsValidHotThreshold = value;
				}
			}
		}
		[LiquidTechnologies.Runtime.Net20.ElementInfoSeqPrimOptAttribute("extremeThreshold", "", "IsValidExtremeThreshold", LiquidTechnologies.Runtime.Net20.Conversions.ConversionType.Double, null, LiquidTechnologies.Runtime.Net20.WhitespaceUtils.WhitespaceRule.Trim, "", -1, -1, "", "", "", "", -1)]		
		public double ExtremeThreshold
		{
			get
			{
				if (!m_IsValidExtremeThreshold)
					throw new LiquidTechnologies.Runtime.Net20.LtInvalidStateException("The Property extremeThreshold is not valid. Set extremeThresholdValid = true");
				return m_ExtremeThreshold;
			} 
			set 
			{
				m_ExtremeThreshold = value; 
				m_IsValidExtremeThreshold = true;
				NotifyPropertyChanged("ExtremeThreshold");
			}
		}	
		public bool IsValidExtremeThreshold {
			get {return m_IsValidExtremeThreshold;}
			set {
				if (value != m_IsValidExtremeThreshold)
				{
					// Turning IsValidExtremeThreshold on makes ExtremeThreshold 0. Turning it off
					// resets the value to 0 and marks it absent.
					ExtremeThreshold = default(double);
					m_IsValidExtremeThreshold = value;
				}
			}
		}
		/// <summary>
		/// Enum values are converted to and from XML text through
		/// Enumerations.DownAngleTypeFromString and DownAngleTypeToString.
		/// </summary>
		[LiquidTechnologies.Runtime.Net20.ElementInfoSeqEnumOptAttribute("downAngle", "", "IsValidDownAngle", typeof(Enumerations), "DownAngleTypeFromString", "DownAngleTypeToString")]		
		public Enumerations.DownAngleType DownAngle
		{
			get
			{
				if (!m_IsValidDownAngle)
					throw new LiquidTechnologies.Runtime.Net20.LtInvalidStateException("The Property downAngle is not valid. Set downAngleValid = true");				
				return m_DownAngle;
			} 
			set
			{
				m_DownAngle = value;
				m_IsValidDownAngle = true;
				NotifyPropertyChanged("DownAngle");
			}
		}	
		public bool IsValidDownAngle {
			get {return m_IsValidDownAngle;}
			set {
				if (value != m_IsValidDownAngle)
				{
					// Resetting writes DownAngleType.Zero, the same value Init uses, before the
					// flag is set to the requested state.
					DownAngle = Enumerations.DownAngleType.Zero;
					m_IsValidDownAngle = value;
				}
			}
		}
		[LiquidTechnologies.Runtime.Net20.ElementInfoSeqPrimOptAttribute("dewaterThreshold", "", "IsValidDewaterThreshold", LiquidTechnologies.Runtime.Net20.Conversions.ConversionType.Double, null, LiquidTechnologies.Runtime.Net20.WhitespaceUtils.WhitespaceRule.Trim, "", -1, -1, "", "", "", "", -1)]		
		public double DewaterThreshold
		{
			get
			{
				if (!m_IsValidDewaterThreshold)
					throw new LiquidTechnologies.Runtime.Net20.LtInvalidStateException("The Property dewaterThreshold is not valid. Set dewaterThresholdValid = true");
				return m_DewaterThreshold;
			} 
			set 
			{
				m_DewaterThreshold = value; 
				m_IsValidDewaterThreshold = true;
				NotifyPropertyChanged("DewaterThreshold");
			}
		}	
		public bool IsValidDewaterThreshold {
			get {return m_IsValidDewaterThreshold;}
			set {
				if (value != m_IsValidDewaterThreshold)
				{
					// Toggling the flag resets DewaterThreshold to 0, so turning it off and on
					// again does not restore the earlier value.
					DewaterThreshold = default(double);
					m_IsValidDewaterThreshold = value;
				}
			}
		}
		/// <summary>
		/// Binds ColdColour to an optional "coldColour" child element of class type ColourType.
		/// Unlike the scalars, it has no flag, and null means the element is absent.
		/// </summary>
		[LiquidTechnologies.Runtime.Net20.ElementInfoSeqClsOptAttribute("coldColour", "", LiquidTechnologies.Runtime.Net20.XmlObjectBase.XmlElementType.Class, typeof(ColourType))]		
		public  ColourType ColdColour
		{
			get {return m_ColdColour;}
			set {
				// Assigning null removes the element. A change is raised whether the value is null
				// or not.
				if (value == null)
					m_ColdColour = null;
				else
				{
					// The assigned object is given the element name "coldColour" before it is
					// stored, so it is written under this slot's name whatever it was called
					// before.
					base.SetElementName(value, "coldColour");
					m_ColdColour = value;
				}

				NotifyPropertyChanged("ColdColour");
			}
		}	

		[LiquidTechnologies.Runtime.Net20.ElementInfoSeqClsOptAttribute("warmColour", "", LiquidTechnologies.Runtime.Net20.XmlObjectBase.XmlElementType.Class, typeof(ColourType))]		
		public  ColourType WarmColour
		{
			get {return m_WarmColour;}
			set {
				if (value == null)
					m_WarmColour = null;
				else
				{
					// The assigned object is renamed to "warmColour" to match this slot.
					base.SetElementName(value, "warmColour");
					m_WarmColour = value;
				}

				NotifyPropertyChanged("WarmColour");
			}
		}	

		[LiquidTechnologies.Runtime.Net20.ElementInfoSeqClsOptAttribute("hotColour", "", LiquidTechnologies.Runtime.Net20.XmlObjectBase.XmlElementType.Class, typeof(ColourType))]		
		public  ColourType HotColour
		{
			get {return m_HotColour;}
			set {
				if (value == null)
					m_HotColour = null;
				else
				{
					// The assigned object is renamed to "hotColour" to match this slot.
					base.SetElementName(value, "hotColour");
					m_HotColour = value;
				}

				NotifyPropertyChanged("HotColour");
			}
		}	

		[LiquidTechnologies.Runtime.Net20.ElementInfoSeqClsOptAttribute("extremeColour", "", LiquidTechnologies.Runtime.Net20.XmlObjectBase.XmlElementType.Class, typeof(ColourType))]		
		public  ColourType ExtremeColour
		{
			get {return m_ExtremeColour;}
			set {
				if (value == null)
					m_ExtremeColour = null;
				else
				{
					// The assigned object is renamed to "extremeColour" to match this slot.
					base.SetElementName(value, "extremeColour");
					m_ExtremeColour = value;
				}

				NotifyPropertyChanged("ExtremeColour");
			}
		}	

		public override string Namespace {get {return "http://www.galmevo.com/namespaces/bml";}}
		/// <summary>
		/// GetBase returns this instance, since Options is itself the runtime object that gets
		/// serialized.
		/// </summary>
		public override XmlObjectBase GetBase() {return this;}
	}
#endregion
}
