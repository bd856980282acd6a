using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Calnoza.Utils;
using Calnoza.Utils.IO;

namespace Calnoza.WinForms
{
    /// <summary>
    /// Select how a Resizable Form can resize (or not)
    /// </summary>
    public enum UIPrefsFormResize
    {
        NoResize,			// Don't resize, even if user has changed it
        SizeOnly,			// Only change the size - will also set control docking as well
        PositionOnly,		// Only change the position
        PositionAndSize,	// Change the position and the size - will also set control docking as well
        FixedPosition		// Ensure that the form is resized but that the position is
                            // never over the taskbar etc
    }

    /// <summary>
    /// Helper to manage saving and resetting user interface preferences
    /// </summary>
    public class UserInterfacePrefsMgr
    {
        private Form _Form;
        private readonly string _PrefRoot;

        /// <summary>
        /// A simple class to store the object, property tuple
        /// </summary>
        private class UIItems
        {
            private string _Field;
            private Object _Target;

            public string Field { get { return _Field; } }
            public Object Target { get { return _Target; } }

            public UIItems(Object target, string field)
            {
                _Field = field;
                _Target = target;
            }
        }

        /// <summary>
        /// Keep track of objects being managed
        /// </summary>
        private List<UIItems> _SaveItems;

        /// <summary>
        /// Create a new prefs manager for the given form, control, property tuple
        /// </summary>
        /// <param name="form">the target form</param>
        public UserInterfacePrefsMgr(Form form)
        {
            if (form == null) { throw new ArgumentNullException("Form argument must not be null"); }

            _Form = form;
            // Settings are keyed by the form's type, so every instance of one form class shares
            // them; '/' is replaced because it separates preference path levels.
            _PrefRoot = "UIPreferences/" + form.GetType().FullName.Replace('/', '_');
            _SaveItems = new List<UIItems>();
        }

        // These two convenience variables replace the old useage of bools
        // It makes the intent much more clear and simplistic:
        public static bool FIXED_SIZE = true;
        public static bool REMEMBER_SIZE = false;

        /// <summary>
        /// Record and restore the important user interface components
        /// </summary>
        /// <param name="fixedSize">if true only preserve the position of the form between invokations</param>
        public void RememberForm(bool fixedSize)
        {
            // A minimized form is neither restored nor registered for saving, so a later Save
            // writes only the maximized flag.
            if (_Form.WindowState == FormWindowState.Minimized) { return; }

            // Forms the user cannot resize by their border keep their designed size and get only
            // their position restored.
            if (fixedSize || (_Form.FormBorderStyle != FormBorderStyle.Sizable
                && _Form.FormBorderStyle != FormBorderStyle.SizableToolWindow))
            {
                RememberForm(UIPrefsFormResize.PositionOnly);
            }
            else
            {
                RememberForm(UIPrefsFormResize.PositionAndSize);
            }
        }


