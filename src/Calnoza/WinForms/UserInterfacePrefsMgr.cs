using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Calnoza.Utils;
using Calnoza.Utils.IO;

namespace Calnoza.WinForms
{
  /// <summary>
  /// Values are kept under UIPreferences/&lt;form type full name&gt;, so every instance of the same
  /// form class shares one set of saved values.
  /// </summary>
  public class UserInterfacePrefsMgr
  {
    // Constructor
    public UserInterfacePrefsMgr(Form form)
    {
      if (form == null)
        throw new ArgumentNullException("Form argument must not be null");
      _Form = form;

      // '/' separates levels in preference paths, so it cannot stay inside the node name.
      _PrefRoot = "UIPreferences/" + form.GetType().FullName.Replace('/', '_');
      _SaveItems = new List<UIItems>();
    }

    // RememberForm argument definitions
    public static bool FIXED_SIZE = true;
    public static bool REMEMBER_SIZE = false;

    /// <summary>
    /// Add form tracking. Based on form border style and input param, will determine which resize 
    /// option to use.
    /// </summary>
    /// <param name="fixedSize">If true and border style is sizable, then just track position, if false track size.</param>
    public void RememberForm(bool fixedSize)
    {
      // Avoid trying to do anything with a minimized window
      if (_Form.WindowState == FormWindowState.Minimized)
        return;

      // A form without a sizable border only gets its position tracked, whatever the argument
      // says.
      if (fixedSize || (_Form.FormBorderStyle != FormBorderStyle.Sizable && _Form.FormBorderStyle != FormBorderStyle.SizableToolWindow))
        RememberForm(UIPrefsFormResize.PositionOnly);
      else
        RememberForm(UIPrefsFormResize.PositionAndSize);
    }

    /// <summary>
    /// Main method used to set up tracking of the Form instance.
    /// </summary>
    /// <param name="options">Determine how restore of selected form is done upon load.</param>
    public void RememberForm(UIPrefsFormResize options)
    {
      if (options== UIPrefsFormResize.None)
        return;

      IPreferenceNode prefs = PreferenceMgr.UserData;

      // Adjust size
      if (options == UIPrefsFormResize.SizeOnly || options == UIPrefsFormResize.PositionAndSize)
      {
        // Restore form dimensions.
        if (prefs.asBool(_PrefRoot + "/Form_Maximized", false))
        {
          // A form saved as maximized is only maximized again. Its width and height are neither
          // restored nor added for saving in this session.
          _Form.WindowState = FormWindowState.Maximized;
        }
        else
        {
          _Form.WindowState = FormWindowState.Normal;
          if (prefs.DoesPathExist(_PrefRoot + "/Size.Width"))
          {
            // Height is read without its own existence check; only Width is tested.
            int defaultWidth = prefs[_PrefRoot].asInteger("Size.Width");
            int defaultHeight = prefs[_PrefRoot].asInteger("Size.Height");

            // Validate dimensions on various extremes.
            if (defaultWidth < _Form.MinimumSize.Width)
              defaultWidth = _Form.MinimumSize.Width;
            else
            {
              // A value below the minimum is raised and the screen limit is then skipped. The
              // upper limit uses the screen the form is on now, e.g. a 1080-pixel screen caps the
              // height at 1030.
              if (defaultWidth > Screen.FromControl(_Form).Bounds.Width)
                defaultWidth = Screen.FromControl(_Form).Bounds.Width;
            }

            if (defaultHeight < _Form.MinimumSize.Height)
              defaultHeight = _Form.MinimumSize.Height;
            else
            {
              if (defaultHeight > Screen.FromControl(_Form).Bounds.Height - 50) // Adjust for desktop task bar
                defaultHeight = Screen.FromControl(_Form).Bounds.Height - 50;
            }

            // And update the form size
            _Form.Size = new System.Drawing.Size(defaultWidth, defaultHeight);
          }

          // Make sure we save the size even if we didn't create it.
          _SaveItems.Add(new UIItems(_Form, "Size.Width"));
          _SaveItems.Add(new UIItems(_Form, "Size.Height"));
        }
      }
      if (options == UIPrefsFormResize.PositionOnly || options == UIPrefsFormResize.PositionAndSize)
      {
        // Restore form location
        if (prefs.DoesPathExist(_PrefRoot + "/Location.X"))
        {
          // Without Manual, the form's start position setting overrides this Location when the
          // form is shown.
          _Form.StartPosition = FormStartPosition.Manual;
          int defaultX = prefs[_PrefRoot].asInteger("Location.X"),
            defaultY = prefs[_PrefRoot].asInteger("Location.Y");
          // Left and top start at Int32.MaxValue, so the first Union takes the screen's edges.
          // Right and bottom start at MaxValue + MinValue = -1.
          Rectangle fullDesktopBounds = new Rectangle(Int32.MaxValue, Int32.MaxValue, Int32.MinValue, Int32.MinValue);

          foreach (Screen s in Screen.AllScreens)
            fullDesktopBounds = Rectangle.Union(fullDesktopBounds, s.Bounds);

          if (defaultX < fullDesktopBounds.Left)
            defaultX = fullDesktopBounds.Left;
          // X stays at least 50 pixels left of the combined desktop's right edge and Y 70 above
          // its bottom, e.g. a desktop ending at 3840 caps X at 3790.
          if (defaultX > fullDesktopBounds.Right - 50)
            defaultX = fullDesktopBounds.Right - 50;

          if (defaultY < fullDesktopBounds.Top)
            defaultY = fullDesktopBounds.Top;
          else
          {
            if (defaultY > fullDesktopBounds.Bottom - 70)
              defaultY = fullDesktopBounds.Bottom - 70;
          }

          _Form.Location = new Point(defaultX, defaultY);

          // Adjust to make sure it fits on a user display.
          CalnozaWinUtils.MakeFullyVisible(_Form);
        }

        // Always care about the location, even if its not been created before. 
        _SaveItems.Add(new UIItems(_Form, "Location.X"));
        _SaveItems.Add(new UIItems(_Form, "Location.Y"));
      }
    }

