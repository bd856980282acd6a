/*
 * Edits one loading-decision rule, which is a parameter, a comparison condition, a value and an
 * optional description, in a modal dialog, and converts the value between its stored text and what
 * the user sees. The static Execute method seeds the dialog's hole-type and material-type lists
 * and its _Param and _Condition fields, writes the stored value into the edit box or a combo, and
 * calls ShowDialog. On OK it reads everything back and turns the value into stored text again.
 * While the dialog is open, the Load handler builds the parameter list from feature flags.
 * UpdateCondition then shows the value control that suits the parameter and rebuilds the condition
 * list. The FormClosing handler rejects an OK whose selections or value are invalid. The _Setup
 * flag stops the combo change handlers from writing back while the code itself is changing the
 * lists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using Calnoza.WinForms;
using Calnoza.Utils;
using QuateLio;

namespace Galmevo.CommonDesign.Forms
{
  public partial class frmEditLoadingDecisionDlg : XtraForm, IFormTranslationCheck
  {
    /// <summary>
    /// The parameter being edited. Execute sets it before ShowDialog and reads it back after, the
    /// Load handler may reset it, and cbxParameter_SelectedIndexChanged updates it when the user
    /// picks another item.
    /// </summary>
    private RuleDataValue _Param;
    /// <summary>
    /// The comparison being edited, kept as a RuleCondition rather than a list index.
    /// UpdateCondition coerces it to a condition the current parameter allows, and
    /// cbxCondition_SelectedIndexChanged maps the user's list index back to this value.
    /// </summary>
    private RuleCondition _Condition;
    /// <summary>
    /// True while the code itself changes cbxParameter or cbxCondition. The two
    /// SelectedIndexChanged handlers return at once while it is set, so filling or reselecting the
    /// lists does not overwrite _Param or _Condition.
    /// </summary>
    private bool _Setup = false;
    /// <summary>
    /// Created for this form in the constructor and saved in FormClosing only after an OK passes
    /// validation.
    /// </summary>
    private UserInterfacePrefsMgr _UIPrefs;

    /// <summary>
    /// Shows the dialog modally and returns true on OK, when description, param, condition and
    /// value have been replaced with the edited results. On cancel it returns false and leaves
    /// every ref argument as it was. Stored values are converted for display and back again
    /// according to the parameter and to UnitsMgr.IsMetric. When showDescription is false, the
    /// description box is hidden and the description returned on OK is empty.
    /// </summary>
    public static bool Execute( IWin32Window parent, ref string description, ref RuleDataValue param, ref RuleCondition condition,
                                ref string value, bool showDescription )
    {
      // The using block disposes the dialog on every path, including both returns inside it, and
      // the fields are still read after ShowDialog returns but before the dialog is disposed.
      using( frmEditLoadingDecisionDlg dlg = new frmEditLoadingDecisionDlg() )
      {
        if( showDescription )
        {
          dlg.editDescription.Text = description;
        }
        else
        {
          // Clearing the text as well as hiding it means an OK hands back an empty description
          // instead of the caller's original one.
          dlg.editDescription.Text = "";
          dlg.editDescription.Visible = false;
          dlg.labelControl4.Visible = false;
        }
        // The named hole-type and material-type lists are filled only when the context, its design
        // data and its default values all exist. With no names, UpdateCondition keeps the free
        // numeric edit box for those parameters and FormClosing checks the typed number against a
        // range instead.
        if( BlastContext.Context != null )
        {
          if( BlastContext.Context.SPDesignData != null )
          {
            if( BlastContext.Context.SPDefaultValues != null )
            {
              foreach( string holeTypeName in BlastContext.Context.HoleTypeNames )
              {
                dlg.cbxHoleTypeValue.Properties.Items.Add( holeTypeName );
              }
              foreach( string materialTypeName in BlastContext.Context.SPDefaultValues.MaterialTypes )
              {
                dlg.cbxMaterialTypeValue.Properties.Items.Add( materialTypeName );
              }
              // Preselects the first name in each list so that a parameter other than hole type or
              // material type still leaves a valid selection behind.
              dlg.cbxHoleTypeValue.SelectedIndex = 0;
              dlg.cbxMaterialTypeValue.SelectedIndex = 0;
            }
          }
        }
        // These must be set before ShowDialog, because the Load handler selects the parameter and
        // the condition from them.
        dlg._Param = param;
        dlg._Condition = condition;
        // IsDry and IsWet carry no value, so their edit box keeps its designer text and the value
        // is returned as null on OK.
        if( ( param != RuleDataValue.IsDry ) && ( param != RuleDataValue.IsWet ) )
        {
          double paramValue = 0;
          // The stored text is parsed into a double for every value-carrying parameter, even
          // though some branches below still display the raw value string.
          CalnozaUtils.TryParseDoubleAU( value, out paramValue );
          // Metric mode and the HoleID parameter use this branch. Most parameters show the stored
          // text unchanged here, and only hole type, material type, first intercept and hole angle
          // are transformed.
          if( UnitsMgr.IsMetric || ( param == RuleDataValue.HoleID ) )
          {
            switch( param )
            {
              // Hole types are stored as 0-based indexes but shown as 1-based numbers. For
              // example, a stored "2" selects combo index 2 and puts "3" in the edit box.
              // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
              // number.
              case RuleDataValue.HoleType:
                if( BlastContext.Context != null )
                {
                  if( BlastContext.Context.SPDesignData != null )
                  {
                    dlg.cbxHoleTypeValue.SelectedIndex = Convert.ToInt32( paramValue );
                  }
                }
                dlg.editValue.Text = Convert.ToInt32( paramValue + 1 ).ToString();
                break;

              // Works like the hole-type case but uses the material list, and it needs only
              // SPDefaultValues, not SPDesignData, to select from that list.
              case RuleDataValue.MaterialType:
                if( BlastContext.Context != null )
                {
                  if( BlastContext.Context.SPDefaultValues != null )
                  {
                    dlg.cbxMaterialTypeValue.SelectedIndex = Convert.ToInt32( paramValue );
                  }
                }
                dlg.editValue.Text = Convert.ToInt32( paramValue + 1 ).ToString();
                break;

              // An empty stored value selects the first intercept item. Any other value is taken
              // as the item index, and text that does not parse leaves intercept at 0.
              case RuleDataValue.FirstIntercept:
                if( value == "" )
                {
                  dlg.cbxIntercept.SelectedIndex = 0;
                }
                else
                {
                  Int32 intercept = 0;
                  Int32.TryParse( value, out intercept );
                  dlg.cbxIntercept.SelectedIndex = intercept;
                }
                break;

              // The stored angle is in degrees. It is converted to radians and then through
              // UnitsMgr to display units with one decimal. For example, 30 becomes about 0.5236
              // before that conversion.
              case RuleDataValue.HoleAngle:
                dlg.editValue.Text = UnitsMgr.Convert( ( paramValue * Math.PI ) / 180, UnitType.Angle ).ToString( "F1" );
                break;
              // Any other metric parameter is shown exactly as stored, with no rounding or unit
              // conversion.
              default:
                dlg.editValue.Text = value;
                break;
            }
          }
          else
          {
            // In imperial mode, stored values are converted by unit type for display and formatted
            // to a fixed number of decimals. Row numbers are left as raw text.
            switch( param )
            {
              case RuleDataValue.RowNumber:
              case RuleDataValue.RevRowNumber:
              case RuleDataValue.HoleID:
                dlg.editValue.Text = value;
                break;
              case RuleDataValue.FirstIntercept:
                if( value == "" )
                {
                  dlg.cbxIntercept.SelectedIndex = 0;
                }
                else
                {
                  Int32 intercept = 0;
                  Int32.TryParse( value, out intercept );
                  dlg.cbxIntercept.SelectedIndex = intercept;
                }
                break;

              // The temperature is converted through UnitsMgr and shown to two decimals.
              case RuleDataValue.Temperature:
                paramValue = UnitsMgr.Convert( paramValue, UnitType.Temperature );
                dlg.editValue.Text = paramValue.ToString( "F2" );
                break;
              // The three log-profile parameters and specific energy all share the energy-factor
              // conversion and use one decimal.
              case RuleDataValue.MaxProfile:
              case RuleDataValue.MinProfile:
              case RuleDataValue.AverageProfile:
              case RuleDataValue.SpecificEnergy:
                paramValue = UnitsMgr.Convert( paramValue, UnitType.EnergyFactor );
                dlg.editValue.Text = paramValue.ToString( "F1" );
                break;

              // Same degree-to-radian step as the metric branch, but with two decimals.
              case RuleDataValue.HoleAngle:
                dlg.editValue.Text = UnitsMgr.Convert( ( paramValue * Math.PI ) / 180, UnitType.Angle )
                                             .ToString( "F2" );
                break;
              case RuleDataValue.HoleArea:
                paramValue = UnitsMgr.Convert( paramValue, UnitType.Area );
                dlg.editValue.Text = paramValue.ToString( "F2" );
                break;
              case RuleDataValue.HoleDiameter:
                paramValue = UnitsMgr.Convert( paramValue, UnitType.Diameter );
                dlg.editValue.Text = paramValue.ToString( "F2" );
                break;
              // A C# default label applies only when no case matches, wherever it sits, so the
              // HoleType and MaterialType cases after it still run their own code. Every remaining
              // parameter is converted as a length.
              default:
                paramValue = UnitsMgr.Convert( paramValue, UnitType.Length );
                dlg.editValue.Text = paramValue.ToString( "F2" );
                break;

              // Identical to the metric hole-type case: the combo gets the 0-based index and the
              // edit box shows index plus one.
              case RuleDataValue.HoleType:
                if( BlastContext.Context != null )
                {
                  if( BlastContext.Context.SPDesignData != null )
                  {
                    dlg.cbxHoleTypeValue.SelectedIndex = Convert.ToInt32( paramValue );
                  }
                }
                dlg.editValue.Text = Convert.ToInt32( paramValue + 1 ).ToString();
                break;

              case RuleDataValue.MaterialType:
                if( BlastContext.Context != null )
                {
                  if( BlastContext.Context.SPDefaultValues != null )
                  {
                    dlg.cbxMaterialTypeValue.SelectedIndex = Convert.ToInt32( paramValue );
                  }
                }
                dlg.editValue.Text = Convert.ToInt32( paramValue + 1 ).ToString();
                break;
            }
          }
        }
        // FormClosing has already validated the input by the time OK is returned, so the read-back
        // below can rely on a selected parameter and condition.
        if( dlg.ShowDialog( parent ) == DialogResult.OK )
        {
          description = dlg.editDescription.Text;
          param = dlg._Param;
          condition = dlg._Condition;
          // A hole ID is free text and is returned exactly as typed.
          if( param == RuleDataValue.HoleID )
          {
            value = dlg.editValue.Text;
          }
          else if( ( param == RuleDataValue.IsDry ) || ( param == RuleDataValue.IsWet ) )
          {
            // Dry and wet rules carry no value, so null is returned rather than an empty string.
            value = null;
          }
          else
          {
            double paramValue = 0;
            // The typed text is parsed with the current culture. If parsing fails, paramValue
            // stays 0, which only matters for branches that use the number.
            double.TryParse( dlg.editValue.Text, out paramValue );
            // This branch reverses the metric display step. Values that were shown raw are
            // returned as typed, and indexes and angles are converted back.
            if( UnitsMgr.IsMetric )
            {
              switch( param )
              {
                // When the named list was available, its 0-based selection is stored. Otherwise
                // the 1-based typed number has one subtracted. For example, a typed "3" stores
                // "2", and "2.5" rounds 1.5 to "2".
                case RuleDataValue.HoleType:
                  if( BlastContext.Context != null )
                  {
                    if( BlastContext.Context.SPDesignData != null )
                    {
                      value = dlg.cbxHoleTypeValue.SelectedIndex.ToString();
                    }
                    else
                    {
                      value = Convert.ToInt32( paramValue - 1 ).ToString();
                    }
                  }
                  else
                  {
                    value = Convert.ToInt32( paramValue - 1 ).ToString();
                  }
                  break;

                // Mirrors the hole-type case, using SPDefaultValues to decide whether the material
                // list was in use.
                case RuleDataValue.MaterialType:
                  if( BlastContext.Context != null )
                  {
                    if( BlastContext.Context.SPDefaultValues != null )
                    {
                      value = dlg.cbxMaterialTypeValue.SelectedIndex.ToString();
                    }
                    else
                    {
                      value = Convert.ToInt32( paramValue - 1 ).ToString();
                    }
                  }
                  else
                  {
                    value = Convert.ToInt32( paramValue - 1 ).ToString();
                  }
                  break;

                // Metric mode stores the intercept as the selected item index, so the first item
                // becomes "0".
                case RuleDataValue.FirstIntercept:
                  value = dlg.cbxIntercept.SelectedIndex.ToString();
                  break;

                case RuleDataValue.HoleAngle:
                  // Converts display units back to radians and then to degrees. XmlConvert writes
                  // the number as culture-invariant text.
                  paramValue = ( UnitsMgr.ConvertExternal( paramValue, UnitType.Angle ) * 180 ) / Math.PI;
                  value = System.Xml.XmlConvert.ToString( paramValue );
                  break;
                // Other metric values, including row numbers, go back as the typed text,
                // unconverted.
                default:
                  value = dlg.editValue.Text;
                  break;
              }
            }
            else
            {
              // In imperial mode every numeric value is converted back to internal units by unit
              // type and stored as culture-invariant text.
              switch( param )
              {
                case RuleDataValue.RowNumber:
                case RuleDataValue.RevRowNumber:
                case RuleDataValue.HoleID:
                  value = dlg.editValue.Text;
                  break;
                case RuleDataValue.FirstIntercept:
                  // Here the first intercept item stores an empty string, and any other item
                  // stores the item's displayed text rather than its index.
                  if( dlg.cbxIntercept.SelectedIndex == 0 )
                  {
                    value = "";
                  }
                  else
                  {
                    value = dlg.cbxIntercept.Text;
                  }
                  break;

                // The reverse of the display conversion: ConvertExternal takes the shown
                // temperature back to the stored unit.
                case RuleDataValue.Temperature:
                  paramValue = UnitsMgr.ConvertExternal( paramValue, UnitType.Temperature );
                  value = System.Xml.XmlConvert.ToString( paramValue );
                  break;
                case RuleDataValue.MaxProfile:
                case RuleDataValue.MinProfile:
                case RuleDataValue.AverageProfile:
                case RuleDataValue.SpecificEnergy:
                  paramValue = UnitsMgr.ConvertExternal( paramValue, UnitType.EnergyFactor );
                  value = System.Xml.XmlConvert.ToString( paramValue );
                  break;

                case RuleDataValue.HoleAngle:
                  paramValue = ( UnitsMgr.ConvertExternal( paramValue, UnitType.Angle ) * 180 ) / Math.PI;
                  value = System.Xml.XmlConvert.ToString( paramValue );
                  break;
                case RuleDataValue.HoleArea:
                  paramValue = UnitsMgr.ConvertExternal( paramValue, UnitType.Area );
                  value = System.Xml.XmlConvert.ToString( paramValue );
                  break;
                case RuleDataValue.HoleDiameter:
                  paramValue = UnitsMgr.ConvertExternal( paramValue, UnitType.Diameter );
                  value = System.Xml.XmlConvert.ToString( paramValue );
                  break;
                // Any parameter without its own case is treated as a length, matching the display
                // default.
                default:
                  paramValue = UnitsMgr.ConvertExternal( paramValue, UnitType.Length );
                  value = System.Xml.XmlConvert.ToString( paramValue );
                  break;

                // Same index-or-typed-number rule as the metric hole-type case.
                case RuleDataValue.HoleType:
                  if( BlastContext.Context != null )
                  {
                    if( BlastContext.Context.SPDesignData != null )
                    {
                      value = dlg.cbxHoleTypeValue.SelectedIndex.ToString();
                    }
                    else
                    {
                      value = Convert.ToInt32( paramValue - 1 ).ToString();
                    }
                  }
                  else
                  {
                    value = Convert.ToInt32( paramValue - 1 ).ToString();
                  }
                  break;

                case RuleDataValue.MaterialType:
                  if( BlastContext.Context != null )
                  {
                    if( BlastContext.Context.SPDefaultValues != null )
                    {
                      value = dlg.cbxMaterialTypeValue.SelectedIndex.ToString();
                    }
                    else
                    {
                      value = Convert.ToInt32( paramValue - 1 ).ToString();
                    }
                  }
                  else
                  {
                    value = Convert.ToInt32( paramValue - 1 ).ToString();
                  }
                  break;
              }
            }
          }
          // Hole type and material type only support equality. The condition is forced here
          // whatever was selected, because UpdateCondition does not remap a less-than or
          // greater-than condition for them.
          if( ( param == RuleDataValue.HoleType ) || ( param == RuleDataValue.MaterialType ) )
          {
            condition = RuleCondition.rcEqual;
          }
          return true;
        }
        return false;
      }
    }

    /// <summary>
    /// The preference manager is bound to this form after InitializeComponent has created its
    /// controls.
    /// </summary>
    public frmEditLoadingDecisionDlg()
    {
      InitializeComponent();
      _UIPrefs = new UserInterfacePrefsMgr( this );
    }

    /// <summary>
    /// Validates an OK before the dialog may close. Setting e.Cancel keeps the dialog open, with a
    /// warning shown and focus moved to the faulty control.
    /// </summary>
    private void frmEditLoadingDecisionDlg_FormClosing( object sender, FormClosingEventArgs e )
    {
      // Cancel skips every check, and that includes closing with the window's close box on a modal
      // dialog, which yields DialogResult.Cancel.
      if( DialogResult == DialogResult.Cancel )
      {
        return;
      }
      // Both lists must have a selection. The parameter payload is read just below, so a missing
      // parameter selection must be caught first.
      if( ( cbxCondition.SelectedIndex < 0 ) || ( cbxParameter.SelectedIndex < 0 ) )
      {
        XtraMessageBox.Show( Properties.StrResources.stSelectParamCondition, Properties.StrResources.stInvalidData,
                             MessageBoxButtons.OK, MessageBoxIcon.Warning );
        e.Cancel = true;
        return;
      }

      // Each parameter item carries its RuleDataValue as an int payload, set when the Load handler
      // builds the list.
      RuleDataValue param =
        (RuleDataValue)
        ( cbxParameter.SelectedItem as ListItemHelper<int> ).Payload;
      if( param == RuleDataValue.HoleType )
      {
        // With no named hole types the user types a 1-based number, which must parse and lie
        // between 1 and CDDefinitions.MAX_HOLE_TYPES inclusive. For example, 0 is rejected and 1
        // is accepted.
        if( cbxHoleTypeValue.Properties.Items.Count == 0 )
        {
          double hole;
          if( ( !double.TryParse( editValue.Text, out hole ) ) || ( ( hole > CDDefinitions.MAX_HOLE_TYPES ) || ( hole < 1 ) ) )
          {
            XtraMessageBox.Show( string.Format( Properties.StrResources.stValueNotValid, editValue.Text ),
                                 Properties.StrResources.stInvalidData, MessageBoxButtons.OK, MessageBoxIcon.Warning );
            cbxHoleTypeValue.Focus();
            e.Cancel = true;
            return;
          }
        }
        else if( cbxHoleTypeValue.SelectedIndex < 0 )
        {
          // When named hole types exist, one of them must be selected.
          XtraMessageBox.Show( string.Format( Properties.StrResources.stValueNotValid, editValue.Text ),
                               Properties.StrResources.stInvalidData, MessageBoxButtons.OK, MessageBoxIcon.Warning );
          cbxHoleTypeValue.Focus();
          e.Cancel = true;
          return;
        }
      }
      else if( param == RuleDataValue.MaterialType )
      {
        // Material types follow the same two rules, with CDDefinitions.MAX_MATERIAL_TYPES as the
        // upper bound.
        if( cbxMaterialTypeValue.Properties.Items.Count == 0 )
        {
          double mat;
          if( ( !double.TryParse( editValue.Text, out mat ) ) || ( ( mat > CDDefinitions.MAX_MATERIAL_TYPES ) || ( mat < 1 ) ) )
          {
            XtraMessageBox.Show( string.Format( Properties.StrResources.stValueNotValid, editValue.Text ),
                                 Properties.StrResources.stInvalidData, MessageBoxButtons.OK, MessageBoxIcon.Warning );
            cbxMaterialTypeValue.Focus();
            e.Cancel = true;
            return;
          }
        }
        else if( cbxMaterialTypeValue.SelectedIndex < 0 )
        {
          XtraMessageBox.Show( string.Format( Properties.StrResources.stValueNotValid, editValue.Text ),
                               Properties.StrResources.stInvalidData, MessageBoxButtons.OK, MessageBoxIcon.Warning );
          cbxMaterialTypeValue.Focus();
          e.Cancel = true;
          return;
        }
      }
      else if( param == RuleDataValue.FirstIntercept )
      {
        // An intercept item must be chosen. Its index or text becomes the stored value.
        if( cbxIntercept.SelectedIndex < 0 )
        {
          XtraMessageBox.Show( string.Format( Properties.StrResources.stValueNotValid, cbxIntercept.Text ),
                               Properties.StrResources.stInvalidData, MessageBoxButtons.OK, MessageBoxIcon.Warning );
          cbxIntercept.Focus();
          e.Cancel = true;
          return;
        }
      }
      else if( param == RuleDataValue.HoleID )
      {
        // A hole ID only has to contain something other than whitespace.
        if( editValue.Text.Trim() == "" )
        {
          XtraMessageBox.Show( string.Format( Properties.StrResources.stValueNotValid, editValue.Text ),
                               Properties.StrResources.stInvalidData, MessageBoxButtons.OK, MessageBoxIcon.Warning );
          editValue.Focus();
          e.Cancel = true;
          return;
        }
      }
      else
      {
        double paramValue;
        // Every other parameter except dry and wet must hold text that parses as a double in the
        // current culture.
        if( ( param != RuleDataValue.IsDry ) && ( param != RuleDataValue.IsWet ) &&
            ( !double.TryParse( editValue.Text, out paramValue ) ) )
        {
          XtraMessageBox.Show( string.Format( Properties.StrResources.stValueNotValid, editValue.Text ),
                               Properties.StrResources.stInvalidData, MessageBoxButtons.OK, MessageBoxIcon.Warning );
          editValue.Focus();
          e.Cancel = true;
          return;
        }
      }
      // Preferences are saved only when the dialog closes with a non-cancel result and all checks
      // have passed.
      _UIPrefs.Save();
    }

    /// <summary>
    /// Builds the parameter list, selects the parameter from _Param, and prepares the condition and
    /// value controls before the dialog appears.
    /// </summary>
    private void frmEditLoadingDecisionDlg_Load( object sender, EventArgs e )
    {
      // The list is rebuilt from scratch each time the handler runs, so the items never pile up.
      cbxParameter.Properties.Items.Clear();
      // Each item pairs display text with the RuleDataValue as an int.
      // cbxParameter_SelectedIndexChanged and FormClosing cast that payload back.
      cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stHoleLength,
                                                                  (int)RuleDataValue.HoleLength ) );
      cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stDiameter,
                                                                  (int)RuleDataValue.HoleDiameter ) );
      cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stHoleAngle,
                                                                  (int)RuleDataValue.HoleAngle ) );
      cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stHoleType,
                                                                  (int)RuleDataValue.HoleType ) );
      // Optional parameters appear only when their feature flags are set. IsDry and IsWet are not
      // among the items added in this method.
      if( SPFeatures.UseMaterialType )
      {
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stMaterialType,
                                                                    (int)RuleDataValue.MaterialType ) );
      }
      // These seven parameters are offered only when advanced loading rules are enabled.
      if( SPFeatures.AdvLoadingRules )
      {
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stWater,
                                                                    (int)RuleDataValue.WaterColLength ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stHoleId,
                                                                    (int)RuleDataValue.HoleID ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stBackFill,
                                                                    (int)RuleDataValue.BackFill ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stHoleArea,
                                                                    (int)RuleDataValue.HoleArea ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stWetSides,
                                                                    (int)RuleDataValue.WetSideLen ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stTemperature,
                                                                    (int)RuleDataValue.Temperature ) );
      }
      if( SPFeatures.AdvDrilling )
      {
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stBenchHeight,
                                                                    (int)RuleDataValue.BenchHeight ) );
      }
      if( SPFeatures.AdvHoleLayout )
      {
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stBurden,
                                                                    (int)RuleDataValue.AvHoleBurden ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSpacing,
                                                                    (int)RuleDataValue.AvHoleSpacing ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stRowNum,
                                                                    (int)RuleDataValue.RowNumber ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stBackRowNum,
                                                                    (int)RuleDataValue.RevRowNumber ) );
      }
      // Segment lengths and intercepts depend on horizons being enabled. Lengths 1 to 7 and
      // intercepts A to F are always offered in that case.
      if( SPFeatures.UseHorizons )
      {
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength1,
                                                                    (int)RuleDataValue.SegLength1 ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength2,
                                                                    (int)RuleDataValue.SegLength2 ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength3,
                                                                    (int)RuleDataValue.SegLength3 ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength4,
                                                                    (int)RuleDataValue.SegLength4 ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength5,
                                                                    (int)RuleDataValue.SegLength5 ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength6,
                                                                    (int)RuleDataValue.SegLength6 ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength7,
                                                                    (int)RuleDataValue.SegLength7 ) );
        // Lengths 8 to 13 need 12-intercept support. Lengths 14 to 25 are added further down, and
        // they need the 24-intercept flag.
        if( SPFeatures.Allow12Intercepts )
        {
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength8,
                                                                      (int)RuleDataValue.SegLength8 ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength9,
                                                                      (int)RuleDataValue.SegLength9 ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength10,
                                                                      (int)RuleDataValue.SegLength10 ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength11,
                                                                      (int)RuleDataValue.SegLength11 ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength12,
                                                                      (int)RuleDataValue.SegLength12 ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength13,
                                                                      (int)RuleDataValue.SegLength13 ) );
        }
        if( SPFeatures.Allow24Intercepts )
        {
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength14,
                                                                      (int)RuleDataValue.SegLength14 ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength15,
                                                                      (int)RuleDataValue.SegLength15 ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength16,
                                                                      (int)RuleDataValue.SegLength16 ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength17,
                                                                      (int)RuleDataValue.SegLength17 ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength18,
                                                                      (int)RuleDataValue.SegLength18 ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength19,
                                                                      (int)RuleDataValue.SegLength19 ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength20,
                                                                      (int)RuleDataValue.SegLength20 ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength21,
                                                                      (int)RuleDataValue.SegLength21 ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength22,
                                                                      (int)RuleDataValue.SegLength22 ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength23,
                                                                      (int)RuleDataValue.SegLength23 ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength24,
                                                                      (int)RuleDataValue.SegLength24 ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stSegLength25,
                                                                      (int)RuleDataValue.SegLength25 ) );
        }
        // Intercepts A to F come first, G to L need the 12-intercept flag, and M to X need the
        // 24-intercept flag.
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptA,
                                                                    (int)RuleDataValue.InterceptA ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptB,
                                                                    (int)RuleDataValue.InterceptB ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptC,
                                                                    (int)RuleDataValue.InterceptC ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptD,
                                                                    (int)RuleDataValue.InterceptD ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptE,
                                                                    (int)RuleDataValue.InterceptE ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptF,
                                                                    (int)RuleDataValue.InterceptF ) );
        if( SPFeatures.Allow12Intercepts )
        {
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptG,
                                                                      (int)RuleDataValue.InterceptG ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptH,
                                                                      (int)RuleDataValue.InterceptH ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptI,
                                                                      (int)RuleDataValue.InterceptI ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptJ,
                                                                      (int)RuleDataValue.InterceptJ ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptK,
                                                                      (int)RuleDataValue.InterceptK ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptL,
                                                                      (int)RuleDataValue.InterceptL ) );
        }
        if( SPFeatures.Allow24Intercepts )
        {
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptM,
                                                                      (int)RuleDataValue.InterceptM ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptN,
                                                                      (int)RuleDataValue.InterceptN ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptO,
                                                                      (int)RuleDataValue.InterceptO ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptP,
                                                                      (int)RuleDataValue.InterceptP ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptQ,
                                                                      (int)RuleDataValue.InterceptQ ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptR,
                                                                      (int)RuleDataValue.InterceptR ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptS,
                                                                      (int)RuleDataValue.InterceptS ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptT,
                                                                      (int)RuleDataValue.InterceptT ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptU,
                                                                      (int)RuleDataValue.InterceptU ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptV,
                                                                      (int)RuleDataValue.InterceptV ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptW,
                                                                      (int)RuleDataValue.InterceptW ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptX,
                                                                      (int)RuleDataValue.InterceptX ) );
        }
        // Toe intercepts A to F are always added here.
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptAToe,
                                                                    (int)RuleDataValue.InterceptAToe ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptBToe,
                                                                    (int)RuleDataValue.InterceptBToe ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptCToe,
                                                                    (int)RuleDataValue.InterceptCToe ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptDToe,
                                                                    (int)RuleDataValue.InterceptDToe ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptEToe,
                                                                    (int)RuleDataValue.InterceptEToe ) );
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptFToe,
                                                                    (int)RuleDataValue.InterceptFToe ) );
        // Unlike the items above, toe intercepts G to L are added when either the 12- or the
        // 24-intercept flag is set.
        if( SPFeatures.Allow12Intercepts || SPFeatures.Allow24Intercepts )
        {
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptGToe,
                                                                      (int)RuleDataValue.InterceptGToe ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptHToe,
                                                                      (int)RuleDataValue.InterceptHToe ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptIToe,
                                                                      (int)RuleDataValue.InterceptIToe ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptJToe,
                                                                      (int)RuleDataValue.InterceptJToe ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptKToe,
                                                                      (int)RuleDataValue.InterceptKToe ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptLToe,
                                                                      (int)RuleDataValue.InterceptLToe ) );
        }
        if( SPFeatures.Allow24Intercepts )
        {
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptMToe,
                                                                      (int)RuleDataValue.InterceptMToe ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptNToe,
                                                                      (int)RuleDataValue.InterceptNToe ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptOToe,
                                                                      (int)RuleDataValue.InterceptOToe ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptPToe,
                                                                      (int)RuleDataValue.InterceptPToe ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptQToe,
                                                                      (int)RuleDataValue.InterceptQToe ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptRToe,
                                                                      (int)RuleDataValue.InterceptRToe ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptSToe,
                                                                      (int)RuleDataValue.InterceptSToe ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptTToe,
                                                                      (int)RuleDataValue.InterceptTToe ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptUToe,
                                                                      (int)RuleDataValue.InterceptUToe ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptVToe,
                                                                      (int)RuleDataValue.InterceptVToe ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptWToe,
                                                                      (int)RuleDataValue.InterceptWToe ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stInterceptXToe,
                                                                      (int)RuleDataValue.InterceptXToe ) );
        }
        // First intercept is offered whenever horizons are enabled. Its value is picked from
        // cbxIntercept rather than typed.
        cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stFirstIntercept,
                                                                    (int)RuleDataValue.FirstIntercept ) );
        // The three log-profile items combine a max, min or average label with the name of the
        // current hole-log data source.
        if( SPFeatures.UseMWD )
        {
          string logdata = Properties.StrResources.stHoleLogData;
          if( ( BlastContext.Context != null ) && ( BlastContext.Context.SPDefaultValues != null ) )
          {
            int dataSource = BlastContext.Context.SPDefaultValues.HoleLogDataSource;
            // The data source is a 1-based position in LogDataNames. For example, a source of 2
            // uses LogDataNames[1]. A source of 0 or one past the end keeps the generic label.
            if( ( dataSource > 0 ) && ( dataSource <= BlastContext.Context.SPDefaultValues.LogDataNames.Count ) )
            {
              logdata = BlastContext.Context.SPDefaultValues.LogDataNames[dataSource - 1];
            }
          }
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stMax + " " + logdata,
                                                                      (int)RuleDataValue.MaxProfile ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stMin + " " + logdata,
                                                                      (int)RuleDataValue.MinProfile ) );
          cbxParameter.Properties.Items.Add( new ListItemHelper<int>( Properties.StrResources.stAverage + " " +
                                                                      logdata, (int)RuleDataValue.AverageProfile ) );
        }
      }
      // Stops cbxParameter_SelectedIndexChanged from overwriting _Param while the selection is set
      // in code.
      _Setup = true;
      // Finds the item whose payload equals the current parameter. A result of -1 means that
      // parameter is not in the list built for the current flags.
      cbxParameter.SelectedIndex = ListItemHelperBase<string, int>.FindInList( cbxParameter.Properties.Items, (int)_Param );
      if( cbxParameter.SelectedIndex == -1 )
      {
        cbxParameter.SelectedIndex = 0;
        // Falls back to the first item, and _Param is updated to match because the change handler
        // is suppressed. The message then tells the user the parameter was reset.
        _Param = (RuleDataValue)( cbxParameter.SelectedItem as ListItemHelper<int> ).Payload;
        XtraMessageBox.Show( Properties.StrResources.stParamReset );
      }
      // Shows the value control for the parameter and rebuilds the condition list. UpdateCondition
      // clears _Setup itself on return.
      UpdateCondition();
      // The angle legend is shown only for the hole-angle parameter, and only when
      // UnitsMgr.DrillZeroDown is false.
      labHoleAngleLegend.Visible = ( !UnitsMgr.DrillZeroDown && ( _Param == RuleDataValue.HoleAngle ) );
      _Setup = false;
    }

    /// <summary>
    /// Fires once the form is first displayed, after Load, and only reports the view to the
    /// analytics service.
    /// </summary>
    private void frmEditLoadingDecisionDlg_Shown( object sender, EventArgs e )
    {
      // Track view for analytics
      {
        SHOTPlus.Services.AnalyticsService.Instance.TrackFormView( this );
      }
    }

    /// <summary>
    /// Makes the dialog match _Param. It picks which value control is visible, fills cbxCondition
    /// with the comparisons that parameter allows, and coerces _Condition to one of them before
    /// selecting it.
    /// </summary>
    private void UpdateCondition()
    {
      // Clearing and refilling cbxCondition raises its change events, and without this guard
      // cbxCondition_SelectedIndexChanged would write list indexes back into _Condition.
      _Setup = true;
      // The hole-type combo replaces the edit box only when named hole types were loaded.
      // Otherwise the final branch keeps the numeric edit box visible.
      if( ( _Param == RuleDataValue.HoleType ) && ( cbxHoleTypeValue.Properties.Items.Count > 0 ) )
      {
        editValue.Visible = false;
        labelControl2.Visible = cbxCondition.Visible = true;
        cbxMaterialTypeValue.Visible = false;
        labelControl3.Visible = cbxHoleTypeValue.Visible = true;
        cbxIntercept.Visible = false;
      }
      else if( ( _Param == RuleDataValue.MaterialType ) && ( cbxMaterialTypeValue.Properties.Items.Count > 0 ) )
      {
        editValue.Visible = false;
        labelControl2.Visible = cbxCondition.Visible = true;
        labelControl3.Visible = cbxMaterialTypeValue.Visible = true;
        cbxHoleTypeValue.Visible = false;
        cbxIntercept.Visible = false;
      }
      else if( _Param == RuleDataValue.FirstIntercept )
      {
        // The first intercept is always picked from the fixed cbxIntercept list.
        editValue.Visible = false;
        labelControl2.Visible = cbxCondition.Visible = true;
        cbxMaterialTypeValue.Visible = false;
        cbxHoleTypeValue.Visible = false;
        labelControl3.Visible = cbxIntercept.Visible = true;
      }
      else if( ( _Param == RuleDataValue.IsDry ) || ( _Param == RuleDataValue.IsWet ) )
      {
        // Dry and wet rules show neither a value control nor a condition, because there is nothing
        // to compare.
        labelControl3.Visible = editValue.Visible = false;
        labelControl2.Visible = cbxCondition.Visible = false;
        cbxMaterialTypeValue.Visible = false;
        cbxHoleTypeValue.Visible = false;
        cbxIntercept.Visible = false;
      }
      else
      {
        // Every other parameter uses the free edit box together with the condition list.
        labelControl3.Visible = editValue.Visible = true;
        labelControl2.Visible = cbxCondition.Visible = true;
        cbxMaterialTypeValue.Visible = false;
        cbxHoleTypeValue.Visible = false;
        cbxIntercept.Visible = false;
      }
      // The condition list is rebuilt on every call, because the allowed comparisons depend on the
      // parameter.
      cbxCondition.Properties.Items.Clear();
      // Hole IDs allow only the two text comparisons. Equal maps to matches, and less-than or
      // greater-than maps to includes.
      if( _Param == RuleDataValue.HoleID )
      {
        cbxCondition.Properties.Items.Add( Properties.StrResources.stIncludes );
        cbxCondition.Properties.Items.Add( Properties.StrResources.stMatches );
        if( _Condition == RuleCondition.rcEqual )
        {
          _Condition = RuleCondition.rcMatches;
        }
        else if( _Condition == RuleCondition.rcLessThan || _Condition == RuleCondition.rcGreaterThan )
        {
          _Condition = RuleCondition.rcIncludes;
        }
        // The list index is the condition's offset from rcIncludes, the reverse of the mapping in
        // cbxCondition_SelectedIndexChanged. A negative offset falls back to the first item.
        cbxCondition.SelectedIndex = (int)_Condition - (int)RuleCondition.rcIncludes;
        if( cbxCondition.SelectedIndex < 0 )
        {
          cbxCondition.SelectedIndex = 0;
        }
      }
      else if( ( _Param == RuleDataValue.HoleType ) || ( _Param == RuleDataValue.MaterialType ) ||
               ( _Param == RuleDataValue.IsDry ) || ( _Param == RuleDataValue.IsWet ) )
      {
        // Hole type, material type, dry and wet offer a single Equal choice, and the text
        // conditions map to equality. A less-than or greater-than value is left unchanged here,
        // and Execute forces equality for hole and material types on OK.
        cbxCondition.Properties.Items.Add( Properties.StrResources.stEqual );
        if( ( _Condition == RuleCondition.rcMatches ) || ( _Condition == RuleCondition.rcIncludes ) )
        {
          _Condition = RuleCondition.rcEqual;
        }
        // Only one item exists, so it is always selected, whatever _Condition holds.
        cbxCondition.SelectedIndex = 0;
      }
      else if( _Param == RuleDataValue.HoleAngle )
      {
        // Hole angle offers the same three positions as other numeric parameters, but with its own
        // wording for the first and third items.
        cbxCondition.Properties.Items.Add( Properties.StrResources.stInclindedLess );
        cbxCondition.Properties.Items.Add( Properties.StrResources.stEqual );
        cbxCondition.Properties.Items.Add( Properties.StrResources.stInclindedMore );
        // A text condition left over from a hole-ID rule maps to equal or less-than, so the index
        // set next points into this three-item list.
        if( _Condition == RuleCondition.rcMatches )
        {
          _Condition = RuleCondition.rcEqual;
        }
        else if( _Condition == RuleCondition.rcIncludes )
        {
          _Condition = RuleCondition.rcLessThan;
        }
        // For numeric parameters the list index equals the RuleCondition's integer value.
        cbxCondition.SelectedIndex = (int)_Condition;
        if( cbxCondition.SelectedIndex < 0 )
        {
          cbxCondition.SelectedIndex = 0;
        }
      }
      else
      {
        // The generic numeric list: less than or equal, equal, and greater than, in that order.
        cbxCondition.Properties.Items.Add( Properties.StrResources.stLessThanOrEqual );
        cbxCondition.Properties.Items.Add( Properties.StrResources.stEqual );
        cbxCondition.Properties.Items.Add( Properties.StrResources.stGreaterThan );
        if( _Condition == RuleCondition.rcMatches )
        {
          _Condition = RuleCondition.rcEqual;
        }
        else if( _Condition == RuleCondition.rcIncludes )
        {
          _Condition = RuleCondition.rcLessThan;
        }
        // Same direct mapping from condition value to index as for hole angle, with negative
        // values falling back to the first item.
        cbxCondition.SelectedIndex = (int)_Condition;
        if( cbxCondition.SelectedIndex < 0 )
        {
          cbxCondition.SelectedIndex = 0;
        }
      }
      // Clearing the guard here also ends the guard the Load handler set, before it updates the
      // legend.
      _Setup = false;
    }

    /// <summary>
    /// When the user picks another parameter, this updates _Param from the item payload and
    /// refreshes the value controls, the condition list and the angle legend.
    /// </summary>
    private void cbxParameter_SelectedIndexChanged( object sender, EventArgs e )
    {
      // Ignores changes the code makes while _Setup is set, such as the initial selection in the
      // Load handler.
      if( _Setup )
      {
        return;
      }
      // The payload cast assumes a selected item. A null SelectedItem would make it throw.
      _Param =
        (RuleDataValue)
        ( cbxParameter.SelectedItem as ListItemHelper<int> ).Payload;
      UpdateCondition();
      // Same legend rule as in the Load handler: only for hole angle, and only when
      // UnitsMgr.DrillZeroDown is false.
      labHoleAngleLegend.Visible = ( !UnitsMgr.DrillZeroDown && ( _Param == RuleDataValue.HoleAngle ) );
    }

    /// <summary>
    /// Turns the list index the user picked back into a RuleCondition, using the mapping
    /// UpdateCondition used to fill the list for the current parameter.
    /// </summary>
    private void cbxCondition_SelectedIndexChanged( object sender, EventArgs e )
    {
      if( _Setup )
      {
        return;
      }
      if( _Param == RuleDataValue.HoleID )
      {
        // For hole IDs, index 0 is rcIncludes and index 1 is the next condition value, the reverse
        // of the offset used in UpdateCondition.
        _Condition = (RuleCondition)( cbxCondition.SelectedIndex + (int)RuleCondition.rcIncludes );
      }
      else if( ( _Param == RuleDataValue.HoleType ) || ( _Param == RuleDataValue.MaterialType ) )
      {
        // The single Equal item at index 0 maps to condition value 1, the same value the
        // three-item list gives its middle Equal entry.
        _Condition = (RuleCondition)( cbxCondition.SelectedIndex + 1 );
      }
      else
      {
        // For all other parameters the index is the condition value itself.
        _Condition = (RuleCondition)cbxCondition.SelectedIndex;
      }
    }

    /// <summary>
    /// The dialog has one layout to show when translations are checked, so the view argument below
    /// is ignored.
    /// </summary>
    public int GetNumTranslationViews()
    {
      return 1;
    }

    /// <summary>
    /// Shows the form non-modally, without going through Execute, so no rule data is seeded.
    /// Whatever view number is passed, the same single layout appears.
    /// </summary>
    public void ShowTranslationView(int view)
    {
        base.Show();
    }

    /// <summary>
    /// Explicit interface members forward to the form's own Hide, Close and Location, so
    /// translation-check code can drive the dialog through IFormTranslationCheck.
    /// </summary>
    void IFormTranslationCheck.Hide()
    {
      base.Hide();
    }

    void IFormTranslationCheck.Close()
    {
      base.Close();
    }

    /// <summary>
    /// Reads and writes the form's screen position directly, so callers can place the dialog while
    /// checking translations.
    /// </summary>
    Point IFormTranslationCheck.Location
    {
      get { return base.Location; }
      set { base.Location = value; }
    }
  }
}
