/*
 * Serves as the abstract base that holds a tree of preference nodes under one root, with User and
 * Machine branches reached by path, while subclasses supply reading and writing of the backing
 * store. Static methods forward to one shared instance that a subclass registers through
 * SetInstance. Instance throws until that happens, and IsInitialized tests for it. By default
 * Reset and ClearAll both swap in a new empty root, so nodes fetched earlier no longer belong to
 * the live tree.
 */
using System;
using Microsoft.Win32;

namespace Calnoza.Utils.IO
{
  public abstract class PreferenceMgr : IPreferenceMgr
  {
    /// <summary>
    /// Static fields rather than constants, so they can be reassigned at run time; both branch
    /// lookups read them on every access.
    /// </summary>
    public static string ROOT_NAME_USER = "User";
    public static string ROOT_NAME_MACHINE = "Machine";

    /// <summary>
    /// Shared by every subclass; SetInstance replaces it, and the static facade follows the new
    /// instance at once.
    /// </summary>
    protected static IPreferenceMgr _Instance;

    protected PreferenceNode _RootNode=null;
    public abstract void InternalReadStore();
    public abstract void InternalUpdateStore();
    public abstract void InternalReadStore(string path);
    public abstract void InternalReadStore(string path, out PreferenceNode node);
    public abstract void InternalUpdateStore(string path);

    protected string _Company = "Calnoza";
    protected string _Application = "Test application";
    protected string _Version = "";

    /// <summary>
    /// Every manager starts with an empty root until a subclass fills it from its store.
    /// </summary>
    public PreferenceMgr()
    {
      CreateRootNode();
    }

    static public void ReadStore()
    {
      Instance.InternalReadStore();
    }
    static public void ReadStore(string path)
    {
      Instance.InternalReadStore(path);
    }
    static public void ReadStore(string path, out PreferenceNode node)
    {
      Instance.InternalReadStore(path, out node);
    }
    static public void UpdateStore()
    {
      Instance.InternalUpdateStore();
    }
    static public void UpdateStore(string path)
    {
      Instance.InternalUpdateStore(path);
    }
    static public void Reset()
    {
      Instance.InternalReset();
    }
    static public void ClearAll()
    {
      Instance.InternalClearAll();
    }

    static public IPreferenceNode RootNode
    {
      get { return Instance.InternalRootNode; }
    }

    static public IPreferenceNode UserData
    {
      get { return Instance.UserDataRoot; }
    }

    static public IPreferenceNode MachineData
    {
      get { return Instance.MachineDataRoot; }
    }

    #region IPreferenceMgr Members

    public IPreferenceNode MachineDataRoot
    {
      // Resolved on each access, so after Reset or ClearAll it looks up the branch under the new
      // root.
      get { return InternalRootNode.NavigatePath(ROOT_NAME_MACHINE); }
    }

    public IPreferenceNode UserDataRoot
    {
      get { return InternalRootNode.NavigatePath(ROOT_NAME_USER); }
    }
    
    public string Company
    {
      get { return _Company; }
    }

    public string Application
    {
      get { return _Application; }
    }

    public string Version
    {
      get { return _Version; }
    }

    static public IPreferenceMgr Instance
    {
      get
      {
        // Throws instead of returning null, so every static facade call fails fast before
        // registration.
        if (_Instance == null) throw new NullReferenceException("Preference manager instance has not been initialized");
        return _Instance;
      }
    }
    #endregion

    public IPreferenceNode InternalRootNode
    {
      get { return _RootNode; }
    }

    public virtual void InternalClearAll()
    {
      CreateRootNode();
    }

    public virtual void InternalReset()
    {
      CreateRootNode();
    }

    /// <summary>
    /// Copies the source tree into this manager's existing root node rather than replacing the
    /// root.
    /// </summary>
    public void CopyFrom( IPreferenceMgr source )
    {
      (InternalRootNode as PreferenceNode).CopyFrom(source.InternalRootNode);
    }

    static public bool IsInitialized()
    {
      return _Instance != null;
    }

    /// <summary>
    /// Replaces any earlier registration; passing null makes IsInitialized false again.
    /// </summary>
    static protected void SetInstance( IPreferenceMgr mgr )
    {
      _Instance = mgr;
    }

    protected void CreateRootNode()
    {
      // The root has no parent and an empty name; the User and Machine branches sit beneath it.
      _RootNode = new PreferenceNode(null, "");
    }

  }

}