        /// <summary>
        /// Record and restore the size of the form including position
        ///
        /// This method uses the _PrefRoot value to keep the position of this
        /// module in preferences.
        /// </summary>
        /// <param name="options">one of UIPrefsFormResize</param>
        public void RememberForm(UIPrefsFormResize options)
        {
            if (options == UIPrefsFormResize.NoResize) { return; }

            IPreferenceNode node = PreferenceMgr.UserData;
            if (options == UIPrefsFormResize.SizeOnly || options == UIPrefsFormResize.PositionAndSize)
            {
                // A maximized form skips the size restore and does not register its size, so the
                // last normal size stays in preferences untouched.
                if (node.asBool(_PrefRoot + "/Form_Maximized", false))
                {
                    _Form.WindowState = FormWindowState.Maximized;
                }
                else
                {
                    _Form.WindowState = FormWindowState.Normal;
                    if (node.DoesPathExist(_PrefRoot + "/Size.Width"))
                    {
                        int width = node[_PrefRoot].asInteger("Size.Width");
                        int height = node[_PrefRoot].asInteger("Size.Height");
                        // Width is clamped between the form's minimum size and its screen width;
                        // if the minimum exceeds the screen, the minimum wins.
                        if (width < _Form.MinimumSize.Width)
                        {
                            width = _Form.MinimumSize.Width;
                        }
                        else if (width > Screen.FromControl(_Form).Bounds.Width)
                        {
                            width = Screen.FromControl(_Form).Bounds.Width;
                        }
                        if (height < _Form.MinimumSize.Height)
                        {
                            height = _Form.MinimumSize.Height;
                        }
                        else if (height > Screen.FromControl(_Form).Bounds.Height-50)
                        {
                            height = Screen.FromControl(_Form).Bounds.Height-50;
                        }
                        _Form.Size = new System.Drawing.Size(width, height);
                    }
                    // Registered even when nothing is stored yet, so the first Save creates the
                    // entries.
                    _SaveItems.Add(new UIItems(_Form, "Size.Width"));
                    _SaveItems.Add(new UIItems(_Form, "Size.Height"));
                }
            }
            if (options == UIPrefsFormResize.PositionOnly || options == UIPrefsFormResize.PositionAndSize)
            {
                if (node.DoesPathExist(_PrefRoot + "/Location.X"))
                {
                    // Windows Forms ignores Location unless StartPosition is Manual.
                    _Form.StartPosition = FormStartPosition.Manual;
                    int x = node[_PrefRoot].asInteger("Location.X");
                    int y = node[_PrefRoot].asInteger("Location.Y");
                    Point p = new Point(x, y);
                    // The left bound comes from the screen holding the stored point; the right
                    // bound of width minus 50 comes from the form's current screen, e.g. at most
                    // 1870 on a 1920-wide screen.
                    if (x < Screen.FromPoint(p).Bounds.Left)
                    {
                        x = Screen.FromPoint(p).Bounds.Left;
                    }
                    if (x > Screen.FromControl(_Form).Bounds.Width - 50)
                    {
                        x = Screen.FromControl(_Form).Bounds.Width - 50;
                    };
                    // Y stays between 0 and the screen height minus 70, e.g. at most 1010 on a
                    // 1080-high screen.
                    if (y < 0)
                    {
                        y = 0;
                    }
                    else if (y > Screen.FromControl(_Form).Bounds.Height-70)
                    {
                        y = Screen.FromControl(_Form).Bounds.Height-70;
                    }
                    _Form.Location = new Point(x, y);
                    CalnozaWinUtils.MakeFullyVisible(_Form);
                }
                _SaveItems.Add(new UIItems(_Form, "Location.X"));
                _SaveItems.Add(new UIItems(_Form, "Location.Y"));
            }
        }

        /**
         * Remember and restore any property
         */
        public void RememberProperty(Object target, string property)
        {
            string path;
            string field = property;

            if (target is System.Windows.Forms.Form)
            {
                // These key rules must match those in Save, or restored values will not be found.
                path = property.Replace('/', '_');
            }
            else if (target is System.Windows.Forms.Control)
            {
                path = ((System.Windows.Forms.Control)target).Name + "." + property.Replace('/', '_');
            }
            else
            {
                // Usually should be passed in "a.b.c" form... if so the field
                // is the part after the first '.'.
                path = property.Replace('/', '_');
                // For a plain object the whole string stays the key, e.g. "grid.Width" is stored
                // under "grid.Width".
                int index = property.IndexOf('.');
                if (index > -1)
                {
                    field = property.Substring(index + 1);
                }
            }
            // A failure to restore is swallowed so a stale or mistyped stored value cannot stop
            // the form from opening.
            try
            {
                if (PreferenceMgr.UserData.DoesPathExist(_PrefRoot + "/" + path))
                {
                    ReflectUtils.SetFieldValue(target, field, PreferenceMgr.UserData.NavigatePath(_PrefRoot + "/" + path).Value);
                }
            }
            catch
            {
                ;
            }
            finally
            {
                // Registered in finally, so the property is still saved even when the restore
                // failed.
                _SaveItems.Add(new UIItems(target, property));
            }
        }

