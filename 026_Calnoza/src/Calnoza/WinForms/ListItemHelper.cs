/*
 * Wraps a display value and an arbitrary payload in one object, so list boxes and combo boxes can
 * show text while the code keeps the associated data. ToString returns the data's text, which
 * those controls display by default. The static finders scan an IList of such wrappers for the
 * first one whose string or payload equals a search value, returning its index or the wrapper
 * itself.
 */
using System;
using System.Collections;

namespace Calnoza.WinForms
{
  public class ListItemHelper<TPayload> : ListItemHelperBase<string, TPayload>
  {
    public ListItemHelper()
    {
    }

    public ListItemHelper(string data, TPayload payLoad)
        : base(data, payLoad)
    {
    }

    /// <summary>
    /// Every element is cast to ListItemHelper&lt;TPayload&gt;, so any other item in the list
    /// throws InvalidCastException. The comparison is ordinal, case-sensitive string equality; a
    /// null search matches a null Data, and -1 means no match.
    /// </summary>
    public static int FindStringInList(IList list, string search)
    {
      int idx = 0;
      foreach (ListItemHelper<TPayload> lh in list)
      {
        if (((lh.Data == null) && (search == null)) || ((lh.Data != null) && lh.Data.Equals(search)))
        {
          return idx;
        }
        idx++;
      }
      return -1;
    }
  }


  /// <summary>
  /// Class to help with item containers (lists and comboboxes), by holding a string
  /// and any associated payload.
  /// </summary>
  public partial class ListItemHelperBase<TData, TPayload> : IComparable, IComparable<ListItemHelperBase<TData, TPayload>>
      where TData : IComparable<TData>
  {
    private TData _Data;
    private TPayload _Payload;

    public TData Data
    {
      get { return _Data; }
      set { _Data = value; }
    }

    public TPayload Payload
    {
      get { return _Payload; }
      set { _Payload = value; }
    }

    public ListItemHelperBase()
    {
      _Data = default(TData);
      _Payload = default(TPayload);
    }

    public ListItemHelperBase(TData data, TPayload payLoad)
    {
      _Data = data;
      _Payload = payLoad;
    }

    public override string ToString()
    {
      // Throws NullReferenceException when Data is null.
      return _Data.ToString();
    }

    public string EditValue
    {
      get { return _Payload.ToString(); }
    }

    /// <summary>
    /// Orders by Data only; other must not be null.
    /// </summary>
    public int CompareTo(ListItemHelperBase<TData, TPayload> other)
    {
      return _Data.CompareTo(other._Data);
    }

    public static int FindInList(IList list, TPayload searchObj)
    {
      int idx = 0;
      foreach (ListItemHelperBase<TData, TPayload> lh in list)
      {
        // For value-type payloads the null test is always false, so only Equals decides.
        if (((lh._Payload == null) && (searchObj == null)) || ((lh._Payload != null) && lh._Payload.Equals(searchObj)))
        {
          return idx;
        }
        idx++;
      }
      return -1;
    }

    public static ListItemHelperBase<TData, TPayload> FindHelperInList(IList list, TPayload searchObj)
    {
      foreach (ListItemHelperBase<TData, TPayload> lh in list)
      {
        if (((lh._Payload == null) && (searchObj == null)) || ((lh._Payload != null) && lh._Payload.Equals(searchObj)))
        {
          return lh;
        }
      }
      return null;
    }
  }
}
