using System;

namespace LORRIRIA.UsageStatistics
{
    /// <summary>
    /// The usage statistics of the program: loaded when it starts, counted as it runs, and posted
    /// and saved when it ends.
    /// </summary>
    public static class StatisticsManager
    {
        private static DateTime started;

        public static UsageStatistics UsageStats { get; private set; }

        public static void Start()
        {
            started = DateTime.Now;
            UsageStats = UsageStatistics.Load() ?? new UsageStatistics();
            UsageStats.Runs++;
        }

        public static void Stop()
        {
            UsageStats.UpdateRunTime(started);
            UsageStats.Post();
            UsageStats.Save();
        }
    }
}
