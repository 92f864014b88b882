using System;

namespace RenmeNia.Util
{
    /// <summary>
    /// Time passed since a start time given in ticks (DateTime.Now.Ticks)
    /// </summary>
    public static class TimeDiff
    {
        public static long MilliSeconds(long startTicks)
        {
            return (DateTime.Now.Ticks - startTicks) / TimeSpan.TicksPerMillisecond;
        }

        public static long MilliSeconds(DateTime start)
        {
            return MilliSeconds(start.Ticks);
        }

        public static long Seconds(this long startTicks)
        {
            return (DateTime.Now.Ticks - startTicks) / TimeSpan.TicksPerSecond;
        }
    }
}
