/*
 * Holds service addresses as fabric URIs in public static fields. Every entry except Configuration
 * is marked obsolete in favour of it.
 */
using System;
namespace Cosmos.Services
{
    public static class CommonServicesLookup
    {
        /// <summary>
        /// These are static fields, not constants, so code can reassign them at runtime.
        /// </summary>
        public static string Configuration = "fabric:/Configuration/Service";
        [Obsolete("Use Configuration")]
        public static string LiveHoleRead = "fabric:/LiveHoles/LiveHolesRead";
        [Obsolete("Use Configuration")]
        public static string LiveHoleWrite = "fabric:/LiveHoles/LiveHolesWrite";
        [Obsolete("Use Configuration")]
        public static string Holedesign = "fabric:/HoleDesign/Data";
        [Obsolete("Use Configuration")]
        public static string EventRouter = "fabric:/Cosmos.EventRouter/Cosmos.EventRouter";
        [Obsolete("Use Configuration")]
        public static string Sites = "fabric:/Sites/Data";
    }
}
