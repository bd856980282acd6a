/*
 * A single shared instance holds the user's display preferences (metric or imperial, vertical
 * direction, drill-angle convention, currency symbol, feet-and-inches) and converts stored values
 * to display units and back. Initialize must run first: it registers the instance as a settings
 * module, seeds defaults in the user preference store, then loads them into the fields. Most Set
 * methods write the field, save it under a preference path and post an RMLibraryUnitsChange
 * notification; SetUnitsDirect does neither, and SetMSUnits only notifies. Every conversion is
 * value * factor + offset, with both from GetConversion and GetConversionOffset, and
 * ConvertExternal inverts it.
 */
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using QuateLio.Forms;
using QuateLio.Properties;
using System;

namespace QuateLio
{
	/// <summary>
	/// Selects both the label in UnitStr and the factor in GetConversion. Angle, DrillAngle and
	/// Bearing are converted even in metric mode, so values of those types are kept in radians and
	/// shown in degrees.
	/// </summary>
	public enum UnitType
	{
		DeckWeight,
		ProductWeight,
		Depth,
		Diameter,
		Length,
		Temperature,
		Angle,
		DrillAngle,
		Area,
		Volume,
		BulkWeight,
		PF,
		PPV,
		Airblast,
		Item,
		EnergyFactor,
		FragmentationMeasure,
		InvScaleDistance,
		Bearing,
		Displacement,
		Acceleration,
		AccelerationInG,
		PWaveVelocity,
		Relief,
		ScaledDist,
		ScaledDepthOfBurial,
		LinearFactor,
		RockIndex,
		Density, // same units as bulk density at the moment
		BulkDensity,
		PenetrationRate,
		Radians,
		UT_None,
		Percentage,
		SignedPercentage,
		/// <summary>
		/// SP_DELAY4 and TimeStep both read "ms" and have no factor, so the Convert methods pass
		/// them through unchanged.
		/// </summary>
		SP_DELAY4,
		Impulse,
		TimeStep
	}

	public class UnitsMgr : IModuleAppSettings
	{
		/// <summary>
		/// The runtime runs this type's initializer once, on first access to Instance. The empty
		/// static constructor keeps the field from being created earlier than that first access.
		/// </summary>
		private class Nested {
			internal static readonly UnitsMgr UnitsMgr = new UnitsMgr();

			static Nested()
			{
			}
		}

		/// <summary>
		/// Private, so the single instance can only come from Nested.
		/// </summary>
		private UnitsMgr()
		{
		}

		/// <summary>
		/// Multiplies metres into feet (about 3.2808), despite the name; every length, area, volume
		/// and speed factor below is built from it.
		/// </summary>
		public static readonly double ft_to_m = 1.0 / 0.3048;

		/// <summary>
		/// Each key is prefixed with Utilities.PREF_NODENAME and '/' to form the full preference
		/// path.
		/// </summary>
		public static string PREF_UNITS = "UseMetric";
		public static string PREF_ZDIR = "ZDirection";
		public static string PREF_DRILLANGLE = "DrillZeroDown";
		public static string PREF_CURRENCYSYMBOL = "CurrencySymbol";
		public static string PREF_IMPERIAL_FEET_INCHES = "FeetAndInches";
		public static string PREF_HOLEANGLECONVENTION = "HoleAngleConvention";

		public static string OPTION_PAGE_UNITS = "Units";

		/// <summary>
		/// These defaults apply only until Initialize reads the stored preferences. _SubMSTiming is
		/// never saved, so it starts false on every run; _HoleAngleConvention holds the enum's zero
		/// value until loaded.
		/// </summary>
		private bool _Metric = true;
		private double _ZDirection = 1.0;
		private bool _SubMSTiming = false;
		private bool _DrillZeroDown = true;
		private string _CurrencySymbol = "$";
		private bool _ImperialFeetAndInches = false;
		private HoleAngleConventionType _HoleAngleConvention;

		public static bool IsMetric
		{
			get { return Instance._Metric; }
		}

