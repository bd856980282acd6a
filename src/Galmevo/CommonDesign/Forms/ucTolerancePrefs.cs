/*
 * Edits per-hole-type tolerances in a DevExpress grid, either inside a DesignData container or,
 * when no container is supplied, as user preference defaults. SetDataContainer picks the mode and
 * fills _Tolerances, which is bound as the grid's data source, and AcceptChanges writes the rows
 * back the same way. Three tabs switch which tolerance columns are shown. With bulk action
 * checked, a blank row sits at index 0 of the list. A value typed into that row, or cleared there
 * with Ctrl-Del, is copied to every selected row, and the row is skipped or removed when results
 * are read back.
 */
using System;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Galmevo.CommonDesign.Forms;
using System.Collections.Generic;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using QuateLio;
using Calnoza.WinForms;
using Galmevo.WinForms;
using Galmevo.CommonDesign.Properties;
using System.Xml;

namespace Galmevo.CommonDesign.Forms
{
    public partial class ucTolerancePrefs : DevExpress.XtraEditors.XtraUserControl, IModuleAppSettingsPage, IucTranslationCheck
    {
        #region Declarations
        /// <summary>
        /// Rows bound to the grid, one per hole type. While bulk action is on, index 0 holds the
        /// extra blank bulk row and every hole-type row sits one index later.
        /// </summary>
        private readonly List<DesignTolerances> _Tolerances = new List<DesignTolerances>();
        /// <summary>
        /// Null means the page edits the user preference defaults; otherwise it edits the
        /// HoleDefaults of this container.
        /// </summary>
        private DesignData _Settings;
        /// <summary>
        /// Records whether the bulk row is currently at index 0 of _Tolerances, so the checkbox
        /// handler inserts or removes it only once per real change.
        /// </summary>
        private bool _HasBulkSelectionAction;
        #endregion

        #region Constructors
        public ucTolerancePrefs()
        {
            InitializeComponent();
        }
        #endregion

        #region Private Methods
        private void ucTolerancePrefs_Load( object sender, EventArgs e )
        {
            // Editors are set up first, then the unit captions and the column layout for the
            // initial tab, which is index 0.
            UIEditControlsMgr.SetUIEditors( this );
            SetUnits();
            UpdateEnableState();
        }

        private void SetControlValues()
        {
            // No DesignData container: values come from the user preference store rather than from
            // hole type data.
            if ( _Settings == null )
            {
                checkCalcTolerancesUsingAdjDesignLength.Checked = PreferenceMgr.UserData.asBool( "SPDesignData/CalcTolerancesUsingAdjDesignLength", true );
                // This reads the user defaults into _Tolerances, one row per hole type, and shows
                // them in the grid.
                GetDefaults();
                // The list is bound directly. It is a plain List, so later changes to it only show
                // after RefreshDataSource or RefreshRow.
                gridTolerances.DataSource = _Tolerances;
                return;
            }
            // Container mode: the flag and the rows are taken from the DesignData object.
            checkCalcTolerancesUsingAdjDesignLength.Checked = _Settings.CalcTolerancesUsingAdjDesignLength;
            SetControls();
        }

        private void GetControlValues()
        {
            // Mirrors SetControlValues: the same null test decides whether results go to the
            // preference store or to the container.
            if ( _Settings == null )
            {
                PreferenceMgr.UserData.SetValue( "SPDesignData/CalcTolerancesUsingAdjDesignLength", (object)checkCalcTolerancesUsingAdjDesignLength.Checked );
                SaveDefaults();
                return;
            }
            _Settings.CalcTolerancesUsingAdjDesignLength = checkCalcTolerancesUsingAdjDesignLength.Checked;
            GetControls();
        }

