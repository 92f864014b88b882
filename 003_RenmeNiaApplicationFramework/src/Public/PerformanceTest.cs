using System;
using System.Windows;
using System.Windows.Threading;
using RenmeNia.Core.Logging;

namespace RenmeNia.ApplicationFramework.Public
{
    /// <summary>
    /// Time measurements of automated runs, written to the "PerformanceTest" tracer. RunningSilent
    /// tells that such a run is going on: no question boxes are shown then.
    /// </summary>
    public static class PerformanceTest
    {
        private static Tracer Tracer => Tracer.Get("PerformanceTest");

        public static bool RunningSilent { get; set; }

        public static void AddTime(string name, long milliSeconds)
        {
            Tracer.Print(name + ": " + milliSeconds + " ms");
        }

        /// <summary> the time from now until the application is idle again </summary>
        public static void MeasureTimeUntilApplIsIdle(string name)
        {
            long start = DateTime.Now.Ticks;
            AddTimeWhenApplIsIdle(name, start);
        }

        /// <summary> the time since the application became busy, written when it is idle again </summary>
        public static void AddTimeWhenApplIsIdle(string name)
        {
            AddTimeWhenApplIsIdle(name, DateTime.Now.Ticks);
        }

        private static void AddTimeWhenApplIsIdle(string name, long startTicks)
        {
            Dispatcher dispatcher = Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
            dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                new Action(() => AddTime(name, (DateTime.Now.Ticks - startTicks) / TimeSpan.TicksPerMillisecond)));
        }
    }
}