    /// <summary>
    /// Add a field to the list of fields to rememeber. A property name looks like this 
    /// "WordProcessorForm_gWordEditor/WordWrap"
    /// </summary>
    public void RememberProperty(Object target, string property)
    {
      // Get the preference path into the user preferences
      string path;
      string field = property;
      if (target is Form)
      {
        path = property.Replace('/', '_');
      }
      else if (target is Control)
      {
        // Keys are built from the control's Name, so controls remembered on one form need distinct
        // names.
        path = (target as Control).Name + "." + property.Replace('/', '_');
      }
      else
      {
        path = property.Replace('/', '_');
        int index = property.IndexOf('.');
        if (index > -1)
          field = property.Substring(index + 1);
      }

      // Attempt to create a value for the target given the property name.
      try
      {
        // Any failure while restoring is ignored. The finally still adds the item, so its current
        // value is saved on the next Save.
        if (PreferenceMgr.UserData.DoesPathExist(_PrefRoot + "/" + path))
          ReflectUtils.SetFieldValue(target, field, PreferenceMgr.UserData.NavigatePath(_PrefRoot + "/" + path).Value, null);
      }
      catch
      {

      }

      // Add it to our list of values to save when we close the form.
      finally
      {
        _SaveItems.Add(new UIItems(target, property));
      }
    }

