/*
 * An internal logger contract that tracks events and page views, flushes, and exposes enabled and
 * connection-state flags.
 */
namespace Calnoza.Utils.IO {
    internal interface IApplicationInsightsLogger {
        void TrackEvent(string message);
        void TrackPageView(string message);
        void Flush();

        bool IsEnabled {
            get;
            set;
        }

        bool HasValidConnection {
            get;
            set;
        }
    }
}
