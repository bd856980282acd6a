/*
 * Declares the two contracts of a preference store. A manager reads, updates, resets and clears a
 * backing store, either by default or at a given path. It also exposes an internal root node plus
 * machine-wide and per-user roots. Nodes form a named tree: each has a path string, a parent and a
 * root, holds a value, and can be navigated by child name or by path. Nodes also carry change and
 * delete flags and offer typed getters and setters, so callers never cast raw values themselves.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Calnoza.Utils.IO;

namespace Calnoza.Utils.IO
{
    /// <summary>
    /// Application, Company and Version identify whose preferences the manager holds; the Internal
    /// methods drive loading, saving and wiping the store.
    /// </summary>
    public interface IPreferenceMgr
    {
        string Application { get; }
        string Company { get; }
        string Version { get; }

        void InternalReadStore();
        void InternalReadStore(string path);
        /// <summary>
        /// This overload also hands back, through the out parameter, the PreferenceNode that the
        /// read produced.
        /// </summary>
        void InternalReadStore(string path, out PreferenceNode node);
        void InternalUpdateStore();
        void InternalUpdateStore(string path);
        void InternalReset();
        void InternalClearAll();

        IPreferenceNode InternalRootNode { get; }
        IPreferenceNode MachineDataRoot { get; }
        IPreferenceNode UserDataRoot { get; }
    }

    /// <summary>
    /// A single node in the preference tree; children are reached by name and deeper nodes by path.
    /// </summary>
    public interface IPreferenceNode
    {
        string Name { get; }
        string PathString { get; }
        Object Value { get; set; }
        int Count { get; }

        bool DoesChildExist(string aname);
        bool DoesPathExist(string aname);

        bool IsChanged { get; }
        bool IsDeleted { get; }

        IEnumerator GetEnumerator();

        IPreferenceNode Root { get; }
        IPreferenceNode Parent { get; }
        /// <summary>
        /// The indexer and Child both take one child name, while NavigatePath and Path take a path
        /// that may span several levels.
        /// </summary>
        IPreferenceNode this[string aname] { get; }

        IPreferenceNode Child(string aname);
        IPreferenceNode AddNew(string aname);
        IPreferenceNode NavigatePath(string aname);
        IPreferenceNode Path(string aname);

        string[] GetValueNames();
        string[] GetChildrenNames();

        void Delete();
        void Clear();
        void NodeUpdated();
        void SetDefault(string aname, Object avalue);
        void SetChanged();
        void CopyFrom(IPreferenceNode node);

        /// <summary>
        /// Most typed getters come in pairs, one of which takes a fallback default; asObject,
        /// asByteArray and asStringArray have only the single form.
        /// </summary>
        bool asBool(string aname);
        bool asBool(string aname, bool adefault);
        int asInteger(string aname);
        int asInteger(string aname, int adefault);
        double asDouble(string aname);
        double asDouble(string aname, double adefault);
        decimal asDecimal(string aname);
        decimal asDecimal(string aname, decimal adefault);
        string asString(string aname);
        string asString(string aname, string adefault);
        DateTime asDateTime(string aname);
        DateTime asDateTime(string aname, DateTime adefault);
        Object asEnum(string aname, Type enumType);
        Object asEnum(string aname, Type enumType, Enum adefault);
        Object asObject(string aname, Type objType);
        byte[] asByteArray(string aname);
        string[] asStringArray(string aname);

        /// <summary>
        /// Setters pair with the getters above; SetValue takes any object, while the others fix the
        /// stored type.
        /// </summary>
        void SetValue(string aname, Object avalue);
        void SetInteger(string aname, int avalue);
        void SetDouble(string aname, double avalue);
        void SetDateTime(string aname, DateTime avalue);
    }
}