		public static bool IsZup
		{
			// SetZDirection stores only 1.0 or -1.0, but Initialize reads any stored double, so
			// the test is on sign rather than equality.
			get { return Instance._ZDirection > 0.0; }
		}

		public static double ZDirection
		{
			get { return Instance._ZDirection; }
		}

		public static bool SubMSTiming
		{
			get { return Instance._SubMSTiming; }
		}

		public static bool DrillZeroDown
		{
			get { return Instance._DrillZeroDown; }
		}

		public static HoleAngleConventionType HoleAngleConvention
		{
			get { return Instance._HoleAngleConvention; }
		}

		public static string CurrencySymbol
		{
			get { return Instance._CurrencySymbol; }
		}

		private bool _ShowDrillAngle = true;
		/// <summary>
		/// The setter changes only the field: nothing is saved and no change notification is
		/// posted.
		/// </summary>
		public static bool ShowDrillAngle 
		{
			get { return Instance._ShowDrillAngle; }
			set { Instance._ShowDrillAngle = value; }
		}

		/// <summary>
		/// Unlike SetImperialFeetAndInches, this setter neither saves the preference nor notifies
		/// listeners.
		/// </summary>
		public static bool ImperialFeetAndInches
		{
			get { return Instance._ImperialFeetAndInches; }
			set { Instance._ImperialFeetAndInches = value; }
		}

		public static UnitsMgr Instance {
			get {
				return Nested.UnitsMgr;
			}
		}

		/// <summary>
		/// Defaults are set before reading, so a first run with no stored preferences still gets
		/// metric, Z up, drill zero down, "$", no feet-and-inches and the Default hole-angle
		/// convention.
		/// </summary>
		public static void Initialize ()
		{
			AppSettingsMgr.RegisterModule (Instance);
			PreferenceMgr.UserData.SetDefault (Utilities.PREF_NODENAME + '/' + PREF_UNITS, "true");
			PreferenceMgr.UserData.SetDefault (Utilities.PREF_NODENAME + '/' + PREF_ZDIR, 1.0);
			PreferenceMgr.UserData.SetDefault (Utilities.PREF_NODENAME + '/' + PREF_DRILLANGLE, "true");
			PreferenceMgr.UserData.SetDefault (Utilities.PREF_NODENAME + '/' + PREF_CURRENCYSYMBOL, "$");
            PreferenceMgr.UserData.SetDefault(Utilities.PREF_NODENAME + '/' + PREF_IMPERIAL_FEET_INCHES, false);
			PreferenceMgr.UserData.SetDefault(Utilities.PREF_NODENAME + '/' + PREF_HOLEANGLECONVENTION, HoleAngleConventionType.Default);

			Instance._Metric = PreferenceMgr.UserData.asBool (Utilities.PREF_NODENAME + '/' + PREF_UNITS);
			Instance._ZDirection = PreferenceMgr.UserData.asDouble (Utilities.PREF_NODENAME + '/' + PREF_ZDIR);
			Instance._DrillZeroDown = PreferenceMgr.UserData.asBool (Utilities.PREF_NODENAME + '/' + PREF_DRILLANGLE);
			Instance._CurrencySymbol = PreferenceMgr.UserData.asString (Utilities.PREF_NODENAME + '/' + PREF_CURRENCYSYMBOL);
            Instance._ImperialFeetAndInches = PreferenceMgr.UserData.asBool(Utilities.PREF_NODENAME + '/' + PREF_IMPERIAL_FEET_INCHES);
			// asEnum returns an untyped value, hence the cast back to the enum.
			Instance._HoleAngleConvention = (HoleAngleConventionType)(PreferenceMgr.UserData.asEnum(Utilities.PREF_NODENAME + '/' + PREF_HOLEANGLECONVENTION, typeof(HoleAngleConventionType)));
		}

		public static void SetUnits (bool useMetric)
		{
			Instance._Metric = useMetric;
			PreferenceMgr.UserData.SetValue (Utilities.PREF_NODENAME + '/' + PREF_UNITS, Instance._Metric);
			NotificationMgr.PostNotification (new RMLibraryUnitsChange ());
		}

