namespace Galmevo.SPCommon
{
    public partial class SPBlast
    {
        /// <summary>
        /// Saves the blast to its current file (overwriting it). EndSave always runs, even when the
        /// file could not be opened or the save threw.
        /// </summary>
        public void SaveFile()
        {
            try
            {
                if (_DataFileMgr.BeginSave(false))
                    DataFileSave(_DataFileMgr, false);
            }
            finally
            {
                _DataFileMgr.EndSave(false);
            }
        }
    }
}
