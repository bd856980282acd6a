// Stand-in for the cloud service: starts the local server and runs until it is stopped.
using System;
using System.Configuration;
using System.Threading;

namespace CosmosService
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            string text = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["port"];
            if (!int.TryParse(text, out port))
            {
                Console.Error.WriteLine("usage: CosmosService.exe [port]");
                return 2;
            }
            using (var host = new CosmosServiceHost(port))
            {
                host.Start();
                Console.WriteLine("Cosmos service stand-in listening on " + host.BaseUrl + " (external API " + host.BaseUrl + "api/, licensing " + host.BaseUrl + "licensing/)");
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }
    }
}
