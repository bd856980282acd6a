/*
 * Base splash form; SetStatus does nothing unless a subclass overrides it.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;

namespace Calnoza.WinForms
{
    public class SplashForm : XtraForm
    {
        public virtual void SetStatus(string message) { }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SplashForm));
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            Name = "SplashForm";
            ResumeLayout(false);
        }
    }
}