        /// <summary>
        /// Rebuilds _Tolerances from _Settings. Stored values are converted to display units with
        /// UnitsMgr.Convert, and a null tolerance stays null, which the editors show as "-".
        /// Percentages are copied without conversion, and WetState is never null.
        /// </summary>
        private void SetControls()
        {
            _Tolerances.Clear();
            // Counts the position in HoleTypes, so HoleTypeNumber is the list index that
            // GetControls later uses to find the same HoleDesignData. For example, the third hole
            // type gets 2.
            int holeType = 0;
            foreach ( HoleDesignData data in _Settings.HoleDefaults.HoleTypes )
            {
                _Tolerances.Add( new DesignTolerances
                {
                    HoleTypeNumber   = holeType,
                    HoleTypeName     = data.Name,
                    Backfill         = data.BackfillTolerance.HasValue ? (double?)UnitsMgr.Convert(data.BackfillTolerance.Value, UnitType.Length) : null,
                    Redrill          = data.RedrillTolerance.HasValue ? (double?)UnitsMgr.Convert(data.RedrillTolerance.Value, UnitType.Length) : null,
                    CollarXY         = data.CollarXYTolerance.HasValue ? (double?)UnitsMgr.Convert(data.CollarXYTolerance.Value, UnitType.Length) : null,
                    Overdrill        = data.OverdrillTolerance.HasValue ? (double?)UnitsMgr.Convert(data.OverdrillTolerance.Value, UnitType.Length) : null,
                    Underdrill       = data.UnderdrillTolerance.HasValue ? (double?)UnitsMgr.Convert(data.UnderdrillTolerance.Value, UnitType.Length) : null,
                    WetState         = UnitsMgr.Convert(data.WetStateTolerance, UnitType.Length),
                    OverweightKg     = data.OverweightKgTolerance.HasValue ? (double?)UnitsMgr.Convert(data.OverweightKgTolerance.Value, UnitType.DeckWeight) : null,
                    UnderweightKg    = data.UnderweightKgTolerance.HasValue ? (double?)UnitsMgr.Convert(data.UnderweightKgTolerance.Value, UnitType.DeckWeight) : null,
                    OverweightPC     = data.OverweightPCTolerance.HasValue ? data.OverweightPCTolerance : null,
                    UnderweightPC    = data.UnderweightPCTolerance.HasValue ? data.UnderweightPCTolerance : null,
                    Understemmed     = data.UnderstemmedTolerance.HasValue ? (double?)UnitsMgr.Convert(data.UnderstemmedTolerance.Value, UnitType.Length) : null,
                    Overstemmed      = data.OverstemmedTolerance.HasValue ? (double?)UnitsMgr.Convert(data.OverstemmedTolerance.Value, UnitType.Length) : null
                } );
                ++holeType;
            }

            // Rebinding makes the grid show the rebuilt list.
            gridTolerances.DataSource = _Tolerances;
        }