		/// <summary>
		/// Changes the unit system without saving or notifying, so open views are not told and the
		/// next Initialize restores the saved setting.
		/// </summary>
		public static void SetUnitsDirect (bool useMetric)
		{
			Instance._Metric = useMetric;
		}

		public static void SetZDirection (bool useZUp)
		{
			// Only the sign matters to IsZup; the stored value is exactly 1.0 or -1.0.
			Instance._ZDirection = useZUp ? 1.0 : -1.0;
			PreferenceMgr.UserData.SetValue (Utilities.PREF_NODENAME + '/' + PREF_ZDIR, Instance._ZDirection);
			NotificationMgr.PostNotification (new RMLibraryUnitsChange ());
		}

		/// <summary>
		/// Timing choice is kept only in memory, though listeners are still told it changed.
		/// </summary>
		public static void SetMSUnits (bool useSubMS)
		{
			Instance._SubMSTiming = useSubMS;
			NotificationMgr.PostNotification (new RMLibraryUnitsChange ());
		}

		public static void SetDrillZeroDown (bool downZeroDown)
		{
			Instance._DrillZeroDown = downZeroDown;
			PreferenceMgr.UserData.SetValue (Utilities.PREF_NODENAME + '/' + PREF_DRILLANGLE, Instance._DrillZeroDown);
			NotificationMgr.PostNotification (new RMLibraryUnitsChange ());
		}

		public static void SetCurrencySymbol (string symbol)
		{
			Instance._CurrencySymbol = symbol;
			PreferenceMgr.UserData.SetValue (Utilities.PREF_NODENAME + '/' + PREF_CURRENCYSYMBOL, Instance._CurrencySymbol);
			NotificationMgr.PostNotification (new RMLibraryUnitsChange ());
		}

		public static void SetImperialFeetAndInches(bool imperialFeetAndInches)
        {
			Instance._ImperialFeetAndInches = imperialFeetAndInches;
			PreferenceMgr.UserData.SetValue(Utilities.PREF_NODENAME + '/' + PREF_IMPERIAL_FEET_INCHES, Instance._ImperialFeetAndInches);
			NotificationMgr.PostNotification(new RMLibraryUnitsChange());
		}

		public static void SetHoleAngleConvention(HoleAngleConventionType holeAngleConvention)
        {
			Instance._HoleAngleConvention = holeAngleConvention;
			PreferenceMgr.UserData.SetValue(Utilities.PREF_NODENAME + '/' + PREF_HOLEANGLECONVENTION, Instance._HoleAngleConvention);
			NotificationMgr.PostNotification(new RMLibraryUnitsChange());
		}

		/// <summary>
		/// Adds a single full turn, so -π/2 becomes 3π/2, while inputs below -2π stay negative and
		/// inputs of 2π or more are returned unchanged.
		/// </summary>
		public static double BearingAngleRange (double angle)
		{
			// force into clockwise positive angle:
			if (angle < 0.0)
				return 2.0 * Math.PI + angle;
			return angle;
		}

