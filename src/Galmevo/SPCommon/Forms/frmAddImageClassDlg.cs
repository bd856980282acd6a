using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Adds a picture (photo, scanned plan) to the blast as a flat image lying in plan, its upper
    /// left corner at the given point and its width as given, as one undo step.
    /// </summary>
    public class frmAddImageClassDlg : SimpleEditDlg
    {
        private readonly TextBox txtFile;
        private readonly NumericUpDown nudX, nudY, nudZ, nudWidth;

        private frmAddImageClassDlg() : base("Add Image")
        {
            txtFile = AddRow("Image file", new TextBox());
            var browse = AddRow("", new Button { Text = "Browse..." });
            browse.Click += (s, e) =>
            {
                using (var ofd = new OpenFileDialog { Filter = "Images (*.bmp;*.jpg;*.jpeg;*.png;*.gif;*.tif;*.tiff)|*.bmp;*.jpg;*.jpeg;*.png;*.gif;*.tif;*.tiff" })
                    if (ofd.ShowDialog(this) == DialogResult.OK)
                        txtFile.Text = ofd.FileName;
            };
            nudX = AddRow("Corner X", UnitNum(0, UnitType.Length));
            nudY = AddRow("Corner Y", UnitNum(0, UnitType.Length));
            nudZ = AddRow("Corner Z", UnitNum(0, UnitType.Length));
            nudWidth = AddRow("Width", UnitNum(100, UnitType.Length, 0.001));
            AddOkCancel();
        }

        /// <summary>Adds the image to the blast on the given corner and width; false when cancelled.</summary>
        public static bool Execute(IWin32Window owner, SPBaseBlast blast)
        {
            if (blast == null)
                return false;
            using (var frm = new frmAddImageClassDlg())
            {
                if (frm.ShowDialog(owner) != DialogResult.OK || !File.Exists(frm.txtFile.Text))
                    return false;
                var corner = new T3DVector(UnitOf(frm.nudX, UnitType.Length), UnitOf(frm.nudY, UnitType.Length), UnitOf(frm.nudZ, UnitType.Length));
                AddImage(blast, Image.FromFile(frm.txtFile.Text), corner, UnitOf(frm.nudWidth, UnitType.Length));
                return true;
            }
        }

        /// <summary>Adds an image in plan on the blast's default layer, upper left corner and width given, as one undo step.</summary>
        internal static ImageClass AddImage(SPBaseBlast blast, Image image, T3DVector corner, double width)
        {
            var item = new ImageClass(corner, new T3DVector(0, 0, 1), new T3DVector(0, 1, 0), blast.LayerManager.DefaultLayer);
            item.Image = image;
            // The new image is 10 wide; the right edge grip stretches it to the width asked.
            item.Move(new T3DVector(width - item.xAxis.Magnitude(), 0, 0), 1);
            blast.UndoManager.BeginTransaction("Add Image");
            blast.AddEntity(item, false);
            blast.UndoManager.MarkForAddUndo(item);
            blast.UndoManager.CommitTransaction();
            blast.RefreshViews();
            return item;
        }
    }
}
