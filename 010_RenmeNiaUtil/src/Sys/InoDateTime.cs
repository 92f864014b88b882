using System;
using System.Globalization;

namespace RenmeNia.Util.Sys
{
    /// <summary>
    /// Dates and times as they are shown (current culture) and as the server stores them (invariant "yyyy-MM-dd", "HH:mm:ss").
    /// </summary>
    public static class InoDateTime
    {
        private const string InoDateFormat = "yyyy-MM-dd";
        private const string InoTimeFormat = "HH:mm:ss";

        /// <summary> the time the repository server sends for "no time" (1970-01-01 00:00) </summary>
        public static bool IsInosrvNullTime(DateTime dateTime)
        {
            return dateTime == new DateTime(1970, 1, 1);
        }

        public static string TimeFormat => CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;

        public static string GetDateTimeDisplayString(DateTime? dateTime)
        {
            return dateTime.HasValue ? GetDateDisplayString(dateTime.Value) + " " + GetLongTimeDisplayString(dateTime.Value) : "";
        }

        public static string GetDateDisplayString(DateTime dateTime)
        {
            return dateTime.ToString("d", CultureInfo.CurrentCulture);
        }

        public static string GetLongTimeDisplayString(DateTime dateTime)
        {
            return dateTime.ToString("T", CultureInfo.CurrentCulture);
        }

        public static string GetShortTimeDisplayString(DateTime dateTime)
        {
            return dateTime.ToString("t", CultureInfo.CurrentCulture);
        }

        /// <summary> empty without a value </summary>
        public static string GetShortTimeDisplayString(DateTime? dateTime)
        {
            return dateTime.HasValue ? GetShortTimeDisplayString(dateTime.Value) : "";
        }

        public static string GetDateTimeInoString(DateTime dateTime)
        {
            return GetDateInoString(dateTime) + " " + GetTimeInoString(dateTime);
        }

        public static string GetDateInoString(DateTime dateTime)
        {
            return dateTime.ToString(InoDateFormat, CultureInfo.InvariantCulture);
        }

        public static string GetTimeInoString(DateTime dateTime)
        {
            return dateTime.ToString(InoTimeFormat, CultureInfo.InvariantCulture);
        }

        public static DateTime ParseDateTimeString(string text)
        {
            return ParseDateTimeString(text, out _);
        }

        /// <summary>
        /// Reads a date (and time) in the server's or the current culture's form; hasTime tells whether a time was given.
        /// </summary>
        public static DateTime ParseDateTimeString(string text, out bool hasTime)
        {
            text = text.Trim();
            if (!DateTime.TryParseExact(text, new[] { InoDateFormat + " " + InoTimeFormat, InoDateFormat + " HH:mm", InoDateFormat }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
                result = DateTime.Parse(text, CultureInfo.CurrentCulture);
            hasTime = result.TimeOfDay != TimeSpan.Zero || text.Contains(":");
            return result;
        }
    }
}