		/// <summary>
		/// The system-specific switch is tried first; types it has no case for fall through to the
		/// shared switch below, so Radians returns "rad" in both systems. Impulse has a case in
		/// neither and reaches the final "??".
		/// </summary>
		public static string UnitStr (UnitType type)
		{
			if (Instance._Metric) {
				switch (type) {
				case UnitType.DeckWeight:
					return "kg";
				case UnitType.ProductWeight:
					return "kg"; // mass
				case UnitType.Depth:
					return "m";
				case UnitType.Diameter:
					return "mm";
				case UnitType.Length:
					return "m";
				case UnitType.Temperature:
					return "°C";
				case UnitType.Angle:
					return "°";
				case UnitType.DrillAngle:
					return "°";
				case UnitType.Area:
					return "m²";
				case UnitType.Volume:
					return "m³";
				case UnitType.BulkWeight:
					return "tne";
				case UnitType.PF:
					return "kg/m³";
				case UnitType.PPV:
					return "mm/s";
				case UnitType.Airblast:
					return "dBl";
				case UnitType.Item:
					// Localized text from the string resources rather than a fixed unit symbol.
					return StrResources.stItem;
				case UnitType.EnergyFactor:
					return "MJ/m³";
				case UnitType.FragmentationMeasure:
					return "mm";
				case UnitType.InvScaleDistance:
					return "√kg/m";
				case UnitType.Bearing:
					return "°";
				case UnitType.Displacement:
					return "mm";
				case UnitType.Acceleration:
					return "mm/s²";
				case UnitType.AccelerationInG:
					return "g";
				case UnitType.PWaveVelocity:
					return "m/s";
				case UnitType.Relief:
					return "ms/m";
				case UnitType.ScaledDist:
					return "m/kg^0.5";
				case UnitType.ScaledDepthOfBurial:
					return "m/kg^0.33";
				case UnitType.LinearFactor:
					return "kg/m";
				case UnitType.RockIndex:
					// Rock index is unitless, so the label is empty.
					return "";
				case UnitType.Density:
					return "g/cc";
				case UnitType.BulkDensity:
					return "tne/m³";
				case UnitType.PenetrationRate:
					return "m/hr";
				}
			}
			else {
				switch (type) {
				case UnitType.DeckWeight:
					return "lb";
				case UnitType.ProductWeight:
					return "lb";
				case UnitType.Depth:
					return "ft";
				case UnitType.Diameter:
					return "in";
				case UnitType.Length:
					return "ft";
				case UnitType.Temperature:
					return "°F";
				case UnitType.Angle:
					return "°";
				case UnitType.DrillAngle:
					return "°";
				case UnitType.Area:
					return "ft²";
				case UnitType.Volume:
					return "ft³";
				case UnitType.BulkWeight:
					return "S/T";
				case UnitType.PF:
					return "lb/yd³";
				case UnitType.PPV:
					return "in/s";
				case UnitType.Airblast:
					return "dBl";
				case UnitType.Item:
					return StrResources.stItem;
				case UnitType.EnergyFactor:
					return "kcal/yd³";
				case UnitType.FragmentationMeasure:
					return "in";
				case UnitType.InvScaleDistance:
					return "√lb/ft";
				case UnitType.Bearing:
					return "°";
				case UnitType.Displacement:
					return "in";
				case UnitType.Acceleration:
					return "in/s²";
				case UnitType.AccelerationInG:
					return "g";
				case UnitType.PWaveVelocity:
					return "ft/s";
				case UnitType.Relief:
					return "ms/ft";
				case UnitType.ScaledDist:
					return "ft/lb^0.5";
				case UnitType.ScaledDepthOfBurial:
					return "ft/lb^0.33";
				case UnitType.LinearFactor:
					return "lb/ft";
				case UnitType.RockIndex:
					return "";
				case UnitType.Density:
					return "lb/ft³";
				case UnitType.BulkDensity:
					return "lb/ft³";
				case UnitType.PenetrationRate:
					return "ft/hr";
				}
			}

			// Units that read the same in both systems.
			switch (type) {
			case UnitType.Percentage:
			case UnitType.SignedPercentage:
				return "%";
			case UnitType.UT_None:
				return "";
			case UnitType.Radians:
				return "rad";
			case UnitType.TimeStep:
			case UnitType.SP_DELAY4:
				return "ms";
			}

			return "??";
		}

		/// <summary>
		/// Gives superscript fractional exponents for the two scaled-distance types. The plain form
		/// in UnitStr writes the cube root as ^0.33 while this writes 1/3; every other type uses
		/// the plain label.
		/// </summary>
		static public string UnitStrHtml (UnitType type)
		{
			switch (type) {
			case UnitType.ScaledDist:
				if (!IsMetric)
					return "ft/lb<sup>1/2</sup>";
				else
					return "m/kg<sup>1/2</sup>";
			case UnitType.ScaledDepthOfBurial:
				if (!IsMetric)
					return "ft/lb<sup>1/3</sup>";
				else
					return "m/kg<sup>1/3</sup>";
			default:
				return UnitsMgr.UnitStr (type);
			}
		}

