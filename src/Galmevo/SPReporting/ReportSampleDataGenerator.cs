/*
 * Builds sample report data by reflection. When no particular source is asked for, it clears the
 * caller's list and adds one collection for each public class in Galmevo.SPReporting.Classes that
 * derives from BaseReportItem and carries ReportDataSetAttribute. Each collection is a typed List
 * of fresh instances filled by SamplePopulate and is named after its class. The session and cache
 * members do nothing.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using Galmevo.SPReporting.Classes;
using Calnoza.Utils;

namespace Galmevo.SPReporting
{
    public class ReportSampleDataGenerator : IReportDataGenerator
    {
        /// <summary>
        /// Scans only the executing assembly, so report item classes in other assemblies are never
        /// found. It returns simple type names, not full names, and GetSampleData prefixes them
        /// with the Classes namespace.
        /// </summary>
        private static List<string> GetAllClasses(string nameSpace)
        {
            // Get a list of classes derived from BaseReportItem
            Assembly Asmb = Assembly.GetExecutingAssembly();
            List<string> SupplierList = new List<string>();
            List<string> returnList = new List<string>();

            foreach (Type type in Asmb.GetTypes())
            {
                if (!type.Name.Equals("BaseReportItem") && type.IsPublic && type.IsClass && type.Namespace == nameSpace && typeof(BaseReportItem).IsAssignableFrom(type))
                {
                    if (Attribute.IsDefined(type, typeof(ReportDataSetAttribute)))
                    {
                        SupplierList.Add(type.Name);
                    }
                }
            }
            foreach (string v in SupplierList)
            {
                returnList.Add(v);
            }
            return returnList;
        }

        /// <summary>
        /// Builds a List&lt;T&gt; of the concrete class through MakeGenericType so the report sees
        /// a typed collection. The first instance is only used to read SampleSize; for example,
        /// SampleSize 3 yields three new instances populated with 0, 1 and 2. An unknown name or
        /// any exception gives null.
        /// </summary>
        private object GetSampleData(string name)
        {
            // make a new instance of the class
            Assembly Asmb = Assembly.GetExecutingAssembly();
            Type type = Asmb.GetType("Galmevo.SPReporting.Classes." + name);
            try
            {
                object obj = Asmb.CreateInstance("Galmevo.SPReporting.Classes." + name);
                if (obj == null) return null;

                Type generic = typeof(List<>);
                Type[] typeArgs = { obj.GetType() };
                Type specType = generic.MakeGenericType(typeArgs);

                object objList = Activator.CreateInstance(specType);
                var methodInvoker = objList.GetType().GetMethod("Add");

                BaseReportItem item = obj as BaseReportItem;
                for (int i = 0; i < item.SampleSize(); i++)
                {
                    // make a new instance of the class
                    object objItem = Asmb.CreateInstance("Galmevo.SPReporting.Classes." + name);
                    (objItem as BaseReportItem).SamplePopulate(i);
                    methodInvoker.Invoke(objList, new object[] { objItem });
                }
                return objList;
            }
            catch { return null; }
        }

        public void BeginReportingSession() { }
        public void EndReportingSession() { }
        public void ClearCachedData() { }
        public string MainWindowBitmapFilename { get; set; }

        /// <summary>
        /// A named request adds at most one collection and keeps existing entries. A null request
        /// replaces the whole list with every discovered class, recursing once for each name.
        /// selectedOnly and extraData are only passed along.
        /// </summary>
        public void GetReportDataSources(string sourceReq, List<ReportDataCollection> dataList,bool selectedOnly = false, object extraData = null)
        {
            if (sourceReq != null)
            {
                object value = GetSampleData(sourceReq);
                if (value != null)
                    dataList.Add(new ReportDataCollection(sourceReq, value));
            }
            else
            {
                dataList.Clear();

                // sources not defined, use any of hte report data classes
                var items = GetAllClasses("Galmevo.SPReporting.Classes");
                foreach (string row in items)
                {
                    GetReportDataSources(row, dataList, selectedOnly, extraData);
                }
            }
        }
    }
}
