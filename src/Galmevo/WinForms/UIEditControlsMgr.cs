/*
 * Keeps one shared table that maps UI class names to number or text edit settings, and applies
 * those settings to WinForms and DevExpress editors. The class of an editor is read from its Tag,
 * and for Tag strings only the first comma-separated entry is used. SetUIEditors walks a form or
 * user control depth first, and grid controls are expanded into their views, columns and
 * repository items. Each matched editor then gets its range, increment, format string and edit
 * mask. The same per-class decimal counts, chosen by UnitsMgr.IsMetric, drive the static helpers
 * that turn coordinates, vectors and measures into unit-converted text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

using QuateLio;

namespace Galmevo.WinForms
{
    /// <summary>
    /// Every public member is static and reaches the single table through Instance, so the settings
    /// registered here are shared by all forms.
    /// </summary>
    public class UIEditControlsMgr
    {
        /// <summary>
        /// Creating the instance runs the private constructor, which fills the table. That happens
        /// the first time any static member touches Instance.
        /// </summary>
        public static UIEditControlsMgr Instance
        {
            get { return Nested.UIEditControlsMgr; }
        }
        /// <summary>
        /// Private so that the only instance is the one Nested holds.
        /// </summary>
        private UIEditControlsMgr()
        {
            Initialize();
        }

        #region class internal variables

        /// <summary>
        /// Lookups match keys exactly and are case-sensitive. Values are UINumberEditSettings or
        /// UIStringEditSettings, and the other members cast them to one of these two types.
        /// </summary>
        Dictionary<string, UIControlSettings> _Settings = new Dictionary<string, UIControlSettings>();

        #endregion


        /// <summary>
        /// The arguments are, in order: metric decimals, imperial decimals, minimum, maximum, spin
        /// increment, and whether the value is a float (see AddNumEditUIClass). Each Add rejects a
        /// key already present, so this can run only once per table.
        /// </summary>
        public void Initialize()
        {
            // For example, COORD shows 2 decimals in both unit systems, so GetMask yields "F2".
            _Settings.Add("COORD", new UINumberEditSettings(2, 2, -100000000, 1000000000, .1, true));
            _Settings.Add("SMALL_COORD", new UINumberEditSettings(3, 3, -10000000, 100000000, .1, true));
            _Settings.Add("HOLE_LENGTH", new UINumberEditSettings(1, 1, 0, 1000, .1, true));
            _Settings.Add("THICKNESS", new UINumberEditSettings(1, 1, 0, 1000, .1, true));
            _Settings.Add("DEPTH", new UINumberEditSettings(1, 1, 0, 1000, .1, true));
            _Settings.Add("GRADERL", new UINumberEditSettings(2, 2, -100000, 100000, .1, true));
            // The diameter classes show no decimals in metric and 3 in imperial, so the mask flips
            // between "F0" and "F3" with the unit system.
            _Settings.Add("DIAMETER", new UINumberEditSettings(0, 3, 30, 1000, 5, true));
            _Settings.Add("DIAMETER_IMPERIAL", new UINumberEditSettings(0, 3, 1, 30, 0.25, true));
            _Settings.Add("DIAMETER_ZEROABLE", new UINumberEditSettings(0, 3, 0, 1000, 5, true));
            _Settings.Add("MEASURE", new UINumberEditSettings(1, 2, 0, 1000000, .1, true));
            _Settings.Add("SMALL_MEASURE", new UINumberEditSettings(2, 3, 0, 1000, .1, true));
            _Settings.Add("TEMPERATURE", new UINumberEditSettings(1, 1, -100, 500, 1, true));
            _Settings.Add("INTERCEPT", new UINumberEditSettings(1, 1, -1000, 1000, .5, true));
            _Settings.Add("NEGINTERCEPT", new UINumberEditSettings(1, 1, -1000, 0, .5, true));
            _Settings.Add("POSINTERCEPT", new UINumberEditSettings(1, 1, 0, 1000, .5, true));
            // Integer classes pass false for the float flag, so GetMask returns "D" and the spin
            // editors are set to whole numbers.
            _Settings.Add("STRATA_NUM", new UINumberEditSettings(0, 0, 1, 10, 1, false));
            _Settings.Add("HOLE_ANGLE", new UINumberEditSettings(1, 1, 0, 90, 5, true));
            _Settings.Add("DIP_ANGLE", new UINumberEditSettings(2, 2, -90, 90, 1, true));
            _Settings.Add("BEARING", new UINumberEditSettings(2, 2, -360, 360, 5, true));
            _Settings.Add("HOLE_MEASURE", new UINumberEditSettings(1, 1, -1000, 1000, .1, true));
            _Settings.Add("LOADING_FACTOR", new UINumberEditSettings(2, 2, 0.1, 10, 0.05, true));
            _Settings.Add("HOLE_TYPE_NUM", new UINumberEditSettings(0, 0, 1, 12, 1, false));
            _Settings.Add("MAT_TYPE_NUM", new UINumberEditSettings(0, 0, 1, 8, 1, false));
            _Settings.Add("COUNT", new UINumberEditSettings(0, 0, 0, 1000000, 1, false));
            _Settings.Add("NUMBER", new UINumberEditSettings(0, 0, 1, 1000000, 1, false));
            _Settings.Add("DECK_WEIGHT", new UINumberEditSettings(1, 1, 0, 10000, .5, true));
            _Settings.Add("DECK_LENGTH", new UINumberEditSettings(1, 1, 0, 1000, .1, true));
            _Settings.Add("DECK_TOLERANCE", new UINumberEditSettings(1, 1, .01, 100, 1, true));
            _Settings.Add("PACK_COUNT", new UINumberEditSettings(1, 1, .01, 1000, 1, true));
            _Settings.Add("DELAY_TIME", new UINumberEditSettings(0, 0, 0, 100000, 1, true));
            _Settings.Add("EBSDELAY_TIME", new UINumberEditSettings(0, 0, 0, 100000, 1, true));
            // Has 1 decimal where EBSDELAY_TIME has 0. GetUIClassSettings also widens
            // EBSDELAY_TIME itself to 2 decimals under sub-millisecond timing.
            _Settings.Add("EBSDELAY_TIME_SUBMILLISECOND", new UINumberEditSettings(1, 1, 0, 100000, 1, true));
            _Settings.Add("PRIMER_WEIGHT", new UINumberEditSettings(2, 2, 0, 1000, .1, true));
            _Settings.Add("PERCENTAGE", new UINumberEditSettings(1, 1, 0, 100, 5, true));
            _Settings.Add("BENCH_MEASURE", new UINumberEditSettings(1, 1, 0, 1000, .1, true));
            _Settings.Add("POWDER_FACTOR", new UINumberEditSettings(2, 2, 0, 100, .05, true));
            _Settings.Add("ENERGY_FACTOR", new UINumberEditSettings(2, 2, 0, 100, .05, true));
            _Settings.Add("PPV", new UINumberEditSettings(2, 2, 0, 10000, 1, true));
            _Settings.Add("AIRBLAST", new UINumberEditSettings(1, 1, 0, 200, 1, true));
            _Settings.Add("HOLE_AREA", new UINumberEditSettings(1, 2, 0, 10000, 1, true));
            _Settings.Add("VELOCITY", new UINumberEditSettings(1, 1, 0, 50000, 1, true));
            _Settings.Add("DOMAIN_EDIT", new UINumberEditSettings(1, 1, -1000, 1000, .1, true));
            _Settings.Add("DOMAIN_EDIT_POS", new UINumberEditSettings(1, 1, 0, 1000, .1, true));
            _Settings.Add("HOLE_VOLUME", new UINumberEditSettings(1, 2, 0, 100000, 1, true));
            _Settings.Add("DIP_GRADIENT", new UINumberEditSettings(1, 1, 0, 1000, 1, true));
            _Settings.Add("ROCK_JOINTS", new UINumberEditSettings(0, 1, 0, 10000, 1, true));
            _Settings.Add("TUNNEL_DIMENSION", new UINumberEditSettings(2, 2, 0, 100, .1, true));
            _Settings.Add("TUNNEL_DIMENSION_NEG", new UINumberEditSettings(2, 2, -100, 100, .1, true));
            _Settings.Add("TUN_HOLE_ANGLE", new UINumberEditSettings(1, 1, 0, 90, 1, true));
            _Settings.Add("TUN_HOLE_ANGLE_NEG", new UINumberEditSettings(1, 1, -90, 90, 1, true));
            _Settings.Add("WATER_RECHARGE", new UINumberEditSettings(1, 1, 0, 100, .1, true));            
            _Settings.Add("PROFILE_CODE", new UINumberEditSettings(0, 0, 0, 99, 1, false));
            _Settings.Add("LATITUDE", new UINumberEditSettings(4, 4, -90, 90, 1, true));            
            _Settings.Add("LONGITUDE", new UINumberEditSettings(4, 4, -180, 180, 1, true));
            // Unlike most entries, the imperial decimal count (1) here is smaller than the metric
            // one (2).
            _Settings.Add("SCALED_DEPTH_OF_BURIAL", new UINumberEditSettings(2, 1, 0, 10, 0.1, true));
            _Settings.Add("DENSITY", new UINumberEditSettings(2, 2, 0, 10, 0.1, true));
            _Settings.Add("ROCK_INDEX", new UINumberEditSettings(1, 1, 0, 300, 1, true));
            _Settings.Add("STRATA_THICKNESS", new UINumberEditSettings(1, 1, 0, 100, 0.1, true));
            _Settings.Add("DRILL_DEPTH_VARIANCE", new UINumberEditSettings(1, 1, -10, 10, 0.1, true));
            _Settings.Add("TOLERANCE", new UINumberEditSettings(1, 1, 0.1, 100, 0.1, true));
            _Settings.Add("WEIGHT_TOLERANCE", new UINumberEditSettings(0, 0, 1, 100, 1, true));
            _Settings.Add("ZEROABLE_TOLERANCE", new UINumberEditSettings(1, 1, 0, 100, 0.1, true));
            _Settings.Add("COLLAR_TOLERANCE", new UINumberEditSettings(1, 1, 0.1, 10, 0.1, true));
            _Settings.Add("WETSTATE_TOLERANCE", new UINumberEditSettings(1, 1, 0, 10, 0.1, true));
            _Settings.Add("PERCENT", new UINumberEditSettings(0, 0, 1, 200, 1, true));
            _Settings.Add("PENETRATION_RATE", new UINumberEditSettings(0, 0, 1, 200, 1, true));           
        }

        /// <summary>
        /// Registers a number class, or overwrites every field of an existing one. The float flag
        /// defaults to false, which makes the class integer-only unless the caller passes true.
        /// </summary>
        public static void AddNumEditUIClass(string uiClass, int numDecimal, int numDecimalImp, double minValue, double maxValue, double spinInc, bool isFloat = false)
        {
            UIControlSettings uiControl = GetUIClassSettings(uiClass);
            // An existing entry is changed in place through the object the lookup returned, so
            // nothing new is added to the table.
            if (uiControl != null)
            {
                // Reusing a name that was registered as a text class is rejected, so one name
                // never switches kind.
                if (!(uiControl is UINumberEditSettings))
                    throw new System.ArgumentException("UIControilsMgr.AddStrEditUIClass UICLass (" + uiClass + ") refers to wrong control settings type");
                (uiControl as UINumberEditSettings).NumDecimal = numDecimal;
                (uiControl as UINumberEditSettings).NumDecimalImperial = numDecimalImp;
                (uiControl as UINumberEditSettings).MaxValue = maxValue;
                (uiControl as UINumberEditSettings).MinValue = minValue;
                (uiControl as UINumberEditSettings).IsFloat = isFloat;
                (uiControl as UINumberEditSettings).SpinInc = spinInc;
                return;
            }

            // Reached only when the name is unknown, so Add cannot hit a duplicate key here.
            Instance._Settings.Add(uiClass, new UINumberEditSettings(numDecimal, numDecimalImp, minValue, maxValue, spinInc, isFloat));
        }

        /// <summary>
        /// Same register-or-update pattern as AddNumEditUIClass, but for text classes, with only a
        /// character limit.
        /// </summary>
        public static void AddStrEditUIClass(string uiClass, int maxChars)
        {
            // An existing number class under this name raises ArgumentException below instead of
            // being replaced.
            UIControlSettings uiControl = GetUIClassSettings(uiClass);
            if (uiControl != null)
            {
                if (!(uiControl is UIStringEditSettings))
                    throw new System.ArgumentException("UIControilsMgr.AddStrEditUIClass UICLass (" + uiClass + ") refers to wrong control settings type");
                (uiControl as UIStringEditSettings).MaxChars = maxChars;
                return;
            }

            // A maxChars of zero or less is stored as given. SetUIEditor then leaves the editor's
            // MaxLength alone for such a class.
            Instance._Settings.Add(uiClass, new UIStringEditSettings(maxChars));
        }


        /// <summary>
        /// Returns null for an unknown name, and callers either turn that into an ArgumentException
        /// or fail on the cast that follows.
        /// </summary>
        public static UIControlSettings GetUIClassSettings(string uiClass)
        {
            if (!Instance._Settings.ContainsKey(uiClass))
                return null;
            UIControlSettings uiControl = Instance._Settings[uiClass];
            // EBSDELAY_TIME is the one class whose result depends on state outside the table.
            // While UnitsMgr.SubMSTiming is set, the caller gets the result of Clone() with 2
            // decimals in both systems instead of the registered 0.
            if (uiClass == "EBSDELAY_TIME" && UnitsMgr.SubMSTiming)
            {
                uiControl = uiControl.Clone();
                (uiControl as UINumberEditSettings).NumDecimal = 2;
                (uiControl as UINumberEditSettings).NumDecimalImperial = 2;
            }

            return uiControl;
        }//end GetUISetting


        /// <summary>
        /// Only the form's direct children are listed here; SetControl handles the deeper levels.
        /// </summary>
        public static void SetUIEditors(Form aform)
        {
            foreach (System.Windows.Forms.Control cntrl in aform.Controls)
            {
                SetControl(cntrl);
            }
        }

        /// <summary>
        /// Same walk as the Form overload, starting from a user control.
        /// </summary>
        public static void SetUIEditors(UserControl aControl)
        {
            foreach (System.Windows.Forms.Control cntrl in aControl.Controls)
            {
                SetControl(cntrl);
            }
        }

        /// <summary>
        /// Editors whose Tag is not a non-empty string, and objects of other types, are left
        /// unchanged.
        /// </summary>
        public static void SetUIEditor(object control)
        {
            // A grid control is also a Control. This check must come first so that its views are
            // handled, and the grid control's own Tag is never read.
            if (control is DevExpress.XtraGrid.GridControl)
            {
                // The typed range variable casts each element, so a view that is not a BaseView
                // would throw InvalidCastException.
                var views = (from DevExpress.XtraGrid.Views.Base.BaseView V in (control as DevExpress.XtraGrid.GridControl).Views select V);
                foreach (var view in views)
                {
                    SetUIEditor(view);
                }
                return;
            }

            // Columns get display formats here, and the repository items of the owning grid get
            // full editor settings. A grid with several views therefore processes the same
            // repository items once for each view.
            if (control is DevExpress.XtraGrid.Views.Grid.GridView)
            {
                var columns = from DevExpress.XtraGrid.Columns.GridColumn V in (control as DevExpress.XtraGrid.Views.Grid.GridView).Columns select V;
                foreach (var column in columns)
                {
                    SetUIEditor(column);
                }
                var items = from DevExpress.XtraEditors.Repository.RepositoryItem V in (control as DevExpress.XtraGrid.Views.Grid.GridView).GridControl.RepositoryItems select V;
                foreach (var item in items)
                {
                    SetUIEditor(item);
                }
                return;
            }

            object tag;

            // Control, RepositoryItem and GridColumn each declare their own Tag, so each type is
            // cast on its own to read it.
            if (control is Control)
            {
                tag = (control as Control).Tag;
            }
            else if (control is DevExpress.XtraEditors.Repository.RepositoryItem)
            {
                tag = (control as DevExpress.XtraEditors.Repository.RepositoryItem).Tag;
            }
            else if (control is DevExpress.XtraGrid.Columns.GridColumn)
            {
                tag = (control as DevExpress.XtraGrid.Columns.GridColumn).Tag;
            }
            else
            {
                return;
            }

            // For example, a Tag of "MEASURE,other" is treated as MEASURE. A name that is not
            // registered makes SetUIEditor(string, object) throw ArgumentException.
            if (tag is string && !string.IsNullOrEmpty(tag as string))
            {
                string[] uiClasses = (tag as string).Split(new char[] { ',' });
                SetUIEditor(uiClasses[0], control);
            }
        }

        /// <summary>
        /// Applies imperial unit conversion to the range limits of a spin editor. In metric mode it
        /// does nothing, because the limits set by SetUIEditor are already in stored units.
        /// </summary>
        public static void UpdateUIEditorMetric(object control, UnitType unitType)
        {
            if (UnitsMgr.IsMetric)
                return;

            object tag;
            if (control is Control)
            {
                tag = (control as Control).Tag;
            }
            else if (control is DevExpress.XtraEditors.Repository.RepositoryItem)
            {
                tag = (control as DevExpress.XtraEditors.Repository.RepositoryItem).Tag;
            }
            else if (control is DevExpress.XtraGrid.Columns.GridColumn)
            {
                tag = (control as DevExpress.XtraGrid.Columns.GridColumn).Tag;
            }
            else
            {
                return;
            }
            // Here the whole Tag string is taken as the class name; there is no comma split as in
            // SetUIEditor(object).
            string uiClass = tag as string;
            if (uiClass == null || string.IsNullOrEmpty(uiClass)) return;

            // An unknown class throws, while a text class quietly returns on the next line.
            UIControlSettings uiSettings = GetUIClassSettings(uiClass) ?? throw new System.ArgumentException("UIControlsMgr.SetUIEditor UIClass (" + uiClass + ") not known.");
            UINumberEditSettings spinSettings = uiSettings as UINumberEditSettings;
            if (spinSettings == null) return;

            if (control is DevExpress.XtraEditors.SpinEdit)
            {
                DevExpress.XtraEditors.SpinEdit spin = control as DevExpress.XtraEditors.SpinEdit;

                // Only the range is converted. Increment and masks keep what SetUIEditor set, and
                // the current value is written back after the new limits are in place.
                decimal value = spin.Value;
                // Equal minimum and maximum leave the editor's existing limits unchanged; no
                // registered number class has equal limits.
                if (spinSettings.MinValue != spinSettings.MaxValue)
                {
                    spin.Properties.MaxValue = Convert.ToDecimal(UnitsMgr.Convert(spinSettings.MaxValue, unitType));
                    spin.Properties.MinValue = Convert.ToDecimal(UnitsMgr.Convert(spinSettings.MinValue, unitType));
                    spin.Value = value;
                }
            }
            else if (control is DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit)//Devexpress
            {
                DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit spin = control as DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit;

                if (spinSettings.MinValue != spinSettings.MaxValue)
                {
                    spin.MaxValue = Convert.ToDecimal(UnitsMgr.Convert(spinSettings.MaxValue, unitType));
                    spin.MinValue = Convert.ToDecimal(UnitsMgr.Convert(spinSettings.MinValue, unitType));
                }
            }
        }

        /// <summary>
        /// Unknown classes throw before any editor is touched, and the settings are returned even
        /// when no branch below matches. SpinEdit derives from TextEdit, and RepositoryItemSpinEdit
        /// from RepositoryItemTextEdit, so the spin branches must come first or spin editors would
        /// only get the text formatting.
        /// </summary>
        public static UIControlSettings SetUIEditor(string uiClass, object control)
        {
            UIControlSettings uiSettings = GetUIClassSettings(uiClass) ?? throw new System.ArgumentException("UIControlsMgr.SetUIEditor UIClass (" + uiClass + ") not known.");
            if (control is DevExpress.XtraEditors.SpinEdit && uiSettings is UINumberEditSettings)
            {
                DevExpress.XtraEditors.SpinEdit spin = control as DevExpress.XtraEditors.SpinEdit;
                UINumberEditSettings spinSettings = uiSettings as UINumberEditSettings;

                // The value read before the limits change is assigned again after both bounds are
                // set.
                decimal value = spin.Value;
                if (spinSettings.MinValue != spinSettings.MaxValue)
                {
                    spin.Properties.MaxValue = Convert.ToDecimal(spinSettings.MaxValue);
                    spin.Properties.MinValue = Convert.ToDecimal(spinSettings.MinValue);
                    spin.Value = value;
                }

                // The same mask string is used as display format, edit format and edit mask.
                // Display and editing then show the same number of decimals, for example "F1" for
                // MEASURE in metric.
                spin.Properties.Increment = Convert.ToDecimal(spinSettings.SpinInc);
                spin.Properties.IsFloatValue = spinSettings.IsFloat;
                spin.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                string mask = GetMask(spinSettings);
                spin.Properties.DisplayFormat.FormatString = mask;
                spin.Properties.EditFormat.FormatString = mask;
                spin.Properties.EditMask = mask;
            }
            else if (control is DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit && uiSettings is UINumberEditSettings)
            {
                // Same settings as the SpinEdit branch, set directly on the repository item, which
                // has no current value to keep.
                DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit spin = control as DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit;
                UINumberEditSettings spinSettings = uiSettings as UINumberEditSettings;

                if (spinSettings.MinValue != spinSettings.MaxValue)
                {
                    spin.MaxValue = Convert.ToDecimal(spinSettings.MaxValue);
                    spin.MinValue = Convert.ToDecimal(spinSettings.MinValue);
                }

                spin.Increment = Convert.ToDecimal(spinSettings.SpinInc);
                spin.IsFloatValue = spinSettings.IsFloat;
                spin.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                string mask = GetMask(spinSettings);
                spin.DisplayFormat.FormatString = mask;
                spin.EditFormat.FormatString = mask;
                spin.EditMask = mask;
            }
            else if (control is DevExpress.XtraEditors.Repository.RepositoryItemTextEdit && uiSettings is UINumberEditSettings)
            {
                // A plain text repository item given a number class gets a numeric mask and format
                // but no range or increment, and is right-aligned.
                DevExpress.XtraEditors.Repository.RepositoryItemTextEdit textRepositoryItem = control as DevExpress.XtraEditors.Repository.RepositoryItemTextEdit;
                UINumberEditSettings textSettings = uiSettings as UINumberEditSettings;

                string mask = GetMask(textSettings);
                textRepositoryItem.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                textRepositoryItem.DisplayFormat.FormatString = mask;
                textRepositoryItem.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                textRepositoryItem.EditFormat.FormatString = mask;
                textRepositoryItem.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                textRepositoryItem.Mask.EditMask = mask;
                textRepositoryItem.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            }
            else if (control is DevExpress.XtraEditors.TextEdit && uiSettings is UINumberEditSettings)
            {
                // Same numeric formatting as the repository-item branch, applied through the
                // standalone editor's Properties.
                DevExpress.XtraEditors.TextEdit textRepositoryItem = control as DevExpress.XtraEditors.TextEdit;
                UINumberEditSettings textSettings = uiSettings as UINumberEditSettings;

                string mask = GetMask(textSettings);
                textRepositoryItem.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                textRepositoryItem.Properties.DisplayFormat.FormatString = mask;
                textRepositoryItem.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                textRepositoryItem.Properties.EditFormat.FormatString = mask;
                textRepositoryItem.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                textRepositoryItem.Properties.Mask.EditMask = mask;
                textRepositoryItem.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            }
            else if (control is DevExpress.XtraEditors.TextEdit && uiSettings is UIStringEditSettings)
            {
                // Text classes only limit length, and only when MaxChars is positive.
                DevExpress.XtraEditors.TextEdit textRepositoryItem = control as DevExpress.XtraEditors.TextEdit;
                UIStringEditSettings textSettings = uiSettings as UIStringEditSettings;

                if (textSettings.MaxChars > 0)
                    textRepositoryItem.Properties.MaxLength = textSettings.MaxChars;
            }
            else if (control is DevExpress.XtraGrid.Columns.GridColumn && uiSettings is UINumberEditSettings)
            {
                // A grid column only gets a display format; editing in the column is governed by
                // its repository item.
                DevExpress.XtraGrid.Columns.GridColumn gridColumn = control as DevExpress.XtraGrid.Columns.GridColumn;
                UINumberEditSettings textSettings = uiSettings as UINumberEditSettings;

                string mask = GetMask(textSettings);
                gridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                gridColumn.DisplayFormat.FormatString = mask;
            }
            return uiSettings;
        }


        /// <summary>
        /// Returns the same mask SetUIEditor would apply, for example "F1" for PERCENTAGE in metric
        /// or "D" for COUNT. Unknown and text classes throw ArgumentException.
        /// </summary>
        public static string UINumberFormat(string uiClass)
        {
            UIControlSettings uiSettings = GetUIClassSettings(uiClass)
                                                    ?? throw new System.ArgumentException("UIControlsMgr.UINumberFormat UIClass (" + uiClass + ") not known.");
            if (!(uiSettings is UINumberEditSettings))
                throw new System.ArgumentException("UIControlsMgr.UINumberFormat UIClass (" + uiClass + ") is not number edit format.");

            return GetMask(uiSettings as UINumberEditSettings);
        }
        

        /// <summary>
        /// Converts each axis with UnitsMgr.Convert and prints it with the COORD decimal count. The
        /// z value is multiplied by UnitsMgr.ZDirection before conversion, and the length unit
        /// string fills {3}.
        /// </summary>
        public static string ShowCoords(string formatStr, double x, double y, double z)
        {
            NumberFormatInfo dataInfo = Thread.CurrentThread.CurrentCulture.NumberFormat;
            if (string.IsNullOrEmpty(formatStr))
            {
                // When the culture uses a comma as decimal separator, commas between the values
                // would blur the numbers, for example "(1,50, 2,00)". The default format then
                // separates them with spaces.
                if (dataInfo.NumberDecimalSeparator == ".")
                {
                    formatStr = "({0}, {1}, {2}){3}";
                }
                else
                {
                    formatStr = "({0} {1} {2}){3}";
                }
            }

            // The start value of 1 is always replaced by one of the branches below.
            int numDecimal = 1;
            if (UnitsMgr.IsMetric)
            {
                numDecimal = (GetUIClassSettings("COORD") as UINumberEditSettings).NumDecimal;
            }
            else
            {
                numDecimal = (GetUIClassSettings("COORD") as UINumberEditSettings).NumDecimalImperial;
            }


            // ToString("f2") follows the current culture, so a converted 3.14159 prints as 3.14 or
            // 3,14 in step with the separator choice above.
            return string.Format(formatStr, UnitsMgr.Convert(x, UnitType.Length).ToString("f" + numDecimal.ToString()),
                                            UnitsMgr.Convert(y, UnitType.Length).ToString("f" + numDecimal.ToString()),
                                            UnitsMgr.Convert(z * UnitsMgr.ZDirection, UnitType.Length).ToString("f" + numDecimal.ToString()),
                                            UnitsMgr.UnitStr(UnitType.Length)
                                            );
        }

        /// <summary>
        /// Same as ShowCoords, but with SMALL_COORD decimals: 3 in both systems.
        /// </summary>
        public static string ShowCoordsHiRes(string formatStr, double x, double y, double z)
        {
            NumberFormatInfo dataInfo = Thread.CurrentThread.CurrentCulture.NumberFormat;
            if (string.IsNullOrEmpty(formatStr))
            {
                if (dataInfo.NumberDecimalSeparator == ".")
                {
                    formatStr = "({0}, {1}, {2}){3}";
                }
                else
                {
                    formatStr = "({0} {1} {2}){3}";
                }
            }

            int numDecimal = 1;
            if (UnitsMgr.IsMetric)
            {
                numDecimal = (GetUIClassSettings("SMALL_COORD") as UINumberEditSettings).NumDecimal;
            }
            else
            {
                numDecimal = (GetUIClassSettings("SMALL_COORD") as UINumberEditSettings).NumDecimalImperial;
            }


            return string.Format(formatStr, UnitsMgr.Convert(x, UnitType.Length).ToString("f" + numDecimal.ToString()),
                                            UnitsMgr.Convert(y, UnitType.Length).ToString("f" + numDecimal.ToString()),
                                            UnitsMgr.Convert(z * UnitsMgr.ZDirection, UnitType.Length).ToString("f" + numDecimal.ToString()),
                                            UnitsMgr.UnitStr(UnitType.Length)
                                            );
        }

        //shows hole length, bearing and dip
        public static string ShowVector(string formatStr, double length, double bearing, double dip)
        {
            NumberFormatInfo dataInfo = Thread.CurrentThread.CurrentCulture.NumberFormat;
            if (string.IsNullOrEmpty(formatStr))
            {
                // When no format is passed, one comes from the string resources. It must accept
                // six arguments: length, length unit, bearing, bearing unit, dip, dip unit.
                formatStr = Galmevo.WinForms.Properties.StrResources.stVectorFormat;
            }

            int numDecimal;
            if (UnitsMgr.IsMetric)
            {
                numDecimal = (GetUIClassSettings("MEASURE") as UINumberEditSettings).NumDecimal;
            }
            else
            {
                numDecimal = (GetUIClassSettings("MEASURE") as UINumberEditSettings).NumDecimalImperial;
            }

            int numDecimalBearing;
            if (UnitsMgr.IsMetric)
            {
                numDecimalBearing = (GetUIClassSettings("BEARING") as UINumberEditSettings).NumDecimal;
            }
            else
            {
                numDecimalBearing = (GetUIClassSettings("BEARING") as UINumberEditSettings).NumDecimalImperial;
            }

            int numDecimalDip;
            if (UnitsMgr.IsMetric)
            {
                numDecimalDip = (GetUIClassSettings("DIP_ANGLE") as UINumberEditSettings).NumDecimal;
            }
            else
            {
                numDecimalDip = (GetUIClassSettings("DIP_ANGLE") as UINumberEditSettings).NumDecimalImperial;
            }


            // Bearing and dip are both converted as UnitType.Bearing, each with its own class's
            // decimals, BEARING and DIP_ANGLE.
            return string.Format(formatStr, UnitsMgr.Convert(length, UnitType.Length).ToString("f" + numDecimal.ToString()),
                                            UnitsMgr.UnitStr(UnitType.Length),
                                            UnitsMgr.Convert(bearing, UnitType.Bearing).ToString("f" + numDecimalBearing.ToString()),
                                            UnitsMgr.UnitStr(UnitType.Bearing),
                                            UnitsMgr.Convert(dip, UnitType.Bearing).ToString("f" + numDecimalDip.ToString()),
                                            UnitsMgr.UnitStr(UnitType.Bearing)
                                            );
        }

        /// <summary>
        /// Length with MEASURE decimals, 1 in metric and 2 in imperial. The default "{0} {1}" puts
        /// a space before the unit.
        /// </summary>
        public static string ShowMeasure(string formatStr, double x)
        {
            NumberFormatInfo dataInfo = Thread.CurrentThread.CurrentCulture.NumberFormat;
            if (string.IsNullOrEmpty(formatStr))
            {
                formatStr = "{0} {1}";
            }

            int numDecimal;
            if (UnitsMgr.IsMetric)
            {
                numDecimal = (GetUIClassSettings("MEASURE") as UINumberEditSettings).NumDecimal;
            }
            else
            {
                numDecimal = (GetUIClassSettings("MEASURE") as UINumberEditSettings).NumDecimalImperial;
            }


            return string.Format(formatStr, UnitsMgr.Convert(x, UnitType.Length).ToString("f" + numDecimal.ToString()), UnitsMgr.UnitStr(UnitType.Length));
        }

        /// <summary>
        /// Finer version of ShowMeasure using SMALL_MEASURE decimals, 2 in metric and 3 in
        /// imperial.
        /// </summary>
        public static string ShowMeasureHiRes(string formatStr, double x)
        {
            NumberFormatInfo dataInfo = Thread.CurrentThread.CurrentCulture.NumberFormat;
            if (string.IsNullOrEmpty(formatStr))
            {
                formatStr = "{0} {1}";
            }

            int numDecimal;
            if (UnitsMgr.IsMetric)
            {
                numDecimal = (GetUIClassSettings("SMALL_MEASURE") as UINumberEditSettings).NumDecimal;
            }
            else
            {
                numDecimal = (GetUIClassSettings("SMALL_MEASURE") as UINumberEditSettings).NumDecimalImperial;
            }


            return string.Format(formatStr, UnitsMgr.Convert(x, UnitType.Length).ToString("f" + numDecimal.ToString()), UnitsMgr.UnitStr(UnitType.Length));
        }

        /// <summary>
        /// Length with HOLE_MEASURE decimals, 1 in both systems.
        /// </summary>
        public static string ShowHoleMeasure(string formatStr, double x)
        {
            NumberFormatInfo dataInfo = Thread.CurrentThread.CurrentCulture.NumberFormat;
            if (string.IsNullOrEmpty(formatStr))
            {
                formatStr = "{0} {1}";
            }

            int numDecimal;
            if (UnitsMgr.IsMetric)
            {
                numDecimal = (GetUIClassSettings("HOLE_MEASURE") as UINumberEditSettings).NumDecimal;
            }
            else
            {
                numDecimal = (GetUIClassSettings("HOLE_MEASURE") as UINumberEditSettings).NumDecimalImperial;
            }


            return string.Format(formatStr, UnitsMgr.Convert(x, UnitType.Length).ToString("f" + numDecimal.ToString()), UnitsMgr.UnitStr(UnitType.Length));
        }

        /// <summary>
        /// Converts and formats without appending a unit string, using the decimal count of the
        /// given class.
        /// </summary>
        public static string DisplayValue(double value, string uiClass, UnitType uType)
        {
            return UnitsMgr.Convert(value, uType).ToString(DecimalFormatStr(uiClass));
        }
        public static string DisplayLengthValue(double value, string uiClass)
        {
            return DisplayValue(value, uiClass, UnitType.Length);
        }
        public static string DisplayAngleValue(double value, string uiClass)
        {
            return DisplayValue(value, uiClass, UnitType.Bearing);
        }
        public static string DisplayDrillAngleValue(double value, string uiClass)
        {
            return DisplayValue(value, uiClass, UnitType.DrillAngle);
        }

        /// <summary>
        /// Unlike the one-argument overload, this one converts the value and appends the unit
        /// string directly, with no space between them.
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

            // For an unknown or text class the cast above yields null, and reading NumDecimal
            // throws NullReferenceException.
            return UnitsMgr.Convert(value, unitType).ToString("F" + numDecimal.ToString()) + UnitsMgr.UnitStr(unitType);
        }

        /// <summary>
        /// Ignores the float flag, so an integer class such as STRATA_NUM gives "F0" here where
        /// GetMask gives "D".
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
        /// Float classes get a fixed-point mask from the decimal count of the current unit system,
        /// and integer classes get "D".
        /// </summary>
        private static string GetMask(UINumberEditSettings spinSettings)
        {
            string mask;

            if (spinSettings.IsFloat)
            {
                if (UnitsMgr.IsMetric)
                {
                    // ToString("D1") pads to at least one digit, so 2 decimals give "F2" and 0
                    // give "F0".
                    mask = "F" + spinSettings.NumDecimal.ToString("D1");
                }
                else
                {
                    mask = "F" + spinSettings.NumDecimalImperial.ToString("D1");
                }
            }
            else
            {
                mask = "D";
            }

            return mask;
        }//end GetMask

        /// <summary>
        /// Children are handled before the control itself, so nested editors are configured before
        /// their container.
        /// </summary>
        private static void SetControl(System.Windows.Forms.Control cntrl)
        {
            foreach (System.Windows.Forms.Control i_control in cntrl.Controls)
            {
                SetControl(i_control);
            }//end foreach

            // Every control reached here, container or not, goes through the Tag check in
            // SetUIEditor(object).
            SetUIEditor(cntrl);
        }//end SetControl


        /// <summary>
        /// Holds the single instance. The runtime runs its static initialiser once, the first time
        /// Instance reads it.
        /// </summary>
        class Nested
        {
            /// <summary>
            /// The explicit static constructor, even when empty, keeps the runtime from running the
            /// field initialiser earlier than the first access.
            /// </summary>
            static Nested()
            {

            }

            internal static readonly UIEditControlsMgr UIEditControlsMgr = new UIEditControlsMgr();
        }
    }//end UIEditControlsMgr
}//end Galmevo.WinForms
