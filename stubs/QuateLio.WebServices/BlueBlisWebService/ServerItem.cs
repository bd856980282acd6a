// Stand-in: one BLIS server of the maker as its configuration names it (name, service namespace, sign-in host, realm).
namespace QuateLio.BlueBlisWebService
{
    public class ServerItem
    {
        public string Name { get; set; } = "";
        public string ServiceNamespace { get; set; } = "";
        public string AcsHostUrl { get; set; } = "";
        public string Realm { get; set; } = "";
    }
}