        /// <summary>
        /// Writes each row back into the HoleDesignData at index HoleTypeNumber, converting display
        /// units back with ConvertExternal. A null row value clears that tolerance.
        /// </summary>
        private void GetControls()
        {
            // The blank bulk row at index 0 is removed first so that it is not written into a hole
            // type. After that, every remaining row maps to a real hole type.
            if ( _HasBulkSelectionAction ) 
                _Tolerances.RemoveAt( 0 );

            foreach ( DesignTolerances data in _Tolerances )
            {
                HoleDesignData holedata = _Settings.HoleDefaults.HoleTypes[data.HoleTypeNumber];
                holedata.BackfillTolerance = data.Backfill.HasValue ? (double?)UnitsMgr.ConvertExternal(data.Backfill.Value, UnitType.Length) : null;
                holedata.RedrillTolerance = data.Redrill.HasValue ? (double?)UnitsMgr.ConvertExternal(data.Redrill.Value, UnitType.Length) : null;
                holedata.CollarXYTolerance = data.CollarXY.HasValue ? (double?)UnitsMgr.ConvertExternal(data.CollarXY.Value, UnitType.Length) : null;
                holedata.OverdrillTolerance = data.Overdrill.HasValue ? (double?)UnitsMgr.ConvertExternal(data.Overdrill.Value, UnitType.Length) : null;
                holedata.UnderdrillTolerance = data.Underdrill.HasValue ? (double?)UnitsMgr.ConvertExternal(data.Underdrill.Value, UnitType.Length) : null;
                // WetState is not nullable, so it is always converted and stored, even when it is
                // zero.
                holedata.WetStateTolerance = UnitsMgr.ConvertExternal(data.WetState, UnitType.Length);
                holedata.OverweightKgTolerance = data.OverweightKg.HasValue ? (double?)UnitsMgr.ConvertExternal(data.OverweightKg.Value, UnitType.DeckWeight) : null;
                holedata.UnderweightKgTolerance = data.UnderweightKg.HasValue ? (double?)UnitsMgr.ConvertExternal(data.UnderweightKg.Value, UnitType.DeckWeight) : null;
                // Percentages need no unit conversion and pass straight through.
                holedata.OverweightPCTolerance = data.OverweightPC.HasValue ? data.OverweightPC : null;
                holedata.UnderweightPCTolerance = data.UnderweightPC.HasValue ? data.UnderweightPC : null;
                holedata.UnderstemmedTolerance = data.Understemmed.HasValue ? (double?)UnitsMgr.ConvertExternal(data.Understemmed.Value, UnitType.Length) : null;
                holedata.OverstemmedTolerance = data.Overstemmed.HasValue ? (double?)UnitsMgr.ConvertExternal(data.Overstemmed.Value, UnitType.Length) : null;
            }
        }

        /// <summary>
        /// Each length or weight caption gets the current unit string from UnitsMgr in parentheses.
        /// The percentage columns keep their designer captions.
        /// </summary>
        private void SetUnits()
        {
            gridColumnBackfill.Caption = StrResources.stBackFill + " (" + UnitsMgr.UnitStr( UnitType.Length ) + ")";
            gridColumnRedrill.Caption = StrResources.stRedrill + " (" + UnitsMgr.UnitStr( UnitType.Length ) + ")";
            gridColumnOverdrill.Caption = StrResources.stOverdrill + " (" + UnitsMgr.UnitStr( UnitType.Length ) + ")";
            gridColumnUnderdrill.Caption = StrResources.stUnderdrill + " (" + UnitsMgr.UnitStr( UnitType.Length ) + ")";
            gridColumnWetState.Caption = StrResources.stWetState + " (" + UnitsMgr.UnitStr( UnitType.Length ) + ")";
            gridColumnCollarXY.Caption = StrResources.stCollarXY + " (" + UnitsMgr.UnitStr( UnitType.Length ) + ")";
            gridColumnOverweightKg.Caption = StrResources.stOverweight + " (" + UnitsMgr.UnitStr( UnitType.DeckWeight ) + ")";
            gridColumnUnderweightKg.Caption = StrResources.stUnderweight + " (" + UnitsMgr.UnitStr( UnitType.DeckWeight ) + ")";
            gridColumnOverstemmed.Caption = StrResources.stOverstemmed + " (" + UnitsMgr.UnitStr( UnitType.Length ) + ")";
            gridColumnUnderstemmed.Caption = StrResources.stUnderstemmed + " (" + UnitsMgr.UnitStr( UnitType.Length ) + ")";
            // Only the two kg editors are switched to the deck-weight unit metric. The other spin
            // editors keep the setup given by SetUIEditors.
            UIEditControlsMgr.UpdateUIEditorMetric( repositoryItemSpinEditOverweightKg, UnitType.DeckWeight );
            UIEditControlsMgr.UpdateUIEditorMetric( repositoryItemSpinEditUnderweightKg, UnitType.DeckWeight );
        }

        /// <summary>
        /// Builds CDDefinitions.MAX_HOLE_TYPES rows numbered 0 upward and fills each one from the
        /// preference store. These rows get no HoleTypeName.
        /// </summary>
        private void GetDefaults()
        {
            _Tolerances.Clear();
            for ( int i = 0; i < CDDefinitions.MAX_HOLE_TYPES; ++i )
                _Tolerances.Add( new DesignTolerances { HoleTypeNumber = i } );

            foreach ( DesignTolerances tol in _Tolerances )
                GetDefaults( tol );
        }

