using System.Drawing;
using System.Windows.Forms;
using Galmevo.SPTunnels.ViewModels;

namespace Galmevo.SPTunnels.Tools
{
    /// <summary>
    /// The hole layout workbox: pick which holes to lay out (perimeter, contour, floor, ceiling,
    /// sides or a baseline row), set that tool's values in the grid, and Add Holes lays them out
    /// in the blast as one undo step, showing the spacing achieved.
    /// </summary>
    public partial class frmHoleToolWorkbox
    {
        private readonly HoleToolWorkboxViewModel[] _Models =
        {
            new HoleToolPerimeterViewModel(), new HoleToolContourViewModel(), new HoleToolFloorViewModel(),
            new HoleToolCeilingViewModel(), new HoleToolSidesViewModel(), new HoleToolBaselineViewModel()
        };
        private readonly ComboBox cbxTool = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly PropertyGrid gridValues = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private readonly Label labelAchieved = new Label { Dock = DockStyle.Bottom, Height = 22 };
        private readonly Button btnAddHoles = new Button { Dock = DockStyle.Bottom, Text = "Add Holes" };

        /// <summary>The blast the holes are laid out in.</summary>
        public SPTBlast Blast { get; set; }

        public frmHoleToolWorkbox()
        {
            Text = Properties.strResources.stHoleTool;
            ClientSize = new Size(300, 420);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            foreach (var model in _Models)
            {
                // Until the user sets them: 45 mm holes 0.7 m apart, at least 0.3 m apart.
                model.Diameter = 45;
                model.HoleSpacing = 0.7;
                model.MinHoleSpacing = 0.3;
                cbxTool.Items.Add(model.GetType().Name.Replace("HoleTool", "").Replace("ViewModel", ""));
            }
            Controls.AddRange(new Control[] { gridValues, cbxTool, btnAddHoles, labelAchieved });
            cbxTool.SelectedIndexChanged += (s, e) => gridValues.SelectedObject = _Models[cbxTool.SelectedIndex];
            cbxTool.SelectedIndex = 0;
            btnAddHoles.Click += (s, e) => AddHoles();
        }

        private void AddHoles()
        {
            if (Blast == null)
                return;
            double achieved = 0;
            Blast.UndoManager.BeginTransaction(Properties.strResources.stHoleTool);
            switch (_Models[cbxTool.SelectedIndex])
            {
                case HoleToolPerimeterViewModel perimeter: Blast.AddPerimeterHoles(perimeter, out achieved); break;
                case HoleToolContourViewModel contour: Blast.AddContourHoles(contour, out achieved); break;
                case HoleToolFloorViewModel floor: Blast.AddFloorHoles(floor, out achieved); break;
                case HoleToolCeilingViewModel ceiling: Blast.AddCeilingHoles(ceiling, ceiling.SpacingAtToe, out achieved); break;
                case HoleToolSidesViewModel sides: Blast.AddSideHoles(sides, out achieved); break;
                case HoleToolBaselineViewModel baseline: Blast.AddBaselineHoles(baseline, out achieved); break;
            }
            Blast.UndoManager.CommitTransaction();
            Blast.RefreshViews();
            labelAchieved.Text = "Achieved spacing " + achieved.ToString("F3");
        }
    }
}
