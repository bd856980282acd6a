namespace Galmevo.SPTunnels.Forms
{
    public partial class frmExceptionView
    {
        /// <summary>
        /// The window only shows the owner's entities; it keeps nothing that is saved, so there
        /// is no modified state to mark.
        /// </summary>
        public void SetModified()
        {
        }
    }
}
