/*
 * Runs the checks that decide whether a blast plan can be exported, and reports what they find.
 * InitialValidation gathers loading-rule errors, rule warnings and other validation events into
 * one HTML warning that the user can only acknowledge, then runs the duplicate collar check, which
 * closes the form if the user declines. PreExportValidation builds its own list of events and
 * stops on fatal ones. It then asks the user whether to go on past non-fatal ones, missing
 * initiators, surface tie-up problems, missing deck actuals and invalid drill data. Agreeing to go
 * on clears the matching _Include flag or records the chosen _DrillDataExportOption for the export
 * code.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Windows.Forms;
using Calnoza;
using Calnoza.Utils;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.SPCommon;
using Galmevo.WinForms.Classes;
using Properties = Galmevo.SPCommon.Properties;

namespace Cosmos.XApi
{
    public partial class frmExportPlan2 : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// The dialog built here has only an OK button, so none of its sections can stop the
        /// export; the duplicate collar check at the end is the only path that closes the form.
        /// </summary>
        void InitialValidation()
        {
            var htfOutput = new HtmlFormattedText();
            var initialValidationErrors = ValidationLoadingRulesCannotBeExported();
            // Events from ValidationLoadingRulesCannotBeExported are split by IsFatal: fatal ones
            // are listed first here, and non-fatal ones are listed after the rule warnings.
            var initialValidationRequiredErrors = initialValidationErrors.Where(x => x.IsFatal).Count();
            if ( initialValidationRequiredErrors > 0 )
            {
                htfOutput.AddLine(Properties.StrResources.stCosmosExportLoadingRulesCannotBeSent0a, 0, true);
                htfOutput.AddLines(initialValidationErrors
                    .Where(x => x.IsFatal)
                    .Select(x => x.Message)
                    , 1, false);
                htfOutput.AddLine();
            }

            // Filled through the list-returning wrapper at the end of this file, so the result is
            // a fresh list and never null.
            var initialValidationWarnings = ValidationLoadingRulesWillNotBeApplied();
            if ( initialValidationWarnings.Count > 0 )
            {
                htfOutput.AddLine(Properties.StrResources.stCosmosExportLoadingRulesNotApplied0, 0, true);
                htfOutput.AddLines(initialValidationWarnings
                    .Select(x => x.Message)
                    , 1, false);
                htfOutput.AddLine();
            }

            var initialValidationNotRequired = initialValidationErrors.Where(x => !x.IsFatal).Count();
            if (initialValidationNotRequired > 0)
            {
                htfOutput.AddLine(Properties.StrResources.stCosmosExportLoadingRulesCannotBeSent0, 0, true);
                htfOutput.AddLines(initialValidationErrors
                    .Where(x => !x.IsFatal)
                    .Select(x => x.Message)
                    , 1, false);
                htfOutput.AddLine();
            }

            // From this list only All, ActualLoading and SurfaceTieUp events are shown; the All
            // events are split by IsFatal, while the other two kinds list fatal and non-fatal
            // messages together.
            var validationErrors = ValidationOtherConditionsAll();
            var numErrorsAll = validationErrors.Where(x => x.Dependency == ValidationDependency.All && x.IsFatal).Count();
            if (numErrorsAll > 0)
            {
                htfOutput.AddLine(Properties.StrResources.stCosmosExportProblemAll, 0, true);
                htfOutput.AddLines(validationErrors
                    .Where(x => x.Dependency == ValidationDependency.All && x.IsFatal)
                    .Select(x => x.Message)
                    , 1, false);
                htfOutput.AddLine();
            }

            var numErrorsAllNotRequired = validationErrors.Where(x => x.Dependency == ValidationDependency.All && !x.IsFatal).Count();
            if (numErrorsAllNotRequired > 0)
            {
                htfOutput.AddLine(Properties.StrResources.stCosmosExportProblemAll1, 0, true);
                htfOutput.AddLines(validationErrors
                    .Where(x => x.Dependency == ValidationDependency.All && !x.IsFatal)
                    .Select(x => x.Message)
                    , 1, false);
                htfOutput.AddLine();
            }

            var numErrorsActualDependent = validationErrors.Where(x => x.Dependency == ValidationDependency.ActualLoading).Count();
            if (numErrorsActualDependent > 0)
            {
                htfOutput.AddLine(Properties.StrResources.stCosmosExportProblemActualLoading, 0, true);
                htfOutput.AddLines(validationErrors
                    .Where(x => x.Dependency == ValidationDependency.ActualLoading)
                    .Select(x => x.Message)
                    , 1, false);
                htfOutput.AddLine();
            }

            // show surface tieup validation error(s).
            var surfaceTieUpErrors = validationErrors.Where(x => x.Dependency == ValidationDependency.SurfaceTieUp).Count();
            if (surfaceTieUpErrors > 0)
            {
                htfOutput.AddLine(Properties.StrResources.stCosmosExportProblemSurfaceTieup, 0, true);
                htfOutput.AddLines(validationErrors
                    .Where(x => x.Dependency == ValidationDependency.SurfaceTieUp)
                    .Select(x => x.Message)
                    , 1, false);
                htfOutput.AddLine();
            }

            // Count stays zero when no section added a line, so the warning dialog appears only
            // when there is something to report.
            if (htfOutput.Count > 0)
            {
                XtraMessageBoxArgs args = new XtraMessageBoxArgs();
                args.Owner = this;
                args.Icon = Properties.Resources.BlastIQ_Warning;
                args.Buttons = XtraMessageBoxHelpers.GetMessageBoxButtons(MessageBoxButtons.OK);
                args.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
                args.Caption = Properties.StrResources.stWarning;
                args.Text = htfOutput.GetFormattedText();
                // Messages may contain links; clicking one starts the link target through the
                // operating system shell.
                args.HyperlinkClick += (sender, ee) =>
                {
                    System.Diagnostics.Process.Start(ee.Link);
                };
                XtraMessageBox.Show(args);
            }

            // Runs whether or not the warning dialog was shown. A No answer to the duplicate
            // prompt closes the form.
            if (!DuplicateLocalCollarValidation())
            {
                Close();
            }
        }

        /// <summary>
        /// Returns true to let the export continue. Only holes that pass HolePostDto.IsValidToSend
        /// are compared, and each one is wrapped with its coordinates and the hole itself as
        /// payload, so every reported pair can be cast back to SPHole for its HoleID.
        /// </summary>
        private bool DuplicateLocalCollarValidation()
        {
            // Check for duplicate collars.
            var duplicates = Galmevo.EVLibrary.EVDelaunay.FindDuplicates(
                Blast
                .Holes()
                .OfType<SPHole>()
                .Where(x => HolePostDto.IsValidToSend(x))
                .Select(x => new Galmevo.EVLibrary.Tagged3DVectorPayload(x.Coords, x)), 0.01);

            // Each duplicate is a pair printed as "first > second". With fewer than 10 pairs all
            // are listed; with 10 or more only the first ten are listed, followed by the
            // showing-first-ten note and "...". For example, 12 pairs show 10, and exactly 10
            // pairs also take the second branch.
            if (duplicates.Count > 0)
            {
                if (duplicates.Count < 10)
                {
                    if (XtraMessageBox.Show(
                        GetXtraMessageBoxArgsWarning($"{Properties.StrResources.stCosmosLocalPlanDuplicateHolesCollars}{Environment.NewLine}{String.Join(", ", duplicates.Select(x => ((SPHole)x.Item1._Payload).HoleID + " > " + ((SPHole)x.Item2._Payload).HoleID))}", MessageBoxButtons.YesNo)) 
                        == DialogResult.No)
                    {
                        return false; // proceed=false
                    }
                }
                else
                { 
                    if (XtraMessageBox.Show(
                        GetXtraMessageBoxArgsWarning($"{Properties.StrResources.stCosmosLocalPlanDuplicateHolesCollars}{Environment.NewLine}{Properties.StrResources.stShowingFirstTen}{Environment.NewLine}{String.Join(", ", duplicates.Take(10).Select(x => ((SPHole)x.Item1._Payload).HoleID + " > " + ((SPHole)x.Item2._Payload).HoleID))}...", MessageBoxButtons.YesNo)) 
                        == DialogResult.No)
                    {
                        return false; // proceed=false
                    }
                }
            }

            // Reached when there are no duplicates or the user answered Yes.
            return true; // proceed=true
        }

        /// <summary>
        /// Returns true when export may go ahead. This method only ever sets _IncludeInitiators,
        /// _IncludeSurfaceInitiators and _IncludeDeckActuals to false, so their starting values
        /// come from the caller's state. The checks run in a fixed order, and any return of false
        /// skips every later check and every later flag change.
        /// </summary>
        private bool PreExportValidation()
        {
            // SPR#4183 Testing for user shots that do not match product -> Stop.
            var validationErrors = new List<ValidationEvent>();

            // Fills validationErrors in place; the product check below adds to the same list.
            ValidationOtherConditions(validationErrors);

            // SPR#4183 Test for Products that do not exist -> Stop.
            if (!CheckAvailableExplosivesProducts(out string[] productsStop))
            {
                // All missing explosive product names go into one fatal All event, one name per
                // line, so they appear under the All heading in the error window.
                validationErrors.Add(new ValidationEvent() { Dependency = ValidationDependency.All, IsFatal = true, Message = string.Join(Environment.NewLine, productsStop) });
            }

            var htfOutput = new HtmlFormattedText();
            // Rules events are reported only when the export-loading-rules setting is on;
            // otherwise they are ignored in both the fatal and the warning pass.
            if (GetExportLoadingRulesSetting())
            {
                if (validationErrors.Where(x => x.Dependency == ValidationDependency.Rules && x.IsFatal).Count() > 0)
                {
                    htfOutput.AddLine(Properties.StrResources.stCosmosExportLoadingRulesCannotBeSent0a, 1, true);
                    htfOutput.AddLines(validationErrors
                        .Where(x => x.Dependency == ValidationDependency.Rules && x.IsFatal)
                        .Select(x => x.Message)
                        , 0, false);
                    htfOutput.AddLine();
                }
            }

            // Country and PlanLob not supplied -> Stop.
            var numErrorsAll = validationErrors.Where(x => x.Dependency == ValidationDependency.All && x.IsFatal).Count();
            if (numErrorsAll > 0)
            {
                htfOutput.AddLine(Properties.StrResources.stCosmosExportProblemAll, 0, true);
                htfOutput.AddLines(validationErrors
                    .Where(x => x.Dependency == ValidationDependency.All && x.IsFatal)
                    .Select(x => x.Message)
                    , 0, false);
                htfOutput.AddLine();
            }

            // ActualDetonator data provided and is valid when not required.
            var numActualErrors = validationErrors.Where(x => x.Dependency == ValidationDependency.ActualLoading && x.IsFatal).Count();
            // The section is opened only by a fatal ActualLoading event, but once it is open it
            // lists every ActualLoading message, non-fatal ones included; the surface tie-up
            // section below works the same way.
            if (numActualErrors > 0)
            {
                htfOutput.AddLine(Properties.StrResources.stCosmosExportProblemActualLoading, 0, true);
                htfOutput.AddLines(validationErrors
                    .Where(x => x.Dependency == ValidationDependency.ActualLoading)
                    .Select(x => x.Message)
                    , 1, false);
                htfOutput.AddLine();
            }

            // show surface tieup validation error(s).
            var surfaceTieUpErrors = validationErrors.Where(x => x.Dependency == ValidationDependency.SurfaceTieUp && x.IsFatal).Count();
            if (surfaceTieUpErrors > 0)
            {
                htfOutput.AddLine(Properties.StrResources.stCosmosExportProblemSurfaceTieup, 0, true);
                htfOutput.AddLines(validationErrors
                    .Where(x => x.Dependency == ValidationDependency.SurfaceTieUp)
                    .Select(x => x.Message)
                    , 1, false);
                htfOutput.AddLine();
            }

            // Any fatal section ends the method here with an OK-only error window, before any
            // warning prompt or flag change.
            if (htfOutput.Count > 0)
            {
                frmRichTextOutput.Execute(this,
                    Galmevo.SPCommon.Properties.StrResources.stError,
                    MessageBoxButtons.OK,
                    htfOutput.GetFormattedText(),
                    image: Galmevo.SPCommon.Properties.Resources.Error_32_x_32);
                return false;
            }



            // SPR#4183 Test for user shots that do not match product -> Warnings.
            htfOutput = new HtmlFormattedText();
            // The warning pass starts from a new builder so fatal text is not repeated, and it
            // lists only non-fatal Rules and All events.
            if (GetExportLoadingRulesSetting())
            {
                if (validationErrors.Where(x => x.Dependency == ValidationDependency.Rules && !x.IsFatal).Count() > 0)
                {
                    htfOutput.AddLine(Properties.StrResources.stCosmosExportLoadingRulesCannotBeSent0, 0, true);
                    htfOutput.AddLines(validationErrors
                        .Where(x => x.Dependency == ValidationDependency.Rules && !x.IsFatal)
                        .Select(x => x.Message)
                        , 1, false);
                    htfOutput.AddLine();
                }
            }

            numErrorsAll = validationErrors.Where(x => x.Dependency == ValidationDependency.All && !x.IsFatal).Count();
            if (numErrorsAll > 0)
            {
                htfOutput.AddLine(Properties.StrResources.stCosmosExportProblemAll1, 0, true);
                htfOutput.AddLines(validationErrors
                    .Where(x => x.Dependency == ValidationDependency.All && !x.IsFatal)
                    .Select(x => x.Message)
                    , 1, false);
                htfOutput.AddLine();
            }

            // The proceed question is appended last; No stops the export and Yes moves on to the
            // product checks.
            if (htfOutput.Count > 0)
            {
                htfOutput.AddLine(Properties.StrResources.stWouldYouLikeToProceed, 0, false);
                if (frmRichTextOutput.Execute(this,
                    Galmevo.SPCommon.Properties.StrResources.stWarning,
                    MessageBoxButtons.YesNo,
                    htfOutput.GetFormattedText(),
                    image: Galmevo.SPCommon.Properties.Resources.Warning_32_x_32) == DialogResult.No)
                {
                    return false;
                }
            }



            // When the initiator products are not all available, answering Yes still exports, but
            // without initiators.
            if (!CheckAvailableInitiatorProducts(out string[] productsAskToProceed))
            {
                XtraMessageBoxArgs args = GetXtraMessageBoxArgsConfirmation(
                    String.Join(
                            Environment.NewLine,
                            new[] { Properties.StrResources.stCosmosExportProblems, String.Join(Environment.NewLine, productsAskToProceed), Properties.StrResources.stCosmosExportInitiatorProblemsProceed }),
                    MessageBoxButtons.YesNo);
                if (XtraMessageBox.Show(args) == DialogResult.No)
                {
                    return false;
                }
                _IncludeInitiators = false;
            }



            // Both checks run every time because &= does not short-circuit, so prods and ss are
            // both filled for the message: product problems first, then tie-up reasons, then the
            // proceed question.
            if (GetExportSurfaceTieUpSetting())
            { 
                // The Initiators section above looks after BootSurfaceTied and also takes into account whether the proper flag is set.
                // This validation only looks after BootNotConnected.
                bool okToExport;
                okToExport  = ValidateSurfaceTieUp(out string[] ss);
                okToExport &= CheckAvailableSurfaceInitiatorProducts(out string[] prods);

                if (!okToExport)
                {
                    XtraMessageBoxArgs args = GetXtraMessageBoxArgsInformation(
                        String.Join(
                            Environment.NewLine,
                            new[] { String.Join(Environment.NewLine, prods), String.Join(Environment.NewLine, ss), Properties.StrResources.stCosmosExportSurfaceInitiatorProblemsProceed }),
                        MessageBoxButtons.YesNo);
                    if (XtraMessageBox.Show(args) == DialogResult.No)
                    {
                        return false;
                    }
                    // Set only after the user agreed to go on, so the export leaves out surface
                    // initiators rather than stopping.
                    _IncludeSurfaceInitiators = false;
                }
            }



            // ActualDetonators.
            if (GetExportDeckActualsSetting())
            {
                // When no decking data is valid, the user may continue without deck actuals; a No
                // answer stops the export.
                bool hasAnyDeckingData = ValidateDeckActuals(out string[] sma); // Get the list of reasons for error.
                if (!hasAnyDeckingData)
                {
                    XtraMessageBoxArgs args = GetXtraMessageBoxArgsConfirmation(
                                    String.Join(
                                            Environment.NewLine,
                                            new[] { String.Join(Environment.NewLine, sma), Properties.StrResources.stCosmosExportDeckActualsProblemsProceed }),
                                    MessageBoxButtons.YesNo);
                    if (XtraMessageBox.Show(args) == DialogResult.No)
                    {
                        return false;
                    }
                    _IncludeDeckActuals = false;
                }
            }



            // Drill Data.
            _DrillDataExportOption = 0;
            // _DrillDataExportOption was reset to 0 just above, so it stays 0 whenever the drill
            // data is valid and no dialog is shown.
            if (!ValidateDrillData())
            {
                // Lists every hole that fails DrillDataPostDto.IsValidToSend, joined with commas,
                // so the user can see which holes are affected.
                var sDrillDataProblemHoleIds = string.Join(", ", Blast.Holes().OfType<SPHole>().Where(x => !DrillDataPostDto.IsValidToSend(x)).Select(x => x.HoleID));
                
                using (var mboxEnh = new MessageBoxEnh(string.Join(Environment.NewLine, new[]
                {
                    Properties.StrResources.stCosmosExportProblems,
                    Properties.StrResources.stCosmosExportInvalidDrillData,
                    "Hole IDs: " + sDrillDataProblemHoleIds
                }), Properties.StrResources.stInformation, MessageBoxIcon.None, buttons: null))
                {
                    // The buttons return 1 for Cancel, 2 and 3 for the two drill data export
                    // choices; the first button is marked as the default.
                    mboxEnh.CustomButtons = new MessageBoxEnhButton[] {
                        new MessageBoxEnhButton(Properties.StrResources.stCancel, 1, "", true, true), 
                        new MessageBoxEnhButton(Properties.StrResources.stDrillDataExport1, 2, "", false, false)  ,
                        new MessageBoxEnhButton(Properties.StrResources.stDrillDataExport2, 3, "", false, false)  };
                    mboxEnh.CustomIcon = Properties.Resources.BlastIQ_Information;
                    mboxEnh.ShowDialog(this);

                    // The chosen button value is kept in the field for the export code; only 1
                    // aborts here, while 2 and 3 continue.
                    _DrillDataExportOption = mboxEnh.Result;
                }

                if (_DrillDataExportOption == 1)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Wraps the list-filling overload so that callers such as InitialValidation can get the
        /// warnings as a new list.
        /// </summary>
        private List<ValidationEvent> ValidationLoadingRulesWillNotBeApplied()
        {
            var ret = new List<ValidationEvent>();
            ValidationLoadingRulesWillNotBeApplied(ret);
            return ret;
        }
    }
}
