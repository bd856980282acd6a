using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// What the main window's floating table windows share: a table of figures of the blast, filled
    /// again whenever the blast updates its views, listed by the floating window manager. A user
    /// close only hides the window; the main window closes it for good with ForceClose.
    /// </summary>
    public abstract class FloatingDataForm : XtraForm, IFloatingWindow
    {
        protected readonly ListView _Table = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, GridLines = true };
        private readonly TableView _View;
        private bool _ForcedClose;

        protected FloatingDataForm(string caption, params string[] columns)
        {
            Text = caption;
            ShowInTaskbar = false;
            ClientSize = new Size(480, 320);
            foreach (var column in columns)
                _Table.Columns.Add(column, 110);
            Controls.Add(_Table);
            _View = new TableView(this);
        }

        /// <summary>The blast shown.</summary>
        public IEntityOwner DataOwner
        {
            get => _View.DataOwner;
            set { _View.DataOwner = value; Fill(); }
        }

        /// <summary>The view to attach to the blast.</summary>
        public IDataView DataViewer => _View;

        /// <summary>The view to attach to the blast.</summary>
        public IDataView Viewer => _View;

        /// <summary>Fills the table from the blast.</summary>
        protected void Fill()
        {
            _Table.BeginUpdate();
            _Table.Items.Clear();
            if (DataOwner != null)
                FillRows();
            _Table.EndUpdate();
        }

        /// <summary>Adds the rows of the blast's figures to the table.</summary>
        protected abstract void FillRows();

        protected void AddRow(params string[] cells) => _Table.Items.Add(new ListViewItem(cells));

        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            Fill();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason == CloseReason.UserClosing && !_ForcedClose)
            {
                e.Cancel = true;
                Hide();
                Owner?.Focus();
            }
        }

        #region IFloatingWindow Members

        public string Caption => Text;
        public string SubCaption => "";
        public Bitmap SmallImage => null;
        public Bitmap LargeImage => null;

        public void ForceClose()
        {
            _ForcedClose = true;
            Close();
        }

        #endregion

        /// <summary>The window's side of the blast's views: each update fills the table again.</summary>
        private class TableView : IDataView
        {
            private readonly FloatingDataForm _Form;

            public TableView(FloatingDataForm form) { _Form = form; }

            public IEntityOwner DataOwner { get; set; }
            public ToolManager ToolManager { get; set; }

            public void Update(IInvalidationSet mask) => RefreshView();

            public void RefreshView()
            {
                if (_Form.Visible)
                    _Form.Fill();
            }
        }
    }
}
