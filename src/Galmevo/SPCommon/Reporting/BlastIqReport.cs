using System;
using Galmevo.CommonDesign.Classes;

namespace Galmevo.SPCommon.Reporting
{
    /// <summary>
    /// Helpers of the blast report that show times in the local time of the blast's site.
    /// </summary>
    public static class BlastIqReport
    {
        /// <summary>Converts UTC times to the time zone of a site (its <see cref="CosmosSite.TimeZone"/> id).</summary>
        public static class SiteTimeZone
        {
            /// <summary>
            /// The given UTC time in the site's time zone; the local time of this machine where the
            /// site or its zone is unknown.
            /// </summary>
            public static DateTime ConvertUtcToSiteLocal(CosmosSite site, DateTime utc)
            {
                DateTime u = DateTime.SpecifyKind(utc, DateTimeKind.Utc);
                TimeZoneInfo zone = FindZone(site?.TimeZone);
                return zone == null ? u.ToLocalTime() : TimeZoneInfo.ConvertTimeFromUtc(u, zone);
            }

            /// <summary>The site-local time as a short date and time string.</summary>
            public static string ConvertUtcToSiteLocalString(CosmosSite site, DateTime utc)
            {
                return ConvertUtcToSiteLocal(site, utc).ToString("g");
            }

            private static TimeZoneInfo FindZone(string id)
            {
                if (string.IsNullOrEmpty(id)) return null;
                try
                {
                    return TimeZoneInfo.FindSystemTimeZoneById(id);
                }
                catch (TimeZoneNotFoundException)
                {
                    return null;
                }
                catch (InvalidTimeZoneException)
                {
                    return null;
                }
            }
        }
    }
}
