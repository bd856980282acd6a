/*
 * Shows a two-column list of progress figures for a blast. Setting the data owner passes the blast
 * to a DashboardProvider and rebuilds the list; every Update call from the views rebuilds it
 * again. Closes by the user only hide the window. ForceClose sets a flag so that the next close
 * really disposes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Floating window showing the progress counts of the blast (drilled, dipped, loaded, stemmed
    /// holes, drilled metres ...) from the dashboard provider; it is refreshed with the blast's views.
    /// A user close only hides it.
    /// </summary>
    public class frmDashboard : XtraForm, IFloatingWindow, IDataView
    {
        private readonly DashboardProvider _Provider = new DashboardProvider();
        private readonly ListView _List = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        /// <summary>
        /// Owner passed in by the view framework. The provider receives the same object only if it
        /// is an SPBlast.
        /// </summary>
        private IEntityOwner _DataOwner;
        /// <summary>
        /// Set only by ForceClose; while false, user closes are turned into hides.
        /// </summary>
        private bool _ForcedClose;

        public frmDashboard()
        {
            Text = "Dashboard";
            ShowInTaskbar = false;
            ClientSize = new Size(320, 360);
            _List.Columns.Add("Item", 200);
            _List.Columns.Add("Value", 100);
            Controls.Add(_List);
        }

        public IDataView DataViewer => this;

        #region IDataView Members

        public IEntityOwner DataOwner
        {
            get => _DataOwner;
            set
            {
                _DataOwner = value;
                // An owner that is not an SPBlast leaves the provider's blast null, so RefreshView
                // shows an empty list.
                _Provider.Blast = value as SPBlast;
                RefreshView();
            }
        }

        public ToolManager ToolManager { get; set; }

        /// <summary>
        /// The invalidation mask is ignored; every update rebuilds the whole list.
        /// </summary>
        public void Update(IInvalidationSet mask)
        {
            RefreshView();
        }

        public void RefreshView()
        {
            // The list is cleared first, so each refresh replaces the rows rather than appending
            // to them.
            _List.Items.Clear();
            if (_Provider.Blast == null)
                return;
            // The design-hole count is added first so that it is always the top row. The switch
            // below skips it so it does not appear twice.
            AddRow("Design holes", _Provider.GetStringProperty(DashboardProvider.ProviderType.numDesignHoles));
            foreach (DashboardProvider.ProviderType type in Enum.GetValues(typeof(DashboardProvider.ProviderType)))
            {
                switch (type)
                {
                    case DashboardProvider.ProviderType.numDesignHoles:
                        break;
                    // The metre totals take the provider's string form; every other type shows its
                    // raw property value through ToString.
                    case DashboardProvider.ProviderType.drillDesignMetres:
                    case DashboardProvider.ProviderType.drillActualMetres:
                        AddRow(type.ToString(), _Provider.GetStringProperty(type));
                        break;
                    default:
                        AddRow(type.ToString(), _Provider.GetProperty(type).ToString());
                        break;
                }
            }
        }

        #endregion

        private void AddRow(string name, string value)
        {
            _List.Items.Add(new ListViewItem(new[] { name, value }));
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Without the forced flag, a user close cancels and hides the window, so the same
            // instance can be shown again with its data owner kept.
            if (e.CloseReason == CloseReason.UserClosing && !_ForcedClose)
            {
                e.Cancel = true;
                Hide();
                Owner?.Focus();
            }
        }

        #region IFloatingWindow Members

        public string Caption
        {
            // The getter always returns the fixed name; the setter changes only the window text.
            get => "Dashboard";
            set => Text = value;
        }

        public string SubCaption => "";
        public Bitmap SmallImage => null;
        public Bitmap LargeImage => null;

        public void ForceClose()
        {
            // The flag must be set before Close, because OnFormClosing reads it during that call.
            _ForcedClose = true;
            Close();
        }

        #endregion
    }
}