        /// <summary>
        /// Save and preserve individual object sizing.
        /// </summary>
        /// <param name="aCtrl">a winforms control</param>
        public void RememberControlSize(Control aCtrl)
        {
            IPreferenceNode node = PreferenceMgr.UserData;
            // Keys are prefixed with the control name, so controls tracked this way need distinct
            // names.
            if (node.DoesPathExist(_PrefRoot + "/" + aCtrl.Name + ".Size.Width"))
            {
                int width = node[_PrefRoot].asInteger(aCtrl.Name + ".Size.Width");
                int height = node[_PrefRoot].asInteger(aCtrl.Name + ".Size.Height");
                // Only the control's minimum size is enforced; no screen limit is applied here.
                if (width < aCtrl.MinimumSize.Width) { width = aCtrl.MinimumSize.Width; }
                if (height < aCtrl.MinimumSize.Height) { height = aCtrl.MinimumSize.Height; }
                aCtrl.Size = new System.Drawing.Size(width, height);
            }
            _SaveItems.Add(new UIItems(aCtrl, "Size.Width"));
            _SaveItems.Add(new UIItems(aCtrl, "Size.Height"));
        }

        /// <summary>
        /// Save all remembered information to permanent storage.
        /// </summary>
        public void Save()
        {
            // Written on every Save, even when no form size or position was registered.
            bool maximized = (_Form.WindowState == FormWindowState.Maximized);
            PreferenceMgr.UserData.NavigatePath(_PrefRoot).SetValue("Form_Maximized", maximized);
            foreach (UIItems item in _SaveItems)
            {
                // Form must be tested before Control because a Form is also a Control.
                if (item.Target is Form)
                {
                    PreferenceMgr.UserData.NavigatePath(_PrefRoot).SetValue(
                        item.Field.Replace('/', '_'),
                        ReflectUtils.GetFieldValue(item.Target, item.Field));
                }
                else if (item.Target is System.Windows.Forms.Control)
                {
                    PreferenceMgr.UserData.NavigatePath(_PrefRoot).SetValue(
                        ((System.Windows.Forms.Control)item.Target).Name + "." + item.Field,
                        ReflectUtils.GetFieldValue(item.Target, item.Field));
                }
                else
                {
                    // The key keeps the whole string while the value is read from the part after
                    // the first '.', e.g. "grid.Width" reads "Width".
                    int index = item.Field.IndexOf('.');
                    string field = item.Field;
                    string path = item.Field.Replace('/', '_');
                    if (index > -1)
                    {
                        field = item.Field.Substring(index + 1);
                    }
                    PreferenceMgr.UserData.NavigatePath(_PrefRoot).SetValue(
                        path,
                        ReflectUtils.GetFieldValue(item.Target, field));
                }
            }
            // Persists only this form's subtree of preferences.
            PreferenceMgr.UpdateStore(PreferenceMgr.UserData.NavigatePath(_PrefRoot).PathString);
        }

        /// <summary>
        /// Wipe out all user preferences concerned with the user interface position components
        /// such as size and location.
        /// </summary>
        public static void ClearFormPositions()
        {
            // Affects every form stored under UIPreferences, not just one manager's form.
            IPreferenceNode prefs = PreferenceMgr.UserData.NavigatePath("UIPreferences");
            foreach (IPreferenceNode child in prefs)
            {
                child.SetValue("Form_Maximized", false);
                string[] names = child.GetValueNames();
                foreach (string name in names)
                {
                    // Only the form's own size and location are removed; control sizes and other
                    // remembered properties stay.
                    if (name == "Size.Width" || name == "Size.Height" || name == "Location.X" || name == "Location.Y")
                    {
                        if (child.DoesChildExist(name))
                        {
                            child[name].Delete();
                        }
                    }
                }
            }
            PreferenceMgr.UpdateStore(PreferenceMgr.UserData.NavigatePath("UIPreferences").PathString);
        }
    }
}
