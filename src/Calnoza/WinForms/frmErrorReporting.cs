using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calnoza.WinForms
{
  /// <summary>
  /// Shows an error to the user. When a report may be sent, OK means the user agrees to send it.
  /// </summary>
  public class frmErrorReporting : DevExpress.XtraEditors.XtraForm
  {
    private DevExpress.XtraEditors.LabelControl labMessage;
    private DevExpress.XtraEditors.SimpleButton btnOk;
    private DevExpress.XtraEditors.SimpleButton btnCancel;

    public frmErrorReporting()
    {
      labMessage = new DevExpress.XtraEditors.LabelControl();
      btnOk = new DevExpress.XtraEditors.SimpleButton();
      btnCancel = new DevExpress.XtraEditors.SimpleButton();
      labMessage.Location = new Point(12, 12);
      labMessage.MaximumSize = new Size(460, 0);
      labMessage.AutoSize = true;
      btnOk.Text = "OK";
      btnOk.DialogResult = DialogResult.OK;
      btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btnOk.Location = new Point(316, 226);
      btnCancel.Text = "Cancel";
      btnCancel.DialogResult = DialogResult.Cancel;
      btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btnCancel.Location = new Point(397, 226);
      ClientSize = new Size(484, 261);
      Controls.Add(labMessage);
      Controls.Add(btnOk);
      Controls.Add(btnCancel);
      AcceptButton = btnOk;
      CancelButton = btnCancel;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = Application.ProductName;
    }

    public void SetMessage(string message)
    {
      labMessage.Text = message;
    }

    /// <summary>
    /// Shows the error over owner. With canReport the user is asked to send a report to email;
    /// returns true when the user agrees. An unhandled error says the program may have to close.
    /// </summary>
    public static bool Execute(Form owner, string error, bool canReport, string email, bool unhandled)
    {
      using (frmErrorReporting dlg = new frmErrorReporting())
      {
        string text = error;
        if (unhandled) text += Environment.NewLine + Environment.NewLine + "The program met an error it could not handle and may have to close.";
        if (canReport) text += Environment.NewLine + Environment.NewLine + "Press OK to send a report of this error to " + email + ".";
        dlg.SetMessage(text);
        dlg.btnCancel.Visible = canReport;
        DialogResult result = owner != null && !owner.IsDisposed ? dlg.ShowDialog(owner) : dlg.ShowDialog();
        return canReport && result == DialogResult.OK;
      }
    }
  }
}
