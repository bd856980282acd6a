using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
    public partial class frmProfileToolWorkbox : XtraForm, IFormTranslationCheck, INotifyObserver
    {
        /// <summary>
        /// Holes added to or deleted from the blast change the hole list; changed preferences
        /// (units, colours) redraw the profile.
        /// </summary>
        public void Notification(NotificationMessage anObject)
        {
            if (_TransCheck || _Blast == null || !Visible) return;

            if (anObject is NotificationAddDeleteEntity)
            {
                SPHole selected = SelectedHole;
                PopulateHoleList();
                if (selected != null && _Blast.Nodes.Contains(selected))
                    SelectedHole = selected;
            }
            else if (anObject is NotifyPreferencesUpdated)
            {
                RedrawScreen();
            }
        }
    }
}
