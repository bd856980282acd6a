using System;
using System.Windows.Forms;
using Galmevo.EVLibrary;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// The members piece .4 names under the other program's names, joined to this editor's own:
    /// its GL view, its file name, its open command and its layer combo.
    /// </summary>
    public partial class frmCustomProfileEditor
    {
        /// <summary>The sections the print command may restrict a report to; none picked prints all.</summary>
        private readonly ListBox toolStripComboBoxSections = new ListBox();

        private EVOpenGLControl evOpenGLControl1 => glControl1;

        private string currentFilename => _FileName;

        private string userName => Environment.UserName;

        /// <summary>Opens the named profile file as the File Open command does.</summary>
        private void OpenInternal(string filename)
        {
            if (!CheckSave())
                return;
            _FileName = filename;
            OpenFile();
        }

        /// <summary>The layer combo's text comes from the layer names, so it is rebuilt.</summary>
        private void synchroniseComboBoxItemIndex()
        {
            PopulateLayerCombo();
        }
    }
}
