/*
 * Checks a plan before it is exported, in two passes: InitialValidation runs when the form starts
 * and PreExportValidation runs just before the send. InitialValidation gathers ValidationEvent
 * lists from the loading-rule and other-condition checks, groups them by IsFatal and Dependency
 * into one HTML text, and shows it as a warning. It then runs the duplicate-collar check, which
 * can close the form. PreExportValidation builds its own event list, shows fatal groups as an
 * error and returns false, then asks Yes/No about non-fatal groups, initiators, surface tie-up,
 * deck actuals and drill data. Those answers clear the _Include... flags and set
 * _DrillDataExportOption, which the export reads when the method returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;

using Galmevo.SPCommon;
using Cosmos.Contracts.Api;
using Galmevo.EVLibrary;
using RestSharp;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using System.Drawing;

namespace Cosmos.XApi
{
    public partial class frmExportPlan : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Fatal findings here are only displayed and block nothing. The only way this method ends
        /// the form is a No answer in the duplicate-collar prompt. Groups are written in a fixed
        /// order: fatal loading rules, rules not applied, non-fatal loading rules, then the
        /// other-condition groups.
        /// </summary>
        private void InitialValidation()
        {
            HtmlFormattedText _FormattedText = new HtmlFormattedText();

            List<ValidationEvent> _List = ValidationLoadingRulesCannotBeExported();
            if (_List.Where(x => x.IsFatal).Count() > 0)
            {
                // Each group has the same shape: a heading added at level 0 with flag true, its
                // messages at level 1 with flag false, and a blank line to separate it from the
                // next group.
                _FormattedText.AddLine(Galmevo.SPCommon.Properties.StrResources.stCosmosExportLoadingRulesCannotBeSent0a, 0, true);
                _FormattedText.AddLines(_List.Where(x => x.IsFatal).Select(x => x.Message), 1, false);
                _FormattedText.AddLine();
            }
            List<ValidationEvent> _ListNotApplied = ValidationLoadingRulesWillNotBeApplied();
            if (_ListNotApplied.Count > 0)
            {
                _FormattedText.AddLine(Galmevo.SPCommon.Properties.StrResources.stCosmosExportLoadingRulesNotApplied0, 0, true);
                _FormattedText.AddLines(_ListNotApplied.Select(x => x.Message), 1, false);
                _FormattedText.AddLine();
            }
            // Non-fatal loading-rule events are listed after the not-applied group, so the message
            // reads from the most severe finding down.
            if (_List.Where(x => !x.IsFatal).Count() > 0)
            {
                _FormattedText.AddLine(Galmevo.SPCommon.Properties.StrResources.stCosmosExportLoadingRulesCannotBeSent0, 0, true);
                _FormattedText.AddLines(_List.Where(x => !x.IsFatal).Select(x => x.Message), 1, false);
                _FormattedText.AddLine();
            }

            //Other validations
            _List = ValidationOtherConditionsAll();
            // _List is reused for the other-condition events, since the loading-rule events are
            // already written out. All events are split by IsFatal, while ActualLoading and
            // SurfaceTieUp events are listed whatever their IsFatal. Events with any other
            // Dependency value from this list are not shown.
            if (_List.Where(x => x.Dependency == ValidationDependency.All && x.IsFatal).Count() > 0)
            {
                _FormattedText.AddLine(Galmevo.SPCommon.Properties.StrResources.stCosmosExportProblemAll, 0, true);
                _FormattedText.AddLines(_List.Where(x => x.Dependency == ValidationDependency.All && x.IsFatal).Select(x => x.Message), 1, false);
                _FormattedText.AddLine();
            }
            if (_List.Where(x => x.Dependency == ValidationDependency.All && !x.IsFatal).Count() > 0)
            {
                _FormattedText.AddLine(Galmevo.SPCommon.Properties.StrResources.stCosmosExportProblemAll1, 0, true);
                _FormattedText.AddLines(_List.Where(x => x.Dependency == ValidationDependency.All && !x.IsFatal).Select(x => x.Message), 1, false);
                _FormattedText.AddLine();
            }
            if (_List.Where(x => x.Dependency == ValidationDependency.ActualLoading).Count() > 0)
            {
                _FormattedText.AddLine(Galmevo.SPCommon.Properties.StrResources.stCosmosExportProblemActualLoading, 0, true);
                _FormattedText.AddLines(_List.Where(x => x.Dependency == ValidationDependency.ActualLoading).Select(x => x.Message), 1, false);
                _FormattedText.AddLine();
            }
            if (_List.Where(x => x.Dependency == ValidationDependency.SurfaceTieUp).Count() > 0)
            {
                _FormattedText.AddLine(Galmevo.SPCommon.Properties.StrResources.stCosmosExportProblemSurfaceTieup, 0, true);
                _FormattedText.AddLines(_List.Where(x => x.Dependency == ValidationDependency.SurfaceTieUp).Select(x => x.Message), 1, false);
                _FormattedText.AddLine();
            }
            // Count is zero only when every list above added nothing, and in that case no message
            // box appears.
            if (_FormattedText.Count > 0)
            {
                DevExpress.XtraEditors.XtraMessageBoxArgs _XtraMessageBoxArgs = new DevExpress.XtraEditors.XtraMessageBoxArgs();
                _XtraMessageBoxArgs.Owner = this;
                _XtraMessageBoxArgs.Icon = Galmevo.SPCommon.Properties.Resources.BlastIQ_Warning;
                _XtraMessageBoxArgs.Buttons = Galmevo.WinForms.Classes.XtraMessageBoxHelpers.GetMessageBoxButtons(MessageBoxButtons.OK);
                _XtraMessageBoxArgs.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
                _XtraMessageBoxArgs.Caption = Galmevo.SPCommon.Properties.StrResources.stWarning;
                _XtraMessageBoxArgs.Text = _FormattedText.GetFormattedText();
                // Links in the HTML text are opened by handing ee.Link to Process.Start.
                _XtraMessageBoxArgs.HyperlinkClick += (sender, ee) => System.Diagnostics.Process.Start(ee.Link);
                DevExpress.XtraEditors.XtraMessageBox.Show(_XtraMessageBoxArgs);
            }

            // This runs after the warning is dismissed. A false result means the user declined to
            // continue with duplicate collars.
            if (!DuplicateLocalCollarValidation())
            {
                this.Close();
            }
        }

        /// <summary>
        /// Returns false only when duplicates exist and the user answers No. It returns true when
        /// there are no duplicates or the user answers Yes.
        /// </summary>
        private bool DuplicateLocalCollarValidation()
        {
            // Only holes that pass HolePostDto.IsValidToSend are compared. Each hole is wrapped
            // with its Coords as the position and itself as the payload, so every returned pair
            // (Item1, Item2) maps back to two SPHole objects. Points within 0.01 of each other
            // count as duplicates.
            var _ListOfDups = Galmevo.EVLibrary.EVDelaunay.FindDuplicates(Blast.Holes().OfType<SPHole>().Where(x => HolePostDto.IsValidToSend(x)).Select(x => new Tagged3DVectorPayload(x.Coords, x)), 0.01);
            if (_ListOfDups.Count > 0)
            {
                // Under 10 pairs, every pair is listed. Otherwise only the first ten are listed,
                // with a "showing first ten" line and a trailing "...". For example, 12 pairs show
                // ten "A > B" entries and hide two.
                if (_ListOfDups.Count < 10)
                {
                    if (XtraMessageBox.Show(GetXtraMessageBoxArgsWarning(Galmevo.SPCommon.Properties.StrResources.stCosmosLocalPlanDuplicateHolesCollars
                    + Environment.NewLine + string.Join(", ", _ListOfDups.Select(x => (x.Item1._Payload as SPHole).HoleID + " > " + (x.Item2._Payload as SPHole).HoleID))
                    , MessageBoxButtons.YesNo)) == DialogResult.No)
                    {
                        return false;
                    }
                }
                else
                {
                    if (XtraMessageBox.Show(GetXtraMessageBoxArgsWarning(Galmevo.SPCommon.Properties.StrResources.stCosmosLocalPlanDuplicateHolesCollars
                        + Environment.NewLine + Galmevo.SPCommon.Properties.StrResources.stShowingFirstTen
                        + Environment.NewLine + string.Join(", ", _ListOfDups.Take(10).Select(x => (x.Item1._Payload as SPHole).HoleID + " > " + (x.Item2._Payload as SPHole).HoleID)) + "..."
                    , MessageBoxButtons.YesNo)) == DialogResult.No)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false whenever the user must not continue: a fatal problem, a No answer, or
        /// Cancel in the drill-data dialog. A true result can still come with _IncludeInitiators,
        /// _IncludeSurfaceInitiators or _IncludeDeckActuals set to false.
        /// </summary>
        private bool PreExportValidation()
        {
            List<ValidationEvent> _List = new List<ValidationEvent>();

            // ValidationOtherConditions fills _List in place. A failed explosives-product check is
            // then added as one fatal All event, its problems joined by newlines, so it is
            // reported and blocks like any other fatal All problem.
            ValidationOtherConditions(_List);

            string[] _Problems;
            if (!CheckAvailableExplosivesProducts(out _Problems))
            {
                _List.Add(new ValidationEvent() { Dependency = ValidationDependency.All, IsFatal = true, Message = string.Join(Environment.NewLine, _Problems) });
            }

            HtmlFormattedText _FormattedText = new HtmlFormattedText();

            // Rules events are only considered when the export-loading-rules setting is on.
            // Otherwise they are ignored here and again in the non-fatal pass below.
            if (GetExportLoadingRulesSetting())
            {
                if (_List.Where(x => x.Dependency == ValidationDependency.Rules && x.IsFatal).Count() > 0)
                {
                    _FormattedText.AddLine(Galmevo.SPCommon.Properties.StrResources.stCosmosExportLoadingRulesCannotBeSent0a, 0, true);
                    _FormattedText.AddLines(_List.Where(x => x.Dependency == ValidationDependency.Rules && x.IsFatal).Select(x => x.Message), 1, false);
                    _FormattedText.AddLine();
                }
            }

            if (_List.Where(x => x.Dependency == ValidationDependency.All && x.IsFatal).Count() > 0)
            {
                _FormattedText.AddLine(Galmevo.SPCommon.Properties.StrResources.stCosmosExportProblemAll, 0, true);
                _FormattedText.AddLines(_List.Where(x => x.Dependency == ValidationDependency.All && x.IsFatal).Select(x => x.Message), 1, false);
                _FormattedText.AddLine();
            }
            // This group is entered only if at least one ActualLoading event is fatal, but it then
            // lists every ActualLoading event, fatal or not. The SurfaceTieUp group below works
            // the same way.
            if (_List.Where(x => x.Dependency == ValidationDependency.ActualLoading && x.IsFatal).Count() > 0)
            {
                _FormattedText.AddLine(Galmevo.SPCommon.Properties.StrResources.stCosmosExportProblemActualLoading, 0, true);
                _FormattedText.AddLines(_List.Where(x => x.Dependency == ValidationDependency.ActualLoading).Select(x => x.Message), 1, false);
                _FormattedText.AddLine();
            }
            if (_List.Where(x => x.Dependency == ValidationDependency.SurfaceTieUp && x.IsFatal).Count() > 0)
            {
                _FormattedText.AddLine(Galmevo.SPCommon.Properties.StrResources.stCosmosExportProblemSurfaceTieup, 0, true);
                _FormattedText.AddLines(_List.Where(x => x.Dependency == ValidationDependency.SurfaceTieUp).Select(x => x.Message), 1, false);
                _FormattedText.AddLine();
            }
            // Any fatal group stops the export with an error dialog before any non-fatal question
            // is asked.
            if (_FormattedText.Count > 0)
            {
                frmRichTextOutput.Execute(this, Galmevo.SPCommon.Properties.StrResources.stError, MessageBoxButtons.OK, _FormattedText.GetFormattedText(), Galmevo.SPCommon.Properties.Resources.Error_32_x_32);
                return false;
            }

            // A fresh text is started so the warning shows only the non-fatal groups. Non-fatal
            // ActualLoading and SurfaceTieUp events are not part of it.
            _FormattedText = new HtmlFormattedText();

            if (GetExportLoadingRulesSetting())
            {
                if (_List.Where(x => x.Dependency == ValidationDependency.Rules && !x.IsFatal).Count() > 0)
                {
                    _FormattedText.AddLine(Galmevo.SPCommon.Properties.StrResources.stCosmosExportLoadingRulesCannotBeSent0, 0, true);
                    // Unlike the other groups, these messages are added at level 0.
                    _FormattedText.AddLines(_List.Where(x => x.Dependency == ValidationDependency.Rules && !x.IsFatal).Select(x => x.Message), 0, false);
                    _FormattedText.AddLine();
                }
            }

            if (_List.Where(x => x.Dependency == ValidationDependency.All && !x.IsFatal).Count() > 0)
            {
                _FormattedText.AddLine(Galmevo.SPCommon.Properties.StrResources.stCosmosExportProblemAll1, 0, true);
                _FormattedText.AddLines(_List.Where(x => x.Dependency == ValidationDependency.All && !x.IsFatal).Select(x => x.Message), 1, false);
                _FormattedText.AddLine();
            }
            if (_FormattedText.Count > 0)
            {
                // The proceed question is appended last. No returns false, and Yes goes on to the
                // product checks.
                _FormattedText.AddLine(Galmevo.SPCommon.Properties.StrResources.stWouldYouLikeToProceed, 0, false);
                if (frmRichTextOutput.Execute(this, Galmevo.SPCommon.Properties.StrResources.stWarning, MessageBoxButtons.YesNo, _FormattedText.GetFormattedText(), Galmevo.SPCommon.Properties.Resources.Warning_32_x_32) == DialogResult.No)
                {
                    return false;
                }
            }

            // Answering Yes keeps the export going without initiators by clearing
            // _IncludeInitiators. This method only ever clears the _Include flags and never sets
            // them back to true.
            if (!CheckAvailableInitiatorProducts(out _Problems))
            {
                if (XtraMessageBox.Show(GetXtraMessageBoxArgsConfirmation(string.Join(Environment.NewLine, new[] { Galmevo.SPCommon.Properties.StrResources.stCosmosExportProblems, string.Join(Environment.NewLine, _Problems), Galmevo.SPCommon.Properties.StrResources.stCosmosExportInitiatorProblemsProceed })
                    , MessageBoxButtons.YesNo)) == DialogResult.No)
                {
                    return false;
                }
                _IncludeInitiators = false;
            }

            if (GetExportSurfaceTieUpSetting())
            {
                bool _Result;
                // The &= does not short-circuit, so CheckAvailableSurfaceInitiatorProducts runs
                // even when ValidateSurfaceTieUp fails. That way both _Problems and _OtherProblems
                // are filled for the combined message.
                _Result = ValidateSurfaceTieUp(out string[] _OtherProblems);
                _Result &= CheckAvailableSurfaceInitiatorProducts(out _Problems);
                if (!_Result)
                {
                    if (XtraMessageBox.Show(GetXtraMessageBoxArgsInformation(string.Join(Environment.NewLine, new[] { string.Join(Environment.NewLine, _Problems), string.Join(Environment.NewLine, _OtherProblems), Galmevo.SPCommon.Properties.StrResources.stCosmosExportSurfaceInitiatorProblemsProceed })
                    , MessageBoxButtons.YesNo)) == DialogResult.No)
                    {
                        return false;
                    }
                    _IncludeSurfaceInitiators = false;
                }
            }

            // Works like the surface check: No returns false, and Yes continues with
            // _IncludeDeckActuals cleared.
            if (GetExportDeckActualsSetting())
            {
                if (!ValidateDeckActuals(out string[] _OtherProblems))
                {
                    if (XtraMessageBox.Show(GetXtraMessageBoxArgsConfirmation(string.Join(Environment.NewLine, new[] { string.Join(Environment.NewLine, _OtherProblems), Galmevo.SPCommon.Properties.StrResources.stCosmosExportDeckActualsProblemsProceed })
                    , MessageBoxButtons.YesNo)) == DialogResult.No)
                    {
                        return false;
                    }
                    _IncludeDeckActuals = false;
                }
            }

            // Reset so a choice from an earlier call does not carry over. It stays 0 when the
            // drill data is valid.
            _DrillDataExportOption = 0;
            if (!ValidateDrillData())
            {
                // Lists every hole in the blast that fails DrillDataPostDto.IsValidToSend, not
                // only holes that pass HolePostDto.IsValidToSend.
                string aHoleIDs = string.Join(", ", Blast.Holes().OfType<SPHole>().Where(x => !DrillDataPostDto.IsValidToSend(x)).Select(x => x.HoleID));

                using (var dlg = new MessageBoxEnh(string.Join(Environment.NewLine, new[] { Galmevo.SPCommon.Properties.StrResources.stCosmosExportProblems, Galmevo.SPCommon.Properties.StrResources.stCosmosExportInvalidDrillData, "Hole IDs: " + aHoleIDs }),
                    Galmevo.SPCommon.Properties.StrResources.stInformation, MessageBoxIcon.None, null))
                {
                    // The button values are what dlg.Result returns: 1 is Cancel, and 2 and 3 are
                    // the two drill-data export choices. The result is stored in
                    // _DrillDataExportOption for the export to read.
                    dlg.CustomButtons = new[]
                        {
                            new MessageBoxEnhButton(Galmevo.SPCommon.Properties.StrResources.stCancel, 1, "", true, true),
                            new MessageBoxEnhButton(Galmevo.SPCommon.Properties.StrResources.stDrillDataExport1, 2, "", false, false),
                            new MessageBoxEnhButton(Galmevo.SPCommon.Properties.StrResources.stDrillDataExport2, 3, "", false, false),
                        };
                    dlg.CustomIcon = Galmevo.SPCommon.Properties.Resources.BlastIQ_Information;
                    dlg.ShowDialog(this);
                    _DrillDataExportOption = dlg.Result;
                }
                // Cancel is the only choice that stops the export here. Results 2 and 3 fall
                // through to return true.
                if (_DrillDataExportOption == 1)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Wraps the list-filling overload, so callers get a new list holding only the not-applied
        /// loading-rule events.
        /// </summary>
        private List<ValidationEvent> ValidationLoadingRulesWillNotBeApplied()
        {
            List<ValidationEvent> _List = new List<ValidationEvent>();
            ValidationLoadingRulesWillNotBeApplied(_List);
            return _List;
        }
    }
}