        /// <summary>
        /// Preference keys are numbered from 1, so hole type 0 reads from
        /// "SPDesignData/HoleTypeDefs1/...". Values are used as stored, with no UnitsMgr
        /// conversion.
        /// </summary>
        private void GetDefaults( DesignTolerances data )
        {
            int holetype = data.HoleTypeNumber;
            data.Backfill = GetNullableDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/BackfillTolerance" );
            data.Redrill = GetNullableDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/RedrillTolerance" );
            // Wet state falls back to 0 when missing. Every other tolerance falls back to null
            // through GetNullableDouble.
            data.WetState = PreferenceMgr.UserData.asDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/WetstateTolerance", 0 );
            // The key spelling "CollaryXYTolerance" is also used by SaveDefaults, so the two must
            // stay identical or saved values will not be read back.
            data.CollarXY = GetNullableDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/CollaryXYTolerance" );
            data.Overdrill = GetNullableDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/OverdrillTolerance" );
            data.Underdrill = GetNullableDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/UnderdrillTolerance" );
            data.OverweightKg = GetNullableDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/OverweightKgTolerance" );
            data.UnderweightKg = GetNullableDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/UnderweightKgTolerance" );
            data.OverweightPC = GetNullableDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/OverweightPcTolerance" );
            data.UnderweightPC = GetNullableDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/UnderweightPcTolerance" );
            data.Understemmed = GetNullableDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/UnderstemmedTolerance" );
            data.Overstemmed = GetNullableDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/OverstemmedTolerance" );
        }

        private double? GetNullableDouble( string nodeName )
        {
            string v = PreferenceMgr.UserData.asString( nodeName, "" );
            return !string.IsNullOrEmpty( v ) ? (double?)XmlConvert.ToDouble( v ) : null;
        }

        /// <summary>
        /// Saves every row in _Tolerances to the preference store.
        /// </summary>
        private void SaveDefaults()
        {
            foreach ( DesignTolerances tol in _Tolerances )
                SaveDefaults( tol );
        }

