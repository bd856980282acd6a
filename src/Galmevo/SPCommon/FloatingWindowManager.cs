using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.WinForms;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{

  /// <summary>
  /// Description of FloatingWindowManager.
  /// </summary>
  public class FloatingWindowManager : IXmlSerializable
  {
    /// <summary>
    // All the floating windows
    /// </summary>
    List<IFloatingWindow> _Windows = new List<IFloatingWindow>();
    /// <summary>
    // Constructor
    /// </summary>
    FloatingWindowManager() { }

    /// <summary>
    /// Access list of all Floating Windows
    /// </summary>
    public static List<IFloatingWindow> Windows { get { return Instance._Windows; } }

    /// <summary>
    /// Initialize the Manager
    /// </summary>
    public static void Initialize()
    {
    }


    /// <summary>
    /// Add a new Floating Window  New Type!
    /// </summary>
    /// <param name="win">The Floating Window</param>
    public static void AddWindow(IFloatingWindow win)
    {
      Instance._Windows.Add(win);
      // Keeps the list ordered by caption after each add, so index positions change.
      Instance._Windows.Sort((a, b) => a.Caption.CompareTo(b.Caption));
      NotificationMgr.PostNotification(new Galmevo.EVLibrary.NotificationFloatingWindow());
    }
    /// <summary>
    /// Close all Forms
    /// </summary>
    public static void CloseAllForms()
    {
      // ForceClose must not change this list, or the foreach will throw.
      foreach (var win in Instance._Windows)
      {
        win.ForceClose();
      }

      Instance._Windows.Clear();
      // Listeners are notified after the list is emptied, so they see no windows.
      NotificationMgr.PostNotification(new Galmevo.EVLibrary.NotificationFloatingWindow());
    }

    /// <summary>
    /// Either close the window hide it / show the window again.
    /// </summary>
    /// <param name="form"></param>
    public static void ShowWindow(Form form)
    {
      // Toggles the form: minimised is restored, hidden is shown, and visible is hidden.
      if (form.WindowState == FormWindowState.Minimized)
      {
          form.WindowState = FormWindowState.Normal;
          return;
      }
      if (!form.Visible)
        {
          // Shown owned by the main form so it stays above it.
          form.Show(AppUtils.MainForm);
          return;
      }

      form.Hide();
    }

        /// <summary>
        /// Implements the <see cref="IXmlSerializable" /> interface
        /// </summary>
        /// <returns>Returns default of null</returns>
        public XmlSchema GetSchema()
        {
            return (null);
        }

        /// <summary>
        /// Implements the <see cref="IXmlSerializable" /> interface
        /// </summary>
        /// <param name="reader">Serialization source</param>
        public void ReadXml(XmlReader reader)
        {
            // Reading fills only the helper's own list; the manager's windows are not changed.
            XFloatingWindowManager XFWManager = new XFloatingWindowManager(_Windows);

            XFWManager.ReadXml(reader);
        }

        /// <summary>
        /// Implements the <see cref="IXmlSerializable" /> interface
        /// </summary>
        /// <param name="writer">Serialization destination</param>
        public void WriteXml(XmlWriter writer)
        {
            XFloatingWindowManager XFWManager = new XFloatingWindowManager(_Windows);

            XFWManager.WriteXml(writer);

        }

        /// <summary>
        ///   This is a private constructor for the Nested class that helps
        ///   control when and how the classes is created.  This ensures that
        ///   the class is thread-safe since the CLR ensures that static initialization
        ///   occurs in a thread-safe way.  
        /// </summary>
        /// <remarks>
        ///   Neither locking nor a lazy initialization flag are needed which allows the
        ///   CLR to inline the singleton access.  
        /// </remarks>
        private class Nested
        {
            /// <summary>
            ///   This is the singleton object
            /// </summary>
            static internal readonly FloatingWindowManager FloatingWindowManager;

            /// <summary>
            ///   This static constructor will create the singlton effectively using the lazy
            ///   initialization holder pattern in a thread-safe way.
            /// </summary>
            static Nested()
            {
                FloatingWindowManager = new FloatingWindowManager();
            }
        }

        /// <summary>
        ///   This is the instance of the class that is needed for access to this collection of resources.
        /// </summary>
        static public FloatingWindowManager Instance { get { return Nested.FloatingWindowManager; } }
    }
}
