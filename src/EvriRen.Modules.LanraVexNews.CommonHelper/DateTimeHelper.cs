using System;
using System.Data.SqlTypes;
using System.Globalization;
using DotNetNuke.Entities.Portals;

namespace EvriRen.Modules.LanraVexNews.CommonHelper
{
    /// <summary>
    /// Dates typed by users and their conversion between the portal's time zone and UTC.
    /// </summary>
    public static class DateTimeHelper
    {
        /// <summary>The date and time in the text (current culture), or null when it holds none.</summary>
        public static DateTime? GetValidatedValue(string text)
        {
            DateTime value;
            if (!string.IsNullOrWhiteSpace(text) && DateTime.TryParse(text.Trim(), CultureInfo.CurrentCulture, DateTimeStyles.None, out value))
            {
                return value;
            }
            return null;
        }

        /// <summary>A time of the portal's zone in UTC (a UTC value is returned as it is).</summary>
        public static DateTime ConvertDateTimeToUTC(DateTime value, PortalSettings portalSettings)
        {
            if (value.Kind == DateTimeKind.Utc)
            {
                return value;
            }
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(value, DateTimeKind.Unspecified), portalSettings.TimeZone);
        }

        /// <summary>A UTC time in the portal's zone.</summary>
        public static DateTime ConvertDateTimeFromUTC(this DateTime value, PortalSettings portalSettings)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(value, DateTimeKind.Utc), portalSettings.TimeZone);
        }

        /// <summary>True when an SQL datetime column can hold the value.</summary>
        public static bool IsInValidSqlRange(DateTime value)
        {
            return value >= SqlDateTime.MinValue.Value && value <= SqlDateTime.MaxValue.Value;
        }
    }
}
