using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
    public partial class frmProfileToolWorkbox : XtraForm, IFormTranslationCheck, INotifyObserver
    {
        /// <summary>
        /// Holes added to or deleted from the blast change the hole list; changed preferences
        /// (units, colours) redraw the profile. The entities the workbox draws for itself are not
        /// blast entities: reacting to them would redraw, draw and repopulate without end.
        /// </summary>
        public void Notification(NotificationMessage anObject)
        {
            if (_TransCheck || _Blast == null || !Visible) return;

            if (anObject is NotificationAddDeleteEntity added && added._Entity?.Owner != _DataOwner)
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
