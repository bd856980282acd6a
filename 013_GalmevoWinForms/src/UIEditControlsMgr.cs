/*
 * Keeps one shared registry of named UI classes, each mapping a string key to either number-edit
 * settings (decimals for metric and imperial, range, spin step, float or integer) or string-edit
 * settings (maximum characters). The registry is filled when the singleton is first used, and it
 * can be extended or changed at run time. Controls, DevExpress repository items and grid columns
 * pick up their settings from the first comma-separated part of their Tag: SetUIEditors walks a
 * form or user control, and SetUIEditor applies formats, masks and limits. The same settings also
 * set the precision of the display strings built for coordinates, measures and vectors, after each
 * value is converted through UnitsMgr. Except for one delay-time override, GetUIClassSettings
 * returns the stored objects themselves, so changing a returned object changes what every later
 * caller sees.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.Utils;

using QuateLio;
using Galmevo.WinForms.Properties;
using System.Threading;
using System.Globalization;

namespace Galmevo.WinForms
{
    /// <summary>
    /// Singleton registry and applier of edit settings keyed by UI class name; all public members
    /// are static and reach the single instance through Instance.
    /// </summary>
    public class UIEditControlsMgr
    {
        /// <summary>
        /// The first access runs the Nested type initializer, which builds the instance and,
        /// through the constructor, fills the registry.
        /// </summary>
        public static UIEditControlsMgr Instance
        {
            get { return Nested.UIEditControlsMgr; }
        }

        /// <summary>
        /// Keys use the default ordinal comparer, so "COORD" and "coord" are different classes.
        /// </summary>
        private Dictionary<string, UIControlSettings> _Settings = new Dictionary<string, UIControlSettings>();

        /// <summary>
        /// Private, so the only instance is the one created by Nested.
        /// </summary>
        private UIEditControlsMgr()
        {
            Initialize();
        }

        /// <summary>
        /// Constructor arguments are metric decimals, imperial decimals, minimum, maximum, spin
        /// increment and whether the value is a float. For example, "DIAMETER" shows 0 decimals in
        /// metric and 3 in imperial, allows 0 to 1000 and steps by 5. Because Dictionary.Add
        /// rejects duplicate keys, a second call throws ArgumentException on the first key.
        /// </summary>
        public void Initialize()
        {
            _Settings.Add("COORD", new UINumberEditSettings(2, 2, -1E8, 1E9, 0.1, true));
            _Settings.Add("SMALL_COORD", new UINumberEditSettings(3, 3, -1E7, 1E8, 0.1, true));

            _Settings.Add("HOLE_LENGTH", new UINumberEditSettings(1, 1, 0.0, 1000.0, 0.1, true));
            _Settings.Add("THICKNESS", new UINumberEditSettings(1, 1, 0.0, 1000.0, 0.1, true));
            _Settings.Add("DEPTH", new UINumberEditSettings(1, 1, 0.0, 1000.0, 0.1, true));
            _Settings.Add("DIAMETER", new UINumberEditSettings(0, 3, 0.0, 1000.0, 5.0, true));

            _Settings.Add("MEASURE", new UINumberEditSettings(1, 2, 0.0, 1000000.0, 0.1, true));
            _Settings.Add("SMALL_MEASURE", new UINumberEditSettings(2, 3, 0.0, 1000.0, 0.1, true));

            _Settings.Add("TEMPERATURE", new UINumberEditSettings(1, 1, -100.0, 500.0, 1.0, true));
            _Settings.Add("INTERCEPT", new UINumberEditSettings(1, 1, -1000.0, 1000.0, 0.5, true));
            _Settings.Add("NEGINTERCEPT", new UINumberEditSettings(1, 1, -1000.0, 0.0, 0.5, true));
            _Settings.Add("POSINTERCEPT", new UINumberEditSettings(1, 1, 0.0, 1000.0, 0.5, true));

            // Classes with isFloat false get the "D" mask from GetMask, whatever decimal counts
            // they carry.
            _Settings.Add("STRATA_NUM", new UINumberEditSettings(0, 0, 1.0, 10.0, 1.0, false));
            _Settings.Add("HOLE_ANGLE", new UINumberEditSettings(1, 1, 0.0, 90.0, 5.0, true));

            _Settings.Add("DIP_ANGLE", new UINumberEditSettings(2, 2, -90.0, 90.0, 1.0, true));
            _Settings.Add("BEARING", new UINumberEditSettings(2, 2, -360.0, 360, 5.0, true));

            _Settings.Add("HOLE_MEASURE", new UINumberEditSettings(1, 1, -1000.0, 1000.0, 0.1, true));
            _Settings.Add("LOADING_FACTOR", new UINumberEditSettings(2, 2, 0.1, 10, 0.05, true));
            _Settings.Add("HOLE_TYPE_NUM", new UINumberEditSettings(0, 0, 1.0, 8.0, 1.0, false));
            _Settings.Add("MAT_TYPE_NUM", new UINumberEditSettings(0, 0, 1.0, 8.0, 1.0, false));
            _Settings.Add("COUNT", new UINumberEditSettings(0, 0, 0.0, 1000000, 1.0, false));

            _Settings.Add("NUMBER", new UINumberEditSettings(0, 0, 1.0, 1000000.0, 1.0, false));

            _Settings.Add("DECK_WEIGHT", new UINumberEditSettings(1, 1, 0.0, 10000.0, 0.5, true));
            _Settings.Add("DECK_LENGTH", new UINumberEditSettings(1, 1, 0.0, 1000.0, 0.1, true));
            _Settings.Add("DECK_TOLERANCE", new UINumberEditSettings(1, 1, 0.01, 100.0, 1.0, true));
            _Settings.Add("PACK_COUNT", new UINumberEditSettings(1, 1, 0.01, 1000.0, 1.0, true));

            _Settings.Add("DELAY_TIME", new UINumberEditSettings(0, 0, 0.0, 100000.0, 1.0, true));
            _Settings.Add("EBSDELAY_TIME", new UINumberEditSettings(0, 0, 0.0, 100000.0, 1.0, true));
            _Settings.Add("PRIMER_WEIGHT", new UINumberEditSettings(2, 2, 0.0, 1000.0, 0.1, true));

            _Settings.Add("PERCENTAGE", new UINumberEditSettings(1, 1, 0.0, 100.0, 5.0, true));
            _Settings.Add("BENCH_MEASURE", new UINumberEditSettings(1, 1, 0.0, 1000.0, 0.1, true));

            _Settings.Add("POWDER_FACTOR", new UINumberEditSettings(2, 2, 0.0, 100.0, 0.05, true));
            _Settings.Add("PPV", new UINumberEditSettings(2, 2, 0.0, 10000.0, 1.0, true)); //mm/s
            _Settings.Add("AIRBLAST", new UINumberEditSettings(1, 1, 0.0, 200, 1.0, true)); //dB

            _Settings.Add("HOLE_AREA", new UINumberEditSettings(1, 2, 0.0, 10000, 1.0, true));
            _Settings.Add("VELOCITY", new UINumberEditSettings(1, 1, 0.0, 50000.0, 1.0, true));

            _Settings.Add("DOMAIN_EDIT", new UINumberEditSettings(1, 1, -1000.0, 1000.0, 0.1, true));
            _Settings.Add("DOMAIN_EDIT_POS", new UINumberEditSettings(1, 1, 0.0, 1000.0, 0.1, true));

            _Settings.Add("HOLE_VOLUME", new UINumberEditSettings(1, 2, 0.0, 100000.0, 1.0, true));
            _Settings.Add("DIP_GRADIENT", new UINumberEditSettings(1, 1, 0.0, 1000.0, 1.0, true));
            _Settings.Add("ROCK_JOINTS", new UINumberEditSettings(0, 1, 0.0, 10000.0, 1.0, true));

            _Settings.Add("TUNNEL_DIMENSION", new UINumberEditSettings(2, 2, 0, 100, 0.1, true));
            _Settings.Add("TUNNEL_DIMENSION_NEG", new UINumberEditSettings(2, 2, -100, 100, 0.1, true));
            _Settings.Add("TUN_HOLE_ANGLE", new UINumberEditSettings(1, 1, 0, 89, 1, true));
            _Settings.Add("TUN_HOLE_ANGLE_NEG", new UINumberEditSettings(1, 1, -89, 89, 1, true));

            _Settings.Add("TUN_HOLE_LENGTH", new UINumberEditSettings(2, 2, 0, 1000, 0.1, true));
            _Settings.Add("WATER_RECHARGE", new UINumberEditSettings(1, 1, 0, 100, 0.1, true));
            _Settings.Add("PROFILE_CODE", new UINumberEditSettings(0, 0, 0, 99, 1, false));
            _Settings.Add("LATITUDE", new UINumberEditSettings(4, 4, -90, 90, 1, true));
            _Settings.Add("LONGITUDE", new UINumberEditSettings(4, 4, -180, 180, 1, true));
            _Settings.Add("SCALED_DEPTH_OF_BURIAL", new UINumberEditSettings(2, 1, 0d, 10d, 0.1, true));
            _Settings.Add("DENSITY", new UINumberEditSettings(2, 2, 0d, 10d, 0.1, true));
            _Settings.Add("ROCK_INDEX", new UINumberEditSettings(1, 1, 0d, 300d, 1, true));
            _Settings.Add("STRING_WEIGHT", new UINumberEditSettings(1, 2, 0d, 5000d, 1, true));
            _Settings.Add("STRATA_THICKNESS", new UINumberEditSettings(1, 1, 0, 100, 0.1, true));
            _Settings.Add("DRILL_DEPTH_VARIANCE", new UINumberEditSettings(1, 1, -10, 10, 0.1, true));
            _Settings.Add("TOLERANCE", new UINumberEditSettings(1, 1, 0.1d, 100d, 0.1, true));
            _Settings.Add("WEIGHT_TOLERANCE", new UINumberEditSettings(0, 0, 1d, 100d, 1, true));


            _Settings.Add("ZEROABLE_TOLERANCE", new UINumberEditSettings(1, 1, 0.0, 100.0, 0.1, true));
            _Settings.Add("COLLAR_TOLERANCE", new UINumberEditSettings(1, 1, 0.1d, 10.0, 0.1, true));
            _Settings.Add("WETSTATE_TOLERANCE", new UINumberEditSettings(1, 1, 0.0, 10.0, 0.1, true));

            _Settings.Add("PERCENT", new UINumberEditSettings(0, 0, 1, 200, 1, true));
        }

        /// <summary>
        /// Adds a new number editingsettings based on a range of NumberFormats defined by the
        /// current Project Settings with a corresponding SpinInc.
        /// This can be used to add extra UIClass information processed at run-time.
        /// </summary>
        /// <param name="uiClass"></param>
        /// <param name="formatStr"></param>
        /// <param name="spinInc"></param>
        public static void AddNumEditUIClass(string uiClass, int numDecimal, int numDecimalImp, double minValue, double maxValue, double spinInc, bool isFloat)
        {
            // An existing entry is changed in place, so every control or caller already holding
            // that object sees the new values. A missing entry is added as new. An existing entry
            // of the string type is rejected with ArgumentException.
            UIControlSettings settings = GetUIClassSettings(uiClass);
            if (settings != null)
            {
                if (!(settings is UINumberEditSettings))
                {
                    throw new System.ArgumentException("UIControlsMgr.AddStrEditUIClass UICLass (" + uiClass + ") refers to wrong control settings type");
                }

                (settings as UINumberEditSettings).NumDecimal = numDecimal;
                (settings as UINumberEditSettings).NumDecimalImperial = numDecimalImp;
                (settings as UINumberEditSettings).MaxValue = maxValue;
                (settings as UINumberEditSettings).MinValue = minValue;
                (settings as UINumberEditSettings).IsFloat = isFloat;
                (settings as UINumberEditSettings).SpinInc = spinInc;

                return;
            }
            else
            {
                // Instance is used here because this method is static and the dictionary belongs
                // to the singleton.
                Instance._Settings.Add(uiClass, new UINumberEditSettings(numDecimal, numDecimalImp, minValue, maxValue, spinInc, isFloat));
            }
        } 

        /// <summary>
        /// Works like AddNumEditUIClass for string classes: an existing entry's MaxChars is
        /// overwritten in place, a missing one is added, and an existing number entry throws
        /// ArgumentException.
        /// </summary>
        public static void AddStrEditUIClass(string uiClass, int maxChars)
        {
            UIControlSettings settings = GetUIClassSettings(uiClass);
            if (settings != null)
            {
                if (!(settings is UIStringEditSettings))
                {
                    throw new System.ArgumentException("UIControilsMgr.AddStrEditUIClass UICLass (" + uiClass + ") refers to wrong control settings type");
                }

                (settings as UIStringEditSettings).MaxChars = maxChars;

                return;
            }
            else
            {
                Instance._Settings.Add(uiClass, new UIStringEditSettings(maxChars));
            }
        }

        /// <summary>
        /// Returns null for an unknown class rather than throwing. Callers that cast the result
        /// with "as UINumberEditSettings" and then read a property therefore need the class to
        /// exist and be numeric.
        /// </summary>
        public static UIControlSettings GetUIClassSettings(string uiClass)
        {
            if (Instance._Settings.ContainsKey(uiClass))
            {
                UIControlSettings cs = Instance._Settings[uiClass];

                //apply any application and project overrides here
                // this is not good way of setting up display format.
                // Because in casting one point to millisecond would display as 0
                if (uiClass == "EBSDELAY_TIME" && UnitsMgr.SubMSTiming)
                {
                    // Clone first so the stored entry keeps its 0 decimals. The two-decimal view
                    // applies only while UnitsMgr.SubMSTiming is true, and it is re-evaluated on
                    // every lookup.
                    cs = cs.Clone();
                    (cs as UINumberEditSettings).NumDecimal = 2;
                    (cs as UINumberEditSettings).NumDecimalImperial = 2;
                }
                // For every other class this is the registry's own object, not a copy.
                return cs;
            }
            return null;
        }

        /// <summary>
        /// Only the top-level controls are iterated here; SetControl descends into their children.
        /// </summary>
        public static void SetUIEditors(Form aform)
        {
            foreach (Control cntrl in aform.Controls)
            {
                SetControl(cntrl);
            }
        }

        /// <summary>
        /// Same walk as the Form overload, starting from a user control's own Controls collection.
        /// </summary>
        public static void SetUIEditors(UserControl aControl)
        {
            foreach (Control cntrl in aControl.Controls)
            {
                SetControl(cntrl);
            }
        }

        /// <summary>
        /// Dispatches on the runtime type. Grids fan out to their views, grid views fan out to
        /// their columns and repository items, and plain controls, repository items and columns are
        /// configured from their Tag.
        /// </summary>
        public static void SetUIEditor(object control)
        {
            // A GridControl is also a Control, so this branch must come before the Tag lookup; the
            // grid's own Tag is never read.
            if (control is GridControl)
            {
                GridControl ctrl = control as GridControl;
                // Each view goes back through this method. A view that is not a GridView matches
                // none of the later type checks and is skipped.
                foreach (BaseView gridView in ctrl.Views)
                {
                    SetUIEditor(gridView);
                }

                return;
            }

            if (control is GridView)
            {
                GridView view = control as GridView;

                foreach (GridColumn column in view.Columns)
                {
                    SetUIEditor(column);
                }

                // Repository items belong to the grid control, so a grid with several views sets
                // them up once per view, each time with the same values.
                foreach (RepositoryItem rItem in view.GridControl.RepositoryItems)
                {
                    SetUIEditor(rItem);
                }

                return;
            }
            object cTag;

            if (control is Control)
            {
                Control cntrl = control as Control;
                cTag = cntrl.Tag;
            }
            else if (control is RepositoryItem)
            {
                RepositoryItem rItem = control as RepositoryItem;
                cTag = rItem.Tag;
            }
            else if (control is GridColumn)
            {
                GridColumn column = control as GridColumn;
                cTag = column.Tag;

            }
            else return;

            // Only a non-empty string Tag selects a class, and anything after the first comma is
            // ignored; a Tag of "COORD,x" applies "COORD". A Tag naming an unknown class makes
            // SetUIEditor(string, object) throw, which stops the whole SetUIEditors walk.
            if (cTag is string && !string.IsNullOrEmpty(cTag as string))
            {
                string[] fTag = (cTag as string).Split(',');
                SetUIEditor(fTag[0], control);
                return;
            }

        }

        /// <summary>
        /// Looks up the class (throwing if unknown) and configures the target according to which
        /// control type and settings type pair matches first. Unmatched pairs leave the target
        /// unchanged, but the settings are still returned.
        /// </summary>
        public static UIControlSettings SetUIEditor(string uiClass, object control)
        {
            UIControlSettings settings = GetUIClassSettings(uiClass);
            if (settings == null)
            {
                throw new System.ArgumentException("UIControlsMgr.SetUIEditor UIClass (" + uiClass + ") not known.");
            }

            // SpinEdit derives from TextEdit, and RepositoryItemSpinEdit from
            // RepositoryItemTextEdit, so the spin branches must stay above the text-edit branches
            // or spin editors would lose their range and increment.
            if (control is SpinEdit && settings is UINumberEditSettings)
            {
                SpinEdit text = control as SpinEdit;
                UINumberEditSettings range = settings as UINumberEditSettings;

                // store the current value as setting the max/min values will invalidate the value
                decimal value = text.Value;

                // Equal minimum and maximum means no range is applied, so the editor keeps
                // whatever limits it already had.
                if (range.MinValue != range.MaxValue)
                {
                    text.Properties.MaxValue = Convert.ToDecimal(range.MaxValue);
                    text.Properties.MinValue = Convert.ToDecimal(range.MinValue);

                    // Writing the saved value back restores the value the control held before the
                    // limits were set.
                    text.Value = value;
                }

                text.Properties.Increment = Convert.ToDecimal(range.SpinInc);
                text.Properties.IsFloatValue = range.IsFloat;

                // The same pattern drives display, edit format and input mask. For a metric
                // "COORD" it is "F2", so 12.345 shows as 12.35.
                text.Properties.DisplayFormat.FormatType = FormatType.Custom;
                string format = GetMask(range);
                text.Properties.DisplayFormat.FormatString = format;

                text.Properties.EditFormat.FormatString = format;
                text.Properties.EditMask = format; 
            }
            else if (control is RepositoryItemSpinEdit && settings is UINumberEditSettings)
            {
                // A repository item holds no value of its own, so there is nothing to save and
                // restore around the range change.
                RepositoryItemSpinEdit rpItem = control as RepositoryItemSpinEdit;
                UINumberEditSettings range = settings as UINumberEditSettings;

                if (range.MinValue != range.MaxValue)
                {
                    rpItem.MaxValue = Convert.ToDecimal(range.MaxValue);
                    rpItem.MinValue = Convert.ToDecimal(range.MinValue);
                }

                rpItem.Increment = Convert.ToDecimal(range.SpinInc);
                rpItem.IsFloatValue = range.IsFloat;

                rpItem.DisplayFormat.FormatType = FormatType.Custom;
                string format = GetMask(range);
                rpItem.DisplayFormat.FormatString = format;
                rpItem.EditFormat.FormatString = format;
                rpItem.EditMask = format;
            }
            else if (control is RepositoryItemTextEdit && settings is UINumberEditSettings)
            {
                // Plain text editors get formatting and a numeric mask but no range or spin
                // increment, which exist only on spin editors.
                RepositoryItemTextEdit text = control as RepositoryItemTextEdit;
                UINumberEditSettings range = settings as UINumberEditSettings;
                string format = GetMask(range);
                text.DisplayFormat.FormatType = FormatType.Custom;
                text.DisplayFormat.FormatString = format;
                text.EditFormat.FormatType = FormatType.Custom;
                text.EditFormat.FormatString = format;
                // The mask type is Numeric, so a format such as "F2" is read as a number pattern.
                text.Mask.MaskType = MaskType.Numeric;
                text.Mask.EditMask = format;
                // Numbers are right-aligned in the cell.
                text.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            }
            else if (control is TextEdit && settings is UINumberEditSettings)
            {
                // Same treatment as the repository text item, applied through the standalone
                // editor's Properties.
                TextEdit text = control as TextEdit;
                UINumberEditSettings range = settings as UINumberEditSettings;
                string format = GetMask(range);
                text.Properties.DisplayFormat.FormatString = format;

                text.Properties.DisplayFormat.FormatType = FormatType.Custom;
                text.Properties.EditFormat.FormatType = FormatType.Custom;
                text.Properties.EditFormat.FormatString = format;

                text.Properties.Mask.MaskType = MaskType.Numeric;
                text.Properties.Mask.EditMask = format;
                text.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            }
            else if (control is TextEdit && settings is UIStringEditSettings)
            {
                TextEdit text = control as TextEdit;
                UIStringEditSettings charCount = settings as UIStringEditSettings;

                // A MaxChars of zero or less leaves the editor's existing MaxLength untouched.
                if (charCount.MaxChars > 0)
                {
                    text.Properties.MaxLength = charCount.MaxChars;
                }
            }
            else if (control is GridColumn && settings is UINumberEditSettings)
            {
                // Columns get only a display format; input limits and masks come from the
                // repository items set up separately.
                GridColumn column = control as GridColumn;
                UINumberEditSettings range = settings as UINumberEditSettings;
                string format = GetMask(range);
                column.DisplayFormat.FormatType = FormatType.Custom;
                column.DisplayFormat.FormatString = format;
            }

            return settings;
        }


        /// <summary>
        /// Returns the format string used to support the uiClass passed in.
        /// </summary>
        /// <param name="uiClass">Name of class to get format for.</param>
        /// <returns>Format string</returns>
        public static string UINumberFormat(string uiClass)
        {
            // Gives the same pattern that SetUIEditor puts on editors, for example "F1" for
            // "THICKNESS" or "D" for "COUNT". Unknown and string classes throw ArgumentException.
            UIControlSettings settings = GetUIClassSettings(uiClass);
            if (settings == null)
            {
                throw new System.ArgumentException("UIControlsMgr.UINumberFormat UIClass (" + uiClass + ") not known.");
            }

            if (!(settings is UINumberEditSettings))
            {
                throw new System.ArgumentException("UIControlsMgr.UINumberFormat UIClass (" + uiClass + ") is not number edit format.");
            }

            return GetMask(settings as UINumberEditSettings);
        }

        /// <summary>
        /// Returns a coordinate display string using the required precision for the given UIClass (formatStr)
        /// to create a string using format ({X} {Y} {Z}). Eg "(100.00 150.01 200.10)m".
        /// </summary>
        /// <param name="x">Standard San Diego coords.</param>
        /// <param name="y">Standard San Diego coords.</param>
        /// <param name="z">Standard San Diego coords.</param>
        /// <returns></returns>
        public static string ShowCoords(string formatStr, double x, double y, double z)
        {
            // Only the default format below depends on the culture. When a comma is the decimal
            // separator, the coordinates are separated by spaces so that their commas cannot be
            // confused with the decimal ones.
            System.Globalization.NumberFormatInfo nfi = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat;

            if (string.IsNullOrEmpty(formatStr))
            {
                if (nfi.NumberDecimalSeparator == ".")
                {
                    formatStr = "({0}, {1}, {2}){3}";
                }
                else
                {
                    formatStr = "({0} {1} {2}){3}";
                }
            }

            // Precision comes from "COORD": 2 decimals in metric, giving for example "(100.00,
            // 150.01, 200.10)" followed by the unit string in {3}.
            int precision = 1;
            if (UnitsMgr.IsMetric)
            {
                precision = (GetUIClassSettings("COORD") as UINumberEditSettings).NumDecimal;
            }
            else
            {
                precision = (GetUIClassSettings("COORD") as UINumberEditSettings).NumDecimalImperial;
            }

            // Z is multiplied by UnitsMgr.ZDirection before conversion; X and Y are converted as
            // given.
            return string.Format(formatStr,
                                 UnitsMgr.Convert(x, UnitType.Metre).ToString("f" + precision.ToString()),
                                 UnitsMgr.Convert(y, UnitType.Metre).ToString("f" + precision.ToString()),
                                 UnitsMgr.Convert(z * UnitsMgr.ZDirection, UnitType.Metre).ToString("f" + precision.ToString()),
                                 UnitsMgr.UnitStr(UnitType.Metre));
        }

        /// <summary>
        /// Identical to ShowCoords except that precision comes from "SMALL_COORD", which has 3
        /// decimals in both unit systems.
        /// </summary>
        public static string ShowCoordsHiRes(string formatStr, double x, double y, double z)
        {
            System.Globalization.NumberFormatInfo nfi = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat;

            if (string.IsNullOrEmpty(formatStr))
            {
                if (nfi.NumberDecimalSeparator == ".")
                {
                    formatStr = "({0}, {1}, {2}){3}";
                }
                else
                {
                    formatStr = "({0} {1} {2}){3}";
                }
            }

            int precision = 1;
            if (UnitsMgr.IsMetric)
            {
                precision = (GetUIClassSettings("SMALL_COORD") as UINumberEditSettings).NumDecimal;
            }
            else
            {
                precision = (GetUIClassSettings("SMALL_COORD") as UINumberEditSettings).NumDecimalImperial;
            }

            return string.Format(formatStr,
                                 UnitsMgr.Convert(x, UnitType.Metre).ToString("f" + precision.ToString()),
                                 UnitsMgr.Convert(y, UnitType.Metre).ToString("f" + precision.ToString()),
                                 UnitsMgr.Convert(z * UnitsMgr.ZDirection, UnitType.Metre).ToString("f" + precision.ToString()),
                                 UnitsMgr.UnitStr(UnitType.Metre));
        }

        /// <summary>
        /// Returns a vector display string using the required precision for distance, bearing and dip.
        /// </summary>
        /// <param name="length"></param>
        /// <param name="bearing"></param>
        /// <param name="dip"></param>
        /// <returns></returns>
        public static string ShowVector(string formatStr, double length, double bearing, double dip)
        {
            System.Globalization.NumberFormatInfo nfi = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat;
            if (string.IsNullOrEmpty(formatStr))
            {
                // The resource format must take six arguments: length, its unit, bearing, its
                // unit, dip and its unit, in that order.
                formatStr = StrResources.stVectorFormat;
            }

            // Each part has its own precision: length from "MEASURE", bearing from "BEARING" and
            // dip from "DIP_ANGLE", chosen by the current unit system.
            int distPrecision = UnitsMgr.IsMetric ? (UIEditControlsMgr.GetUIClassSettings("MEASURE") as UINumberEditSettings).NumDecimal : (UIEditControlsMgr.GetUIClassSettings("MEASURE") as UINumberEditSettings).NumDecimalImperial;
            int bearingPrecision = UnitsMgr.IsMetric ? (UIEditControlsMgr.GetUIClassSettings("BEARING") as UINumberEditSettings).NumDecimal : (UIEditControlsMgr.GetUIClassSettings("BEARING") as UINumberEditSettings).NumDecimalImperial;
            int dipPrecision = UnitsMgr.IsMetric ? (UIEditControlsMgr.GetUIClassSettings("DIP_ANGLE") as UINumberEditSettings).NumDecimal : (UIEditControlsMgr.GetUIClassSettings("DIP_ANGLE") as UINumberEditSettings).NumDecimalImperial;

            return string.Format(formatStr,
                                 UnitsMgr.Convert(length, UnitType.Metre).ToString("f" + distPrecision.ToString()),
                                 UnitsMgr.UnitStr(UnitType.Metre),
                                 UnitsMgr.Convert(bearing, UnitType.Degree).ToString("f" + bearingPrecision.ToString()),
                                 UnitsMgr.UnitStr(UnitType.Degree),
                                 UnitsMgr.Convert(dip, UnitType.Degree).ToString("f" + dipPrecision.ToString()),
                                 UnitsMgr.UnitStr(UnitType.Degree));
        }

        /// <summary>
        /// Produces the value, a space and the length unit unless the caller supplies its own
        /// format with {0} for the number and {1} for the unit. In metric "MEASURE" gives 1
        /// decimal, so 2.46 shows as "2.5" and then the unit.
        /// </summary>
        public static string ShowMeasure(string formatStr, double x)
        {
            System.Globalization.NumberFormatInfo nfi = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat;

            if (string.IsNullOrEmpty(formatStr))
            {
                formatStr = "{0} {1}";
            }

            int precision = 1;
            if (UnitsMgr.IsMetric)
            {
                precision = (GetUIClassSettings("MEASURE") as UINumberEditSettings).NumDecimal;
            }
            else
            {
                precision = (GetUIClassSettings("MEASURE") as UINumberEditSettings).NumDecimalImperial;
            }

            return string.Format(formatStr,
                                 UnitsMgr.Convert(x, UnitType.Metre).ToString("f" + precision.ToString()),
                                 UnitsMgr.UnitStr(UnitType.Metre));
        }

        /// <summary>
        /// Same as ShowMeasure with "SMALL_MEASURE" precision: 2 decimals in metric and 3 in
        /// imperial.
        /// </summary>
        public static string ShowMeasureHiRes(string formatStr, double x)
        {
            System.Globalization.NumberFormatInfo nfi = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat;

            if (string.IsNullOrEmpty(formatStr))
            {
                formatStr = "{0} {1}";
            }

            int precision = 1;
            if (UnitsMgr.IsMetric)
            {
                precision = (GetUIClassSettings("SMALL_MEASURE") as UINumberEditSettings).NumDecimal;
            }
            else
            {
                precision = (GetUIClassSettings("SMALL_MEASURE") as UINumberEditSettings).NumDecimalImperial;
            }

            return string.Format(formatStr,
                                 UnitsMgr.Convert(x, UnitType.Metre).ToString("f" + precision.ToString()),
                                 UnitsMgr.UnitStr(UnitType.Metre));
        }

        /// <summary>
        /// Same as ShowMeasure with "HOLE_MEASURE" precision, which is 1 decimal in both unit
        /// systems.
        /// </summary>
        public static string ShowHoleMeasure(string formatStr, double x)
        {
            System.Globalization.NumberFormatInfo nfi = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat;

            if (string.IsNullOrEmpty(formatStr))
            {
                formatStr = "{0} {1}";
            }

            int precision = 1;
            if (UnitsMgr.IsMetric)
            {
                precision = (GetUIClassSettings("HOLE_MEASURE") as UINumberEditSettings).NumDecimal;
            }
            else
            {
                precision = (GetUIClassSettings("HOLE_MEASURE") as UINumberEditSettings).NumDecimalImperial;
            }

            return string.Format(formatStr,
                                 UnitsMgr.Convert(x, UnitType.Metre).ToString("f" + precision.ToString()),
                                 UnitsMgr.UnitStr(UnitType.Metre));
        }

        /// <summary>
        /// Converts to the display unit and formats it with no unit suffix. The format is always
        /// fixed-point ("F" plus the class's decimals), even for classes whose editors use the
        /// integer "D" mask.
        /// </summary>
        public static string DisplayValue(double value, string uiClass, UnitType uType)
        {
            string outputStr = UnitsMgr.Convert(value, uType).ToString(DecimalFormatStr(uiClass));

            return outputStr;
        }

        public static string DisplayLengthValue(double value, string uiClass)
        {
            return DisplayValue(value, uiClass, UnitType.Metre);
        }

        public static string DisplayAngleValue(double value, string uiClass)
        {
            return DisplayValue(value, uiClass, UnitType.Degree);
        }

        /// <summary>
        /// UnitType.DipSignChange is handed to UnitsMgr.Convert like the other unit types; this
        /// method adds no sign handling of its own.
        /// </summary>
        public static string DisplayDrillAngleValue(double value, string uiClass)
        {
            return DisplayValue(value, uiClass, UnitType.DipSignChange);
        }

        /// <summary>
        /// Unlike DisplayValue, this appends the unit string directly with no space. With 1
        /// decimal, a converted 12.34 becomes "12.3" followed by the unit. The uiClass must be a
        /// registered number class.
        /// </summary>
        public static string DecimalFormatStr(string uiClass, double value, UnitType unitType)
        {
            int numDecimal;

            if (UnitsMgr.IsMetric)
            {
                numDecimal = (GetUIClassSettings(uiClass) as UINumberEditSettings).NumDecimal;
            }
            else
            {
                numDecimal = (GetUIClassSettings(uiClass) as UINumberEditSettings).NumDecimalImperial;
            }

            return UnitsMgr.Convert(value, unitType).ToString("F" + numDecimal.ToString()) + UnitsMgr.UnitStr(unitType);
        }

        /// <summary>
        /// Returns only the .NET format string, for example "F2" for "COORD" in metric, for callers
        /// that format values themselves.
        /// </summary>
        public static string DecimalFormatStr(string uiClass)
        {
            int numDecimal;

            if (UnitsMgr.IsMetric)
            {
                numDecimal = (GetUIClassSettings(uiClass) as UINumberEditSettings).NumDecimal;
            }
            else
            {
                numDecimal = (GetUIClassSettings(uiClass) as UINumberEditSettings).NumDecimalImperial;
            }

            return "F" + numDecimal.ToString();
        }

        /// <summary>
        /// Float classes get "F" plus the decimal count for the current unit system ("D1" pads to
        /// at least one digit, so 0 gives "F0" and 3 gives "F3"). Non-float classes always get "D",
        /// whatever their decimals.
        /// </summary>
        private static string GetMask(UINumberEditSettings spinSettings)
        {
            string format;
            if (spinSettings.IsFloat)
            {
                if (UnitsMgr.IsMetric)
                {
                    format = "F" + spinSettings.NumDecimal.ToString("D1");
                }
                else
                {
                    format = "F" + spinSettings.NumDecimalImperial.ToString("D1");
                }
            }
            else
            {
                format = "D";
            }

            return format;
        }

        /// <summary>
        /// Depth-first: every child is configured before its parent, and each control along the way
        /// has its own Tag checked.
        /// </summary>
        private static void SetControl(Control cntrl)
        {
            foreach (Control cChild in cntrl.Controls)
            {
                SetControl(cChild);
            }

            SetUIEditor(cntrl);
        }

        /// <summary>
        /// Holder for lazy, one-time creation of the singleton; the CLR runs the type initializer
        /// once, on the first access to a static member.
        /// </summary>
        class Nested
        {
            // Explicit static constructor to tell C# compiler
            // not to mark type as beforefieldinit
            static Nested()
            {
            }

            /// <summary>
            /// Running the constructor here also runs Initialize, so the registry is full before
            /// Instance returns.
            /// </summary>
            internal static readonly UIEditControlsMgr UIEditControlsMgr = new UIEditControlsMgr();
        }
    }

    /// <summary>
    /// Base type stored in the registry; callers test the concrete type to tell number classes from
    /// string classes.
    /// </summary>
    public class UIControlSettings
    {
        /// <summary>
        /// MemberwiseClone gives a shallow copy. Both subclasses hold only int, double and bool
        /// properties, so changing the copy does not touch the original.
        /// </summary>
        public virtual UIControlSettings Clone()
        {
            return (UIControlSettings)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// Settings for text classes; MaxChars becomes the editor's MaxLength when it is positive.
    /// </summary>
    public class UIStringEditSettings : UIControlSettings
    {
        public int MaxChars { get; set; }

        public UIStringEditSettings(int maxChars)
        {
            MaxChars = maxChars;
        }

        /// <summary>
        /// Same shallow copy as the base, still typed as the base class.
        /// </summary>
        public override UIControlSettings Clone()
        {
            return (UIControlSettings)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// Settings for numeric classes. MinValue equal to MaxValue means no range limit, NumDecimal
    /// and NumDecimalImperial are chosen by UnitsMgr.IsMetric, and IsFloat false selects the
    /// integer "D" mask.
    /// </summary>
    public class UINumberEditSettings : UIControlSettings
    {
        public int NumDecimal { get; set; }
        public int NumDecimalImperial { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public double SpinInc { get; set; }
        public bool IsFloat { get; set; }

        /// <summary>
        /// The parameter order (metric decimals, imperial decimals, min, max, increment, float)
        /// differs from the order the properties are assigned in, so positional calls must follow
        /// this signature.
        /// </summary>
        public UINumberEditSettings(int numDecimal, int numDecimalImp, double minValue, double maxValue, double spinInc, bool isFloat)
        {
            MaxValue = maxValue;
            MinValue = minValue;
            SpinInc = spinInc;
            IsFloat = isFloat;
            NumDecimal = numDecimal;
            NumDecimalImperial = numDecimalImp;
        }

        /// <summary>
        /// Used by GetUIClassSettings so the delay-time override can change decimals without
        /// touching the stored entry.
        /// </summary>
        public override UIControlSettings Clone()
        {
            return (UIControlSettings)this.MemberwiseClone();
        }
    }
}
