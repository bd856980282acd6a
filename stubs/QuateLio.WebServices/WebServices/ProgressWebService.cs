// Stand-in: the update server proxy used when the app config lists ProgressExtension; it fails like Service1.
using QuateLio.GalmevoServices;

namespace QuateLio.WebServices
{
    public class ProgressWebService : Service1
    {
    }
}
