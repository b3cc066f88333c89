using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using LORRIRIA.Alarming;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Properties;
using LORRIRIA.Realtime;
using VelleNix;

namespace LORRIRIA
{
    /// <summary>
    /// The datasets being logged in real time, and the alarm rules checked on their readings.
    /// </summary>
    public static class RealtimeAlarming
    {
        private static readonly List<Device> noReadingsIgnoreDevices = new List<Device>();
        private static readonly List<string> pendingLogEntries = new List<string>();
        private static readonly Dictionary<AlarmRule, AlarmTriggeredViewModel> triggeredAlarms = new Dictionary<AlarmRule, AlarmTriggeredViewModel>();
        private static SynchronizationContext context;
        private static Timer noReadingsTimer;

        /// <summary>Each channel being logged: its dataset, channel and alarm state.</summary>
        public static List<RealtimeDataset> RealtimeDatasets { get; } = new List<RealtimeDataset>();

        /// <summary>The database folder each device's next real-time dataset is kept in.</summary>
        public static List<RealTimeDeviceSaveFolderPair> InitialSaveLocations { get; } = new List<RealTimeDeviceSaveFolderPair>();

        /// <summary>A rule triggered: its alarm goes into the alarm log.</summary>
        public static event Action<AlarmTriggeredViewModel> AlarmTriggered;

        /// <summary>A triggered rule's popup action: the alarm log is shown.</summary>
        public static event Action<AlarmTriggeredViewModel> PopupRequested;

        /// <summary>The text file the alarm log's entries are added to.</summary>
        public static string AlarmLogPath
        {
            get { return Path.Combine(Helpers.DataFolder, "AlarmLog.txt"); }
        }

        /// <summary>
        /// Logs the dataset's enabled channels until the end time (MinValueUTC: until stopped),
        /// checking the alarm rules on each new reading, and every second for missing readings.
        /// </summary>
        public static void Add(Dataset dataset, DateTime endTime)
        {
            for (int i = 0; i < dataset.Channels.Count; i++)
            {
                if (dataset.Channels[i].Enabled)
                    RealtimeDatasets.Add(new RealtimeDataset(dataset, endTime) { Channel = i });
            }
            dataset.DataPointsAdded += Dataset_DataPointsAdded;

            if (noReadingsTimer == null)
            {
                context = SynchronizationContext.Current;
                // The time is taken when the timer fires, so readings queued ahead of the check count.
                noReadingsTimer = new Timer(_ => { DateTime fired = DateTime.Now; OnContext(() => CheckAlarms(fired, false)); }, null, 1000, 1000);
            }
        }

        /// <summary>Stops logging the dataset's channels.</summary>
        public static void Remove(Dataset dataset)
        {
            dataset.DataPointsAdded -= Dataset_DataPointsAdded;
            foreach (RealtimeDataset logged in RealtimeDatasets.Where(a => a.Dataset == dataset).ToList())
            {
                if (logged.StopTimer != null)
                    logged.StopTimer.Dispose();
                RealtimeDatasets.Remove(logged);
            }

            // With nothing logged, missing readings are no longer checked.
            if (RealtimeDatasets.Count == 0 && noReadingsTimer != null)
            {
                using (var stopped = new ManualResetEvent(false))
                {
                    noReadingsTimer.Dispose(stopped);
                    stopped.WaitOne();
                }
                noReadingsTimer = null;
            }
        }

        /// <summary>
        /// No-readings conditions ignore the device from now on, until it sends a reading again.
        /// </summary>
        public static void AddNoReadingsIgnoreDevice(Device device)
        {
            if (!noReadingsIgnoreDevices.Contains(device))
                noReadingsIgnoreDevices.Add(device);
        }

        /// <summary>Adds the text to the alarm log, after the time when timestamped.</summary>
        public static void WriteLogEntry(string text, bool timestamped)
        {
            lock (pendingLogEntries)
                pendingLogEntries.Add(timestamped ? DateTime.Now + ": " + text : text);
        }

