using System;

namespace Packages_Tracker
{
    /// <summary>
    /// Conversions between Unix timestamps (seconds) and dates.
    /// </summary>
    public static partial class Converters
    {
        /// <summary>The date of a Unix timestamp in seconds, in UTC, or in local time when local is set.</summary>
        public static DateTime GetDateTimeFromTimeStamp(long timeStamp, bool local = false)
        {
            DateTime date = DateTimeOffset.FromUnixTimeSeconds(timeStamp).UtcDateTime;
            return local ? date.ToLocalTime() : date;
        }

        /// <summary>The Unix timestamp in seconds of a date; with local set the date is local time and is taken to UTC first.</summary>
        public static long GetTimeStampFromDateTime(DateTime date, bool local = false)
        {
            DateTime utc = local ? DateTime.SpecifyKind(date, DateTimeKind.Local).ToUniversalTime() : DateTime.SpecifyKind(date, DateTimeKind.Utc);
            return new DateTimeOffset(utc).ToUnixTimeSeconds();
        }
    }
}
