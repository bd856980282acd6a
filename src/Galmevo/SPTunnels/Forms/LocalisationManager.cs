using System.Collections.Generic;
using System.Windows.Forms;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// Keeps the windows that asked to be translated, and for each the controls a translation
    /// check walks. A window leaves both lists when it is disposed.
    /// </summary>
    public class LocalisationManager
    {
        public static LocalisationManager Instance { get; } = new LocalisationManager();

        private readonly List<Form> _Forms = new List<Form>();
        private readonly Dictionary<Form, List<System.ComponentModel.Component>> _CheckControls = new Dictionary<Form, List<System.ComponentModel.Component>>();

        public void RegisterFormTranslations(Form form)
        {
            if (_Forms.Contains(form))
                return;
            _Forms.Add(form);
            form.Disposed += (s, e) => { _Forms.Remove(form); _CheckControls.Remove(form); };
        }

        public void RegisterFormTranslationCheck(Form form, List<System.ComponentModel.Component> controls)
        {
            _CheckControls[form] = controls;
        }
    }
}
