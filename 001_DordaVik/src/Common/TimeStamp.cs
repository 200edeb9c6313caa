/*
 * Gives milliseconds since the Unix epoch from the UTC clock; the long cast drops fractional
 * milliseconds.
 */
using System;

namespace DordaVik.Common
{
    public static class TimeStamp
    {
        /// <summary>
        /// 13位时间戳（自1970-01-01 UTC起的毫秒数）
        /// </summary>
        public static long get13()
        {
            return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
        }
    }
}