        /// <summary>
        /// Uses the same 1-based keys as GetDefaults(DesignTolerances). A null tolerance is written
        /// as a null value, so that a later read through GetNullableDouble returns null again.
        /// </summary>
        private void SaveDefaults( DesignTolerances data )
        {
            int holetype = data.HoleTypeNumber;
            if ( data.Backfill.HasValue )
                PreferenceMgr.UserData.SetDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/BackfillTolerance", data.Backfill.Value );
            else
                PreferenceMgr.UserData.SetValue( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/BackfillTolerance", (object)null );

            if ( data.Redrill.HasValue ) 
                PreferenceMgr.UserData.SetDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/RedrillTolerance", data.Redrill.Value );
            else
                PreferenceMgr.UserData.SetValue( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/RedrillTolerance", (object)null );

            if ( data.CollarXY.HasValue )
                PreferenceMgr.UserData.SetDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/CollaryXYTolerance", data.CollarXY.Value );
            else
                PreferenceMgr.UserData.SetValue( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/CollaryXYTolerance", (object)null );

            if ( data.Overdrill.HasValue )
                PreferenceMgr.UserData.SetDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/OverdrillTolerance", data.Overdrill.Value );
            else
                PreferenceMgr.UserData.SetValue( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/OverdrillTolerance", (object)null );

            if ( data.Underdrill.HasValue )
                PreferenceMgr.UserData.SetDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/UnderdrillTolerance", data.Underdrill.Value );
            else
                PreferenceMgr.UserData.SetValue( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/UnderdrillTolerance", (object)null );

            // Wet state has no null case, so its value is always written.
            PreferenceMgr.UserData.SetDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/WetstateTolerance", data.WetState );

            if ( data.OverweightKg.HasValue )
                PreferenceMgr.UserData.SetDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/OverweightKgTolerance", data.OverweightKg.Value );
            else
                PreferenceMgr.UserData.SetValue( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/OverweightKgTolerance", (object)null );

            if ( data.UnderweightKg.HasValue )
                PreferenceMgr.UserData.SetDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/UnderweightKgTolerance", data.UnderweightKg.Value );
            else
                PreferenceMgr.UserData.SetValue( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/UnderweightKgTolerance", (object)null );

            if ( data.OverweightPC.HasValue )
                PreferenceMgr.UserData.SetDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/OverweightPcTolerance", data.OverweightPC.Value );
            else
                PreferenceMgr.UserData.SetValue( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/OverweightPcTolerance", (object)null );

            if ( data.UnderweightPC.HasValue )
                PreferenceMgr.UserData.SetDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/UnderweightPcTolerance", data.UnderweightPC.Value );
            else
                PreferenceMgr.UserData.SetValue( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/UnderweightPcTolerance", (object)null );

            if ( data.Understemmed.HasValue )
                PreferenceMgr.UserData.SetDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/UnderstemmedTolerance", data.Understemmed.Value );
            else
                PreferenceMgr.UserData.SetValue( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/UnderstemmedTolerance", (object)null );

            if ( data.Overstemmed.HasValue )
                PreferenceMgr.UserData.SetDouble( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/OverstemmedTolerance", data.Overstemmed.Value );
            else
                PreferenceMgr.UserData.SetValue( "SPDesignData/HoleTypeDefs" + ( holetype + 1 ).ToString() + "/OverstemmedTolerance", (object)null );
        }

        #endregion
        #region Interface Implementations
        #region IAppSettingsPage
        /// <summary>
        /// Always reports success and leaves restartRequired unchanged.
        /// </summary>
        public bool AcceptChanges( ref bool restartRequired )
        {
            GetControlValues();
            return true;
        }

        /// <summary>
        /// Reloads the preference defaults into the checkbox and into _Tolerances, replacing the
        /// current rows.
        /// </summary>
        public void CopyFromProgramSettings()
        {
            checkCalcTolerancesUsingAdjDesignLength.Checked = PreferenceMgr.UserData.asBool( "SPDesignData/CalcTolerancesUsingAdjDesignLength", true );
            GetDefaults();
        }

        public string GetSettingsCaption()
        {
            return StrResources.stTolerancesOptions;
        }

        public bool ProgramOnly()
        {
            return false;
        }

        /// <summary>
        /// A container that is not a DesignData, or a null one, leaves _Settings null and switches
        /// the page to preference-default mode before the controls are filled.
        /// </summary>
        public void SetDataContainer( object dataContainer )
        {
            _Settings = dataContainer as DesignData;
            SetControlValues();
        }
        #endregion

        #region IucTranslationCheck
        /// <summary>
        /// Only one translation view exists for this page.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView( int view )
        {
            /*Disregard for now as there is only ine view*/
        }
        #endregion
        #endregion
    
        #region Events
        /// <summary>
        /// Checking the box inserts a blank DesignTolerances at index 0, which shifts every
        /// hole-type row down by one. Unchecking removes it. The comparison with
        /// _HasBulkSelectionAction stops a repeated event with the same state from adding or
        /// removing a second row.
        /// </summary>
        private void checkAllowBulk_CheckedChanged( object sender, EventArgs e )
        {
            if ( _HasBulkSelectionAction != checkAllowBulk.Checked )
            {
                if ( checkAllowBulk.Checked )
                    _Tolerances.Insert( 0, new DesignTolerances() );
                else
                    _Tolerances.RemoveAt( 0 );

                // The grid is bound to a plain List, so it must be told to reload after the insert
                // or removal.
                gridTolerances.RefreshDataSource();
            }
            _HasBulkSelectionAction = checkAllowBulk.Checked;
            // Refreshing the layout also switches multi-select on or off to match the checkbox.
            UpdateEnableState();
        }

        private void xtraTabControl1_SelectedPageChanged( object sender, DevExpress.XtraTab.TabPageChangedEventArgs e )
        {
            UpdateEnableState();
        }

        /// <summary>
        /// Shows only the columns of the selected tab: 0 is drilling (five columns), 1 is wet
        /// state, 2 is loading (six columns). It also renumbers their visible order after the name
        /// column.
        /// </summary>
        private void UpdateEnableState()
        {
            gridColumnBackfill.Visible = xtraTabControl1.SelectedTabPageIndex == 0;
            gridColumnRedrill.Visible = xtraTabControl1.SelectedTabPageIndex == 0;
            gridColumnCollarXY.Visible = xtraTabControl1.SelectedTabPageIndex == 0;
            gridColumnOverdrill.Visible = xtraTabControl1.SelectedTabPageIndex == 0;
            gridColumnUnderdrill.Visible = xtraTabControl1.SelectedTabPageIndex == 0;

            gridColumnWetState.Visible = xtraTabControl1.SelectedTabPageIndex == 1;

            gridColumnOverweightKg.Visible = xtraTabControl1.SelectedTabPageIndex == 2;
            gridColumnUnderweightKg.Visible = xtraTabControl1.SelectedTabPageIndex == 2;
            gridColumnOverweightPc.Visible = xtraTabControl1.SelectedTabPageIndex == 2;
            gridColumnUnderweightPc.Visible = xtraTabControl1.SelectedTabPageIndex == 2;
            gridColumnOverstemmed.Visible = xtraTabControl1.SelectedTabPageIndex == 2;
            gridColumnUnderstemmed.Visible = xtraTabControl1.SelectedTabPageIndex == 2;

            // Checkbox row selection is only possible in bulk mode, where it marks the rows that
            // the bulk row will change.
            gridView1.OptionsSelection.MultiSelect = checkAllowBulk.Checked;
            // Auto width is turned off only on the wet-state tab, which has a single value column.
            gridView1.OptionsView.ColumnAutoWidth = xtraTabControl1.SelectedTabPageIndex != 1;

            // The name column is set to index 0 both before and after the per-tab indexes, so it
            // stays first whatever order the other columns are given.
            gridColumnName.VisibleIndex = 0;
            switch ( xtraTabControl1.SelectedTabPageIndex )
            {
                case 0:
                    gridColumnBackfill.VisibleIndex = 1;
                    gridColumnRedrill.VisibleIndex = 2;
                    gridColumnCollarXY.VisibleIndex = 3;
                    gridColumnOverdrill.VisibleIndex = 4;
                    gridColumnUnderdrill.VisibleIndex = 5;
                    break;
                case 1: gridColumnWetState.VisibleIndex = 1; break;
                case 2:
                    gridColumnOverweightKg.VisibleIndex = 1;
                    gridColumnUnderweightKg.VisibleIndex = 2;
                    gridColumnOverweightPc.VisibleIndex = 3;
                    gridColumnUnderweightPc.VisibleIndex = 4;
                    gridColumnOverstemmed.VisibleIndex = 5;
                    gridColumnUnderstemmed.VisibleIndex = 6;
                    break;
            }
            gridColumnName.VisibleIndex = 0;
        }

        /// <summary>
        /// In bulk mode only the bulk row, data-source index 0, can be edited. Edits to other rows
        /// are cancelled and reach them only through SetAllSelected.
        /// </summary>
        private void gridView1_ShowingEditor( object sender, System.ComponentModel.CancelEventArgs e )
        {
            if ( checkAllowBulk.Checked ) 
                e.Cancel = gridView1.GetDataSourceRowIndex( gridView1.FocusedRowHandle ) != 0;
        }

        /// <summary>
        /// Copies a value into one tolerance, chosen by IndexFromColumn's numbering, for every
        /// selected row. Selected rows are turned into data-source indexes so that grid row order
        /// does not matter. The bulk row itself is skipped, and a column index of -1, such as the
        /// name column, does nothing.
        /// </summary>
        private void SetAllSelected( int col, double? value )
        {
            if ( col == -1 ) return;
            int[] selected = gridView1.GetSelectedRows();
            foreach ( int i in selected )
            {
                int rowIndex = gridView1.GetDataSourceRowIndex( i );
                if ( rowIndex == 0 ) continue;
                _Tolerances[rowIndex].SetValue( col, value );
            }
        }

        /// <summary>
        /// Outside bulk mode the grid writes the edited cell normally. In bulk mode the value being
        /// typed into the bulk row is copied at once to all selected rows. A null edit value is
        /// passed on as null, clearing that tolerance.
        /// </summary>
        private void repositoryItemSpinEdit_EditValueChanged( object sender, EventArgs e )
        {
            if ( !checkAllowBulk.Checked ) return;
            
            var spinEdit = sender as DevExpress.XtraEditors.SpinEdit;
            var col = IndexFromColumn( gridView1.FocusedColumn );
            // SpinEdit.Value is not nullable, so EditValue is checked first to keep a cleared cell
            // as null instead of a number.
            var value = spinEdit.EditValue != null ? (double?)spinEdit.Value : null;
            SetAllSelected( col, value );
            gridTolerances.RefreshDataSource();
        }

        /// <summary>
        /// Calls DoValidate on the in-place editor after every key release, so a typed value is
        /// validated while typing rather than only when the cell is left.
        /// </summary>
        private void repositoryItemSpinEdit_KeyUp( object sender, System.Windows.Forms.KeyEventArgs e )
        {
            (sender as DevExpress.XtraEditors.SpinEdit).DoValidate();
        }

        /// <summary>
        /// Each change of selection in bulk mode resets the bulk row to blank, so a value shown
        /// there never carries over to a new set of selected rows.
        /// </summary>
        private void gridView1_SelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            if ( !checkAllowBulk.Checked ) return;
            _Tolerances[0] = new DesignTolerances();
            gridView1.RefreshRow( gridView1.GetRowHandle(0) );
            var rowHandle = gridView1.GetRowHandle(0);
            // The bulk row must never be selected. The handler is detached while unselecting it so
            // that the unselect does not call this method again.
            if ( gridView1.IsRowSelected( rowHandle ) )
            {
                gridView1.SelectionChanged -= new SelectionChangedEventHandler( gridView1_SelectionChanged );
                gridView1.UnselectRow( rowHandle );
                gridView1.SelectionChanged += new SelectionChangedEventHandler( gridView1_SelectionChanged );
            }
        }

        private void gridView1_KeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
        {
        }

        /// <summary>
        /// Maps a grid column to the tolerance index that SetAllSelected and the bulk row pass to
        /// DesignTolerances.SetValue. The numbering does not follow the visible column order, for
        /// example Understemmed is 10 and Overstemmed is 11. The name column, or any other column,
        /// gives -1.
        /// </summary>
        private int IndexFromColumn( GridColumn col )
        {
            if ( col == gridColumnOverdrill )       return 0;
            if ( col == gridColumnUnderdrill )      return 1;
            if ( col == gridColumnCollarXY )        return 2;
            if ( col == gridColumnBackfill )        return 3;
            if ( col == gridColumnRedrill )         return 4;
            if ( col == gridColumnWetState )        return 5;
            if ( col == gridColumnOverweightKg )    return 6;
            if ( col == gridColumnUnderweightKg )   return 7;
            if ( col == gridColumnOverweightPc )    return 8;
            if ( col == gridColumnUnderweightPc )   return 9;
            if ( col == gridColumnUnderstemmed )    return 10;
            if ( col == gridColumnOverstemmed )     return 11;

            return -1;
        }

        /// <summary>
        /// Gives the same numbering as IndexFromColumn, but matches the editor's repository item by
        /// its Name.
        /// </summary>
        private int IndexFromSpinEdit( DevExpress.XtraEditors.SpinEdit edit )
        {
            if ( edit.Properties.Name == repositoryItemSpinEditOverdrill.Name ) return 0;
            if ( edit.Properties.Name == repositoryItemSpinEditUnderdrill.Name ) return 1;
            if ( edit.Properties.Name == repositoryItemSpinEditCollarXY.Name ) return 2;
            if ( edit.Properties.Name == repositoryItemSpinEditBackfill.Name ) return 3;
            if ( edit.Properties.Name == repositoryItemSpinEditRedrill.Name ) return 4;
            if ( edit.Properties.Name == repositoryItemSpinEditWetState.Name ) return 5;
            if ( edit.Properties.Name == repositoryItemSpinEditOverweightKg.Name ) return 6;
            if ( edit.Properties.Name == repositoryItemSpinEditUnderweightKg.Name ) return 7;
            if ( edit.Properties.Name == repositoryItemSpinEditOverweightPc.Name ) return 8;
            if ( edit.Properties.Name == repositoryItemSpinEditUnderweightPc.Name ) return 9;
            if ( edit.Properties.Name == repositoryItemSpinEditUnderstemmed.Name ) return 10;
            if ( edit.Properties.Name == repositoryItemSpinEditOverstemmed.Name ) return 11;
            return -1;
        }

        /// <summary>
        /// Handles Ctrl-Del in bulk mode, and only when the bulk row has focus. It clears the
        /// focused tolerance in every selected row and in the bulk row. The key is then marked
        /// handled so the grid does not process it further.
        /// </summary>
        private void gridTolerances_ProcessGridKey( object sender, System.Windows.Forms.KeyEventArgs e )
        {
            if ( !checkAllowBulk.Checked ) return;
            if ( gridView1.FocusedRowHandle == gridView1.GetRowHandle( 0 ) )
            {
                if ( e.KeyCode == System.Windows.Forms.Keys.Delete && e.Control )
                {
                    var col = IndexFromColumn( gridView1.FocusedColumn );
                    SetAllSelected( col, null );
                    _Tolerances[0].SetValue( col, null );
                    gridView1.RefreshRow( gridView1.GetRowHandle(0) );
                    gridTolerances.RefreshDataSource();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Finds a menu item by comparing its caption with the active grid localizer's text for the
        /// id, so the match keeps working when the grid strings are translated. Returns null when
        /// nothing matches.
        /// </summary>
        private DevExpress.Utils.Menu.DXMenuItem GetItemByStringId( DevExpress.Utils.Menu.DXPopupMenu menu, GridStringId id )
        {
            foreach ( DevExpress.Utils.Menu.DXMenuItem item in menu.Items )
                if ( item.Caption == GridLocalizer.Active.GetLocalizedString( id ) )
                    return item;
            return null;
        }

        /// <summary>
        /// Hides the sort and filter entries in column header menus, in line with sorting and
        /// filtering being switched off for this grid view.
        /// </summary>
        private void gridView1_PopupMenuShowing( object sender, PopupMenuShowingEventArgs e )
        {
            if ( e.MenuType == GridMenuType.Column )
            {
                var item = GetItemByStringId( e.Menu, GridStringId.MenuColumnSortDescending );
                if ( item != null ) item.Visible = false;

                item = GetItemByStringId( e.Menu, GridStringId.MenuColumnSortAscending );
                if ( item != null ) item.Visible = false;

                item = GetItemByStringId( e.Menu, GridStringId.MenuColumnClearSorting );
                if ( item != null ) item.Visible = false;

                item = GetItemByStringId( e.Menu, GridStringId.MenuColumnAutoFilterRowShow );
                if ( item != null ) item.Visible = false;

                item = GetItemByStringId( e.Menu, GridStringId.MenuColumnFilterEditor );
                if ( item != null ) item.Visible = false;

            }
        }
        #endregion
    }
}
