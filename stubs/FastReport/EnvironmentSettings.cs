// Stand-in for FastReport's EnvironmentSettings: settings shared by every report of the process.
using FastReport.Design;

namespace FastReport
{
    public class EnvironmentSettings
    {
        private static readonly DesignerSettings _DesignerSettings = new DesignerSettings();

        public DesignerSettings DesignerSettings => _DesignerSettings;
    }
}
