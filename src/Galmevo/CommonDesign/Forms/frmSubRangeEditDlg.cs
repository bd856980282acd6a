/*
 * Edits the deck lengths of a copied hole loading so that they fill a required length inside a
 * depth range, and can solve stem lengths for a target scaled depth of burial. Execute fills the
 * form's fields, shows it modally and, on OK, copies the edited lengths back into the caller's
 * array. Most of the setup happens in the Shown handler, because Execute assigns the fields only
 * after the constructor has run. Edits can come from the required-length spin, the grid cells or
 * the loading diagram. Each path rewrites _Lengths, _Weights, the DataTable and the loading, then
 * recomputes the remaining length and the scaled depth. FormClosing checks the consumed length
 * before it writes the grid lengths back into _Lengths.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Galmevo.CommonDesign.Classes;
using QuateLio;
using Galmevo.CommonDesign.Properties;
using Galmevo.WinForms;
using Calnoza.WinForms;

namespace Galmevo.CommonDesign.Forms
{
	public partial class frmSubRangeEditDlg : XtraForm, IFormTranslationCheck
	{
		//
		// UI Prefs manager
		//
		private UserInterfacePrefsMgr _UIPrefs;

		//
		// Loading to edit
		//
		private double[] _Lengths;
		/// <summary>
		/// Deck weights in working units, kept parallel to _Lengths; the array is allocated in
		/// Shown with the same size as _Lengths.
		/// </summary>
		private double[] _Weights;
		/// <summary>
		/// Set by the Delete button just before it closes with OK; Execute reports it through
		/// action only in edit mode.
		/// </summary>
		private bool _Delete;
		/// <summary>
		/// Set by the Add another button; Execute reports it through action only when not editing.
		/// </summary>
		private bool _AddAnother;
		/// <summary>
		/// True when an existing range is edited: the required length is shown from _Depth and
		/// locked, toe dragging is off, and the start/end checks on close are skipped.
		/// </summary>
		private bool _Edit;
		/// <summary>
		/// Grid source in display units, one row per deck with columns Deck, Length and Weight in
		/// that order; other code reads the cells by index 1 and 2. Several paths replace it with a
		/// new table from MakeDataTable, so the grid's DataSource is reassigned each time.
		/// </summary>
		private DataTable _Data;
		private HoleLoading _Loading;
		/// <summary>
		/// Length shown in the required-length spin when editing, in working units.
		/// </summary>
		private double _Depth;
		/// <summary>
		/// Range bounds in working units; they bound the required-length spin and the totals taken
		/// from the diagram.
		/// </summary>
		private double _MinValue;
		private double _MaxValue;
		/// <summary>
		/// Density of deck 1's explosive, read only when there are at least two decks; otherwise it
		/// stays 0. It feeds every scaled-depth calculation and solve.
		/// </summary>
		private double _ExplDensity;
		/// <summary>
		/// Sum of the grid lengths in working units, recomputed by UpdateRemainingLength and
		/// OnDiagramUpdate; FormClosing compares it with the required length.
		/// </summary>
		private double _ConsumedLength;
		/// <summary>
		/// Used to regenerate the decks whenever the required length changes.
		/// </summary>
		private SchemeAlternative _Alternative;

		/// <summary>
		/// While true, spinRequiredLength_EditValueChanged does not regenerate the loading from the
		/// alternative. It stays true until the end of Shown and is raised again around the
		/// programmatic spin update in OnDiagramUpdate.
		/// </summary>
		private bool _Setup = true;

		// -------------------------------------------

		public static bool Execute(IWin32Window parent, ref double[] lengths, SchemeAlternative alternative, HoleLoading loading, bool edit, bool canDelete, out bool action, double depth, double minDepth, double maxDepth)
				{
			// Returns true only for DialogResult.OK. Delete and Add another also close with OK, so
			// they go through the same FormClosing validation before their flag counts.
			using(var f = new frmSubRangeEditDlg())
			{
				// Copy parameters
				f._Lengths = (double[])lengths.Clone();
				f._Edit = edit;
				// Delete is offered only when editing and the caller allows it; Add another only
				// when adding.
				f.btnDelete.Visible = edit && canDelete;
				f.btnAddAnother.Visible = !edit;
				// The loading is cloned, so changes made in the dialog never reach the caller's
				// loading object. The lengths array is copied too, and written back to the
				// caller's array only when the dialog returns OK.
				f._Loading = (HoleLoading)loading.Clone();
				f._Alternative = alternative;
				f._MaxValue = maxDepth;
				f._MinValue = minDepth;
				f._Depth = depth;

				// All setup runs in the Shown handler during this call, after the fields above
				// have been set.
				var result = f.ShowDialog(parent) == DialogResult.OK;
				if(result)
				{
					// Copies in place, so the caller's array object is kept. The values are in
					// working units, because FormClosing converted them back from display units.
					Array.Copy(f._Lengths, lengths, lengths.Length);
				}

				// Copy properties back
				if(edit) 
				{
					// action carries one of two meanings depending on edit: deleted when editing,
					// add another when adding.
					action = f._Delete;
				}
				else
				{
					action = f._AddAnother;
				}

				return result;
			}
		}
		
		// -------------------------------------------

		public frmSubRangeEditDlg()
		{
			InitializeComponent();

            // The remembered controls are registered later, in Shown.
            _UIPrefs = new UserInterfacePrefsMgr(this);
		}

		private void frmLoadingTableItemDlg_Shown(object sender, EventArgs e)
		{
            SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);

			_UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
			// The scaled depth and both charge ratios are remembered across uses of the dialog;
			// the form also keeps its position and size.
			_UIPrefs.RememberProperty(spinScaledDepthOfBurial, "Value");
			_UIPrefs.RememberProperty(spinAboveCharge, "Value");
			_UIPrefs.RememberProperty(spinBelowCharge, "Value");

			// Now that we've restored everything, turn on the appropriate
			// edit control behavour
			UIEditControlsMgr.SetUIEditors(this);

			// Set up label unit strings
			labelUnitStr1.Text = UnitsMgr.UnitStr(UnitType.Length);
			labelUnitStr2.Text = UnitsMgr.UnitStr(UnitType.Length);
			labelUnitStr3.Text = UnitsMgr.UnitStr(UnitType.ScaledDepthOfBurial);
			labelUnitStr4.Text = UnitsMgr.UnitStr(UnitType.ScaledDepthOfBurial);

			// Set up required length spin control range
			spinRequiredLength.Properties.MinValue = (decimal)UnitsMgr.Convert(_MinValue, UnitType.Length);
			spinRequiredLength.Properties.MaxValue = (decimal)UnitsMgr.Convert(_MaxValue, UnitType.Length);

            // These assignments fire spinRequiredLength_EditValueChanged, which returns at once
            // because _Data is still null at this point.
            if(_Edit)
			{
				spinRequiredLength.EditValue = UnitsMgr.Convert(_Depth, UnitType.Length);
			}
			else
			{
				// A new range starts at the middle of the allowed span; for example, min 2 and max
				// 10 give 6 in working units, converted for display.
				spinRequiredLength.EditValue = UnitsMgr.Convert((_MaxValue + _MinValue) / 2, UnitType.Length);
			}

            // Copy current lengths values into data, and convert to from working units to display units
            _Loading.LoadingType = HoleLoadingType.Template;
            // The weights are read back from the decks after SetLengths. This assumes the loading
            // has at least as many decks as there are lengths.
            _Loading.SetLengths(_Lengths);
            _Weights = new double[_Lengths.Length];
            for(int i = 0; i < _Lengths.Length; i++)
            {
                _Weights[i] = _Loading.Decks[i].Weight;
            }

			// Hook function to catch when the loading editor is updated
            ucLoadingEditor31.SetLoading(_Loading);
            ucLoadingEditor31.OnUpdate += new LoadingEditorUpdateEventHandler(OnDiagramUpdate);

            // Make the data table
            _Data = MakeDataTable();
            gridControl1.DataSource = _Data;

			if(_Loading.NumDecks > 1)
			{
                _ExplDensity = _Loading.Decks[1].Explosive.Density;
            }

            // In edit mode the total length is fixed, so neither the spin nor a toe drag may
            // change it.
            spinRequiredLength.Enabled = !_Edit;
            ucLoadingEditor31.AllowToeDrag = !_Edit;

            // The scaled depth of burial summary only applies to 2 rows
            if (_Data.Rows.Count != 2)
            {
                labelControl4.Visible = false;
                labelScaledDepthOfBurial.Visible = false;
                labelUnitStr4.Visible = false;
            }

            // For 2 charges only need the target stem length ratio
            spinAboveCharge.Value = 1.0M;
            spinAboveCharge.Enabled = false;

            // Summary fields
            UpdateRemainingLength();
            UpdateScaledDepthOfBurial();

            ClearSdobText();
            UpdateEnableState();

            // From here on, changes to the required length regenerate the decks.
            _Setup = false;
		}


		/// <summary>
		/// Builds a fresh table with one row per deck of _Loading, converting _Lengths[i] and
		/// _Weights[i] from working to display units. The column names match the FieldName of each
		/// grid column. Both arrays must have at least as many entries as there are decks.
		/// </summary>
		private DataTable MakeDataTable()
		{
			var table = new System.Data.DataTable();

			table.Columns.Add(new DataColumn("Deck", typeof(string)));
			table.Columns[0].Caption = StrResources.stDeck;

			table.Columns.Add(new DataColumn("Length", typeof(double)));
			table.Columns[1].Caption = string.Format(StrResources.stLengthCaption, UnitsMgr.UnitStr(UnitType.Length));

			table.Columns.Add(new DataColumn("Weight", typeof(double)));
			table.Columns[2].Caption = string.Format(StrResources.stWeightCaption, UnitsMgr.UnitStr(UnitType.DeckWeight));
			
			for(int i = 0; i < _Loading.Decks.Count;i++ )
			{
				var row = table.NewRow();
				row[0] = _Loading.Decks[i].Explosive.PackName;
				row[1] = UnitsMgr.Convert(_Lengths[i], UnitType.Length);
				row[2] = UnitsMgr.Convert(_Weights[i], UnitType.DeckWeight);
				table.Rows.Add(row);
			}

			return table;
		}

		/// <summary>
		/// Only an OK close is validated; a cancelled close keeps the dialog open with its state
		/// intact. All checks use a 0.1 tolerance in working units. For example, required 12.0 with
		/// consumed 11.95 passes, while consumed 11.8 is rejected.
		/// </summary>
		private void frmLoadingTableItemDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
            // Check if we're about to exit OK, validate the input
            if(DialogResult == DialogResult.OK)
            {
                // The message shows the spin value, which is in display units.
                if (Math.Abs(_ConsumedLength - UnitsMgr.ConvertExternal((double)spinRequiredLength.Value, UnitType.Length)) > 0.1)
                {
                    e.Cancel = true;
                    XtraMessageBox.Show(this, string.Format(StrResources.stBadConsumedLen, (double)spinRequiredLength.Value, UnitsMgr.UnitStr(UnitType.Length)), StrResources.stInvalidDepth);
                }
				else if(Math.Abs(_ConsumedLength - _MinValue) < 0.1 && !_Edit)
				{
					e.Cancel = true;
					XtraMessageBox.Show(this, StrResources.stBadStartLen, StrResources.stInvalidDepth);
				}
				else if(Math.Abs(_ConsumedLength - _MaxValue) < 0.1 && !_Edit)
				{
					e.Cancel = true;
					XtraMessageBox.Show(this, StrResources.stBadEndLen, StrResources.stInvalidDepth);
				}
				else
				{
					// Copy display values back to length parameters
					for(int i = 0; i < _Data.Rows.Count; i++)
					{
						// Column 1 holds display-unit lengths; this is the only point where a
						// validated OK writes them back into _Lengths for Execute to return.
						_Lengths[i] = UnitsMgr.ConvertExternal((double)_Data.Rows[i].ItemArray[1], UnitType.Length);
					}
				}
			}

			// Preferences are saved on every close attempt, including ones cancelled above.
			_UIPrefs.Save();
		}


		#region IFormTranslationCheck Members

		/// <summary>
		/// These explicit members pass the translation checker's calls to the form's own Hide,
		/// Close and Location.
		/// </summary>
		void IFormTranslationCheck.Hide()
		{
			base.Hide();
		}

		void IFormTranslationCheck.Close()
		{
			base.Close();
		}

		public int GetNumTranslationViews()
		{
			// The dialog has a single layout to check.
			return 1;
		}

		public void ShowTranslationView(int view)
		{
			// The view index is ignored and the form is shown modelessly.
			Show();
		}

		System.Drawing.Point IFormTranslationCheck.Location
		{
			get
			{
				return this.Location;
			}
			set
			{
				this.Location = value;
			}
		}
		#endregion


		/// <summary>
		/// Scaled depth is shown only for two decks, row 0 being the stem above row 1. Its labels
		/// are hidden in Shown for any other count. Both lengths are converted to working units and
		/// combined with the hole diameter and _ExplDensity.
		/// </summary>
		private void UpdateScaledDepthOfBurial()
		{
            if (_Data.Rows.Count != 2)
            {
                return;
            }

            var sdob = HoleLoading.CalcScaledDepthOfBurial(
                UnitsMgr.ConvertExternal((double)_Data.Rows[0][1], UnitType.Length),
                UnitsMgr.ConvertExternal((double)_Data.Rows[1][1], UnitType.Length),
                _Loading.Diameter, _ExplDensity);

            labelScaledDepthOfBurial.Text = UnitsMgr.DisplayStr(sdob, UnitType.ScaledDepthOfBurial, "F2");

		}

		/// <summary>
		/// Runs when the user changes the diagram. It reads every deck length and weight from the
		/// editor's loading and sums them; for example, decks of 3.0 and 7.0 give a total of 10.0.
		/// In add mode, a total inside the range replaces the required length.
		/// </summary>
		private void OnDiagramUpdate(object sender, LoadingEditorUpdateEventArgs e)
		{
            var tot = 0.0;
			// Copy lengths and weights to local arrays
			for(int i = 0; i < _Data.Rows.Count; i++)
			{
				_Lengths[i] = ucLoadingEditor31.Loading.Decks[i].Length;
				_Weights[i] = ucLoadingEditor31.Loading.Decks[i].Weight;
                tot += _Lengths[i];
			}

            if (spinRequiredLength.Enabled && tot >= _MinValue && tot <= _MaxValue)
			{
                // With _Setup raised, the spin's change handler rebuilds the display from the
                // lengths just read instead of regenerating decks from the alternative.
                _Setup = true;
				spinRequiredLength.EditValue = UnitsMgr.Convert(tot, UnitType.Length);
                _Setup = false;
            }

            // Update data with new solution
            _Data = MakeDataTable();
            gridControl1.DataSource = _Data;

            // Update counter
            var target = UnitsMgr.ConvertExternal(Convert.ToDouble(spinRequiredLength.Value), UnitType.Length);
            // If the total fell outside the range, the spin keeps its old value and the label
            // below shows the gap. For example, target 12 and consumed 10 show 2.
            _ConsumedLength = 0.0;
            foreach (DataRow row in _Data.Rows)
            {
                _ConsumedLength += UnitsMgr.ConvertExternal((double)row[1], UnitType.Length);
            }
            labelRemainingLength.Text = UIEditControlsMgr.DisplayLengthValue(target - _ConsumedLength, "HOLE_LENGTH");

            gridControl1.RefreshDataSource();
            gridControl1.Refresh();
		}

		private void UpdateEnableState()
		{
            // The chained assignment both enables spinAboveCharge and sets enable2Layer, true only
            // for exactly three decks.
            bool enable2Layer = spinAboveCharge.Enabled = _Data.Rows.Count == 3;

            labelControl5.Enabled = enable2Layer;
            labelControl6.Enabled = enable2Layer;
            spinAboveCharge.Enabled = enable2Layer;
            spinBelowCharge.Enabled = enable2Layer;
			// Solving needs at least two decks and a scaled depth above 0.01; the spin's minimum
			// of 0.1 normally satisfies the second condition.
			btnFind.Enabled = (double) spinScaledDepthOfBurial.Value > 0.01 && _Data.Rows.Count > 1;
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			// The flag is set before closing so that Execute can read it after ShowDialog returns.
			_Delete = true;
            DialogResult = DialogResult.OK;
            Close();
		}

		private void btnAddAnother_Click(object sender, EventArgs e)
		{
			_AddAnother = true;
            DialogResult = DialogResult.OK;
            Close();

		}

        /// <summary>
        /// Returns while the table is still missing, which happens during the early spin assignment
        /// in Shown.
        /// </summary>
        private void spinRequiredLength_EditValueChanged(object sender, EventArgs e)
        {
            if (_Data == null)
            {
                return;
            }

            // Make sure we've created our model, gets called too early otherwise.
            if (_Alternative != null)
            {
                if (!_Setup)
                {
                    // Clear the editor loading, the re-calculate stuff
                    _Loading.Clear();
                    // The decks are regenerated to fill 0 up to the new required length in working
                    // units. The copy loop below assumes the regenerated loading has at least as
                    // many decks as the table has rows.
                    _Alternative.SetLoading(_Loading, 0, UnitsMgr.ConvertExternal((double)spinRequiredLength.Value, UnitType.Length), 0);

                    // Copy new decks, then get ready to update the whole display
                    for (int i = 0; i < _Data.Rows.Count; i++)
                    {
                        _Lengths[i] = _Loading.Decks[i].Length;
                        _Weights[i] = _Loading.Decks[i].Weight;
                    }
                }

                // Update data with new solution
                _Data = MakeDataTable();
                // The table is rebuilt from the new arrays, and the same loading is given back to
                // the editor so that grid and diagram agree.
                ucLoadingEditor31.SetLoading(_Loading);
                ucLoadingEditor31.Refresh();
                gridControl1.DataSource = _Data;
                gridControl1.RefreshDataSource();
                gridControl1.Refresh();
            }

            UpdateRemainingLength();
            UpdateScaledDepthOfBurial();

            // Any earlier solve message is cleared, because its inputs have changed.
            ClearSdobText();
            UpdateEnableState();
        }

        // Solve for scaled depth based on number of deck values and target value
        private void btnFind_Click(object sender, EventArgs e)
        {
            // With only one stem, then there is nothing we can do
            if(_Data.Rows.Count < 2)
            {
                ShowSdobError();
                return;
            }

            // Standard case, 2 decks
            if (_Data.Rows.Count == 2)
            {
                SolveTwoRows();
                UpdateScaledDepthOfBurial();
                return;
            }

            if (_Data.Rows.Count == 3)
            {
                // Three decks are solved as a top and a bottom deck around a middle deck; see
                // SolveThreeRows.
                SolveThreeRows();
                return;
            }

            // With more decks, if the top is non-explosive and the next is explosive,
            // solve the top two like a 2-deck case.
            if (_Loading.Decks[0].IsNonExplosive && !_Loading.Decks[1].IsNonExplosive)
            {
                SolveTopTwo();
                UpdateScaledDepthOfBurial();
                return;
            }

            // Too hard to solve, admit defeat
            ShowSdobError();
            
        }

        private void SolveTwoRows()
        {
            // Both values come from display units: the whole required length is split, using the
            // scaled depth target.
            var totalLength = UnitsMgr.ConvertExternal(Convert.ToDouble(spinRequiredLength.Value), UnitType.Length);

            var target = UnitsMgr.ConvertExternal(Convert.ToDouble(spinScaledDepthOfBurial.Value), UnitType.ScaledDepthOfBurial);
            
            SolveTwoRows(totalLength, target);
        }

        private void SolveTopTwo()
        {
            // Only the span down to the end of deck 1 is split, so decks below it keep their
            // lengths.
            var totalLength = _Loading.Decks[1].DeckEnd;

            var target = UnitsMgr.ConvertExternal(Convert.ToDouble(spinScaledDepthOfBurial.Value), UnitType.ScaledDepthOfBurial);

            SolveTwoRows(totalLength, target);
        }

        /// <summary>
        /// On success the stem becomes row 0 and the rest of the span row 1. For example, a span of
        /// 10 with a stem of 3.2 gives 3.2 and 6.8. Lengths are written to both the table and the
        /// loading, and weights are then read back from the decks so that they match the new
        /// lengths. On failure nothing is changed.
        /// </summary>
        private void SolveTwoRows(double totalLength, double target)
        {
            double stemLength;

            if (SolveScaledDepth(totalLength, target, out stemLength))
            {
                _Data.Rows[0][1] = UnitsMgr.Convert(stemLength, UnitType.Length);
                _Data.Rows[1][1] = UnitsMgr.Convert(totalLength - stemLength, UnitType.Length);
                _Loading.Decks[0].Length = stemLength;
                _Loading.Decks[1].Length = totalLength - stemLength;
                _Data.Rows[0][2] = UnitsMgr.Convert(_Loading.Decks[0].Weight, UnitType.DeckWeight);
                _Data.Rows[1][2] = UnitsMgr.Convert(_Loading.Decks[1].Weight, UnitType.DeckWeight);
                
                // ShowSdobSuccess also calls UpdateRemainingLength, which copies the table just
                // written into _Lengths and the diagram; the table must be written first.
                ShowSdobSuccess();
            }
            else
            {
                ShowSdobError();
            }

        }

        private void SolveThreeRows()
        {

            var totalLength = UnitsMgr.ConvertExternal(Convert.ToDouble(spinRequiredLength.Value), UnitType.Length);

            var target = UnitsMgr.ConvertExternal(Convert.ToDouble(spinScaledDepthOfBurial.Value), UnitType.ScaledDepthOfBurial);

            SolveThreeRows(totalLength, target);
        }

        private void SolveThreeRows(double totalLength, double target)
        {

            // The top and bottom targets are the main target scaled by the two ratio spins. For
            // example, target 1.5 with ratios 1.0 and 0.4 gives 1.5 and 0.6.
            var t1 =  target * Convert.ToDouble(spinAboveCharge.Value);
            var t2 = target * Convert.ToDouble(spinBelowCharge.Value);

            var diameter = _Loading.Diameter;

            // Solve for first, then second, then re-scale into the first and middle
            double HxFirst;
            double HxSecond;

            // Each deck is solved on its own against the whole length, and the middle deck gets
            // what remains. If either solve fails, nothing is changed.
            if (SolveScaledDepth(totalLength, t1, out HxFirst) && SolveScaledDepth(totalLength, t2, out HxSecond))
            {
                // Middle deck is what is left
                var HxMid = totalLength - (HxFirst + HxSecond);

                // The result is kept only when the middle deck is longer than ten times the
                // diameter divided by 1000; a diameter of 89 gives 0.89. A shorter middle deck
                // falls through to the formula below.
                if (HxMid > 10.0 * _Loading.Diameter / 1000.0)
                {
                    _Data.Rows[0][1] = UnitsMgr.Convert(HxFirst, UnitType.Length);
                    _Data.Rows[1][1] = UnitsMgr.Convert(HxMid, UnitType.Length);
                    _Data.Rows[2][1] = UnitsMgr.Convert(HxSecond, UnitType.Length);
                    _Loading.Decks[0].Length = HxFirst;
                    _Loading.Decks[1].Length = HxMid;
                    _Loading.Decks[2].Length = HxSecond;
                    _Data.Rows[0][2] = UnitsMgr.Convert(_Loading.Decks[0].Weight, UnitType.DeckWeight);
                    _Data.Rows[1][2] = UnitsMgr.Convert(_Loading.Decks[1].Weight, UnitType.DeckWeight);
                    _Data.Rows[2][2] = UnitsMgr.Convert(_Loading.Decks[2].Weight, UnitType.DeckWeight);

                    ShowSdobSuccess();
                    return;
                }
            }
            else
            {
                ShowSdobError();
                return;
            }
       
            // Wide stemming of centre deck fails, try narrow stemming of
            // centre deck instead.
            double StemMid = Math.Pow(totalLength / (t1 + t2), 3.0) * 4000.0 /
                (_ExplDensity * Math.PI * diameter * diameter);
            double HxStem = totalLength - StemMid;

            // HxStem is split between top and bottom in the ratio t1 : t2. With t1 = 3 and t2 = 2,
            // 9.15 gives about 5.49 on top and 3.66 below.
            _Data.Rows[0][1] = UnitsMgr.Convert(HxStem * t1 / (t1 + t2), UnitType.Length);
            _Data.Rows[1][1] = UnitsMgr.Convert(StemMid, UnitType.Length);
            _Data.Rows[2][1] = UnitsMgr.Convert(HxStem * t2 / (t1 + t2), UnitType.Length);
            _Loading.Decks[0].Length = HxStem * t1 / (t1 + t2);
            _Loading.Decks[1].Length = StemMid;
            _Loading.Decks[2].Length = HxStem * t2 / (t1 + t2);
            _Data.Rows[0][2] = UnitsMgr.Convert(_Loading.Decks[0].Weight, UnitType.DeckWeight);
            _Data.Rows[1][2] = UnitsMgr.Convert(_Loading.Decks[1].Weight, UnitType.DeckWeight);
            _Data.Rows[2][2] = UnitsMgr.Convert(_Loading.Decks[2].Weight, UnitType.DeckWeight);
            
            ShowSdobSuccess();
        }

        // Wrapper that supplies the loading's diameter and explosive density
        private bool SolveScaledDepth(double totalLength, double target,out double stemLength)
        {
            // stemLength is used by the callers only when this returns true.
            return HoleLoading.SolveScaledDepth(totalLength, target, _Loading.Diameter, _ExplDensity, out stemLength);
        }

        private void ShowSdobError()
        {
            // The red message reports a failed solve and leaves the deck lengths unchanged.
            labelFindSdobResult.ForeColor = System.Drawing.Color.DarkRed;
            SetSdobText(StrResources.stScaledDepthFailedToSolve);

        }

        private void ShowSdobSuccess()
        {
            labelFindSdobResult.ForeColor = System.Drawing.Color.DarkGreen;
            SetSdobText(StrResources.stScaledDepthSolved);

            // After a successful solve, the remaining-length label and the diagram are refreshed
            // from the updated table.
            UpdateRemainingLength();
        }

        private void SetSdobText(string s)
        {
            labelFindSdobResult.Text = s;
        }

        private void ClearSdobText()
        {
            labelFindSdobResult.Text = "";

        }

        private void spinScaledDepthOfBurial_EditValueChanged(object sender, EventArgs e)
        {
            // A changed target or ratio makes the last solve message stale, so it is cleared.
            ClearSdobText();
        }

        private void spinAboveCharge_EditValueChanged(object sender, EventArgs e)
        {
            ClearSdobText();
        }

        private void spinBelowCharge_EditValueChanged(object sender, EventArgs e)
        {
            ClearSdobText();
        }

        private void UpdateRemainingLength()
        {
            // Returns while the table is missing, which happens during early setup events.
            if (_Data == null)
            {
                return;
            }

            var target = UnitsMgr.ConvertExternal(Convert.ToDouble(spinRequiredLength.Value), UnitType.Length);

            
            // Summed in working units; FormClosing relies on this value being current.
            _ConsumedLength = 0.0;
            foreach(DataRow row in _Data.Rows)
            {
                _ConsumedLength += UnitsMgr.ConvertExternal((double)row[1], UnitType.Length);
            }
            labelRemainingLength.Text = UIEditControlsMgr.DisplayLengthValue(target - _ConsumedLength, "HOLE_LENGTH");

            //  Update the image
            for (int i = 0; i < _Data.Rows.Count; i++)
            {
                // The diagram is driven from the table, so grid edits and solves reach it through
                // here.
                _Lengths[i] = UnitsMgr.ConvertExternal((double)_Data.Rows[i].ItemArray[1], UnitType.Length);
            }

            ucLoadingEditor31.UpdateLengths(_Lengths);

            for(int i = 0; i < _Lengths.Length; i++)
            {
                // Weights are read back from the editor after its lengths change. This assumes its
                // loading has at least _Lengths.Length decks.
                _Weights[i] = ucLoadingEditor31.Loading.Decks[i].Weight;
            }


            
        }

        #region Grid events
        private void gridView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            var target = UnitsMgr.ConvertExternal(Convert.ToDouble(spinRequiredLength.Value), UnitType.Length);

            var rowHandle = gridView1.FocusedRowHandle;
            // The row comes from the focused row rather than from the event arguments.
            var index = gridView1.GetDataSourceRowIndex(rowHandle);

            if(e.Column.FieldName == "Weight")
            {
                // After a weight edit the length cell is refreshed from the deck, and after a
                // length edit the weight cell is, so the row shows whatever the deck now reports.
                _Loading.Decks[index].Weight = UnitsMgr.ConvertExternal((double) e.Value, UnitType.DeckWeight);
                _Data.Rows[index][1] = UnitsMgr.Convert(_Loading.Decks[index].Length, UnitType.Length);
            }
            else
            {
                _Loading.Decks[index].Length = UnitsMgr.ConvertExternal((double)e.Value, UnitType.Length);
                _Data.Rows[index][2] = UnitsMgr.Convert(_Loading.Decks[index].Weight, UnitType.DeckWeight);
                
            }

            // Normalise stem length to force consistent total
            if (_Data.Rows.Count == 2)
            {
                // Update complimentary cell if there are only 2
                if (index == 0)
                {
                    // With two decks the other row takes target minus this row, floored at 0. For
                    // example, target 10 with row 0 set to 3.5 gives 6.5, and row 0 set to 12
                    // gives 0.
                    _Data.Rows[1][1] = Math.Max(0.0, UnitsMgr.Convert(target, UnitType.Length) - (double)_Data.Rows[0][1]);
					_Loading.Decks[1].Length = UnitsMgr.ConvertExternal((double)_Data.Rows[1][1], UnitType.Length);
                    _Data.Rows[1][2] = UnitsMgr.Convert(_Loading.Decks[1].Weight, UnitType.DeckWeight);
				}
                else
                {
                    _Data.Rows[0][1] = Math.Max(0.0, UnitsMgr.Convert(target, UnitType.Length) - (double)_Data.Rows[1][1]);
					_Loading.Decks[0].Length = UnitsMgr.ConvertExternal((double)_Data.Rows[0][1], UnitType.Length);
					_Data.Rows[0][2] = UnitsMgr.Convert(_Loading.Decks[0].Weight, UnitType.DeckWeight);
				}
            }

            // Force update of grid display
            gridView1.RefreshData();
            UpdateRemainingLength();
            UpdateScaledDepthOfBurial();

            ClearSdobText();
            UpdateEnableState();
        }

        /// <summary>
        /// Repeats the CellValueChanged updates while the editor's value is still changing, so the
        /// grid, the diagram and the remaining length track the edit live.
        /// </summary>
        private void gridView1_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            var target = UnitsMgr.ConvertExternal(Convert.ToDouble(spinRequiredLength.Value), UnitType.Length);

            var rowHandle = gridView1.FocusedRowHandle;
            var index = gridView1.GetDataSourceRowIndex(rowHandle);

            var editValue = 0.0;
            if(e.Value is string)
            {
                // The text is parsed with the current culture; text that cannot be parsed leaves
                // 0.0, so the deck is briefly set to zero while typing.
                Double.TryParse((string)e.Value, out editValue);
            }
            else
            {
                editValue = Convert.ToDouble(e.Value);
            }

            if(e.Column.FieldName == "Weight")
            {
                _Loading.Decks[index].Weight = UnitsMgr.ConvertExternal(editValue, UnitType.DeckWeight);
                _Data.Rows[index][1] = UnitsMgr.Convert(_Loading.Decks[index].Length, UnitType.Length);
            }
            else
            {
                _Loading.Decks[index].Length = UnitsMgr.ConvertExternal(editValue, UnitType.Length);
                _Data.Rows[index][1] = UnitsMgr.Convert(_Loading.Decks[index].Length, UnitType.Length);
                _Data.Rows[index][2] = UnitsMgr.Convert(_Loading.Decks[index].Weight, UnitType.DeckWeight);
                
            }

            // Normalise stem length to force consistent total
            if (_Data.Rows.Count == 2)
            {
                // Update complimentary cell if there are only 2
                if (index == 0)
                {
                    _Data.Rows[1][1] = Math.Max(0.0, UnitsMgr.Convert(target, UnitType.Length) - (double)_Data.Rows[0][1]);
					_Loading.Decks[1].Length = UnitsMgr.ConvertExternal((double)_Data.Rows[1][1], UnitType.Length);
					_Data.Rows[1][2] = UnitsMgr.Convert(_Loading.Decks[1].Weight, UnitType.DeckWeight);
				}
                else
                {
					_Data.Rows[0][1] = Math.Max(0.0, UnitsMgr.Convert(target, UnitType.Length) - (double)_Data.Rows[1][1]);
					_Loading.Decks[0].Length = UnitsMgr.ConvertExternal((double)_Data.Rows[0][1], UnitType.Length);
					_Data.Rows[0][2] = UnitsMgr.Convert(_Loading.Decks[0].Weight, UnitType.DeckWeight);
				}
            }

            // Force update of grid display
            gridView1.RefreshData();
            gridControl1.Refresh();
            UpdateRemainingLength();
            UpdateScaledDepthOfBurial();

            ClearSdobText();
            UpdateEnableState();
        }

        private void gridView1_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Column 2 is Weight; only its editor is restricted.
            if(gridView1.FocusedColumn.AbsoluteIndex != 2)
            {
                return;
            }
            var index = gridView1.GetDataSourceRowIndex(gridView1.FocusedRowHandle);
            if(index >= 0 && index < _Loading.Decks.Count)
            {
                // Non-explosive decks get no weight editor, so their weight cannot be typed. The
                // index is checked against the deck count before use.
                if(_Loading.Decks[index].IsNonExplosive)
                {
                    e.Cancel = true;
                }
            }
        }

        private void gridView1_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            if(e.Column.AbsoluteIndex != 2)
            {
                return;
            }
            var index = gridView1.GetDataSourceRowIndex(e.RowHandle);
            if(index >= 0 && index < _Loading.Decks.Count)
            {
                if(_Loading.Decks[index].IsNonExplosive)
                {
                    // Greys the same weight cells whose editor ShowingEditor blocks.
                    e.Appearance.BackColor = System.Drawing.Color.LightGray;
                }
            }
        }

        private void gridView1_CustomRowCellEditForEditing(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            if(e.Column.AbsoluteIndex != 2)
            {
                return;
            }
            var index = gridView1.GetDataSourceRowIndex(e.RowHandle);
            if(index >= 0 && index < _Loading.Decks.Count)
            {
                if(_Loading.Decks[index].IsNonExplosive)
                {
                    // Non-explosive decks get the read-only text editor; every other deck gets the
                    // whole-number spin editor, capped at 9999.
                    e.RepositoryItem = repositoryItemTextNoEdit;
                    return;
                }
            }

            e.RepositoryItem = repositoryItemSpinEdit2;

        }

        #endregion

    }
}
