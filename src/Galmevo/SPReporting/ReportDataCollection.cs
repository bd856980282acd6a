using System.Collections;

namespace Galmevo.SPReporting
{
    /// <summary>
    /// A named report data source: the name the report template binds to and its list of rows.
    /// </summary>
    public class ReportDataCollection
    {
        public string Name { get; set; }

        public IEnumerable Data { get; set; }

        public ReportDataCollection(string name, object data)
        {
            Name = name;
            Data = (IEnumerable)data;
        }
    }
}
