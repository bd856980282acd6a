namespace Galmevo.EVLibrary.Properties {
    using System.ComponentModel;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Galmevo.EVLibrary.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static byte[] CircleTool {
            get {
                object obj = ResourceManager.GetObject("CircleTool", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Eye {
            get {
                object obj = ResourceManager.GetObject("Eye", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] GradePegTool {
            get {
                object obj = ResourceManager.GetObject("GradePegTool", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] ImageTool {
            get {
                object obj = ResourceManager.GetObject("ImageTool", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] InformationCursor {
            get {
                object obj = ResourceManager.GetObject("InformationCursor", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] LineTool {
            get {
                object obj = ResourceManager.GetObject("LineTool", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] MeasureTool {
            get {
                object obj = ResourceManager.GetObject("MeasureTool", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] MonitorTool {
            get {
                object obj = ResourceManager.GetObject("MonitorTool", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static System.Drawing.Bitmap No_image {
            get {
                object obj = ResourceManager.GetObject("No_image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static byte[] NorthRotate {
            get {
                object obj = ResourceManager.GetObject("NorthRotate", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OR2746_Icons_16x16_Overviewmap {
            get {
                object obj = ResourceManager.GetObject("OR2746_Icons_16x16_Overviewmap", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OR2746_Icons_32x32_Overviewmap {
            get {
                object obj = ResourceManager.GetObject("OR2746_Icons_32x32_Overviewmap", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OR2746_Icons_Accept_16 {
            get {
                object obj = ResourceManager.GetObject("OR2746_Icons_Accept_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OR2746_Icons_Accept_disabled_16 {
            get {
                object obj = ResourceManager.GetObject("OR2746_Icons_Accept_disabled_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon OverviewMap {
            get {
                object obj = ResourceManager.GetObject("OverviewMap", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OverviewMap16 {
            get {
                object obj = ResourceManager.GetObject("OverviewMap16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OverviewMap32 {
            get {
                object obj = ResourceManager.GetObject("OverviewMap32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static byte[] Pan {
            get {
                object obj = ResourceManager.GetObject("Pan", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] PointTool {
            get {
                object obj = ResourceManager.GetObject("PointTool", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RedCross {
            get {
                object obj = ResourceManager.GetObject("RedCross", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static byte[] Rotate {
            get {
                object obj = ResourceManager.GetObject("Rotate", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] SelectTool {
            get {
                object obj = ResourceManager.GetObject("SelectTool", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Stretch {
            get {
                object obj = ResourceManager.GetObject("Stretch", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] SurveyPointTool {
            get {
                object obj = ResourceManager.GetObject("SurveyPointTool", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] TextTool {
            get {
                object obj = ResourceManager.GetObject("TextTool", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Zoom {
            get {
                object obj = ResourceManager.GetObject("Zoom", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
