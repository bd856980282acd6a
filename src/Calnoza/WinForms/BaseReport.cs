/*
 * Defines the hooks the custom report form calls in order: MakeData supplies the table bound to
 * the grid, then AddColumns lays out its columns. Both do nothing by default.
 */
using System.Data;

namespace Calnoza.WinForms
{
    public class BaseReport
    {
        protected string _ReportName;
        protected bool _IsLandscape;

        public BaseReport()
        {
        }

        /// <summary>
        /// Read-only here, so only a subclass can set _ReportName.
        /// </summary>
        public string ReportName
        {
            get { return _ReportName; }
        }
        public bool IsLandscape
        {
            get { return _IsLandscape; }
            set { _IsLandscape = value; }
        }
        public virtual DataTable MakeData()
        {
            return null;
        }
        public virtual void AddColumns(frmCustomReport dlg)
        {
        }
    }
}