		/// <summary>
		/// Factor and offset apply in imperial mode, and always for the three angle types. Imperial
		/// Temperature 20 becomes 20 * 1.8 + 32 = 68. A Bearing of -π/2 gives -90, then +360 wraps
		/// it to 270, so bearings always land in [0, 360). BulkWeight is scaled by a further 0.001
		/// in both systems: 5000 shows as 5 in metric and about 5.51 in imperial.
		/// </summary>
		public static string DisplayStr (double value, UnitType type, string format)
		{
			double conv = 1.0;
			double offset = 0.0;
			if (!Instance._Metric || type == UnitType.Angle || type == UnitType.DrillAngle || type == UnitType.Bearing) {
				conv = GetConversion (type);
				offset = GetConversionOffset (type);
			}

			if (type == UnitType.Bearing) {
				double ang = value * conv + offset;
				while (ang < 0.0)
					ang += 360.0;
				while (ang >= 360.0)
					ang -= 360.0;
				return ang.ToString (format);
			}

			if (type == UnitType.BulkWeight)
				conv *= 0.001;

			return (value * conv + offset).ToString (format);
		}

		/// <summary>
		/// A missing value gives an empty string rather than a number or a label.
		/// </summary>
		public static string DisplayStrWithUnits (double? value, UnitType type, string format)
		{
			if (value.HasValue)
				return DisplayStrWithUnits (value.Value, type, format);
			else
				return string.Empty;
		}

		/// <summary>
		/// Same conversion as DisplayStr, with a space and the UnitStr label appended.
		/// </summary>
		public static string DisplayStrWithUnits (double value, UnitType type, string format)
		{
			double conv = 1.0;
			double offset = 0.0;
			if (!Instance._Metric || type == UnitType.Angle || type == UnitType.DrillAngle || type == UnitType.Bearing) {
				conv = GetConversion (type);
				offset = GetConversionOffset (type);
			}

			if (type == UnitType.Bearing) {
				double ang = value * conv + offset;
				while (ang < 0.0)
					ang += 360.0;
				while (ang >= 360.0)
					ang -= 360.0;
				return ang.ToString (format) + ' ' + UnitStr (type);
			}

			if (type == UnitType.BulkWeight)
				conv *= 0.001;

			// Feet and inches option
			if ( !Instance._Metric && type == UnitType.Length && Instance._ImperialFeetAndInches)
			{
				double total = value * conv + offset;
				double inches = total - Math.Floor(total);
				string ft = (total >= 1.0 ? (Math.Truncate(total).ToString("f0") + "' ") : "");
				if(inches > 0.001)
					ft += (inches * 12.0).ToString(format) + "\"";
				return ft;
			}
            
			return (value * conv + offset).ToString (format) + ' ' + UnitStr (type);
		}

		/// <summary>
		/// Numeric form of DisplayStr's rule, including bearing wrapping and the BulkWeight scale,
		/// for callers that need a value rather than text.
		/// </summary>
		public static double Convert (double value, UnitType type)
		{
			double conv = 1.0;
			double offset = 0.0;
			if (!Instance._Metric || type == UnitType.Angle || type == UnitType.DrillAngle || type == UnitType.Bearing) {
				conv = GetConversion (type);
				offset = GetConversionOffset (type);
			}

			if (type == UnitType.Bearing) {
				double ang = value * conv + offset;
				while (ang < 0.0)
					ang += 360.0;
				while (ang >= 360.0)
					ang -= 360.0;
				return ang;
			}

			if (type == UnitType.BulkWeight)
				conv *= 0.001;

			return value * conv + offset;
		}

		/// <summary>
		/// Uses the given system instead of the stored setting, so a value can be converted for
		/// either system without changing the preference.
		/// </summary>
		public static double Convert (double value, UnitType type, bool metric)
		{
			double conv = 1.0;
			double offset = 0.0;
			if (!metric || type == UnitType.Angle || type == UnitType.DrillAngle || type == UnitType.Bearing) {
				conv = GetConversion (type);
				offset = GetConversionOffset (type);
			}

			if (type == UnitType.Bearing) {
				double ang = value * conv + offset;
				while (ang < 0.0)
					ang += 360.0;
				while (ang >= 360.0)
					ang -= 360.0;
				return ang;
			}

			if (type == UnitType.BulkWeight)
				conv *= 0.001;

			return value * conv + offset;
		}

