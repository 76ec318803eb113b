/*
 * Counts whole seconds since midnight on 1970-01-01, dropping any fraction and ignoring the
 * DateTime's Kind.
 */
using System;

namespace VelteVik.Data.Extensions
{
    public static class DateTimeExtensions
    {
        public static long ToUnixTimestamp(this DateTime d)
        {
            var timeSpan = (d - new DateTime(1970, 1, 1, 0, 0, 0));
            return (long)timeSpan.TotalSeconds;
        }
    }
}
