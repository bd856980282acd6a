/*
 * Adds a four-member enum nested in the form, with All set to 0, the enum's default value.
 */
using Calnoza.WinForms;

namespace Cosmos.XApi
{
    public partial class frmExportPlan : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
    {
        public enum ValidationDependency
        {
            All = 0,
            /// <summary>
            /// Members without a value count up from All, so Rules is 1, ActualLoading 2 and
            /// SurfaceTieUp 3.
            /// </summary>
            Rules,
            ActualLoading,
            SurfaceTieUp
        }
    }
}
