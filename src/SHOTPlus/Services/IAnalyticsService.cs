using Microsoft.ApplicationInsights.DataContracts;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SHOTPlus.Services
{
    /// <summary>
    /// Simple logging interface implementing ApplicationInsights.
    /// </summary>
    public interface IAnalyticsService
    {
        /// <summary>Master logging service switch.</summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Sends all in-memory data to Insights and returns immediately.
        /// This method should be called to send ay in-memory data if the app is closing before the data can automatically be sent.
        /// NOTE: In most cases <see cref="FlushAndSleep"/> should be used as it also gives the data time to be sent before app closure.
        /// </summary>
        void Flush();

        /// <summary>
        /// Sends all in-memory data to Insights and then waits a short time to allow the data to be saved before returning.
        /// This method should be called to send ay in-memory data if the app is closing before the data can automatically be sent.
        /// More certain method of ensuring all in memory data is shipped to Insights than simply calling <see cref="Flush"/>, but not a guarantee.
        /// More reliable manual method is to call <see cref="Flush"/> and then the app itself provide a delay to allow the data to send.
        /// </summary>
        void FlushAndSleep();

        /// <summary>
        /// Send a trace message with the given severity level.
        /// </summary>
        /// <param name="message">Message to display.</param>
        /// <param name="severityLevel">A value from <see cref="SeverityLevel"/>.</param>
        void TrackTrace(string message, SeverityLevel severityLevel);

        /// <summary>Track a page being viewed.</summary>
        void TrackPageView(string name);

        /// <summary>Track a form being viewed.</summary>
        void TrackFormView(Form form);

        /// <summary>
        /// Send a custom event named <paramref name="eventName"/>.
        /// </summary>
        void TrackEvent(string eventName, IDictionary<string, string> properties = null, IDictionary<string, double> metrics = null);

        /// <summary>Track a custom metric.</summary>
        void TrackMetric(string name, double value, IDictionary<string, string> properties = null);

        /// <summary>Log an exception you have caught.</summary>
        void TrackException(Exception exception, IDictionary<string, string> properties = null, IDictionary<string, double> metrics = null);

        /// <summary>
        /// Send information about external dependency (call) in the application.
        /// </summary>
        /// <param name="dependencyTypeName">External dependency type. Very low cardinality value for logical grouping and interpretation of fields.
        /// Examples are SQL, Azure table, and HTTP. See Telemetry data model reference for list of some pre-defined values.</param>
        /// <param name="commandName">Command initiated by this dependency call. Examples are SQL statement and HTTP URL's with all query parameters.</param>
        /// <param name="startTime">The time when the dependency was called.</param>
        /// <param name="duration">The time taken by the external dependency to handle the call.</param>
        /// <param name="success">True if the dependency call was handled successfully.</param>
        void TrackDependency(string dependencyTypeName, string commandName, DateTime startTime, TimeSpan duration, bool success);
    }
}
