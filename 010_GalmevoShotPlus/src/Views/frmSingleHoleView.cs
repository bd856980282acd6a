using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Controls;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Floating window showing the loading of the selected hole down its length (the loading chart
    /// of the hole, as the loading editor draws it). The window is itself the view the blast updates.
    /// </summary>
    public class frmSingleHoleView : FloatingViewForm, IDataView
    {
        private readonly LoadingChart _Chart = new LoadingChart { Dock = DockStyle.Fill, BackColor = Color.White };

        public frmSingleHoleView() : base("Single Hole View")
        {
            Controls.Remove(glControl);
            Controls.Add(_Chart);
        }

        /// <summary>The hole shown: the blast's first selected hole, else its first hole.</summary>
        public BaseHole Hole { get; private set; }

        public override IDataView DataViewer => this;

        /// <summary>The main window invalidates the window once it has given it the blast: the chart is filled then.</summary>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);
            RefreshView();
        }

        protected override void SetViewDirection()
        {
            glControl.Perspective = false;
            glControl.SetViewElevSliceDir(0);
        }

        #region IDataView Members

        public ToolManager ToolManager { get; set; }

        public void Update(IInvalidationSet mask)
        {
        }

        public void RefreshView()
        {
            List<BaseHole> holes = (DataOwner as SPBaseBlast)?.Holes().ToList() ?? new List<BaseHole>();
            Hole = holes.FirstOrDefault(h => h.Selected) ?? holes.FirstOrDefault();
            _Chart.Loading = Hole?.Loading;
            _Chart.SetHoleData(Hole as IBlastHoleData);
            _Chart.HoleID = Hole?.HoleID;
            _Chart.Refresh();
        }

        #endregion
    }
}
