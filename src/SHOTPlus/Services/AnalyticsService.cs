using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using SHOTPlus.Utils;

namespace SHOTPlus.Services
{
    /// <summary>
    /// Simple analytics service implementing Application Insights.
    /// </summary>
    public class AnalyticsService
        : IAnalyticsService
    {
        private const int FlushSleepTime = 5000;
        private readonly TelemetryClient _telemetryClient;

        static AnalyticsService()
        {
            // The static instance is created with SetupInsights, so the first use of the type
            // reads configuration and sets the active telemetry configuration.
            Instance = new AnalyticsService();
        }

        public AnalyticsService()
            : this(SetupInsights())
        {
        }

        /// <summary>Allows us to set an alternative telemetry client for testing purposes.</summary>
        public AnalyticsService(TelemetryClient telemetryClient)
        {
            // A null client is allowed. Every member then checks for null and does nothing,
            // returning null from the getters.
            _telemetryClient = telemetryClient;
        }

        /// <summary>Master analytics service switch.</summary>
        public bool Enabled { get; set; }

        /// <summary>Singleton design pattern.</summary>
        public static AnalyticsService Instance { get; private set; }

        public IDictionary<string, string> Properties => _telemetryClient?.Context.GlobalProperties;

        public string SessionID => _telemetryClient?.Context.Session.Id;

        public string UserID
        {
            get =>_telemetryClient?.Context.User.Id;

            set
            {
                if (_telemetryClient != null)
                    _telemetryClient.Context.User.Id = value;
            }
        }

        /// <summary>
        /// Sends all in-memory data to Insights and returns immediately.
        /// This method should be called to send ay in-memory data if the app is closing before the data can automatically be sent.
        /// NOTE: In most cases <see cref="FlushAndSleep"/> should be used as it also gives the data time to be sent before app closure.
        /// </summary>
        public void Flush()
        {
            _telemetryClient?.Flush();
        }

        /// <summary>
        /// Sends all in-memory data to Insights and then waits a short time to allow the data to be saved before returning.
        /// This method should be called to send ay in-memory data if the app is closing before the data can automatically be sent.
        /// More certain method of ensuring all in memory data is shipped to Insights than simply calling <see cref="Flush"/>, but not a guarantee.
        /// More reliable manual method is to call <see cref="Flush"/> and then the app itself provide a delay to allow the data to send.
        /// </summary>
        public void FlushAndSleep()
        {
            Flush();
            // Blocks the calling thread for 5 seconds. When called on the UI thread at exit, the
            // window stops responding for that time.
            System.Threading.Thread.Sleep(FlushSleepTime);
        }

        /// <summary>
        /// Unlike the other Track methods this does not check Enabled, so the consent choice is
        /// sent even while tracking is switched off.
        /// </summary>
        public void TrackCEIPAgreement(bool accepted, string language, int crc)
        {
            var properties = new Dictionary<string, string>
            {
                {"Language", language},
                {"CRC", crc.ToString()}
            };

            var eventName = (accepted) ? "AcceptedCEIPAgreement" : "RejectedCEIPAgreement";
            _telemetryClient?.TrackEvent(eventName, properties, null);
        }

        /// <summary>
        /// Also ignores Enabled. The product list is sent as a JSON array string, for example
        /// ["a","b"], because event properties must be strings.
        /// </summary>
        public void TrackResourceUsage(string siteID, string[] ridList)
        {
            _telemetryClient?.TrackEvent("ProductsUsed", new Dictionary<string, string>
            {
                { "SiteId", siteID },
                { "Products", JsonConvert.SerializeObject(ridList) }
            }, null);
        }

        /// <summary>
        /// Send information about external dependency (call) in the application.
        /// </summary>
        /// <param name="name">
        /// Name of the command initiated with this dependency call. Low cardinality value.
        /// Examples are stored procedure name and URL path template.
        /// </param>
        /// <param name="commandName">Command initiated by this dependency call. Examples are SQL statement and HTTP URL's with all query parameters.</param>
        /// <param name="startTime">The time when the dependency was called.</param>
        /// <param name="duration">The time taken by the external dependency to handle the call.</param>
        /// <param name="success">True if the dependency call was handled successfully.</param>
        public void TrackDependency(string name, string commandName, DateTime startTime, TimeSpan duration, bool success)
        {
            if (Enabled)
            {
                // The dependency type is always "SHOTPLUS". The name argument fills the
                // target/name slot of the Application Insights call.
                _telemetryClient?.TrackDependency("SHOTPLUS", name, commandName, startTime, duration, success);
            }
        }

        /// <summary>
        /// Send a custom event named <paramref name="name"/> with optional <paramref name="properties"/> and <paramref name="metrics"/>.
        /// </summary>
        /// <param name="name">The event name.</param>
        /// <param name="properties">Named string properties to attach to the event telemetry.</param>
        /// <param name="metrics">Named measurements to attach to the event telemetry.</param>
        public void TrackEvent(string name, IDictionary<string, string> properties = null, IDictionary<string, double> metrics = null)
        {
            if (Enabled)
            {
                _telemetryClient?.TrackEvent(name, properties, metrics);
            }
        }

        /// <summary>
        /// Log an exception you have caught.
        /// </summary>
        /// <param name="exception">The exception that occurred.</param>
        /// <param name="properties">Named string properties you can use to filter metrics reports in the Application Insights portal.</param>
        /// <param name="metrics">Measurements attached to the event.</param>
        public void TrackException(Exception exception, IDictionary<string, string> properties = null, IDictionary<string, double> metrics = null)
        {
            if (Enabled)
            {
                _telemetryClient?.TrackException(exception, properties, metrics);
            }
        }

        /// <summary>
        /// Track a form being viewed.
        /// </summary>
        /// <param name="form"></param>
        public void TrackFormView(Form form)
        {
            if (Enabled)
            {
                if (form != null)
                {
                    // Adding the assembly-qualified type name keeps page views distinct when two
                    // forms share a display name.
                    var name = form.GetFormNameForDisplay() + ": " + form.GetType().AssemblyQualifiedName;
                    TrackPageView(name);
                }
            }
        }

        /// <summary>
        /// Track a generic item click context.
        /// </summary>
        /// <param name="form">The form the action was performed on.</param>
        /// <param name="itemName">Identifier of the item clicked.</param>
        /// <param name="itemType">Type/category of the item clicked.</param>
        public void TrackItemClick(Form form, string itemName, Type itemType = null)
        {
            itemName = itemName?.Trim();

            // Trimming first means a name made only of whitespace is treated as empty and skipped.
            if (!Enabled || form == null || string.IsNullOrEmpty(itemName)) return;

            var properties = new Dictionary<string, string>
            {
                { "Form", form.GetFormNameForDisplay() },
                { "FormType", GetAssemblyQualifiedName(form.GetType()) },
                { "Item", itemName }
            };

            if (itemType != null)
                properties.Add("ItemType", itemType.FullName);

            TrackEvent("ItemClick", properties);
        }

        /// <summary>
        /// Track a generic item click context.
        /// </summary>
        /// <param name="form">The form the action was performed on.</param>
        /// <param name="properties">The properties of the event.</param>
        public void TrackItemClick(Form form, Dictionary<string, string> properties)
        {
            if (!Enabled || form == null) return;

            // This uses Add on the caller's dictionary, so it throws if "Form" is already present,
            // and the caller's dictionary is changed. The properties argument must not be null.
            properties.Add("Form", form.GetFormNameForDisplay());

            TrackEvent("ItemClick", properties);
        }

        /// <summary>
        /// Track a control being clicked, including its form and container properties.
        /// </summary>
        /// <param name="item">The control that was clicked.</param>
        public void TrackItemClick(Control item)
        {
            TrackItemClick(item, null);
        }

        /// <summary>
        /// Track the click on a list view item.
        /// </summary>
        /// <param name="item"></param>
        public void TrackItemClick(ListViewItem item)
        {
            if (item != null)
            {
                var properties = new Dictionary<string, string>
                {
                    { "SelectedOption", item.Text }
                };

                // Passes item.ListView, which is a Control, to the Form overload. That overload
                // returns without tracking unless the ListView is itself a Form.
                TrackItemClick(item.ListView, properties);
            }
        }

        /// <summary>
        /// Track a custom metric.
        /// </summary>
        /// <param name="name">The name of the metric.</param>
        /// <param name="value">The current value of the metric.</param>
        /// <param name="properties">Named string properties to attach to the metric telemetry.</param>
        public void TrackMetric(string name, double value, IDictionary<string, string> properties = null)
        {
            if (Enabled)
            {
                _telemetryClient?.TrackMetric(name, value, properties);
            }
        }

        /// <summary>
        /// Track a page being viewed.
        /// Often the name will match a form name...though does not have to.
        /// </summary>
        /// <param name="name"></param>
        public void TrackPageView(string name)
        {
            if (Enabled)
            {
                _telemetryClient?.TrackPageView(name);
            }
        }

        /// <summary>
        /// Track details of the system information.
        /// </summary>
        public void TrackSystemInfo()
        {
            if (Enabled)
            {
                var delimiter = "; ";
                var properties = new Dictionary<string, string>
                {
                    { "CPUs", SystemInfo.GetCPUInfo(delimiter) },
                    { "RAM", SystemInfo.GetRAMInfo() },
                    { "GPUs", SystemInfo.GetGPUInfo(delimiter) },
                    { "HDDs", SystemInfo.GetHDDInfo(delimiter) },
                    { "Monitors", SystemInfo.GetMonitorInfo(delimiter) },
                    { "Screens", SystemInfo.GetScreenInfo(delimiter) }
                };

                var installedStr = SystemInfo.GetOtherInstalledApplications(delimiter);

                // The key is left out when the string is empty, so a missing value does not appear
                // as a blank property.
                if (!string.IsNullOrEmpty(installedStr))
                    properties.Add("OtherInstalledApplications", installedStr);

                TrackEvent("SystemInfo", properties);
            }
        }

        /// <summary>
        /// Helper method to emit a trace message, useful for debugging.
        /// </summary>
        /// <param name="message">Message to display.</param>
        /// <param name="severityLevel">A value from <see cref="SeverityLevel"/>.</param>
        public void TrackTrace(string message, SeverityLevel severityLevel = SeverityLevel.Information)
        {
            if (Enabled)
            {
                _telemetryClient?.TrackTrace(message, severityLevel);
            }
        }

        private List<Control> GetContainerHierarchy(Control item, bool userControlsAndFormsOnly = true)
        {
            var result = new List<Control>();

            // If the control passed is a Form then use it, otherwise use it's parent...
            Control container = (item is Form) ? item : item?.Parent;

            void AddToResult(Control x)
            {
                // Only add the control to our list, if the control is not null and 
                // the user only wants user controls and forms and the control is a user control or form.
                if (x != null && (!userControlsAndFormsOnly || x is Form || x is UserControl))
                    result.Add(x);
            }

            // Build the collection, 
            for (; container != null && !(container is Form); container = container.Parent)
            {
                AddToResult(container);
            }

            // Adds the terminating Form. When the loop ended on null, AddToResult does nothing.
            AddToResult(container);

            return result;
        }

        private static string GetInstrumentationKey()
        {
            var key = "AppInsightsKey";
            var keyValue = ConfigurationManager.AppSettings[key];

            if (!string.IsNullOrEmpty(keyValue))
                return keyValue;

            return null;
        }

        private static string GetConnectionString()
        {
            var key = "AppInsightsConnString";
            var keyValue = ConfigurationManager.AppSettings[key];

            if (!string.IsNullOrEmpty(keyValue))
                return keyValue;

            return null;
        }

        private static TelemetryClient SetupInsights(string connectionString = null)
        {
            if (string.IsNullOrEmpty(connectionString))
            {
                connectionString = GetConnectionString();
            }

            // Assigns the process-wide active configuration, so every other TelemetryClient built
            // on it also reports to this connection string. If nothing is passed and the app
            // setting is absent, it is left unset (the configuration refuses null) and nothing is sent.
            if (!string.IsNullOrEmpty(connectionString))
                TelemetryConfiguration.Active.ConnectionString = connectionString;

            var telClient = new TelemetryClient(TelemetryConfiguration.Active);
            // Each client gets a new session GUID, so every process run, or every service
            // constructed with the default constructor, counts as a separate session.
            telClient.Context.Session.Id = Guid.NewGuid().ToString();
            telClient.Context.Device.OperatingSystem = SystemInfo.GetOSInfo();
            telClient.Context.Component.Version = Application.ProductVersion;

            // This is required to disable the console tracing of telemetry tracking.
            Microsoft.ApplicationInsights.Extensibility.Implementation.TelemetryDebugWriter.IsTracingDisabled = true;

            return telClient;
        }

        /// <summary>
        /// Track a generic item click context.
        /// </summary>
        /// <param name="item">The control that was clicked.</param>
        /// <param name="properties">The properties of the event.</param>
        private void TrackItemClick(Control item, Dictionary<string, string> properties)
        {
            // Name.Trim() runs only when item is not null. An unnamed control gives an empty
            // string and is ignored by the check that follows.
            var itemName = item?.Name.Trim();

            if (!Enabled || string.IsNullOrEmpty(itemName)) return;

            var containers = GetContainerHierarchy(item);

            // The hierarchy is built innermost first with any Form added last, so the last entry
            // is the Form when one exists. When the walk stops at a top-level control that isn't a
            // Form, no event is sent.
            var form = containers.LastOrDefault() as Form;

            if (form != null)
            {
                if (properties == null)
                    properties = new Dictionary<string, string>();

                // The indexer is used here, not Add, so any Form, FormType, Item or ItemType keys
                // the caller already supplied are overwritten rather than throwing on duplicates.
                properties["Form"] = form.GetFormNameForDisplay();
                properties["FormType"] = GetAssemblyQualifiedName(form.GetType());
                properties["Item"] = itemName;
                properties["ItemType"] = item.GetType().FullName;

                // Only the Form is removed, so it is reported through Form/FormType and not again
                // as a numbered container. Container1 is the nearest enclosing UserControl. For
                // example, a button inside panel P inside UserControl U on form F gives
                // Container1_Name = U.Name only, because panels are skipped while
                // userControlsAndFormsOnly is true.
                containers.Remove(form);

                for (var i = 0; i < containers.Count; i++)
                {
                    var container = containers[i];
                    var containerProperName = $"Container{i + 1}";

                    properties[containerProperName + "_Name"] = container.Name;
                    properties[containerProperName + "_Type"] = GetAssemblyQualifiedName(container.GetType());
                }

                TrackEvent("ItemClick", properties);
            }
        }

        private static string GetAssemblyQualifiedName(Type type)
        {
            // This is the type's full name plus the simple assembly name, for example "Ns.MyForm,
            // MyAssembly". Unlike Type.AssemblyQualifiedName, it leaves out version, culture and
            // public key.
            var userControlName = type == null ? null : type.FullName + ", " + type.Assembly.GetName().Name;
            return userControlName;
        }
    }
}
