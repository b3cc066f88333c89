/*
 * Drives the static real-time alarm engine with small virtual-logger datasets and checks which
 * rules it raises. Each test instance subscribes to AlarmTriggered and collects the raised alarms.
 * Dispose unsubscribes and empties the shared dataset list, so the next test starts clean. A test
 * registers a dataset with Logged, installs its one rule with Rule, and only then calls Raises,
 * which reads that rule back with Single(). Raises clears the rule's triggered flag before each
 * check, so one test can ask the same rule more than once.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using LORRIRIA.Alarming;
using LORRIRIA.Properties;
using MTCommon.Extensions;
using VelleNix;
using VelleNix.Units;
using Xunit;

namespace LORRIRIA.Tests
{
    /// <summary>
    /// The alarm engine on datasets logged in real time; the tests share its static state, so they
    /// run one after another.
    /// </summary>
    public class AlarmTests : IDisposable
    {
        /// <summary>
        /// Set ten minutes back, so every reading a test writes, at most tens of seconds after
        /// this, still lies before the DateTime.Now that most checks pass.
        /// </summary>
        private readonly DateTime _start = DateTime.Now.AddMinutes(-10);
        private readonly List<AlarmTriggeredViewModel> _triggered = new List<AlarmTriggeredViewModel>();

        public AlarmTests()
        {
            RealtimeAlarming.AlarmTriggered += _triggered.Add;
        }

        public void Dispose()
        {
            // A delegate made from the same method group on the same list equals the one added, so
            // this removes exactly that handler.
            RealtimeAlarming.AlarmTriggered -= _triggered.Add;
            RealtimeAlarming.RealtimeDatasets.Clear();
        }

        /// <summary>
        /// A temperature and humidity logger's real-time dataset, one reading of the temperature
        /// (°C) every 10 s from the test's start.
        /// </summary>
        private Dataset Logged(string serial, params double[] temperatures)
        {
            Device device = Device.CreateVirtualDevice(Device.DeviceModel.DorreDexDataLogger);
            device.SerialNumber = serial;
            // Reading i is stamped i * 10 s after _start: Logged("A1", 20, 26, 26) gives readings
            // at 0, 10 and 20 s.
            var readings = temperatures.Select((t, i) => Reading(i * 10, t)).ToList();
            var dataset = new Dataset(device, new Device.ReadingRateInfo(10), readings, true);
            RealtimeAlarming.RealtimeDatasets.Add(new RealtimeDataset(dataset, DateTimeExtensions.MinValueUTC) { Channel = 0 });
            return dataset;
        }

        private Device.ReadingValue Reading(double seconds, double celsius)
        {
            // The second channel is held at 50, so only the first channel changes from reading to
            // reading.
            return new Device.ReadingValue(_start.AddSeconds(seconds), new[] { new ReadingData(celsius, ReadingStatus.Normal), new ReadingData(50, ReadingStatus.Normal) });
        }

        private static AlarmCondition Condition(Dataset dataset, AlarmRuleThreshold threshold, double reading, int seconds)
        {
            return new AlarmCondition { ConditionDevice = new ConditionDevice(dataset.Device), Threshold = threshold, Reading = reading, Amount = seconds, Interval = AlarmRuleThresholdInterval.Seconds };
        }

        private static AlarmRule Rule(bool allConditions, params AlarmCondition[] conditions)
        {
            var rule = new AlarmRule { Name = "rule", AllConditions = allConditions, AlarmConditions = new ObservableCollection<AlarmCondition>(conditions) };
            // Replaces every stored rule with this one, which is why Raises can read it back with
            // Single().
            Preferences.AlarmRules = new ObservableCollection<AlarmRule> { rule };
            return rule;
        }

        private bool Raises(DateTime now)
        {
            _triggered.Clear();
            // Without this reset, a rule that has already triggered does not raise AlarmTriggered
            // again, as TriggeredRule_RepeatsItsActionsAsItsFrequencySays expects.
            Preferences.AlarmRules.Single().HasTriggered = false;
            RealtimeAlarming.CheckAlarms(now, true);
            return _triggered.Count == 1;
        }

        [Fact]
        public void AboveRule_RaisesOnlyOnceHeldForItsDuration_InItsOwnUnit()
        {
            Dataset dataset = Logged("A1", 20, 26, 26);
            AlarmCondition above = Condition(dataset, AlarmRuleThreshold.Above, 77, 20);
            // 77 °F is 25 °C, so the readings of 26 °C are above it and the 20 °C reading at 0 s
            // is not.
            above.Unit = TemperatureF.Instance;
            Rule(true, above);

            // The readings are above only from 10 s to 20 s, which is 10 s of the 20 s duration,
            // so nothing is raised yet.
            Assert.False(Raises(DateTime.Now));

            // A fourth reading of 26 at 30 s makes 20 s held above, enough to raise, and its index
            // 3 is the last reading the result names.
            dataset.Readings.Add(Reading(30, 26));
            Assert.True(Raises(DateTime.Now));
            Assert.Equal(3, _triggered[0].Conditions.Single().Results.Single().LastReadingIndex);
            // The raised alarm's text must also appear in the alarm log file.
            Assert.Contains(_triggered[0].ToString(), System.IO.File.ReadAllText(RealtimeAlarming.AlarmLogPath));
        }

        [Fact]
        public void RuleOfTwoConditions_NeedsBothWithAllConditions_EitherWithAny()
        {
            Dataset dataset = Logged("A2", 30);
            // The single reading of 30 meets Above 25 but not Below 0.
            AlarmRule rule = Rule(true, Condition(dataset, AlarmRuleThreshold.Above, 25, 0), Condition(dataset, AlarmRuleThreshold.Below, 0, 0));

            Assert.False(Raises(DateTime.Now));

            // With AllConditions the unmet Below condition kept the rule quiet; with any one
            // condition enough, the rule raises and lists each condition's IsMet in rule order.
            rule.AllConditions = false;
            Assert.True(Raises(DateTime.Now));
            Assert.Equal(new[] { true, false }, _triggered[0].Conditions.Select(c => c.IsMet));
        }

        [Fact]
        public void ChangesByRule_LooksBackOnlyOverItsDuration()
        {
            Dataset dataset = Logged("A3", 20, 21, 22.5);
            // Looking back 15 s from the last reading takes in only 21 and 22.5, a change of 1.5
            // against 2. At 20 s the reading of 20 at 0 s joins, the change becomes 2.5, and the
            // rule raises.
            AlarmCondition changes = Condition(dataset, AlarmRuleThreshold.ChangesBy, 2, 15);
            Rule(true, changes);

            Assert.False(Raises(DateTime.Now));

            changes.Amount = 20;
            Assert.True(Raises(DateTime.Now));
        }

        [Fact]
        public void NoReadingsRule_RaisesAfterItsDurationWithoutReadings()
        {
            Dataset dataset = Logged("A4", 20);
            AlarmCondition noReadings = Condition(dataset, AlarmRuleThreshold.Above, 0, 60);
            // An index one past the last channel makes this the no-readings condition.
            noReadings.ConditionIndex = dataset.Channels.Count;
            Rule(true, noReadings);

            // The only reading is at 0 s, so 50 s without readings falls short of the 60 s
            // duration and 60 s reaches it.
            Assert.False(Raises(_start.AddSeconds(50)));
            Assert.True(Raises(_start.AddSeconds(60)));
        }

        /// <summary>A UI thread too busy to run what is posted to it until the test says so.</summary>
        private sealed class BusyContext : SynchronizationContext
        {
            /// <summary>
            /// The blocking collection lets the test wait, with a timeout, for the first posted
            /// callback and then run it when it chooses.
            /// </summary>
            public readonly BlockingCollection<Action> Posted = new BlockingCollection<Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                // Queues the callback instead of running it, so nothing posted runs until the test
                // invokes it.
                Posted.Add(() => d(state));
            }
        }

        [Fact]
        public void NoReadingsTimer_ChecksAtTheTimeItFired_NotWhenTheBusyUIThreadRunsTheCheck()
        {
            // The one reading is stamped now, so the 3 s no-readings limit ends 3 s after this
            // moment.
            DateTime last = DateTime.Now;
            Dataset dataset = new Dataset(Device.CreateVirtualDevice(Device.DeviceModel.DorreDexDataLogger), new Device.ReadingRateInfo(10),
                new List<Device.ReadingValue> { Reading((last - _start).TotalSeconds, 20) }, true);
            AlarmCondition noReadings = Condition(dataset, AlarmRuleThreshold.Above, 0, 3);
            noReadings.ConditionIndex = dataset.Channels.Count;
            Rule(true, noReadings);
            var ui = new BusyContext();
            SynchronizationContext previous = SynchronizationContext.Current;
            // RealtimeAlarming.Add is expected to post its check to the current context, which is
            // now the busy one.
            SynchronizationContext.SetSynchronizationContext(ui);
            try
            {
                RealtimeAlarming.Add(dataset, DateTimeExtensions.MinValueUTC);
                Assert.True(ui.Posted.TryTake(out Action firstCheck, TimeSpan.FromSeconds(2)));
                // The check runs only 3.5 s after the reading, past the limit. Because TryTake
                // waited at most 2 s, the span stays positive, which Thread.Sleep requires.
                Thread.Sleep(last.AddSeconds(3.5) - DateTime.Now);
                firstCheck();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
                RealtimeAlarming.Remove(dataset);
            }

            Assert.NotEmpty(dataset.Channels);
            // No alarm is expected: the check counts the time it fired, under 3 s after the
            // reading, not the 3.5 s at which it ran.
            Assert.Empty(_triggered);
        }

        [Fact]
        public void Rule_RaisesOnItsDevicesSerialOrAnyOfItsModel_NotOnAnotherSerial()
        {
            Dataset dataset = Logged("A5", 30);
            AlarmCondition above = Condition(dataset, AlarmRuleThreshold.Above, 25, 0);
            Rule(true, above);

            // A condition on the same model but with serial OTHER does not match logger A5.
            above.ConditionDevice = new ConditionDevice(Device.DeviceModel.DorreDexDataLogger, "OTHER");
            Assert.False(Raises(DateTime.Now));

            // Without a serial, the condition matches any logger of the model.
            above.ConditionDevice = new ConditionDevice(Device.DeviceModel.DorreDexDataLogger);
            Assert.True(Raises(DateTime.Now));
        }

        [Fact]
        public void ConditionDevices_OfOneModelAndSerial_AreOneKey_AndAnyDeviceConditionIsRemovedFromItsRule()
        {
            var any = new AlarmCondition { ConditionDevice = new ConditionDevice(Device.DeviceModel.DorreDexDataLogger) };
            AlarmRule rule = Rule(true, Condition(Logged("A5", 30), AlarmRuleThreshold.Above, 25, 0), any);

            rule.AlarmConditions.Remove(any);
            Assert.Single(rule.AlarmConditions);
            // The device built from the dataset and the one built from model and serial A5 must
            // agree in Equals and in GetHashCode to match as a HashSet key.
            Assert.Contains(new ConditionDevice(Device.DeviceModel.DorreDexDataLogger, "A5"), new HashSet<ConditionDevice> { rule.AlarmConditions[0].ConditionDevice });
        }

        [Fact]
        public void TriggeredRule_RepeatsItsActionsAsItsFrequencySays()
        {
            Dataset dataset = Logged("A6", 30);
            AlarmRule rule = Rule(true, Condition(dataset, AlarmRuleThreshold.Above, 25, 0));
            // With a custom frequency of 1, the rule stays triggered but its actions repeat: three
            // checks 30 s apart raise one alarm yet request two popups.
            rule.ActionFrequency = AlarmActionFrequency.Custom;
            rule.CustomAlarmActionTime = 1;
            int popups = 0;
            Action<AlarmTriggeredViewModel> popup = _ => popups++;
            RealtimeAlarming.PopupRequested += popup;
            try
            {
                DateTime now = DateTime.Now;
                RealtimeAlarming.CheckAlarms(now, true);
                RealtimeAlarming.CheckAlarms(now.AddSeconds(30), true);
                RealtimeAlarming.CheckAlarms(now.AddSeconds(60), true);
            }
            finally
            {
                // Unsubscribed in finally so that a failed check leaves no counter attached to the
                // shared event.
                RealtimeAlarming.PopupRequested -= popup;
            }

            Assert.Single(_triggered);
            Assert.Equal(2, popups);
        }

        [Fact]
        public void DismissingNoReadingsAlarms_IgnoresTheirLoggerWhenSetTo()
        {
            // The dataset has no readings at all, so 20 s from now is past the 10 s no-readings
            // limit.
            Dataset dataset = Logged("A7");
            AlarmCondition noReadings = Condition(dataset, AlarmRuleThreshold.Above, 0, 10);
            noReadings.ConditionIndex = dataset.Channels.Count;
            Rule(true, noReadings);
            Assert.True(Raises(DateTime.Now.AddSeconds(20)));
            var log = new RealTimeLogAlarmRuleViewModel(null);
            log.TriggeredAlarms.Add(_triggered[0]);
            // AcknowledgeAllCommand is expected to be unavailable for this no-readings alarm, and
            // the log is cleared through ClearLogCommand instead.
            Assert.False(log.AcknowledgeAllCommand.CanExecute(null));

            // ClearLogCommand is expected to run only with this shared setting on, so the setting
            // is restored in finally.
            Settings.Default.IgnoreNoReadingsAlarms = true;
            try
            {
                Assert.True(log.ClearLogCommand.CanExecute(null));
                log.ClearLogCommand.Execute(null);
            }
            finally
            {
                Settings.Default.IgnoreNoReadingsAlarms = false;
            }

            Assert.Empty(log.TriggeredAlarms);
            // Even with the setting off again, no alarm is raised for the cleared no-readings
            // condition: its logger stays ignored.
            Assert.False(Raises(DateTime.Now.AddSeconds(20)));
        }

        [Fact]
        public void AlarmWithAReading_CanBeAcknowledged_FromACommentTemplate()
        {
            Dataset dataset = Logged("A8", 30);
            Rule(true, Condition(dataset, AlarmRuleThreshold.Above, 25, 0));
            Assert.True(Raises(DateTime.Now));
            var log = new RealTimeLogAlarmRuleViewModel(null);
            log.SelectedTriggers.Add(_triggered[0]);
            var acknowledgement = new AlarmAcknowledgementVM(null);

            // Picking a template copies its text into Comments, and clearing the choice afterwards
            // leaves that text in place.
            acknowledgement.SelectedTemplate = new AlarmAcknowledgementCommentTemplate { Name = "Door", Comments = "Door left open" };
            acknowledgement.SelectedTemplate = null;

            Assert.True(log.AcknowledgeCommand.CanExecute(null));
            Assert.Equal("Door left open", acknowledgement.Comments);
        }

        [Fact]
        public void RealtimeStart_StreamsTheLoggersReadings_ThatSetItsOwnAlarmState()
        {
            Device logger = ConnectedLogger.Instance;
            Dataset dataset = null;
            // The logger's thread adds the dataset; it is looked at only once it has been added.
            Action<Device, Dataset> started = (d, set) => { RealtimeAlarming.Add(set, DateTimeExtensions.MinValueUTC); dataset = set; };
            logger.RealtimeStarted += started;
            try
            {
                logger.StartRealtime(1);
                // Waits up to 5 s for the handler to have run and for some registered dataset to
                // have an alarm state other than NoStatus.
                Assert.True(SpinWait.SpinUntil(() => dataset != null && RealtimeAlarming.RealtimeDatasets.Any(a => a.AlarmInfo.State != AlarmStatus.NoStatus), TimeSpan.FromSeconds(5)));
            }
            finally
            {
                logger.RealtimeStarted -= started;
                // Stopped and removed even when the wait fails, since later tests share the logger
                // and the alarm list.
                logger.Stop();
                if (dataset != null)
                    RealtimeAlarming.Remove(dataset);
            }
            Assert.True(dataset.IsRealtime);

            // Two datasets on the connected logger, one reading each: 23 is expected to put the
            // state in Alarm and 21 in Normal.
            var alarm = new RealtimeDataset(new Dataset(logger, logger.ReadingRate, new List<Device.ReadingValue> { Reading(0, 23) }, true), DateTime.MaxValue);
            var normal = new RealtimeDataset(new Dataset(logger, logger.ReadingRate, new List<Device.ReadingValue> { Reading(0, 21) }, true), DateTime.MaxValue);
            alarm.UpdateAlarmState(DateTime.Now);
            normal.UpdateAlarmState(DateTime.Now);
            Assert.Equal(AlarmStatus.Alarm, alarm.AlarmInfo.State);
            Assert.Equal(AlarmStatus.Normal, normal.AlarmInfo.State);
        }
    }
}
