/*
 * Pairs a dataset with its scheduled end time for real-time collection, and holds a timer that
 * callers assign for stopping it.
 */
using System;
using System.Threading;
using VelleNix;

namespace LORRIRIA
{
    public partial class RealtimeDataset
    {

        private Dataset set;
        private DateTime scheduledEndTime;
        private Timer stopTimer;

        public RealtimeDataset(Dataset dataset, DateTime endTime)
        {
            this.set = dataset;
            this.scheduledEndTime = endTime;
        }

        public Dataset Dataset { get { return set; } }
        public DateTime ScheduledEndTime { get { return scheduledEndTime; } }

        /// <summary>
        /// Both times are compared in UTC, and a start time equal to now counts as started.
        /// </summary>
        public Boolean HasStarted { get { return set.StartTime.ToUniversalTime() <= DateTime.UtcNow; } }

        public Timer StopTimer { get { return stopTimer; } set { stopTimer = value; } }

    }
}
