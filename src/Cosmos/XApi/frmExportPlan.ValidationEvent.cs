namespace Cosmos.XApi
{
    public partial class frmExportPlan
    {
        /// <summary>
        /// One finding of the checks run before an export: what it depends on, whether it stops
        /// the export, and the message shown.
        /// </summary>
        private class ValidationEvent
        {
            public ValidationDependency Dependency { get; set; }

            public bool IsFatal { get; set; }

            public string Message { get; set; }
        }
    }
}
