using System;
using RenmeNia.Util.Sys;

namespace RenmeNia.Util
{
    /// <summary>
    /// Times the servers send as UTC milliseconds since 1970-01-01
    /// </summary>
    public static class DateTimeHelper
    {
        /// <summary> the time in local display form (with seconds or without); 0 gives "" </summary>
        public static string GetDateTimeStringFromUtc(long utcMilliseconds, bool withSeconds)
        {
            if (utcMilliseconds == 0)
                return "";
            var local = DateTimeOffset.FromUnixTimeMilliseconds(utcMilliseconds).LocalDateTime;
            return InoDateTime.GetDateDisplayString(local) + " " + (withSeconds ? InoDateTime.GetLongTimeDisplayString(local) : InoDateTime.GetShortTimeDisplayString(local));
        }
    }
}
