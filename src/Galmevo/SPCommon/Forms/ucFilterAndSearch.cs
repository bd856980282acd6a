using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The filter and search panel of the main window: selects the blast's holes whose ID
    /// contains the text typed (case-insensitive). The main window attaches it to the project as
    /// a view and keeps its layout (the last search text) between sessions.
    /// </summary>
    public class ucFilterAndSearch : XtraUserControl, IDataView
    {
        /// <summary>The EBS logging exceptions a hole can carry, one bit each.</summary>
        [Flags]
        public enum EbsExceptions
        {
            None = 0,
            ExtraHole = 1,
            ExtraDetonator = 2,
            MissingDetontator = 4,
            BlockedHole = 8,
            NotDrilled = 16,
            NoLog = 32,
            Deleted = 64
        }

        private SPBlast _Project;
        private ToolManager _ToolManager;

        private readonly TextEdit _SearchText = new TextEdit { Dock = DockStyle.Top };
        private readonly SimpleButton _Find = new SimpleButton { Dock = DockStyle.Top, Text = "Find" };
        private readonly LabelControl _Result = new LabelControl { Dock = DockStyle.Top };

        public ucFilterAndSearch()
        {
            Controls.Add(_Result);
            Controls.Add(_Find);
            Controls.Add(_SearchText);
            _Find.Click += (s, e) => Find();
            _SearchText.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Find(); };
            UpdateEnableState();
        }

        /// <summary>Binds the panel to the open project (null when none is open).</summary>
        public void Initialise(SPBlast project, ToolManager toolManager)
        {
            _Project = project;
            _ToolManager = toolManager;
            _Result.Text = "";
            UpdateEnableState();
        }

        private void UpdateEnableState()
        {
            _Find.Enabled = _Project != null;
            _SearchText.Enabled = _Project != null;
        }

        /// <summary>Selects the holes whose ID contains the search text; returns how many.</summary>
        public int Find()
        {
            if (_Project == null)
                return 0;
            string text = (_SearchText.Text ?? "").Trim();
            var holes = _Project.FindMatchingHoles(x => text != "" && (x.HoleID ?? "").IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            _Project.SelectRange(holes, true, true);
            _Result.Text = holes.Count.ToString();
            return holes.Count;
        }

        public string SearchText
        {
            get { return _SearchText.Text; }
            set { _SearchText.Text = value; }
        }

        /// <summary>The panel's layout as the main window stores it.</summary>
        public string GetLayoutString()
        {
            return _SearchText.Text ?? "";
        }

        public void SetLayoutString(string layout)
        {
            _SearchText.Text = layout ?? "";
        }

        #region IDataView
        public IEntityOwner DataOwner
        {
            get { return _Project; }
            set { _Project = value as SPBlast; UpdateEnableState(); }
        }

        public ToolManager ToolManager
        {
            get { return _ToolManager; }
            set { _ToolManager = value; }
        }

        public void Update(IInvalidationSet mask)
        {
            UpdateEnableState();
        }

        public void RefreshView()
        {
            Refresh();
        }
        #endregion
    }
}
