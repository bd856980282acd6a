namespace Galmevo.SPTunnels.Forms
{
    /// <summary>The hole table as the main window opens it.</summary>
    public partial class frmHoleTableView
    {
        /// <summary>Whether the window serves as the dip view; the main window's hole table command sets it off.</summary>
        public bool DipView { get; set; }

        /// <summary>For a read-only blast: the table and the loading editor no longer take edits.</summary>
        public void SetReadOnlyMode()
        {
            gridHoles.ReadOnly = true;
            ucLoadingEditor1.Enabled = false;
        }
    }
}
