// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Settings of a DateEdit: the range of dates allowed.</summary>
  public class RepositoryItemDateEdit : RepositoryItemButtonEdit
  {
    private DateTime _MinValue = DateTime.MinValue;
    private DateTime _MaxValue = DateTime.MaxValue;

    public DateTime MinValue
    {
      get { return _MinValue; }
      set { _MinValue = value; OnPropertiesChanged(); }
    }

    public DateTime MaxValue
    {
      get { return _MaxValue; }
      set { _MaxValue = value; OnPropertiesChanged(); }
    }

    /// <summary>Settings of the time part of the calendar; only stored.</summary>
    public RepositoryItemButtonEdit CalendarTimeProperties { get; } = new RepositoryItemButtonEdit();
  }
}
