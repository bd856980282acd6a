/*
 * Holds the current blast context in a static field and passes it on to BaseBlastContext.Context
 * as an IBaseBlastContext. When the new value has resources, it also copies their
 * ContainsSiteProductGRID flag into CheckForSiteResources.
 */
using System.Windows.Forms;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using QuateLio;

namespace Galmevo.CommonDesign
{
    public static class BlastContext
    {
        private static IBlastContext _Context;

        public static IBlastContext Context
        {
            get => _Context;
            set
            {
                _Context = value;
                BaseBlastContext.Context = (Galmevo.RMLibrary.IBaseBlastContext)value;
                if (value != null && value.Resources != null)
                {
                    BaseBlastContext.Context.CheckForSiteResources = value.Resources.ContainsSiteProductGRID;
                }

            }
        }

        /// <summary>
        /// Installs a TestBlastContext with test resources added. CheckForSiteResources is not set
        /// on this path.
        /// </summary>
        public static IBlastContext SetupTest()
        {
            _Context = new TestBlastContext();
            ((RMResourceMgr)_Context.Resources).AddTestResources();
            BaseBlastContext.Context = (Galmevo.RMLibrary.IBaseBlastContext)_Context;
            return _Context;
        }
    }
}
