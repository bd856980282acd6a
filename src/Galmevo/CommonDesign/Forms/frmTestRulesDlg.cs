/*
 * Lets a user try a loading rule set on a made-up hole and see the charge it produces. The form
 * stands in for the hole. Its interface members read spin editors, convert them from display to
 * external units, and give fixed answers for anything the editors do not cover. Execute stores the
 * rules and preferred sizes and then shows the form. Shown runs FormInitialize, which restores
 * remembered values, writes preferred and forced values, lifts the _Setup guard and runs
 * DataUpdated once. After that, each editor change reruns DataUpdated, which refills the shared
 * HoleLoading, applies the rules and redraws; closing saves the remembered values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Calnoza.WinForms;
using Galmevo.CommonDesign.Controls;
using Galmevo.CommonDesign.Forms;
using Galmevo.CommonDesign.Initiation;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.SPCommon.HoleTracking;
using QuateLio;
using Galmevo.WinForms;
using SHOTPlus.Services;
using MWDSection = Galmevo.CommonDesign.Classes.MwdRockStrataDefinition.MwdSection;


namespace Galmevo.CommonDesign.Forms
{
    /// <summary>
    /// Test dialog that acts as its own hole. It implements the hole-data and loading interfaces
    /// from the editor values, so a rule set can be applied and charted without a real blast hole.
    /// Most members return fixed values, because only the edited fields take part in the test.
    /// </summary>
    public class frmTestRulesDlg : DevExpress.XtraEditors.XtraForm, ILoadingRulesHoleData, IInitiationRulesHoleData, IBlastHoleData, IHoleLoading, IFormTranslationCheck
    {
        /// <summary>
        /// Holds the remembered form size and editor values. It is created in the constructor, told
        /// which editor properties to remember in FormInitialize, and written out by the
        /// FormClosing handler, so its three calls always come in that order.
        /// </summary>
        private UserInterfacePrefsMgr _UIPrefs;
        /// <summary>
        /// The one loading that every rules pass refills. DataUpdated empties and rebuilds it, and
        /// the Loading, DesignLoading and ActualLoading members and the snapshot lists all hand it
        /// out. Only the Loading setter can put another instance in its place.
        /// </summary>
        private HoleLoading _Loading;
        /// <summary>
        /// The rule set under test. Execute is the only place that sets it. DataUpdated calls
        /// ApplyRules on it after each edit once setup has finished, so the rules act on the
        /// caller's rule set for the life of the dialog.
        /// </summary>
        private OldHoleLoadingRules _Rules;
        /// <summary>
        /// Preferred hole size from the caller, in external units. FormInitialize converts it with
        /// UnitType.Diameter before writing it to the diameter editor.
        /// </summary>
        private double _PreferedDiameter;
        /// <summary>
        /// Preferred length in external units. It is converted with UnitType.Length before it
        /// replaces the restored length editor value.
        /// </summary>
        private double _PreferedLength;
        /// <summary>
        /// Preferred grade in external units, converted as a length like the grade editor. It has
        /// no lasting effect when horizons are off, because FormInitialize writes it before the
        /// horizons block forces the grade editor to 1000.
        /// </summary>
        private double _PreferedGrade;

        /// <summary>
        /// Designer container. InitializeComponent creates it first so that it can be passed to the
        /// LoadingChart constructor.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds every editor and label. The chart, the OK button and the rule label are added
        /// straight to the form, so hiding editors leaves those three in place.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl groupControl1;
        /// <summary>
        /// Goes up to 1000 with the default step and is tagged DIAMETER. It is the only editor
        /// converted with UnitType.Diameter.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit editDiameter;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        /// <summary>
        /// Goes up to 1000 in steps of 0.5 and is tagged HOLE_LENGTH, the same tag as the water,
        /// wet sides and backfill editors.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit editLength;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.SpinEdit editInterceptF;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.SpinEdit editInterceptE;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.SpinEdit editInterceptD;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.SpinEdit editInterceptC;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.SpinEdit editInterceptB;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        /// <summary>
        /// The only layer editor with a negative lower limit and the only one tagged INTERCEPT; the
        /// others are tagged MEASURE. Its value is the first boundary depth itself, and the later
        /// editors add thicknesses to it.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit editInterceptA;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        /// <summary>
        /// No maximum is set on this editor in the designer, unlike the length editor. It carries
        /// the INTERCEPT tag like editor A, so SetUIEditors keys both by the same tag.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit editGrade;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.SpinEdit editRevRow;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.SpinEdit editRow;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        /// <summary>
        /// Whole-number editor, limited to 1 to 8 in the designer until FormInitialize replaces the
        /// cap with MAX_HOLE_TYPES. HoleType subtracts one from its value.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit editHoleType;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        /// <summary>
        /// Same 1-based layout as the hole type editor. At setup its cap becomes
        /// MAX_MATERIAL_TYPES.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit editMaterialType;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        /// <summary>
        /// Goes up to 1000 in steps of 0.5 and is tagged HOLE_LENGTH. WetSides converts it as a
        /// length.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit editWetSides;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        /// <summary>
        /// Water depth editor, up to 1000 in steps of 0.5 and tagged HOLE_LENGTH. AmtWater converts
        /// it, and IsWet compares the result with the hole type's tolerance.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit editWater;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.SpinEdit editArea;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.SpinEdit editBackfill;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        /// <summary>
        /// The burden and spacing editors go up to 100 in steps of 0.5 and are tagged MEASURE.
        /// HorizonArea is built from these two editors only.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit editSpacing;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.SpinEdit editBurden;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.SpinEdit editAngle;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        /// <summary>
        /// Starts with no loading in the designer, so it has nothing to draw until the first
        /// DataUpdated pass. When the rules are null, that pass never happens.
        /// </summary>
        private LoadingChart loadingChart1;
        /// <summary>
        /// Closes the dialog with DialogResult.OK and is the form's AcceptButton, so Enter also
        /// closes it. The form has no control box and no CancelButton.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnOK;
        /// <summary>
        /// Shows the template name that the last ApplyRules put on the loading. It keeps its
        /// designer text until the first rules pass.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl labRuleName;
        private DevExpress.XtraEditors.SpinEdit editInterceptJ;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private DevExpress.XtraEditors.SpinEdit editInterceptI;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraEditors.SpinEdit editInterceptH;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.SpinEdit editInterceptG;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        /// <summary>
        /// Limited in the designer to whole numbers from 1 to 8. The Temperature property converts
        /// its value with UnitType.Temperature.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit editTemperature;
        private DevExpress.XtraEditors.LabelControl labelControl25;
        /// <summary>
        /// Tagged LOADING_FACTOR, shown and edited with two decimals, and steps by 0.1.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit editLoadingFactor;
        private DevExpress.XtraEditors.LabelControl labelControl26;
        private DevExpress.XtraEditors.SpinEdit editInterceptL;
        private DevExpress.XtraEditors.LabelControl labelControl28;
        private DevExpress.XtraEditors.SpinEdit editInterceptK;
        private DevExpress.XtraEditors.LabelControl labelControl27;
        /// <summary>
        /// The three profile editors feed only GetProfileStats. They are still wired to
        /// DataUpdated, so changing one of them reruns the rules even though nothing else has
        /// changed.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit editAvProfile;
        private DevExpress.XtraEditors.LabelControl labelControl31;
        private DevExpress.XtraEditors.SpinEdit editMinProfile;
        private DevExpress.XtraEditors.LabelControl labelControl30;
        private DevExpress.XtraEditors.SpinEdit editMaxProfile;
        private DevExpress.XtraEditors.LabelControl labelControl29;
        /// <summary>
        /// Limited in the designer to whole numbers from 1 to 8 and tagged ROCK_INDEX.
        /// SpecificEnergy converts it with UnitType.RockIndex.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit editSpecificEnergy;
        private DevExpress.XtraEditors.LabelControl labelControl32;
        /// <summary>
        /// The last layer editor. Only the default branch of GetIntercept adds it, so only boundary
        /// 24 and out-of-range arguments depend on it.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit editInterceptX;
        private DevExpress.XtraEditors.LabelControl labelControl44;
        private DevExpress.XtraEditors.SpinEdit editInterceptW;
        private DevExpress.XtraEditors.LabelControl labelControl33;
        private DevExpress.XtraEditors.SpinEdit editInterceptV;
        private DevExpress.XtraEditors.LabelControl labelControl34;
        private DevExpress.XtraEditors.SpinEdit editInterceptU;
        private DevExpress.XtraEditors.LabelControl labelControl35;
        private DevExpress.XtraEditors.SpinEdit editInterceptT;
        private DevExpress.XtraEditors.LabelControl labelControl36;
        private DevExpress.XtraEditors.SpinEdit editInterceptS;
        private DevExpress.XtraEditors.LabelControl labelControl37;
        private DevExpress.XtraEditors.SpinEdit editInterceptR;
        private DevExpress.XtraEditors.LabelControl labelControl38;
        private DevExpress.XtraEditors.SpinEdit editInterceptQ;
        private DevExpress.XtraEditors.LabelControl labelControl39;
        private DevExpress.XtraEditors.SpinEdit editInterceptP;
        private DevExpress.XtraEditors.LabelControl labelControl40;
        private DevExpress.XtraEditors.SpinEdit editInterceptO;
        private DevExpress.XtraEditors.LabelControl labelControl41;
        private DevExpress.XtraEditors.SpinEdit editInterceptN;
        private DevExpress.XtraEditors.LabelControl labelControl42;
        private DevExpress.XtraEditors.SpinEdit editInterceptM;
        private DevExpress.XtraEditors.LabelControl labelControl43;

        /// <summary>
        /// Opens the dialog modally and disposes it on return. The rules and preferred sizes are
        /// stored before ShowDialog, because FormInitialize reads them from the Shown event. A
        /// preferred value of zero or less leaves the remembered editor value in place.
        /// </summary>
        public static void Execute(IWin32Window owner, OldHoleLoadingRules rules, double preferedDia, double preferedLength, double preferedGrade)
        {
            // The using block disposes the form and its components after ShowDialog returns,
            // whichever way the dialog is closed.
            using (var dlg = new frmTestRulesDlg())
            {
                // Only a reference is stored here. ApplyRules is later called on this same rule
                // set for every accepted edit.
                dlg._Rules = rules;
                dlg._PreferedDiameter = preferedDia;
                dlg._PreferedLength = preferedLength;
                dlg._PreferedGrade = preferedGrade;
                // The dialog result is discarded and Execute returns nothing. Closing with OK
                // therefore only ends the test, and none of the edited values are passed back to
                // the caller.
                dlg.ShowDialog(owner);
            }
        }

        /// <summary>
        /// Stays true until FormInitialize has finished restoring and overriding editor values.
        /// Every ValueChanged fired in that time is ignored by DataUpdated. If the rules are null
        /// it never clears, so rules are never applied against a null rule set.
        /// </summary>
        private bool _Setup = true;
        /// <summary>
        /// Field initializers run before this body, so _Setup is already true when
        /// InitializeComponent subscribes DataUpdated to every editor.
        /// </summary>
        public frmTestRulesDlg()
        {
            // Builds the controls, subscribes DataUpdated to each editor's ValueChanged, and hooks
            // up the Shown and FormClosing handlers.
            InitializeComponent();

            // The loading is created here rather than in FormInitialize. The Loading,
            // DesignLoading and ActualLoading members and the snapshots all hand out this one
            // instance, even before the form is shown.
            _Loading = new HoleLoading();

            // Created after InitializeComponent so the manager can reach the form's controls.
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// Shown is raised only the first time a form is displayed, so FormInitialize runs once for
        /// each dialog instance.
        /// </summary>
        private void frmTestRulesDlg_Shown(object sender, EventArgs e)
        {
            // Setup runs on Shown rather than Load, so the editors are fully created before
            // remembered values are written into them.
            FormInitialize(sender, e);
        }

        /// <summary>
        /// Also runs when FormInitialize returned early because the rules were null. In that case
        /// no editor property was registered with the manager first.
        /// </summary>
        private void frmTestRulesDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Persists the remembered form size and editor values, so the next test starts from
            // the last inputs.
            _UIPrefs.Save();
        }

        #region ILoadingRulesHoleData Members

        /// <summary>
        /// Each value getter converts the displayed value back to the external (stored) unit set
        /// before handing it to the rules. Callers therefore always see external units, whatever
        /// the user's display units are.
        /// </summary>
        public double Length
        {
            get
            {
                // Converted as a Length, as FormInitialize converts the preferred length to
                // display units.
                return UnitsMgr.ConvertExternal(Convert.ToDouble(editLength.Value), UnitType.Length);
            }
        }

        /// <summary>
        /// Diameter has its own unit type, so it can be shown in a different unit from lengths.
        /// FormInitialize converts the preferred diameter with the same type.
        /// </summary>
        public double Diameter
        {
            get
            {
                return UnitsMgr.ConvertExternal(Convert.ToDouble(editDiameter.Value), UnitType.Diameter);
            }
        }

        /// <summary>
        /// The editor steps by 5 up to 90 in display units. The value is converted with
        /// UnitType.Angle.
        /// </summary>
        public double Angle
        {
            get
            {
                return UnitsMgr.ConvertExternal(Convert.ToDouble(editAngle.Value), UnitType.Angle);
            }
        }

        /// <summary>
        /// Burden and spacing are converted as lengths. HorizonArea multiplies these converted
        /// values, so its result never comes from the area editor.
        /// </summary>
        public double Burden
        {
            get
            {
                return UnitsMgr.ConvertExternal(Convert.ToDouble(editBurden.Value), UnitType.Length);
            }
        }

        public double Spacing
        {
            get
            {
                return UnitsMgr.ConvertExternal(Convert.ToDouble(editSpacing.Value), UnitType.Length);
            }
        }

        /// <summary>
        /// Comes from its own editor, converted as an Area, and has no link to burden or spacing.
        /// That editor goes up to 1,000,000 in steps of 0.5.
        /// </summary>
        public double HoleArea
        {
            get
            {
                return UnitsMgr.ConvertExternal(Convert.ToDouble(editArea.Value), UnitType.Area);
            }
        }

        /// <summary>
        /// Converted as a Length, as FormInitialize converts the preferred grade to display
        /// units.
        /// </summary>
        public double Grade
        {
            get
            {
                return UnitsMgr.ConvertExternal(Convert.ToDouble(editGrade.Value), UnitType.Length);
            }
        }

        /// <summary>
        /// Returns the same value as Grade. The nullable type comes from the interface, and this
        /// getter never returns null.
        /// </summary>
        public double? DesignGradeRL
        {
            get
            {
                return UnitsMgr.ConvertExternal(Convert.ToDouble(editGrade.Value), UnitType.Length);
            }
        }

        /// <summary>
        /// Never null here. IsWet compares it with a tolerance, and a lifted comparison against a
        /// non-null value always has a result.
        /// </summary>
        public double? AmtWater
        {
            get
            {
                return UnitsMgr.ConvertExternal(Convert.ToDouble(editWater.Value), UnitType.Length);
            }
        }

        /// <summary>
        /// The water inputs are reduced to a single amount. Start, order and conflict are fixed, so
        /// rules that depend on them see a plain case.
        /// </summary>
        public double WaterStart
        {
            get
            {
                return 0.0;
            }
        }

        public int? WaterAfter
        {
            get
            {
                return null;
            }
        }

        public bool WaterConflict
        {
            get { return false; }
        }

        /// <summary>
        /// Tagged HOLE_LENGTH and converted as a length. It is never null here despite the nullable
        /// type.
        /// </summary>
        public double? WetSides
        {
            get
            {
                return UnitsMgr.ConvertExternal(Convert.ToDouble(editWetSides.Value), UnitType.Length);
            }
        }

        /// <summary>
        /// Returning false leaves wetness to IsWet and the water amount alone.
        /// </summary>
        public bool AssumeWet
        {
            get { return false; }
        }

        /// <summary>
        /// Up to 1000 in steps of 0.5 and tagged HOLE_LENGTH. FormInitialize forces it to 0 when
        /// horizons are off.
        /// </summary>
        public double Backfill
        {
            get
            {
                return UnitsMgr.ConvertExternal(Convert.ToDouble(editBackfill.Value), UnitType.Length);
            }
        }

        /// <summary>
        /// The loading factor edit has a range from 0.01 to 100 and shows two decimals. It has no
        /// unit, and the same value is copied into the loading in DataUpdated.
        /// </summary>
        public double LoadingFactor
        {
            get
            {
                return Convert.ToDouble(editLoadingFactor.Value);
            }
        }

        /// <summary>
        /// Row and reverse-row edits accept only whole numbers from 1 to 99. With horizons off,
        /// both are forced to 0.
        /// </summary>
        public int RowNum
        {
            get
            {
                // Convert.ToInt32 on a decimal rounds to the nearest whole number, with halves
                // going to the even number. The editor already accepts only whole numbers.
                return Convert.ToInt32(editRow.Value);
            }
        }

        public int RevRowNum
        {
            get
            {
                return Convert.ToInt32(editRevRow.Value);
            }
        }

        /// <summary>
        /// The editor is 1-based (1 to the maximum hole type) and the property is 0-based. Editor 1
        /// gives 0, and a value of -1 means the editor holds 0 or no value. GetDesignData and IsWet
        /// treat -1 as having no hole type defaults.
        /// </summary>
        public int HoleType
        {
            get
            {
                // Example: when the editor shows 3, the rules see hole type 2 and GetDesignData
                // reads HoleDefaults[2].
                return Convert.ToInt32(editHoleType.Value) - 1;
            }
        }

        /// <summary>
        /// Same 1-based to 0-based shift as HoleType. When horizons are off, the editor is forced
        /// to 1, so this returns 0.
        /// </summary>
        public int MaterialType
        {
            get
            {
                return Convert.ToInt32(editMaterialType.Value) - 1;
            }
        }

        /// <summary>
        /// Never null here, because the Value of this editor is read directly, unlike specific
        /// energy, which tests EditValue first.
        /// </summary>
        public double? Temperature
        {
            get
            {
                return UnitsMgr.ConvertExternal(Convert.ToDouble(editTemperature.Value), UnitType.Temperature);
            }
        }

        /// <summary>
        /// The specific energy edit allows null input. An empty editor gives null, not zero, so
        /// rules can tell "not given" apart from a value.
        /// </summary>
        public double? SpecificEnergy
        {
            get
            {
                // EditValue is tested because it is the property that is null for an empty editor.
                // Only then is Value read and converted.
                return editSpecificEnergy.EditValue != null
                    ? UnitsMgr.ConvertExternal(Convert.ToDouble(editSpecificEnergy.Value), UnitType.RockIndex)
                    : (double?)null;
            }
        }

        /// <summary>
        /// The depth argument is ignored. Every horizon gets burden × spacing, for example 4.5 ×
        /// 5.0 = 22.5.
        /// </summary>
        public double HorizonArea(double d)
        {
            // Without horizons, both burden and spacing are forced to 0, so every horizon then has
            // an area of 0.
            return Burden * Spacing;
        }

        public HoleStateType HoleState
        {
            get
            {
                // Agrees with the IBlastHoleData.DesignMode member, which reports Design.
                return HoleStateType.Designed;
            }
        }

        /// <summary>
        /// The empty rule name and the always-valid flag keep the rule set from reusing an earlier
        /// result, so rules are chosen fresh on each apply.
        /// </summary>
        public string LoadingRuleName
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Null means no per-intercept flags are supplied for the test hole.
        /// </summary>
        public bool[] CosmosIntercepts
        {
            get { return null; }
        }

        public bool LoadingRuleValid
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the depth of layer boundary n (1-based) as the running total of the first n
        /// thickness editors. For example, A=2.0, B=1.5 and C=3.0 give GetIntercept(1)=2.0,
        /// GetIntercept(2)=3.5 and GetIntercept(3)=6.5. Editor A can be as low as -1000, so early
        /// totals may be negative, meaning above the collar.
        /// </summary>
        public double GetIntercept(int intercept)
        {
            // Case n reads n editors. Asking for every boundary from 1 to 24 therefore reads the
            // editors 1 + 2 + … + 24 = 300 times. GetFirstInterceptBelowCollar stops at its first
            // match and reads fewer.
            switch (intercept)
            {
                // Each case adds one more editor than the one before. When editors are added or
                // removed, keep the cases cumulative and in A to X order, or the boundaries will
                // no longer increase down the hole.
                case 1:
                    // The only term that can be negative, because editor A alone has a negative
                    // lower limit.
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length));
                case 2:
                    // Each editor is converted on its own and the converted values are then added,
                    // so every case applies the same per-editor conversion.
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length));
                case 3:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length));
                case 4:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length));
                // Example with display and external units equal: A = -2 and B to E at 1 each give
                // -2 + 4 = 2 for boundary 5.
                case 5:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length));
                case 6:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptF.Value), UnitType.Length));
                case 7:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptF.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptG.Value), UnitType.Length));
                case 8:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptF.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptG.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptH.Value), UnitType.Length));
                case 9:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptF.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptG.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptH.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptI.Value), UnitType.Length));
                case 10:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptF.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptG.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptH.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptI.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptJ.Value), UnitType.Length));
                // Cases 11 and 12 add K and L, the last editors kept in use when only the
                // 12-intercept option is on.
                case 11:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptF.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptG.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptH.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptI.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptJ.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptK.Value), UnitType.Length));
                case 12:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptF.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptG.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptH.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptI.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptJ.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptK.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptL.Value), UnitType.Length));
                // From this case on, the sums include editors that stay visible only with the
                // 24-intercept option.
                case 13:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptF.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptG.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptH.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptI.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptJ.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptK.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptL.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptM.Value), UnitType.Length));
                case 14:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptF.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptG.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptH.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptI.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptJ.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptK.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptL.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptM.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptN.Value), UnitType.Length));
                case 15:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptF.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptG.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptH.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptI.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptJ.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptK.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptL.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptM.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptN.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptO.Value), UnitType.Length));
                case 16:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptF.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptG.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptH.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptI.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptJ.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptK.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptL.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptM.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptN.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptO.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptP.Value), UnitType.Length));
                case 17:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptF.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptG.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptH.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptI.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptJ.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptK.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptL.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptM.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptN.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptO.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptP.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptQ.Value), UnitType.Length));
                case 18:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptF.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptG.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptH.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptI.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptJ.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptK.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptL.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptM.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptN.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptO.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptP.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptQ.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptR.Value), UnitType.Length));
                case 19:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptF.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptG.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptH.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptI.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptJ.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptK.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptL.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptM.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptN.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptO.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptP.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptQ.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptR.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptS.Value), UnitType.Length));
                case 20:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptF.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptG.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptH.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptI.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptJ.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptK.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptL.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptM.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptN.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptO.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptP.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptQ.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptR.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptS.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptT.Value), UnitType.Length));
                case 21:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptF.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptG.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptH.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptI.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptJ.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptK.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptL.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptM.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptN.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptO.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptP.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptQ.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptR.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptS.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptT.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptU.Value), UnitType.Length));
                case 22:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptF.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptG.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptH.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptI.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptJ.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptK.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptL.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptM.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptN.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptO.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptP.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptQ.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptR.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptS.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptT.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptU.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptV.Value), UnitType.Length));
                case 23:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptF.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptG.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptH.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptI.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptJ.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptK.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptL.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptM.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptN.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptO.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptP.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptQ.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptR.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptS.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptT.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptU.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptV.Value), UnitType.Length) +
                         UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptW.Value), UnitType.Length));
                // Case 24 and any other argument, including 0, negative numbers and values above
                // 24, return the sum of all 24 editors. That is the deepest boundary.
                default:
                    return (UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptA.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptB.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptC.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptD.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptE.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptF.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptG.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptH.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptI.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptJ.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptK.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptL.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptM.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptN.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptO.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptP.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptQ.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptR.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptS.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptT.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptU.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptV.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptW.Value), UnitType.Length) +
                        UnitsMgr.ConvertExternal(Convert.ToDouble(editInterceptX.Value), UnitType.Length));
            }
        }

        /// <summary>
        /// A hole with a hole type is wet only when its water exceeds that type's wet-state
        /// tolerance. Without a hole type, any water above zero counts. For example, with a
        /// tolerance of 0.2, water of 0.1 is dry for a typed hole and wet for an untyped one.
        /// </summary>
        public bool IsWet
        {
            get
            {
                // GetDesignData is called only for a typed hole, so the site defaults are not read
                // when the editor gives -1.
                return HoleType >= 0
                    ? AmtWater > GetDesignData().WetStateTolerance
                    : AmtWater > 0.0;
            }
        }

        #endregion ILoadingRulesHoleData Members

        /// <summary>
        /// Returns the 1-based number of the first boundary at or below the collar (running total ≥
        /// 0), or -1 if none is. Boundary depths only grow from A onward when B to X are not
        /// negative, and their minimum value of zero keeps them from being negative.
        /// </summary>
        public int GetFirstInterceptBelowCollar()
        {
            // Example with equal units: A = -3, B = 2.5 and C = 1 give boundaries -3, -0.5 and
            // 0.5, so the loop returns 3.
            for (int i = 0; i < CDDefinitions.MAX_INTERCEPTS; i++)
            {
                // The loop index is 0-based and GetIntercept is 1-based, hence i + 1 in both
                // places.
                if (GetIntercept(i + 1) >= 0) { return (i + 1); }
            }
            // Reached only when all MAX_INTERCEPTS boundaries are negative, for example with A at
            // -1000 and every later editor at 0.
            return -1;
        }

        public bool ProfileAvailable
        {
            get { return false; }
        }

        /// <summary>
        /// No profile is available, which ProfileAvailable also reports. The -1 is returned for any
        /// depth.
        /// </summary>
        public double GetProfile(double depth)
        {
            return -1;
        }

        /// <summary>
        /// With no profile data, the full hole length is used as the deepest profile depth.
        /// </summary>
        public double MaxProfileDepth()
        {
            // Length is already in external units, so this depth is in the same units as the
            // intercepts and grade.
            return Length;
        }

        /// <summary>
        /// Left empty. The label and the chart are updated by DataUpdated after ApplyRules returns.
        /// </summary>
        public void RuleApplied()
        {
        }

        public bool IsDesignMode
        {
            get { return false; }
        }

        /// <summary>
        /// The test hole has no actual charging or loading records, whatever createdBy filter is
        /// given.
        /// </summary>
        public bool HasActualChargingData(string createdBy = null)
        {
            return false;
        }

        public bool HasActualLoadingData(string createdBy = null)
        {
            return false;
        }

        public bool IsPotentialMisfire
        {
            get { return false; }
        }

        /// <summary>
        /// All three snapshot lists wrap the same loading, so design, updated and actual views in
        /// the chart show the same charge. This list holds two identical snapshots.
        /// </summary>
        public IEnumerable<ISnapshot> AvailableLoadings()
        {
            // New arrays and new snapshot objects are made on each call. Each one is built from
            // the current _Loading, with null as its second argument.
            return new[] { new LoadingSnapshot(_Loading, null), new LoadingSnapshot(_Loading, null) };
        }

        public IEnumerable<ISnapshot> AvailableDesignLoadings()
        {
            return new[] { new LoadingSnapshot(_Loading, null) };
        }

        public IEnumerable<ISnapshot> AvailableUpdatedLoadings()
        {
            return new[] { new LoadingSnapshot(_Loading, null) };
        }

        /// <summary>
        /// Sets up the editors once per showing. Remembered values are registered first, and
        /// preferred sizes then override them when they are positive. Fields that feature flags
        /// switch off are hidden and given fixed values. Only at the end is _Setup cleared and the
        /// rules applied once.
        /// </summary>
        private void FormInitialize(object sender, EventArgs e)
        {
            // Tracked before the rules check, so opening the dialog without rules still counts as
            // a view.
            AnalyticsService.Instance.TrackFormView(this);
            // Without rules there is nothing to test. Returning here leaves _Setup true, so later
            // edits never reach ApplyRules.
            if (_Rules == null) { return; }
            // The form size is remembered with the FIXED_SIZE option. The designer also gives the
            // form a fixed dialog border.
            _UIPrefs.RememberForm(UserInterfacePrefsMgr.FIXED_SIZE);

            _UIPrefs.RememberProperty(editLength, "Value");

            // Strata colours come from the site defaults. They are set before the first rules pass
            // draws the chart.
            loadingChart1.StrataColors = BlastContext.Context.SPDefaultValues.HorizonDefinedColours.Colors;
            // Written after the length edit is registered, so a positive preferred length is the
            // last write in this method. The value is converted from external to display units.
            if (_PreferedLength > 0)
            {
                // SpinEdit values are decimals, so the converted double goes through
                // Convert.ToDecimal.
                editLength.Value = Convert.ToDecimal(UnitsMgr.Convert(_PreferedLength, UnitType.Length));
            }
            // Water has no preferred override. Its restored value stays unless the horizons block
            // later forces it to 0.
            _UIPrefs.RememberProperty(editWater, "Value");
            _UIPrefs.RememberProperty(editDiameter, "Value");
            if (_PreferedDiameter > 0)
            {
                // Converted with UnitType.Diameter, the same type that the Diameter getter uses to
                // convert back.
                editDiameter.Value = Convert.ToDecimal(UnitsMgr.Convert(_PreferedDiameter, UnitType.Diameter));
            }
            // None of the editors registered from here on has a preferred override, so each keeps
            // its restored value unless a feature-flag block below forces it.
            _UIPrefs.RememberProperty(editAngle, "Value");
            _UIPrefs.RememberProperty(editBurden, "Value");
            // The profile editors are registered whatever the MWD flag is set to.
            _UIPrefs.RememberProperty(editMaxProfile, "Value");
            _UIPrefs.RememberProperty(editMinProfile, "Value");
            _UIPrefs.RememberProperty(editAvProfile, "Value");
            _UIPrefs.RememberProperty(editSpacing, "Value");
            _UIPrefs.RememberProperty(editGrade, "Value");
            // Written after the grade edit is registered, like the length. A grade of zero or less
            // keeps the remembered value.
            if (_PreferedGrade > 0)
            {
                editGrade.Value = Convert.ToDecimal(UnitsMgr.Convert(_PreferedGrade, UnitType.Length));
            }
            _UIPrefs.RememberProperty(editBackfill, "Value");
            _UIPrefs.RememberProperty(editArea, "Value");
            _UIPrefs.RememberProperty(editWetSides, "Value");
            // All 24 layer editors are registered, including those a feature flag zeroes later. On
            // each opening, the forced zero is then written over the restored value.
            _UIPrefs.RememberProperty(editInterceptA, "Value");
            _UIPrefs.RememberProperty(editInterceptB, "Value");
            _UIPrefs.RememberProperty(editInterceptC, "Value");
            _UIPrefs.RememberProperty(editInterceptD, "Value");
            _UIPrefs.RememberProperty(editInterceptE, "Value");
            _UIPrefs.RememberProperty(editInterceptF, "Value");
            _UIPrefs.RememberProperty(editInterceptG, "Value");
            _UIPrefs.RememberProperty(editInterceptH, "Value");
            _UIPrefs.RememberProperty(editInterceptI, "Value");
            _UIPrefs.RememberProperty(editInterceptJ, "Value");
            _UIPrefs.RememberProperty(editInterceptK, "Value");
            _UIPrefs.RememberProperty(editInterceptL, "Value");
            _UIPrefs.RememberProperty(editInterceptM, "Value");
            _UIPrefs.RememberProperty(editInterceptN, "Value");
            _UIPrefs.RememberProperty(editInterceptO, "Value");
            _UIPrefs.RememberProperty(editInterceptP, "Value");
            _UIPrefs.RememberProperty(editInterceptQ, "Value");
            _UIPrefs.RememberProperty(editInterceptR, "Value");
            _UIPrefs.RememberProperty(editInterceptS, "Value");
            _UIPrefs.RememberProperty(editInterceptT, "Value");
            _UIPrefs.RememberProperty(editInterceptU, "Value");
            _UIPrefs.RememberProperty(editInterceptV, "Value");
            _UIPrefs.RememberProperty(editInterceptW, "Value");
            _UIPrefs.RememberProperty(editInterceptX, "Value");
            // Hole and material type are registered before their maximums are replaced below.
            _UIPrefs.RememberProperty(editHoleType, "Value");
            _UIPrefs.RememberProperty(editMaterialType, "Value");
            _UIPrefs.RememberProperty(editRow, "Value");
            _UIPrefs.RememberProperty(editRevRow, "Value");
            _UIPrefs.RememberProperty(editTemperature, "Value");
            _UIPrefs.RememberProperty(editSpecificEnergy, "Value");
            // The loading factor is the last editor registered. Only the horizons block changes it
            // after this.
            _UIPrefs.RememberProperty(editLoadingFactor, "Value");

            // Applies unit-dependent editor settings, keyed by each editor's Tag (MEASURE,
            // INTERCEPT, HOLE_LENGTH and so on). It runs after the remembered values are
            // registered.
            UIEditControlsMgr.SetUIEditors(this);

            // Chart options come from the site's loading chart preferences. They are applied
            // before the horizons block sets some chart properties, so those later settings are
            // written last.
            loadingChart1.SetOptions(BlastContext.Context.SPDefaultValues.LoadingChartPrefs);

            // Caps the 1-based editors at the configured counts. The designer maximum of 8 is
            // replaced, so HoleType - 1 stays a valid index into the hole defaults.
            editHoleType.Properties.MaxValue = CDDefinitions.MAX_HOLE_TYPES;
            // Material type is capped the same way as hole type, so MaterialType returns at most
            // MAX_MATERIAL_TYPES - 1.
            editMaterialType.Properties.MaxValue = CDDefinitions.MAX_MATERIAL_TYPES;

            // Without horizons, the layer and position inputs are hidden and given neutral values.
            // Grade is 1000 and editor A is 1000 while B to X are 0, so every boundary sits 1000
            // down the hole and the first boundary below the collar is 1. The loading factor is
            // reset to 1.0 and the material type to its first entry.
            if (!SPFeatures.UseHorizons)
            {
                // Area is hidden but not reset, so HoleArea still passes its restored value to the
                // rules.
                editArea.Visible = false;
                editBackfill.Visible = false;
                editBackfill.Value = 0;
                editBurden.Visible = false;
                editBurden.Value = 0;
                editGrade.Visible = false;
                // Grade is set deep, at 1000, so it lies below any hole this dialog can describe,
                // given that the length maximum is also 1000.
                editGrade.Value = 1000;
                editInterceptA.Visible = false;
                // With all later editors at zero, every GetIntercept call returns this 1000.
                editInterceptA.Value = 1000;
                editInterceptB.Visible = false;
                editInterceptB.Value = 0;
                editInterceptC.Visible = false;
                editInterceptC.Value = 0;
                editInterceptD.Visible = false;
                editInterceptD.Value = 0;
                editInterceptE.Visible = false;
                editInterceptE.Value = 0;
                editInterceptF.Visible = false;
                editInterceptF.Value = 0;
                editInterceptG.Visible = false;
                editInterceptG.Value = 0;
                editInterceptH.Visible = false;
                editInterceptH.Value = 0;
                editInterceptI.Visible = false;
                editInterceptI.Value = 0;
                editInterceptJ.Visible = false;
                editInterceptJ.Value = 0;
                editInterceptK.Visible = false;
                editInterceptK.Value = 0;
                editInterceptL.Visible = false;
                editInterceptL.Value = 0;
                editInterceptM.Visible = false;
                editInterceptM.Value = 0;
                editInterceptN.Visible = false;
                editInterceptN.Value = 0;
                editInterceptO.Visible = false;
                editInterceptO.Value = 0;
                editInterceptP.Visible = false;
                editInterceptP.Value = 0;
                editInterceptQ.Visible = false;
                editInterceptQ.Value = 0;
                editInterceptR.Visible = false;
                editInterceptR.Value = 0;
                editInterceptS.Visible = false;
                editInterceptS.Value = 0;
                editInterceptT.Visible = false;
                editInterceptT.Value = 0;
                editInterceptU.Visible = false;
                editInterceptU.Value = 0;
                editInterceptV.Visible = false;
                editInterceptV.Value = 0;
                editInterceptW.Visible = false;
                editInterceptW.Value = 0;
                editInterceptX.Visible = false;
                editInterceptX.Value = 0;
                editLoadingFactor.Visible = false;
                // The M suffix makes the literal a decimal, the type the editor's Value takes.
                // DataUpdated later copies this factor into the loading.
                editLoadingFactor.Value = 1.0M;
                editMaterialType.Visible = false;
                editMaterialType.Value = 1;
                editRevRow.Visible = false;
                editRevRow.Value = 0;
                editRow.Visible = false;
                editRow.Value = 0;
                editSpacing.Visible = false;
                editSpacing.Value = 0;
                editTemperature.Visible = false;
                // Forced to 0 and hidden, so the Temperature property reports the conversion of 0
                // display units.
                editTemperature.Value = 0;
                // Specific energy is set to 0 but stays visible, unlike the other fields in this
                // block. Its designer minimum is 1.
                editSpecificEnergy.Value = 0;
                // With water at 0, IsWet treats an untyped hole as dry, because 0 is not greater
                // than 0.
                editWater.Value = 0;
                editWater.Visible = false;
                editWetSides.Value = 0;
                editWetSides.Visible = false;
                // Labels are hidden one by one by name, not through their editors. A new editor
                // needs its label added to every block that hides it.
                labelControl1.Visible = false;
                labelControl3.Visible = false;
                labelControl4.Visible = false;
                labelControl5.Visible = false;
                labelControl6.Visible = false;
                labelControl7.Visible = false;
                labelControl8.Visible = false;
                labelControl9.Visible = false;
                labelControl11.Visible = false;
                labelControl12.Visible = false;
                labelControl13.Visible = false;
                labelControl14.Visible = false;
                labelControl15.Visible = false;
                labelControl16.Visible = false;
                labelControl17.Visible = false;
                labelControl18.Visible = false;
                labelControl19.Visible = false;
                labelControl22.Visible = false;
                labelControl23.Visible = false;
                labelControl24.Visible = false;
                labelControl25.Visible = false;
                labelControl26.Visible = false;
                labelControl27.Visible = false;
                labelControl28.Visible = false;
                labelControl28.Visible = false;
                labelControl34.Visible = false;
                labelControl35.Visible = false;
                labelControl36.Visible = false;
                labelControl37.Visible = false;
                labelControl38.Visible = false;
                labelControl39.Visible = false;
                labelControl40.Visible = false;
                labelControl41.Visible = false;
                labelControl42.Visible = false;
                labelControl43.Visible = false;
                labelControl44.Visible = false;
                // These chart settings come after SetOptions, so they are the last values written
                // for intercepts, grade and water.
                loadingChart1.InterceptPosition = LoadDiaShowPosition.DontShow;
                loadingChart1.ShowGrade = false;
                loadingChart1.ShowWater = false;
            }

            // With neither the 12 nor the 24 intercept option, only A to F stay in use. G to X are
            // zeroed so the running totals for boundaries 7 to 24 equal boundary 6.
            if (!SPFeatures.Allow12Intercepts && !SPFeatures.Allow24Intercepts)
            {
                // Hiding G onward leaves A to F, so six editors make up every boundary from 6
                // down.
                editInterceptG.Visible = false;
                editInterceptG.Value = 0;
                editInterceptH.Visible = false;
                editInterceptH.Value = 0;
                editInterceptI.Visible = false;
                editInterceptI.Value = 0;
                editInterceptJ.Visible = false;
                editInterceptJ.Value = 0;
                editInterceptK.Visible = false;
                editInterceptK.Value = 0;
                editInterceptL.Visible = false;
                editInterceptL.Value = 0;
                editInterceptM.Visible = false;
                editInterceptM.Value = 0;
                editInterceptN.Visible = false;
                editInterceptN.Value = 0;
                editInterceptO.Visible = false;
                editInterceptO.Value = 0;
                editInterceptP.Visible = false;
                editInterceptP.Value = 0;
                editInterceptQ.Visible = false;
                editInterceptQ.Value = 0;
                editInterceptR.Visible = false;
                editInterceptR.Value = 0;
                editInterceptS.Visible = false;
                editInterceptS.Value = 0;
                editInterceptT.Visible = false;
                editInterceptT.Value = 0;
                editInterceptU.Visible = false;
                editInterceptU.Value = 0;
                editInterceptV.Visible = false;
                editInterceptV.Value = 0;
                editInterceptW.Visible = false;
                editInterceptW.Value = 0;
                editInterceptX.Visible = false;
                editInterceptX.Value = 0;
                labelControl1.Visible = false;
                labelControl22.Visible = false;
                labelControl23.Visible = false;
                labelControl24.Visible = false;
                labelControl27.Visible = false;
                labelControl28.Visible = false;
                labelControl28.Visible = false;
                labelControl34.Visible = false;
                labelControl35.Visible = false;
                labelControl36.Visible = false;
                labelControl37.Visible = false;
                labelControl38.Visible = false;
                labelControl39.Visible = false;
                labelControl40.Visible = false;
                labelControl41.Visible = false;
                labelControl42.Visible = false;
                labelControl43.Visible = false;
                labelControl44.Visible = false;
            }

            // Without the 24 intercept option, M to X are zeroed, so boundaries 13 to 24 all equal
            // boundary 12. This also runs when the block above has already cleared them.
            if (!SPFeatures.Allow24Intercepts)
            {
                editInterceptM.Visible = false;
                editInterceptM.Value = 0;
                editInterceptN.Visible = false;
                editInterceptN.Value = 0;
                editInterceptO.Visible = false;
                editInterceptO.Value = 0;
                editInterceptP.Visible = false;
                editInterceptP.Value = 0;
                editInterceptQ.Visible = false;
                editInterceptQ.Value = 0;
                editInterceptR.Visible = false;
                editInterceptR.Value = 0;
                editInterceptS.Visible = false;
                editInterceptS.Value = 0;
                editInterceptT.Visible = false;
                editInterceptT.Value = 0;
                editInterceptU.Visible = false;
                editInterceptU.Value = 0;
                editInterceptV.Visible = false;
                editInterceptV.Value = 0;
                editInterceptW.Visible = false;
                editInterceptW.Value = 0;
                editInterceptX.Visible = false;
                editInterceptX.Value = 0;
                labelControl34.Visible = false;
                labelControl35.Visible = false;
                labelControl36.Visible = false;
                labelControl37.Visible = false;
                labelControl38.Visible = false;
                labelControl39.Visible = false;
                labelControl40.Visible = false;
                labelControl41.Visible = false;
                labelControl42.Visible = false;
                labelControl43.Visible = false;
                labelControl44.Visible = false;
            }

            // The profile statistics edits are hidden without the MWD feature but keep their
            // values, and GetProfileStats still reads them.
            if (!SPFeatures.UseMWD)
            {
                editMaxProfile.Visible = false;
                editMinProfile.Visible = false;
                editAvProfile.Visible = false;
            }

            // Cleared only after all the forced values are written. Each of those writes raised
            // ValueChanged, and applying the rules dozens of times with half-set inputs is
            // avoided.
            _Setup = false;
            // A single rules pass now reflects the final restored, preferred and forced values.
            DataUpdated(sender, e);
        }

        /// <summary>
        /// All three statistics are converted as Lengths from the profile edits. Each edit ranges
        /// from 0 to 100 in steps of 0.5.
        /// </summary>
        public void GetProfileStats(out double max, out double min, out double average)
        {
            // The three values are not compared with one another, so a minimum above the maximum
            // passes through as entered.
            max = UnitsMgr.ConvertExternal(Convert.ToDouble(editMaxProfile.Value), UnitType.Length);
            min = UnitsMgr.ConvertExternal(Convert.ToDouble(editMinProfile.Value), UnitType.Length);
            average = UnitsMgr.ConvertExternal(Convert.ToDouble(editAvProfile.Value), UnitType.Length);
        }

        /// <summary>
        /// No deck editing happens in this dialog. The loading is only ever rebuilt by DataUpdated.
        /// </summary>
        public void AfterDeckEdit()
        {
        }

        /// <summary>
        /// Product swaps are ignored. Which products appear is left entirely to the rules.
        /// </summary>
        public void SwapProducts(string fromRID, string toRID)
        {
        }

        /// <summary>
        /// Handler shared by every editor's ValueChanged. Each change rebuilds the charge from an
        /// empty hole, so no decks from an earlier rule survive into the new result.
        /// </summary>
        private void DataUpdated(object sender, EventArgs e)
        {
            // Runs on the UI thread for every change, so each spin click leads to one full rules
            // pass, a chart redraw and a label update.
            if (!_Setup)
            {
                // Emptying first matters because ApplyRules fills the existing loading. Without
                // it, the charges from consecutive edits would pile up.
                _Loading.EmptyHole();
                // Geometry and the loading factor are copied in before the rules run, because the
                // rules read them from the loading as well as from this hole.
                _Loading.Length = Length;
                _Loading.Diameter = Diameter;
                _Loading.Grade = Grade;
                // The loading factor has no unit, so it is copied without conversion, unlike the
                // three values above.
                _Loading.LoadingFactor = LoadingFactor;
                // The two boolean outputs are not used here. The dialog only shows the chart and
                // the chosen template name.
                _Rules.ApplyRules(_Loading, this, true, true, out bool dummy1, out bool dummy2);
                // The chart is given the form itself as its IHoleLoading, so it reads the loading,
                // grade, water and intercepts through this form's members.
                loadingChart1.Loading = this;
                // Refresh redraws the chart at once, before the label text below changes.
                loadingChart1.Refresh();
                // The template name on the loading shows which rule the rule set chose for these
                // inputs.
                labRuleName.Text = _Loading.TemplateName;
            }
        }

        public string HoleID
        {
            get { return ""; }
        }

        /// <summary>
        /// Fixed at 0. Hole angle is the only direction value taken from an editor.
        /// </summary>
        public double Bearing
        {
            get { return 0.0; }
        }

        /// <summary>
        /// Fixed collar level for the test hole. The intercepts and grade are depths from the
        /// collar, so this value only shifts any reduced levels that are drawn.
        /// </summary>
        public double CollarRL
        {
            get { return 100.0; }
        }

        /// <summary>
        /// Always reports the full intercept count, even when feature flags hide some editors. The
        /// hidden ones hold zero and repeat the previous boundary.
        /// </summary>
        public int NumIntercepts
        {
            get { return CDDefinitions.MAX_INTERCEPTS; }
        }

        /// <summary>
        /// No profile data exists for a test hole. An empty series with zero limits is returned
        /// under a fixed name.
        /// </summary>
        public void GetProfileData(ProfileDataType aType, out List<XYPoint> series, out double minLimit, out double maxLimit, out string name)
        {
            series = new List<XYPoint>();
            minLimit = 0.0;
            maxLimit = 0.0;
            // A fixed text that does not depend on aType.
            name = "Burden";
        }

        /// <summary>
        /// Hole type -1 gets default design data. For other types the site's defaults are indexed
        /// by the 0-based hole type. A fresh default is returned when the context or design data is
        /// null, or when the entry is null.
        /// </summary>
        public HoleDesignData GetDesignData()
        {
            // The index stays in range because the editor's minimum of 1 and its cap of
            // MAX_HOLE_TYPES keep HoleType between 0 and MAX_HOLE_TYPES - 1, apart from the -1
            // case handled first.
            return HoleType == -1
                ? new HoleDesignData()
                : BlastContext.Context?.SPDesignData?.HoleDefaults[HoleType] ?? new HoleDesignData();
        }

        /// <summary>
        /// The setter replaces the instance that DataUpdated fills and the chart reads, so a
        /// loading assigned from outside is the one refilled on the next edit.
        /// </summary>
        public HoleLoading Loading
        {
            get
            {
                return _Loading; ;
            }
            set
            {
                // DesignLoading and ActualLoading return the same field, so they also return the
                // new instance.
                _Loading = value;
            }
        }

        public HoleLoading DesignLoading
        {
            get
            {
                // Design and actual loading are the same object, and the designer sets ShowActual
                // to false on the chart.
                return _Loading;
            }
        }

        public HoleLoading ActualLoading
        {
            get
            {
                return _Loading;
            }
        }

        DesignModeType IBlastHoleData.DesignMode
        {
            // Explicit interface implementation, reachable only through an IBlastHoleData
            // reference.
            get { return DesignModeType.Design; }
        }

        public double? DesignLength
        {
            // Never null, and the same external-unit value as Length.
            get { return Length; }
        }

        /// <summary>
        /// A single translation view, which shows the form itself.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            // The view number is ignored, because there is only one view.
            Show();
        }

        /// <summary>
        /// Left empty; a test hole has no history.
        /// </summary>
        public void ShowHistory()
        {
        }

        public List<MWDSection> GetMWDSections(string sourceName)
        {
            // Returns null, not an empty list, for any source name.
            return null;
        }

        /// <summary>
        /// Disposes the designer components, which include the loading chart, then the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true, following the standard
            // dispose pattern.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base form is disposed on both the disposing and the finalizer path.
            base.Dispose(disposing);
        }

        /// <summary>
        /// The decimal array constructor takes low, mid, high and flags words. A flags value of
        /// 65536 means one decimal place, so {5,0,0,65536} is 0.5. A value of 131072 means two
        /// places, so {1,0,0,131072} is 0.01. Setting the sign bit makes {1000,0,0,-2147483648}
        /// equal to -1000. Every editor sends ValueChanged to DataUpdated, so any new editor needs
        /// the same wiring to update the chart.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTestRulesDlg));
            groupControl1 = new DevExpress.XtraEditors.GroupControl();
            editSpecificEnergy = new DevExpress.XtraEditors.SpinEdit();
            labelControl32 = new DevExpress.XtraEditors.LabelControl();
            editAvProfile = new DevExpress.XtraEditors.SpinEdit();
            labelControl31 = new DevExpress.XtraEditors.LabelControl();
            editMinProfile = new DevExpress.XtraEditors.SpinEdit();
            labelControl30 = new DevExpress.XtraEditors.LabelControl();
            editMaxProfile = new DevExpress.XtraEditors.SpinEdit();
            labelControl29 = new DevExpress.XtraEditors.LabelControl();
            editInterceptL = new DevExpress.XtraEditors.SpinEdit();
            labelControl28 = new DevExpress.XtraEditors.LabelControl();
            editInterceptK = new DevExpress.XtraEditors.SpinEdit();
            labelControl27 = new DevExpress.XtraEditors.LabelControl();
            editLoadingFactor = new DevExpress.XtraEditors.SpinEdit();
            labelControl26 = new DevExpress.XtraEditors.LabelControl();
            editTemperature = new DevExpress.XtraEditors.SpinEdit();
            labelControl25 = new DevExpress.XtraEditors.LabelControl();
            editInterceptJ = new DevExpress.XtraEditors.SpinEdit();
            labelControl24 = new DevExpress.XtraEditors.LabelControl();
            editInterceptI = new DevExpress.XtraEditors.SpinEdit();
            labelControl23 = new DevExpress.XtraEditors.LabelControl();
            editInterceptH = new DevExpress.XtraEditors.SpinEdit();
            labelControl22 = new DevExpress.XtraEditors.LabelControl();
            editInterceptG = new DevExpress.XtraEditors.SpinEdit();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            editDiameter = new DevExpress.XtraEditors.SpinEdit();
            labelControl21 = new DevExpress.XtraEditors.LabelControl();
            editLength = new DevExpress.XtraEditors.SpinEdit();
            labelControl20 = new DevExpress.XtraEditors.LabelControl();
            editInterceptF = new DevExpress.XtraEditors.SpinEdit();
            labelControl19 = new DevExpress.XtraEditors.LabelControl();
            editInterceptE = new DevExpress.XtraEditors.SpinEdit();
            labelControl18 = new DevExpress.XtraEditors.LabelControl();
            editInterceptD = new DevExpress.XtraEditors.SpinEdit();
            labelControl17 = new DevExpress.XtraEditors.LabelControl();
            editInterceptC = new DevExpress.XtraEditors.SpinEdit();
            labelControl16 = new DevExpress.XtraEditors.LabelControl();
            editInterceptB = new DevExpress.XtraEditors.SpinEdit();
            labelControl15 = new DevExpress.XtraEditors.LabelControl();
            editInterceptA = new DevExpress.XtraEditors.SpinEdit();
            labelControl14 = new DevExpress.XtraEditors.LabelControl();
            editGrade = new DevExpress.XtraEditors.SpinEdit();
            labelControl13 = new DevExpress.XtraEditors.LabelControl();
            editRevRow = new DevExpress.XtraEditors.SpinEdit();
            labelControl12 = new DevExpress.XtraEditors.LabelControl();
            editRow = new DevExpress.XtraEditors.SpinEdit();
            labelControl11 = new DevExpress.XtraEditors.LabelControl();
            editHoleType = new DevExpress.XtraEditors.SpinEdit();
            labelControl10 = new DevExpress.XtraEditors.LabelControl();
            editMaterialType = new DevExpress.XtraEditors.SpinEdit();
            labelControl9 = new DevExpress.XtraEditors.LabelControl();
            editWetSides = new DevExpress.XtraEditors.SpinEdit();
            labelControl8 = new DevExpress.XtraEditors.LabelControl();
            editWater = new DevExpress.XtraEditors.SpinEdit();
            labelControl7 = new DevExpress.XtraEditors.LabelControl();
            editArea = new DevExpress.XtraEditors.SpinEdit();
            labelControl6 = new DevExpress.XtraEditors.LabelControl();
            editBackfill = new DevExpress.XtraEditors.SpinEdit();
            labelControl5 = new DevExpress.XtraEditors.LabelControl();
            editSpacing = new DevExpress.XtraEditors.SpinEdit();
            labelControl4 = new DevExpress.XtraEditors.LabelControl();
            editBurden = new DevExpress.XtraEditors.SpinEdit();
            labelControl3 = new DevExpress.XtraEditors.LabelControl();
            editAngle = new DevExpress.XtraEditors.SpinEdit();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            btnOK = new DevExpress.XtraEditors.SimpleButton();
            labRuleName = new DevExpress.XtraEditors.LabelControl();
            loadingChart1 = new LoadingChart(components);
            editInterceptW = new DevExpress.XtraEditors.SpinEdit();
            labelControl33 = new DevExpress.XtraEditors.LabelControl();
            editInterceptV = new DevExpress.XtraEditors.SpinEdit();
            labelControl34 = new DevExpress.XtraEditors.LabelControl();
            editInterceptU = new DevExpress.XtraEditors.SpinEdit();
            labelControl35 = new DevExpress.XtraEditors.LabelControl();
            editInterceptT = new DevExpress.XtraEditors.SpinEdit();
            labelControl36 = new DevExpress.XtraEditors.LabelControl();
            editInterceptS = new DevExpress.XtraEditors.SpinEdit();
            labelControl37 = new DevExpress.XtraEditors.LabelControl();
            editInterceptR = new DevExpress.XtraEditors.SpinEdit();
            labelControl38 = new DevExpress.XtraEditors.LabelControl();
            editInterceptQ = new DevExpress.XtraEditors.SpinEdit();
            labelControl39 = new DevExpress.XtraEditors.LabelControl();
            editInterceptP = new DevExpress.XtraEditors.SpinEdit();
            labelControl40 = new DevExpress.XtraEditors.LabelControl();
            editInterceptO = new DevExpress.XtraEditors.SpinEdit();
            labelControl41 = new DevExpress.XtraEditors.LabelControl();
            editInterceptN = new DevExpress.XtraEditors.SpinEdit();
            labelControl42 = new DevExpress.XtraEditors.LabelControl();
            editInterceptM = new DevExpress.XtraEditors.SpinEdit();
            labelControl43 = new DevExpress.XtraEditors.LabelControl();
            editInterceptX = new DevExpress.XtraEditors.SpinEdit();
            labelControl44 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(groupControl1)).BeginInit();
            groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(editSpecificEnergy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editAvProfile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editMinProfile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editMaxProfile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptK.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editLoadingFactor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editTemperature.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptJ.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptI.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptH.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptG.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editDiameter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptF.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptD.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptC.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptB.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptA.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editGrade.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editRevRow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editRow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editHoleType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editMaterialType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editWetSides.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editWater.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editArea.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editBackfill.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editSpacing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editBurden.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editAngle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptW.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptV.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptU.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptT.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptS.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptR.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptQ.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptP.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptO.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptN.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptM.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptX.Properties)).BeginInit();
            SuspendLayout();
            // 
            // groupControl1
            // 
            groupControl1.Controls.Add(editInterceptX);
            groupControl1.Controls.Add(labelControl44);
            groupControl1.Controls.Add(editSpecificEnergy);
            groupControl1.Controls.Add(labelControl32);
            groupControl1.Controls.Add(editAvProfile);
            groupControl1.Controls.Add(labelControl31);
            groupControl1.Controls.Add(editMinProfile);
            groupControl1.Controls.Add(labelControl30);
            groupControl1.Controls.Add(editMaxProfile);
            groupControl1.Controls.Add(labelControl29);
            groupControl1.Controls.Add(editInterceptK);
            groupControl1.Controls.Add(labelControl27);
            groupControl1.Controls.Add(editLoadingFactor);
            groupControl1.Controls.Add(labelControl26);
            groupControl1.Controls.Add(editTemperature);
            groupControl1.Controls.Add(labelControl25);
            groupControl1.Controls.Add(editInterceptJ);
            groupControl1.Controls.Add(labelControl24);
            groupControl1.Controls.Add(editInterceptI);
            groupControl1.Controls.Add(labelControl23);
            groupControl1.Controls.Add(editInterceptH);
            groupControl1.Controls.Add(labelControl22);
            groupControl1.Controls.Add(editInterceptG);
            groupControl1.Controls.Add(labelControl1);
            groupControl1.Controls.Add(editDiameter);
            groupControl1.Controls.Add(labelControl21);
            groupControl1.Controls.Add(editLength);
            groupControl1.Controls.Add(labelControl20);
            groupControl1.Controls.Add(editInterceptF);
            groupControl1.Controls.Add(labelControl19);
            groupControl1.Controls.Add(editInterceptE);
            groupControl1.Controls.Add(labelControl18);
            groupControl1.Controls.Add(editInterceptD);
            groupControl1.Controls.Add(labelControl17);
            groupControl1.Controls.Add(editInterceptC);
            groupControl1.Controls.Add(labelControl16);
            groupControl1.Controls.Add(editInterceptB);
            groupControl1.Controls.Add(labelControl15);
            groupControl1.Controls.Add(editInterceptA);
            groupControl1.Controls.Add(labelControl14);
            groupControl1.Controls.Add(editGrade);
            groupControl1.Controls.Add(labelControl13);
            groupControl1.Controls.Add(editRevRow);
            groupControl1.Controls.Add(labelControl12);
            groupControl1.Controls.Add(editRow);
            groupControl1.Controls.Add(labelControl11);
            groupControl1.Controls.Add(editHoleType);
            groupControl1.Controls.Add(labelControl10);
            groupControl1.Controls.Add(editMaterialType);
            groupControl1.Controls.Add(labelControl9);
            groupControl1.Controls.Add(editWetSides);
            groupControl1.Controls.Add(labelControl8);
            groupControl1.Controls.Add(editWater);
            groupControl1.Controls.Add(labelControl7);
            groupControl1.Controls.Add(editArea);
            groupControl1.Controls.Add(labelControl6);
            groupControl1.Controls.Add(editBackfill);
            groupControl1.Controls.Add(labelControl5);
            groupControl1.Controls.Add(editSpacing);
            groupControl1.Controls.Add(labelControl4);
            groupControl1.Controls.Add(editBurden);
            groupControl1.Controls.Add(labelControl3);
            groupControl1.Controls.Add(editAngle);
            groupControl1.Controls.Add(labelControl2);
            groupControl1.Controls.Add(editInterceptW);
            groupControl1.Controls.Add(labelControl33);
            groupControl1.Controls.Add(editInterceptV);
            groupControl1.Controls.Add(labelControl34);
            groupControl1.Controls.Add(editInterceptU);
            groupControl1.Controls.Add(labelControl35);
            groupControl1.Controls.Add(editInterceptT);
            groupControl1.Controls.Add(labelControl36);
            groupControl1.Controls.Add(editInterceptS);
            groupControl1.Controls.Add(labelControl37);
            groupControl1.Controls.Add(editInterceptR);
            groupControl1.Controls.Add(labelControl38);
            groupControl1.Controls.Add(editInterceptQ);
            groupControl1.Controls.Add(labelControl39);
            groupControl1.Controls.Add(editInterceptP);
            groupControl1.Controls.Add(labelControl40);
            groupControl1.Controls.Add(editInterceptO);
            groupControl1.Controls.Add(labelControl41);
            groupControl1.Controls.Add(editInterceptN);
            groupControl1.Controls.Add(labelControl42);
            groupControl1.Controls.Add(editInterceptM);
            groupControl1.Controls.Add(labelControl43);
            groupControl1.Controls.Add(editInterceptL);
            groupControl1.Controls.Add(labelControl28);
            resources.ApplyResources(groupControl1, "groupControl1");
            groupControl1.Name = "groupControl1";
            groupControl1.ShowCaption = false;
            // 
            // editSpecificEnergy
            // 
            resources.ApplyResources(editSpecificEnergy, "editSpecificEnergy");
            editSpecificEnergy.Name = "editSpecificEnergy";
            editSpecificEnergy.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            editSpecificEnergy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editSpecificEnergy.Properties.IsFloatValue = false;
            editSpecificEnergy.Properties.Mask.EditMask = resources.GetString("editSpecificEnergy.Properties.Mask.EditMask");
            editSpecificEnergy.Properties.MaxValue = new decimal(new int[] { 8, 0, 0, 0 });
            editSpecificEnergy.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            editSpecificEnergy.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editSpecificEnergy.Tag = "ROCK_INDEX";
            // 
            // labelControl32
            // 
            resources.ApplyResources(labelControl32, "labelControl32");
            labelControl32.Name = "labelControl32";
            // 
            // editAvProfile
            // 
            resources.ApplyResources(editAvProfile, "editAvProfile");
            editAvProfile.Name = "editAvProfile";
            editAvProfile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editAvProfile.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editAvProfile.Properties.MaxValue = new decimal(new int[] { 100, 0, 0, 0 });
            editAvProfile.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editAvProfile.Tag = "MEASURE";
            // 
            // labelControl31
            // 
            resources.ApplyResources(labelControl31, "labelControl31");
            labelControl31.Name = "labelControl31";
            // 
            // editMinProfile
            // 
            resources.ApplyResources(editMinProfile, "editMinProfile");
            editMinProfile.Name = "editMinProfile";
            editMinProfile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editMinProfile.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editMinProfile.Properties.MaxValue = new decimal(new int[] { 100, 0, 0, 0 });
            editMinProfile.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editMinProfile.Tag = "MEASURE";
            // 
            // labelControl30
            // 
            resources.ApplyResources(labelControl30, "labelControl30");
            labelControl30.Name = "labelControl30";
            // 
            // editMaxProfile
            // 
            resources.ApplyResources(editMaxProfile, "editMaxProfile");
            editMaxProfile.Name = "editMaxProfile";
            editMaxProfile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editMaxProfile.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editMaxProfile.Properties.MaxValue = new decimal(new int[] { 100, 0, 0, 0 });
            editMaxProfile.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editMaxProfile.Tag = "MEASURE";
            // 
            // labelControl29
            // 
            resources.ApplyResources(labelControl29, "labelControl29");
            labelControl29.Name = "labelControl29";
            // 
            // editInterceptL
            // 
            resources.ApplyResources(editInterceptL, "editInterceptL");
            editInterceptL.Name = "editInterceptL";
            editInterceptL.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptL.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptL.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptL.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptL.Tag = "MEASURE";
            // 
            // labelControl28
            // 
            resources.ApplyResources(labelControl28, "labelControl28");
            labelControl28.Name = "labelControl28";
            // 
            // editInterceptK
            // 
            resources.ApplyResources(editInterceptK, "editInterceptK");
            editInterceptK.Name = "editInterceptK";
            editInterceptK.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptK.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptK.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptK.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptK.Tag = "MEASURE";
            // 
            // labelControl27
            // 
            resources.ApplyResources(labelControl27, "labelControl27");
            labelControl27.Name = "labelControl27";
            // 
            // editLoadingFactor
            // 
            resources.ApplyResources(editLoadingFactor, "editLoadingFactor");
            editLoadingFactor.Name = "editLoadingFactor";
            editLoadingFactor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editLoadingFactor.Properties.DisplayFormat.FormatString = "F2";
            editLoadingFactor.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            editLoadingFactor.Properties.EditFormat.FormatString = "F2";
            editLoadingFactor.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            editLoadingFactor.Properties.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            editLoadingFactor.Properties.MaxValue = new decimal(new int[] { 100, 0, 0, 0 });
            editLoadingFactor.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 131072 });
            editLoadingFactor.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editLoadingFactor.Tag = "LOADING_FACTOR";
            // 
            // labelControl26
            // 
            resources.ApplyResources(labelControl26, "labelControl26");
            labelControl26.Name = "labelControl26";
            // 
            // editTemperature
            // 
            resources.ApplyResources(editTemperature, "editTemperature");
            editTemperature.Name = "editTemperature";
            editTemperature.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editTemperature.Properties.IsFloatValue = false;
            editTemperature.Properties.Mask.EditMask = resources.GetString("editTemperature.Properties.Mask.EditMask");
            editTemperature.Properties.MaxValue = new decimal(new int[] { 8, 0, 0, 0 });
            editTemperature.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            editTemperature.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editTemperature.Tag = "TEMPERATURE";
            // 
            // labelControl25
            // 
            resources.ApplyResources(labelControl25, "labelControl25");
            labelControl25.Name = "labelControl25";
            // 
            // editInterceptJ
            // 
            resources.ApplyResources(editInterceptJ, "editInterceptJ");
            editInterceptJ.Name = "editInterceptJ";
            editInterceptJ.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptJ.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptJ.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptJ.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptJ.Tag = "MEASURE";
            // 
            // labelControl24
            // 
            resources.ApplyResources(labelControl24, "labelControl24");
            labelControl24.Name = "labelControl24";
            // 
            // editInterceptI
            // 
            resources.ApplyResources(editInterceptI, "editInterceptI");
            editInterceptI.Name = "editInterceptI";
            editInterceptI.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptI.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptI.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptI.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptI.Tag = "MEASURE";
            // 
            // labelControl23
            // 
            resources.ApplyResources(labelControl23, "labelControl23");
            labelControl23.Name = "labelControl23";
            // 
            // editInterceptH
            // 
            resources.ApplyResources(editInterceptH, "editInterceptH");
            editInterceptH.Name = "editInterceptH";
            editInterceptH.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptH.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptH.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptH.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptH.Tag = "MEASURE";
            // 
            // labelControl22
            // 
            resources.ApplyResources(labelControl22, "labelControl22");
            labelControl22.Name = "labelControl22";
            // 
            // editInterceptG
            // 
            resources.ApplyResources(editInterceptG, "editInterceptG");
            editInterceptG.Name = "editInterceptG";
            editInterceptG.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptG.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptG.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptG.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptG.Tag = "MEASURE";
            // 
            // labelControl1
            // 
            resources.ApplyResources(labelControl1, "labelControl1");
            labelControl1.Name = "labelControl1";
            // 
            // editDiameter
            // 
            resources.ApplyResources(editDiameter, "editDiameter");
            editDiameter.Name = "editDiameter";
            editDiameter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editDiameter.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editDiameter.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editDiameter.Tag = "DIAMETER";
            // 
            // labelControl21
            // 
            resources.ApplyResources(labelControl21, "labelControl21");
            labelControl21.Name = "labelControl21";
            // 
            // editLength
            // 
            resources.ApplyResources(editLength, "editLength");
            editLength.Name = "editLength";
            editLength.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editLength.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editLength.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editLength.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editLength.Tag = "HOLE_LENGTH";
            // 
            // labelControl20
            // 
            resources.ApplyResources(labelControl20, "labelControl20");
            labelControl20.Name = "labelControl20";
            // 
            // editInterceptF
            // 
            resources.ApplyResources(editInterceptF, "editInterceptF");
            editInterceptF.Name = "editInterceptF";
            editInterceptF.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptF.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptF.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptF.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptF.Tag = "MEASURE";
            // 
            // labelControl19
            // 
            resources.ApplyResources(labelControl19, "labelControl19");
            labelControl19.Name = "labelControl19";
            // 
            // editInterceptE
            // 
            resources.ApplyResources(editInterceptE, "editInterceptE");
            editInterceptE.Name = "editInterceptE";
            editInterceptE.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptE.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptE.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptE.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptE.Tag = "MEASURE";
            // 
            // labelControl18
            // 
            resources.ApplyResources(labelControl18, "labelControl18");
            labelControl18.Name = "labelControl18";
            // 
            // editInterceptD
            // 
            resources.ApplyResources(editInterceptD, "editInterceptD");
            editInterceptD.Name = "editInterceptD";
            editInterceptD.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptD.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptD.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptD.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptD.Tag = "MEASURE";
            // 
            // labelControl17
            // 
            resources.ApplyResources(labelControl17, "labelControl17");
            labelControl17.Name = "labelControl17";
            // 
            // editInterceptC
            // 
            resources.ApplyResources(editInterceptC, "editInterceptC");
            editInterceptC.Name = "editInterceptC";
            editInterceptC.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptC.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptC.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptC.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptC.Tag = "MEASURE";
            // 
            // labelControl16
            // 
            resources.ApplyResources(labelControl16, "labelControl16");
            labelControl16.Name = "labelControl16";
            // 
            // editInterceptB
            // 
            resources.ApplyResources(editInterceptB, "editInterceptB");
            editInterceptB.Name = "editInterceptB";
            editInterceptB.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptB.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptB.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptB.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptB.Tag = "MEASURE";
            // 
            // labelControl15
            // 
            resources.ApplyResources(labelControl15, "labelControl15");
            labelControl15.Name = "labelControl15";
            // 
            // editInterceptA
            // 
            resources.ApplyResources(editInterceptA, "editInterceptA");
            editInterceptA.Name = "editInterceptA";
            editInterceptA.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptA.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptA.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptA.Properties.MinValue = new decimal(new int[] { 1000, 0, 0, -2147483648 });
            editInterceptA.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptA.Tag = "INTERCEPT";
            // 
            // labelControl14
            // 
            resources.ApplyResources(labelControl14, "labelControl14");
            labelControl14.Name = "labelControl14";
            // 
            // editGrade
            // 
            resources.ApplyResources(editGrade, "editGrade");
            editGrade.Name = "editGrade";
            editGrade.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editGrade.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editGrade.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editGrade.Tag = "INTERCEPT";
            // 
            // labelControl13
            // 
            resources.ApplyResources(labelControl13, "labelControl13");
            labelControl13.Name = "labelControl13";
            // 
            // editRevRow
            // 
            resources.ApplyResources(editRevRow, "editRevRow");
            editRevRow.Name = "editRevRow";
            editRevRow.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editRevRow.Properties.IsFloatValue = false;
            editRevRow.Properties.Mask.EditMask = resources.GetString("editRevRow.Properties.Mask.EditMask");
            editRevRow.Properties.MaxValue = new decimal(new int[] { 99, 0, 0, 0 });
            editRevRow.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            editRevRow.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editRevRow.Tag = "NUMBER";
            // 
            // labelControl12
            // 
            resources.ApplyResources(labelControl12, "labelControl12");
            labelControl12.Name = "labelControl12";
            // 
            // editRow
            // 
            resources.ApplyResources(editRow, "editRow");
            editRow.Name = "editRow";
            editRow.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editRow.Properties.IsFloatValue = false;
            editRow.Properties.Mask.EditMask = resources.GetString("editRow.Properties.Mask.EditMask");
            editRow.Properties.MaxValue = new decimal(new int[] { 99, 0, 0, 0 });
            editRow.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            editRow.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editRow.Tag = "NUMBER";
            // 
            // labelControl11
            // 
            resources.ApplyResources(labelControl11, "labelControl11");
            labelControl11.Name = "labelControl11";
            // 
            // editHoleType
            // 
            resources.ApplyResources(editHoleType, "editHoleType");
            editHoleType.Name = "editHoleType";
            editHoleType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editHoleType.Properties.IsFloatValue = false;
            editHoleType.Properties.Mask.EditMask = resources.GetString("editHoleType.Properties.Mask.EditMask");
            editHoleType.Properties.MaxValue = new decimal(new int[] { 8, 0, 0, 0 });
            editHoleType.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            editHoleType.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editHoleType.Tag = "HOLE_TYPE_NUM";
            // 
            // labelControl10
            // 
            resources.ApplyResources(labelControl10, "labelControl10");
            labelControl10.Name = "labelControl10";
            // 
            // editMaterialType
            // 
            resources.ApplyResources(editMaterialType, "editMaterialType");
            editMaterialType.Name = "editMaterialType";
            editMaterialType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editMaterialType.Properties.IsFloatValue = false;
            editMaterialType.Properties.Mask.EditMask = resources.GetString("editMaterialType.Properties.Mask.EditMask");
            editMaterialType.Properties.MaxValue = new decimal(new int[] { 8, 0, 0, 0 });
            editMaterialType.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            editMaterialType.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editMaterialType.Tag = "MAT_TYPE_NUM";
            // 
            // labelControl9
            // 
            resources.ApplyResources(labelControl9, "labelControl9");
            labelControl9.Name = "labelControl9";
            // 
            // editWetSides
            // 
            resources.ApplyResources(editWetSides, "editWetSides");
            editWetSides.Name = "editWetSides";
            editWetSides.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editWetSides.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editWetSides.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editWetSides.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editWetSides.Tag = "HOLE_LENGTH";
            // 
            // labelControl8
            // 
            resources.ApplyResources(labelControl8, "labelControl8");
            labelControl8.Name = "labelControl8";
            // 
            // editWater
            // 
            resources.ApplyResources(editWater, "editWater");
            editWater.Name = "editWater";
            editWater.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editWater.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editWater.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editWater.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editWater.Tag = "HOLE_LENGTH";
            // 
            // labelControl7
            // 
            resources.ApplyResources(labelControl7, "labelControl7");
            labelControl7.Name = "labelControl7";
            // 
            // editArea
            // 
            resources.ApplyResources(editArea, "editArea");
            editArea.Name = "editArea";
            editArea.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editArea.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editArea.Properties.MaxValue = new decimal(new int[] { 1000000, 0, 0, 0 });
            editArea.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editArea.Tag = "MEASURE";
            // 
            // labelControl6
            // 
            resources.ApplyResources(labelControl6, "labelControl6");
            labelControl6.Name = "labelControl6";
            // 
            // editBackfill
            // 
            resources.ApplyResources(editBackfill, "editBackfill");
            editBackfill.Name = "editBackfill";
            editBackfill.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editBackfill.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editBackfill.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editBackfill.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editBackfill.Tag = "HOLE_LENGTH";
            // 
            // labelControl5
            // 
            resources.ApplyResources(labelControl5, "labelControl5");
            labelControl5.Name = "labelControl5";
            // 
            // editSpacing
            // 
            resources.ApplyResources(editSpacing, "editSpacing");
            editSpacing.Name = "editSpacing";
            editSpacing.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editSpacing.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editSpacing.Properties.MaxValue = new decimal(new int[] { 100, 0, 0, 0 });
            editSpacing.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editSpacing.Tag = "MEASURE";
            // 
            // labelControl4
            // 
            resources.ApplyResources(labelControl4, "labelControl4");
            labelControl4.Name = "labelControl4";
            // 
            // editBurden
            // 
            resources.ApplyResources(editBurden, "editBurden");
            editBurden.Name = "editBurden";
            editBurden.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editBurden.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editBurden.Properties.MaxValue = new decimal(new int[] { 100, 0, 0, 0 });
            editBurden.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editBurden.Tag = "MEASURE";
            // 
            // labelControl3
            // 
            resources.ApplyResources(labelControl3, "labelControl3");
            labelControl3.Name = "labelControl3";
            // 
            // editAngle
            // 
            resources.ApplyResources(editAngle, "editAngle");
            editAngle.Name = "editAngle";
            editAngle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editAngle.Properties.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            editAngle.Properties.MaxValue = new decimal(new int[] { 90, 0, 0, 0 });
            editAngle.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editAngle.Tag = "HOLE_ANGLE";
            // 
            // labelControl2
            // 
            resources.ApplyResources(labelControl2, "labelControl2");
            labelControl2.Name = "labelControl2";
            // 
            // btnOK
            // 
            btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(btnOK, "btnOK");
            btnOK.Name = "btnOK";
            // 
            // labRuleName
            // 
            resources.ApplyResources(labRuleName, "labRuleName");
            labRuleName.Name = "labRuleName";
            // 
            // loadingChart1
            // 
            loadingChart1.DepthPosition = LoadDiaShowPosition.ShowOnLeft;
            loadingChart1.DrawCollar = true;
            loadingChart1.DrawToe = true;
            loadingChart1.ExplDataPosition = LoadDiaShowPosition.ShowOnRight;
            loadingChart1.ExternalLength = 0D;
            loadingChart1.HoleID = null;
            loadingChart1.InterceptPosition = LoadDiaShowPosition.ShowOnLeft;
            loadingChart1.ISDataPosition = LoadDiaShowPosition.ShowOnLeft;
            loadingChart1.Loading = null;
            resources.ApplyResources(loadingChart1, "loadingChart1");
            loadingChart1.Name = "loadingChart1";
            loadingChart1.Printing = false;
            loadingChart1.Reporting = false;
            loadingChart1.RLPosition = LoadDiaShowPosition.DontShow;
            loadingChart1.SelectedHorizon = 0;
            loadingChart1.ShowActual = false;
            loadingChart1.ShowDiameter = true;
            loadingChart1.ShowExpl = true;
            loadingChart1.ShowGrade = true;
            loadingChart1.ShowHoleID = true;
            loadingChart1.ShowInferredValues = false;
            loadingChart1.ShowIS = true;
            loadingChart1.ShowPF = true;
            loadingChart1.ShowWater = true;
            loadingChart1.WaterAmt = 0D;
            // 
            // editInterceptW
            // 
            resources.ApplyResources(editInterceptW, "editInterceptW");
            editInterceptW.Name = "editInterceptW";
            editInterceptW.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptW.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptW.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptW.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptW.Tag = "MEASURE";
            // 
            // labelControl33
            // 
            resources.ApplyResources(labelControl33, "labelControl33");
            labelControl33.Name = "labelControl33";
            // 
            // editInterceptV
            // 
            resources.ApplyResources(editInterceptV, "editInterceptV");
            editInterceptV.Name = "editInterceptV";
            editInterceptV.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptV.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptV.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptV.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptV.Tag = "MEASURE";
            // 
            // labelControl34
            // 
            resources.ApplyResources(labelControl34, "labelControl34");
            labelControl34.Name = "labelControl34";
            // 
            // editInterceptU
            // 
            resources.ApplyResources(editInterceptU, "editInterceptU");
            editInterceptU.Name = "editInterceptU";
            editInterceptU.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptU.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptU.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptU.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptU.Tag = "MEASURE";
            // 
            // labelControl35
            // 
            resources.ApplyResources(labelControl35, "labelControl35");
            labelControl35.Name = "labelControl35";
            // 
            // editInterceptT
            // 
            resources.ApplyResources(editInterceptT, "editInterceptT");
            editInterceptT.Name = "editInterceptT";
            editInterceptT.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptT.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptT.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptT.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptT.Tag = "MEASURE";
            // 
            // labelControl36
            // 
            resources.ApplyResources(labelControl36, "labelControl36");
            labelControl36.Name = "labelControl36";
            // 
            // editInterceptS
            // 
            resources.ApplyResources(editInterceptS, "editInterceptS");
            editInterceptS.Name = "editInterceptS";
            editInterceptS.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptS.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptS.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptS.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptS.Tag = "MEASURE";
            // 
            // labelControl37
            // 
            resources.ApplyResources(labelControl37, "labelControl37");
            labelControl37.Name = "labelControl37";
            // 
            // editInterceptR
            // 
            resources.ApplyResources(editInterceptR, "editInterceptR");
            editInterceptR.Name = "editInterceptR";
            editInterceptR.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptR.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptR.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptR.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptR.Tag = "MEASURE";
            // 
            // labelControl38
            // 
            resources.ApplyResources(labelControl38, "labelControl38");
            labelControl38.Name = "labelControl38";
            // 
            // editInterceptQ
            // 
            resources.ApplyResources(editInterceptQ, "editInterceptQ");
            editInterceptQ.Name = "editInterceptQ";
            editInterceptQ.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptQ.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptQ.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptQ.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptQ.Tag = "MEASURE";
            // 
            // labelControl39
            // 
            resources.ApplyResources(labelControl39, "labelControl39");
            labelControl39.Name = "labelControl39";
            // 
            // editInterceptP
            // 
            resources.ApplyResources(editInterceptP, "editInterceptP");
            editInterceptP.Name = "editInterceptP";
            editInterceptP.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptP.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptP.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptP.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptP.Tag = "MEASURE";
            // 
            // labelControl40
            // 
            resources.ApplyResources(labelControl40, "labelControl40");
            labelControl40.Name = "labelControl40";
            // 
            // editInterceptO
            // 
            resources.ApplyResources(editInterceptO, "editInterceptO");
            editInterceptO.Name = "editInterceptO";
            editInterceptO.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptO.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptO.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptO.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptO.Tag = "MEASURE";
            // 
            // labelControl41
            // 
            resources.ApplyResources(labelControl41, "labelControl41");
            labelControl41.Name = "labelControl41";
            // 
            // editInterceptN
            // 
            resources.ApplyResources(editInterceptN, "editInterceptN");
            editInterceptN.Name = "editInterceptN";
            editInterceptN.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptN.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptN.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptN.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptN.Tag = "MEASURE";
            // 
            // labelControl42
            // 
            resources.ApplyResources(labelControl42, "labelControl42");
            labelControl42.Name = "labelControl42";
            // 
            // editInterceptM
            // 
            resources.ApplyResources(editInterceptM, "editInterceptM");
            editInterceptM.Name = "editInterceptM";
            editInterceptM.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptM.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptM.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptM.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptM.Tag = "MEASURE";
            // 
            // labelControl43
            // 
            resources.ApplyResources(labelControl43, "labelControl43");
            labelControl43.Name = "labelControl43";
            // 
            // editInterceptX
            // 
            resources.ApplyResources(editInterceptX, "editInterceptX");
            editInterceptX.Name = "editInterceptX";
            editInterceptX.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            editInterceptX.Properties.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            editInterceptX.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
            editInterceptX.Properties.ValueChanged += new System.EventHandler(DataUpdated);
            editInterceptX.Tag = "MEASURE";
            // 
            // labelControl44
            // 
            resources.ApplyResources(labelControl44, "labelControl44");
            labelControl44.Name = "labelControl44";
            // 
            // frmTestRulesDlg
            // 
            AcceptButton = btnOK;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ControlBox = false;
            Controls.Add(labRuleName);
            Controls.Add(btnOK);
            Controls.Add(loadingChart1);
            Controls.Add(groupControl1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            IconOptions.ShowIcon = false;
            Name = "frmTestRulesDlg";
            ShowInTaskbar = false;
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(frmTestRulesDlg_FormClosing);
            Shown += new System.EventHandler(frmTestRulesDlg_Shown);
            ((System.ComponentModel.ISupportInitialize)(groupControl1)).EndInit();
            groupControl1.ResumeLayout(false);
            groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(editSpecificEnergy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editAvProfile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editMinProfile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editMaxProfile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptK.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editLoadingFactor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editTemperature.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptJ.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptI.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptH.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptG.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editDiameter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptF.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptD.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptB.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptA.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editGrade.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editRevRow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editRow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editHoleType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editMaterialType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editWetSides.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editWater.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editArea.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editBackfill.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editSpacing.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editBurden.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editAngle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptW.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptV.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptU.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptT.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptS.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptR.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptQ.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptP.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptO.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptN.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptM.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(editInterceptX.Properties)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
