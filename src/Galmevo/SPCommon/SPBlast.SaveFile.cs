using QuateLio;

namespace Galmevo.SPCommon
{
    public partial class SPBlast
    {
        /// <summary>
        /// Saves the design to its own file (not as a template), as the File Save command does:
        /// a new archive is written (the old file kept as a backup copy) and closed even when the
        /// save fails.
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
