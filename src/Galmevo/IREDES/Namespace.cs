/*
 * Holds name/URI pairs used as element prefixes and namespace URIs. NONE's empty pair tells the
 * helpers to fall back to RootNamespace.
 */
namespace Galmevo.IREDES
{
    public class Namespaces
    {
        public static Namespace NONE = new Namespace("", "");
        public static Namespace IR = new Namespace("IR", "http://www.iredes.org/xml");
        public static Namespace OPT = new Namespace("opt", "opt");
    }

    public class Namespace
    {
        string _Name;
        string _URL;

        public string Name { get { return _Name; } }
        public string URL { get { return _URL; } }

        public Namespace(string name, string url)
        {
            _Name = name;
            _URL = url;
        }
    }
}
