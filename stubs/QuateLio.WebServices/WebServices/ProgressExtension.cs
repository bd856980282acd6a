// Stand-in: the SOAP extension that an app config can list to get progress from web service calls. The
// calls never reach a server here, so it passes each message through unchanged.
using System;
using System.Web.Services.Protocols;

namespace QuateLio.WebServices
{
    public class ProgressExtension : SoapExtension
    {
        public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
        {
            return null;
        }

        public override object GetInitializer(Type serviceType)
        {
            return null;
        }

        public override void Initialize(object initializer)
        {
        }

        public override void ProcessMessage(SoapMessage message)
        {
        }
    }
}
