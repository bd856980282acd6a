/*
 * Modal dialog that lets the user pick one project from a list. Execute loads the given projects
 * and preselects the entry whose id matches the current project. On OK it returns the selected
 * item through the ref parameter; on any other result it sets that parameter to null. The OK
 * button is enabled only while an item is selected, and the form's position and size are
 * remembered between uses.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.SPTunnels.Properties;
using QuateLio;
using Calnoza.WinForms;

namespace Galmevo.SPTunnels.Ncvib
{
    public partial class frmNcvibPickSite : XtraForm, IFormTranslationCheck
    {
        private UserInterfacePrefsMgr _UIPrefs;

        /// <summary>
        /// Returns true only when the dialog closes with OK, in which case project becomes the
        /// ProjectData selected in the list.
        /// </summary>
        public static bool Execute(IWin32Window parent, List<ProjectData> projects, ref ProjectData project)
        {
            using (var frm = new frmNcvibPickSite())
            {
                frm.SetControls(projects);
                frm.SelectCurrentProject(project);

                if (frm.ShowDialog(parent) == DialogResult.OK)
                {
                    project = frm.listBoxControl1.SelectedItem as ProjectData;
                    return true;
                }

                project = null;
                return false;
            }
        }
        /// <summary>
        /// This is for TRANSLATION testing..... DONT USE!
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static bool TestExecute(IWin32Window parent)
        {
            // Four placeholder projects with nothing preselected, so the dialog opens with OK
            // disabled.
            var p = new List<ProjectData>();
            p.Add(new ProjectData() { id = 1, name = "A", number = "1" });
            p.Add(new ProjectData() { id = 2, name = "B", number = "2" });
            p.Add(new ProjectData() { id = 3, name = "C", number = "3" });
            p.Add(new ProjectData() { id = 4, name = "D", number = "4" });

            ProjectData project = null;

            return Execute(parent, p, ref project);
        }

        public frmNcvibPickSite()
        {
            InitializeComponent();

            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        private void frmBlisPickSite_Load(object sender, EventArgs e)
        {
            // Restores the saved position and size; FormClosing writes the prefs back.
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);

            UpdateEnableState();
        }

        private void frmBlisPickSite_FormClosing(object sender, FormClosingEventArgs e)
        {
            _UIPrefs.Save();
        }

        private void UpdateEnableState()
        {
            btnOK.Enabled = listBoxControl1.SelectedItem != null;
        }

        private void SetControls(IEnumerable<ProjectData> sites)
        {
            listBoxControl1.Items.Clear();
            foreach (var site in sites)
            {
                listBoxControl1.Items.Add(site);
            }

            UpdateEnableState();
        }

        private void SelectCurrentProject(ProjectData project)
        {
            if (project == null)
            {
                // An index of -1 clears the selection, which in turn disables OK.
                listBoxControl1.SelectedIndex = -1;
            }
            else
            {
                // Matches by id rather than by reference, so an object with the same id still
                // selects its list entry. When no id matches, the selection is left unchanged.
                for (int i = 0; i < listBoxControl1.Items.Count; ++i)
                {
                    if ((listBoxControl1.Items[i] as ProjectData).id == project.id)
                    {
                        listBoxControl1.SelectedIndex = i;
                        break;
                    }
                }
            }

            UpdateEnableState();
        }

        private void listBoxControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }

        /// <summary>
        /// There is a single translation view; ShowTranslationView shows the form modelessly
        /// whatever view number it is given.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            Show();
        }
    }
}
