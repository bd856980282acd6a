using System;

namespace QuateLio.ZenDesk
{
    /// <summary>
    /// The kinds of support requests sent through the cloud service's support ticket route and
    /// what may be attached to them.
    /// </summary>
    public static class CosmosZenDeskConnector
    {
        public enum RequestType
        {
            Question,
            Incident,
            Problem,
            Task
        }

        public enum RequestPriority
        {
            Low,
            Normal,
            High,
            Urgent
        }

        /// <summary>
        /// A mask of the files attached to a request. The ticket form and its wrapper call the
        /// blast's file Blast, the notification service SPFile: one flag.
        /// </summary>
        [Flags]
        public enum FilesToAttach
        {
            None = 0,
            SPFile = 1,
            Blast = SPFile,
            ApplicationLog = 2,
            SessionLog = 4,
            Screenshot = 8
        }

        /// <summary>
        /// The application a request is about.
        /// </summary>
        public enum ZenDeskApplication
        {
            SPHoleDesign_,
            SPPlanner,
            SPDesigner
        }
    }
}