        /// <summary>Adds the entries written since the last save to the alarm log's file.</summary>
        public static void SaveAlarmLog()
        {
            lock (pendingLogEntries)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(AlarmLogPath));
                File.AppendAllLines(AlarmLogPath, pendingLogEntries);
                pendingLogEntries.Clear();
            }
        }

        private static void OnContext(Action action)
        {
            if (context == null)
                action();
            else
                context.Post(_ => action(), null);
        }

        private static void Dataset_DataPointsAdded(Dataset sender, DataPointsAddedEventArgs e)
        {
            noReadingsIgnoreDevices.Remove(sender.Device);
            CheckAlarms(DateTime.Now, true);
        }

        /// <summary>
        /// Updates each channel's alarm state and checks the enabled alarm rules: a rule met by
        /// all its conditions (or any, as AllConditions says) triggers into the alarm log and runs
        /// its actions, again as its ActionFrequency says while it stays met; a rule no longer met
        /// can trigger again.
        /// </summary>
        internal static void CheckAlarms(DateTime now, bool newReading)
        {
            foreach (RealtimeDataset logged in RealtimeDatasets)
                logged.UpdateAlarmState(now);

            foreach (AlarmRule rule in Preferences.AlarmRules.Where(r => r.Enabled).ToList())
            {
                List<AlarmConditionParametersPair> pairs = rule.AlarmConditions.Select(c => Evaluate(c, now)).ToList();
                bool met = pairs.Count > 0 && (rule.AllConditions ? pairs.All(p => p.DeviceResults.Count > 0) : pairs.Any(p => p.DeviceResults.Count > 0));
                if (!met)
                {
                    rule.HasTriggered = false;
                    triggeredAlarms.Remove(rule);
                    continue;
                }

                if (!rule.HasTriggered)
                {
                    rule.HasTriggered = true;
                    var conditions = pairs.Select(p => new AlarmConditionViewModel(p.Condition, p.DeviceResults.Count > 0, p.DeviceResults)).ToList();
                    var alarm = new AlarmTriggeredViewModel(new AlarmLogDialogEntry(rule, now, conditions));
                    triggeredAlarms[rule] = alarm;
                    WriteLogEntry(alarm.ToString(), true);
                    AlarmTriggered?.Invoke(alarm);
                }
                else if (!IsActionDue(rule, now, newReading))
                    continue;

                rule.LastTrigger = now;
                RunActions(rule, triggeredAlarms[rule]);
            }
            SaveAlarmLog();
        }

        /// <summary>
        /// The datasets of the condition's devices that meet it: on its channel, or, for a
        /// no-readings condition, once per dataset unless its device is ignored.
        /// </summary>
        private static AlarmConditionParametersPair Evaluate(AlarmCondition condition, DateTime now)
        {
            var pair = new AlarmConditionParametersPair(condition);
            if (condition.ConditionDevice == null)
                return pair;

            foreach (RealtimeDataset logged in RealtimeDatasets.Where(a => a.HasStarted && condition.ConditionDevice.Equals(a.Dataset.Device)))
            {
                int last = logged.Dataset.Readings.Count - 1;
                MetAlarmCondition result;
                if (condition.IsNoReadingsCheck)
                {
                    if (noReadingsIgnoreDevices.Contains(logged.Dataset.Device) || pair.DeviceResults.Any(r => r.Dataset == logged.Dataset))
                        continue;
                    result = new NoReadingsMetAlarmCondition(logged.Dataset, last);
                }
                else if (logged.Channel == condition.ConditionIndex)
                    result = new ChannelMetAlarmCondition(logged.Dataset, last, logged.Channel, condition.Unit);
                else
                    continue;

                if (result.Meets(condition, now))
                    pair.DeviceResults.Add(result);
            }
            return pair;
        }

        private static bool IsActionDue(AlarmRule rule, DateTime now, bool newReading)
        {
            switch (rule.ActionFrequency)
            {
                case AlarmActionFrequency.EveryReading:
                    return newReading;
                case AlarmActionFrequency.Custom:
                    var repeat = new AlarmCondition { Amount = rule.CustomAlarmActionTime, Interval = rule.CustomAlarmActionInterval };
                    return (now - rule.LastTrigger).TotalSeconds >= repeat.GetTimeThresholdInSeconds();
                default:
                    return false;
            }
        }

        private static void RunActions(AlarmRule rule, AlarmTriggeredViewModel alarm)
        {
            string body = string.Join(Environment.NewLine, new[] { alarm.ToString() }.Concat(alarm.Conditions.Where(c => c.IsMet).SelectMany(c => new[] { c.Condition.ToString() }.Concat(c.Results.Select(r => r.ToString())))));
            foreach (AlarmAction action in rule.Actions)
            {
                try
                {
                    switch (action.Action)
                    {
                        case AlarmRuleAction.Popup:
                            PopupRequested?.Invoke(alarm);
                            break;
                        case AlarmRuleAction.Email:
                            if (action.Contact != null)
                                EmailHelper.Send(action.Contact.Email, rule.Name, body, false);
                            break;
                        case AlarmRuleAction.ExecuteFile:
                            if (!string.IsNullOrWhiteSpace(action.ExecutablePath))
                                Process.Start(action.ExecutablePath);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    WriteLogEntry(string.Format(AlarmRuleRes.AlarmActionFailedFormat, rule.Name, action.Action, ex.Message), true);
                }
            }
        }
    }
}
