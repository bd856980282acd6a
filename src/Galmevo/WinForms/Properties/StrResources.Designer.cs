// The string table of this part: its designer class was not shipped with the part, so it is
// written here from the keys its callers read; the .resx beside it holds the texts.
namespace Galmevo.WinForms.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class StrResources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal StrResources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Galmevo.WinForms.Properties.StrResources", typeof(StrResources).Assembly);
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
        ///   Looks up a localized string similar to L {0}{1}  B {2}{3}  D {4}{5}.
        /// </summary>
        internal static string stVectorFormat {
            get {
                return ResourceManager.GetString("stVectorFormat", resourceCulture);
            }
        }
    }
}
