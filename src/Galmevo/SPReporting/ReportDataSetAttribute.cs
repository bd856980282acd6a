/*
 * Marks report item classes that ReportSampleDataGenerator offers as sample data sources.
 */
using System;

namespace Galmevo.SPReporting
{
    public class ReportDataSetAttribute : Attribute
    {
        public ReportDataSetAttribute()
        {
        }
    }    
}