		/// <summary>
		/// Inverse of Convert, turning a display-unit value back into stored units: imperial 68 °F
		/// gives (68 - 32) / 1.8 = 20. No bearing wrapping is done here. For BulkWeight the divisor
		/// includes 0.001, so a metric 5 returns 5000.
		/// </summary>
		public static double ConvertExternal (double value, UnitType type)
		{
			double conv = 1.0;
			double offset = 0.0;
			if (!Instance._Metric || type == UnitType.Angle || type == UnitType.DrillAngle || type == UnitType.Bearing) {
				conv = GetConversion (type);
				offset = GetConversionOffset (type);
			}

			if (type == UnitType.BulkWeight)
				conv *= 0.001;

			return (value - offset) / conv;
		}

		/// <summary>
		/// Null passes straight through; otherwise this matches the non-nullable Convert.
		/// </summary>
		public static double? Convert(double? value, UnitType type)
		{
			if (!value.HasValue)
				return null;

			double conv = 1.0;
			double offset = 0.0;
			if (!Instance._Metric || type == UnitType.Angle || type == UnitType.DrillAngle || type == UnitType.Bearing)
			{
				conv = GetConversion(type);
				offset = GetConversionOffset(type);
			}

			if (type == UnitType.Bearing)
			{
				double ang = value.Value * conv + offset;
				while (ang < 0.0) ang += 360.0;
				while (ang >= 360.0) ang -= 360.0;
				return ang;
			}

			if (type == UnitType.BulkWeight)
				conv *= 0.001;

			return value.Value * conv + offset;
		}

		/// <summary>
		/// Null passes through; otherwise it matches the non-nullable ConvertExternal.
		/// </summary>
		public static double? ConvertExternal(double? value, UnitType type)
		{
			if (!value.HasValue)
				return null;

			double conv = 1.0;
			double offset = 0.0;
			if (!Instance._Metric || type == UnitType.Angle || type == UnitType.DrillAngle || type == UnitType.Bearing)
			{
				conv = GetConversion(type);
				offset = GetConversionOffset(type);
			}

			if (type == UnitType.BulkWeight)
				conv *= 0.001;

			return (value.Value - offset) / conv;
		}