    /// <summary>
    /// Add control to the list of controls to rememeber the sizes for. Grid view and tree view controls and possibly others
    /// might want their sizes save while the fomr they are in may not want to.
    /// </summary>
    public void RememberControlSize(Control aCtrl)
    {
      IPreferenceNode prefs = PreferenceMgr.UserData;

      // Restore the grid widths.
      if (prefs.DoesPathExist(_PrefRoot + "/" + aCtrl.Name + ".Size.Width"))
      {
        // Controls only get the minimum size enforced; there is no screen limit here.
        int defaultWidth = prefs[_PrefRoot].asInteger(aCtrl.Name + ".Size.Width"), defaultHeight = prefs[_PrefRoot].asInteger(aCtrl.Name + ".Size.Height");
        if (defaultWidth < aCtrl.MinimumSize.Width)
          defaultWidth = aCtrl.MinimumSize.Width;
        if (defaultHeight < aCtrl.MinimumSize.Height)
          defaultHeight = aCtrl.MinimumSize.Height;

        // And update the form size
        aCtrl.Size = new System.Drawing.Size(defaultWidth, defaultHeight);
      }

      // Make sure we save the size even if we didn't create it.
      _SaveItems.Add(new UIItems(aCtrl, aCtrl.Name + ".Size.Width"));
      _SaveItems.Add(new UIItems(aCtrl, aCtrl.Name + ".Size.Height"));
    }

    /// <summary>
    /// Saves user interface preferences that have been registered through the Remember methods.
    /// </summary>
    public void Save()
    {
      // Track if form is in the maximized state.
      bool isMaximized = _Form.WindowState == FormWindowState.Maximized;
      // Written on every Save, even when RememberForm was never called.
      PreferenceMgr.UserData.NavigatePath(_PrefRoot).SetValue("Form_Maximized", isMaximized);

      // Run through all the other preferences that have been added.
      foreach (UIItems item in _SaveItems)
      {
        if (item.Target is Form)
          PreferenceMgr.UserData.NavigatePath(_PrefRoot).SetValue(item.Field.Replace('/', '_'), ReflectUtils.GetFieldValue(item.Target, item.Field, null));
        else if (item.Target is Control)
        {
          PreferenceMgr.UserData.NavigatePath(_PrefRoot).SetValue((item.Target as Control).Name + "." + item.Field, ReflectUtils.GetFieldValue(item.Target, item.Field, null));
        }
        else
        {
          // For plain objects the key is the whole property name, but the value is read from the
          // part after the first '.', e.g. "Settings.Zoom" is stored under "Settings.Zoom" from
          // field "Zoom".
          int index = item.Field.IndexOf('.');
          string field = item.Field;
          string name = item.Field.Replace('/', '_');
          if (index > -1)
            field = item.Field.Substring(index + 1);
          PreferenceMgr.UserData.NavigatePath(_PrefRoot).SetValue(name, ReflectUtils.GetFieldValue(item.Target, field, null));
        }
      }

      // Write changes out to store.
      PreferenceMgr.UpdateStore(PreferenceMgr.UserData.NavigatePath(_PrefRoot).PathString);
    }

    // Clears form width, height and locations from registry. Resizable forms will be resize using defaults 
    // and non-resizable forms will start in middle.
    public static void ClearFormPositions()
    {
      // Resets every form under UIPreferences. Form_Maximized is set to false rather than removed,
      // and stored sizes and locations are deleted.
      IPreferenceNode root = PreferenceMgr.UserData.NavigatePath("UIPreferences");
      foreach (IPreferenceNode form in root)
      {
        form.SetValue("Form_Maximized", false);

        // Remove any sizing or location values if they exist
        string[] names = form.GetValueNames();
        // names is an array taken before the loop, so deleting children inside the loop does not
        // change it.
        foreach (string name in names)
        {
          if ((name == "Size.Width" || name == "Size.Height" || name == "Location.X" || name == "Location.Y") && form.DoesChildExist(name))
            form[name].Delete();
        }
      }

      PreferenceMgr.UpdateStore(PreferenceMgr.UserData.NavigatePath("UIPreferences").PathString);
    }

    // Private implementation
    private class UIItems
    {
      private string _Field;
      private Object _Target;

      public string Field
      {
        get { return _Field; }
      }

      public Object Target
      {
        get { return _Target; }
      }

      public UIItems(Object target, string field)
      {
        _Field = field;
        _Target = target;
      }

    }
    // Form and user interface preference management
    private Form _Form;
    private readonly string _PrefRoot;
    private List<UIItems> _SaveItems;
  }
}
