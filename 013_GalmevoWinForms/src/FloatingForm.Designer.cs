namespace Galmevo.WinForms
{
  partial class FloatingForm
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();

      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FloatingForm));
      this.SuspendLayout();
      // 
      // FloatingForm
      // 
      this.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("FloatingForm.Appearance.BackColor")));
      this.Appearance.Options.UseBackColor = true;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ControlBox = false;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Name = "FloatingForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.TransparencyKey = System.Drawing.Color.White;
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FloatingForm_MouseDown);
      this.MouseEnter += new System.EventHandler(this.FloatingForm_MouseEnter);
      this.MouseLeave += new System.EventHandler(this.FloatingForm_MouseLeave);
      this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FloatingForm_MouseMove);
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FloatingForm_MouseUp);
      this.ResumeLayout(false);
    }

    #endregion
  }
}