		/// <summary>
		/// Multiplier from stored metric or radian values to display units, used together with
		/// GetConversionOffset.
		/// </summary>
		public static double GetConversion (UnitType type)
		{
			switch (type) {
			case UnitType.DeckWeight:
				return 2.2046226;
			case UnitType.ProductWeight:
				return 2.2046226; // mass
			case UnitType.Depth:
				return ft_to_m;
			case UnitType.Diameter:
				return 0.03937008;
			case UnitType.Length:
				return ft_to_m;
			case UnitType.Temperature:
				return 9.0 / 5.0;
			case UnitType.Angle:
				return 180.0 / Math.PI;
			case UnitType.DrillAngle:
				// The sign pairs with the offset from GetConversionOffset. Under ZeroUp an angle a
				// becomes -a * 180/π + 180, so 0 rad shows as 180° and π/2 shows as 90°. With no
				// explicit convention the DrillZeroDown flag chooses: true acts as ZeroDown, false
				// as ZeroHorizPosDown.
				switch (Instance._HoleAngleConvention)
                {
					case HoleAngleConventionType.ZeroUp:
						return -180.0 / Math.PI;
					case HoleAngleConventionType.ZeroHorizPosUp:
                        return 180.0 / Math.PI;
					case HoleAngleConventionType.ZeroHorizPosDown:
						return -180.0 / Math.PI;
					case HoleAngleConventionType.ZeroDown:
                        return 180.0 / Math.PI;
					default:
                        return Instance._DrillZeroDown ? 180.0 / Math.PI : -180.0 / Math.PI;
				}
			case UnitType.Area:
				return ft_to_m * ft_to_m;
			case UnitType.Volume:
				return ft_to_m * ft_to_m * ft_to_m;
			case UnitType.BulkWeight:
				return 1.1023113;
			case UnitType.PF:
				// ft_to_m / 3 turns metres into yards; dividing by its cube takes kg/m³ to lb/yd³,
				// so 1 kg/m³ is about 1.686 lb/yd³.
				return 2.2046226 / Math.Pow (ft_to_m / 3.0, 3.0);
			case UnitType.PPV:
				return 0.0393708;
			case UnitType.Airblast:
				return 1.0;
			case UnitType.Item:
				return 1.0;
			case UnitType.EnergyFactor:
				// With the same cube, 1 MJ/m³ comes out at about 182.7 kcal/yd³.
				return 239.0 / Math.Pow (ft_to_m / 3.0, 3.0); // at 1 degree: 1 kilogram-calorie = 4,190 Joules
																								  // 1.0 MJ = 1.0e6 Joules
																								  // 27.0 ft^3 = ydm^3
			case UnitType.FragmentationMeasure:
				return 0.03937008;
			case UnitType.InvScaleDistance:
				return 0.45256707;
			case UnitType.Bearing:
				return 180.0 / Math.PI;
			case UnitType.Displacement:
				return 0.03937008;
			case UnitType.Acceleration:
				return 0.03937008;
			case UnitType.AccelerationInG:
				return 1.0;
			case UnitType.PWaveVelocity:
				return ft_to_m;
			case UnitType.Relief:
				// The inverse length factor, since the unit is per distance: 1 ms/m is 0.3048
				// ms/ft.
				return 1.0 / ft_to_m;
			case UnitType.ScaledDist:
				// Metres to feet divided by the square root of the mass factor, matching the ^0.5
				// exponent in the label.
				return ft_to_m / Math.Sqrt (2.2046226);
			case UnitType.ScaledDepthOfBurial:
				return ft_to_m / Math.Pow (2.2046226, 1.0 / 3.0);
			case UnitType.LinearFactor:
				return 2.2046226 / ft_to_m; // kg/m to lb/ft
			case UnitType.RockIndex:
				return 1.0;
			case UnitType.Density:
			case UnitType.BulkDensity:
				return 62.427962; // converts from g/cc to lb/ft3
			case UnitType.PenetrationRate:
				return ft_to_m;
			}
			// Any type without a case, such as Radians, the percentages, TimeStep or Impulse,
			// keeps its value unchanged in either system.
			return 1.0;
		}

		/// <summary>
		/// The offset is added after multiplying, so it is in display units (°F or degrees). Every
		/// other type returns 0.
		/// </summary>
		public static double GetConversionOffset (UnitType type)
		{
			switch (type) {
			case UnitType.Temperature:
				return 32.0;
			case UnitType.DrillAngle:
				switch (Instance._HoleAngleConvention)
				{
					case HoleAngleConventionType.ZeroUp:
						return 180;
					case HoleAngleConventionType.ZeroHorizPosUp:
						return -90;
					case HoleAngleConventionType.ZeroHorizPosDown:
						return 90;
					case HoleAngleConventionType.ZeroDown:
						return 0;
					default:
						return Instance._DrillZeroDown ? 0 : 90;
				}
			}

			return 0.0;
		}

		#region IModuleAppSettings Members
		/// <summary>
		/// Create an options page for the specified module page
		/// </summary>
		/// <param name="name">Name of the module options page</param>
		/// <returns>Option page</returns>
		public IModuleAppSettingsPage CreateSettingsPage (string name)
		{
			// Matches the single page name that GetSettingPageNames reports; any other name gets
			// null.
			if (name == OPTION_PAGE_UNITS)
				return new ucRMUnitsPrefs ();
			return null;
		}

		/// <summary>
		/// Return the list of options pages and containers for the specified module
		/// </summary>
		/// <returns>Option page list</returns>
		public ModuleAppSettingsItem[] GetSettingPageNames ()
		{
			// One units page, with no data container behind it.
			return new ModuleAppSettingsItem[] {
				new ModuleAppSettingsItem () {
					PageName = OPTION_PAGE_UNITS,
					DataContainer = null
				}
			};
		}
		#endregion
	}
}
