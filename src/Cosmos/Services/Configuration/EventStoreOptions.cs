/*
 * Holds the settings for an event store: internal and external HTTP and TCP ports, credentials,
 * node count, data path, DNS name, and whether to use an external or an in-memory store.
 */
namespace Cosmos.Services.Configuration
{
    
    public class EventStoreOptions
    {
        public int InternalHttpPort { get; set; }
        public int InternalTcpPort { get; set; }

        public int ExternalHttpPort { get; set; }
        public int ExternalTcpPort { get; set; }

        public string Username { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// Three nodes is the only non-zero default; every other setting starts at zero, null or
        /// false.
        /// </summary>
        public int NumberOfNodes { get;  set; } = 3;
        public string EventStoreDataPath { get; set; }
        public bool UseExternal { get; set; }
        public bool UseMemory { get; set; }
        /// <summary>
        /// Builds a new instance on every access, so changes made to one Default are not seen by
        /// the next.
        /// </summary>
        public static EventStoreOptions Default => new EventStoreOptions();
        public string DNS { get;  set; }
    }
}
