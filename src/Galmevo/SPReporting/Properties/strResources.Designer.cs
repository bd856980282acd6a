namespace Galmevo.SPReporting.Properties {
    /// <summary>
    ///   A strongly-typed resource class for the messages of the reporting part.
    /// </summary>
    internal class strResources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal strResources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Galmevo.SPReporting.Properties.strResources", typeof(strResources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Report error.
        /// </summary>
        internal static string stReportError {
            get {
                return ResourceManager.GetString("stReportError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The report could not be prepared from its template file.
        /// </summary>
        internal static string stReportFileException {
            get {
                return ResourceManager.GetString("stReportFileException", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The report file {0} is not a valid report template.
        /// </summary>
        internal static string stReportFileFormatError {
            get {
                return ResourceManager.GetString("stReportFileFormatError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Report file {0} missing.
        /// </summary>
        internal static string stReportFileMissing {
            get {
                return ResourceManager.GetString("stReportFileMissing", resourceCulture);
            }
        }
    }
}
