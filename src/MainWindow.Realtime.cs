using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Reports.Graph;
using MTCommon.Extensions;
using VelleNix;

namespace LORRIRIA
{
    /// <summary>
    /// The main window's real-time logging: starting and stopping it, the alarm rules, the alarm
    /// log and the acknowledgements' comment templates.
    /// </summary>
    public partial class MainWindow
    {
        private RealtimeAlarmLogWindow _alarmLog;

        /// <summary>Triggered alarms go into the alarm log, which a popup action shows.</summary>
        private void InitializeAlarmLog()
        {
            _alarmLog = new RealtimeAlarmLogWindow();
            var alarmLogVM = new RealTimeLogAlarmRuleViewModel(new ViewService(_alarmLog));
            _alarmLog.DataContext = alarmLogVM;
            RealtimeAlarming.AlarmTriggered += alarm => alarmLogVM.TriggeredAlarms.Add(alarm);
            RealtimeAlarming.PopupRequested += alarm => ShowAlarmLog();
        }

        private void ShowAlarmLog()
        {
            _alarmLog.Show();
            _alarmLog.Activate();
        }

        /// <summary>
        /// Readies each device's next real-time start: its dataset is kept in the database (in the
        /// save folder set for the device), logged with its alarms until the end time
        /// (MinValueUTC: until stopped) and shown in a graph report. With a rate, the devices
        /// start now at that rate; without one, whoever starts them does.
        /// </summary>
        public void ProcessRealTimeDevices(IEnumerable<Device> devices, Device.ReadingRateInfo rate, DateTime endTime)
        {
            foreach (Device device in devices.ToList())
            {
                Action<Device, Dataset> started = null;
                started = (d, dataset) =>
                {
                    d.RealtimeStarted -= started;
                    LogRealtimeDataset(dataset, endTime);
                };
                device.RealtimeStarted += started;
                if (rate != null)
                    device.StartRealtime((int)Math.Max(rate.Seconds, 1));
            }
        }

        private void LogRealtimeDataset(Dataset dataset, DateTime endTime)
        {
            RealTimeDeviceSaveFolderPair location = RealtimeAlarming.InitialSaveLocations.FirstOrDefault(a => a.Device.Equals(dataset.Device));
            long id = location == null || string.IsNullOrEmpty(location.SaveFolder)
                ? DataStores.Dataset.Store(dataset)
                : Database.MTDB.ImportDataset(dataset, Database.MTDB.GetDatasetFolder(location.SaveFolder));
            dataset.DataPointsAdded += (set, e) => Database.MTDB.UpdateDatasetReadings(id, set);
            RealtimeAlarming.Add(dataset, endTime);

            if (endTime != DateTimeExtensions.MinValueUTC)
            {
                TimeSpan due = endTime - DateTime.Now;
                var stopTimer = new Timer(_ => Dispatcher.BeginInvoke(new Action(() => StopRealtime(dataset.Device))), null, due < TimeSpan.Zero ? TimeSpan.Zero : due, Timeout.InfiniteTimeSpan);
                foreach (RealtimeDataset logged in RealtimeAlarming.RealtimeDatasets.Where(a => a.Dataset == dataset))
                    logged.StopTimer = stopTimer;
            }
            OpenReport(new MTGraph(dataset));
        }

        private void StopRealtime(Device device)
        {
            foreach (Dataset dataset in RealtimeAlarming.RealtimeDatasets.Select(a => a.Dataset).Where(d => d.Device == device).Distinct().ToList())
                RealtimeAlarming.Remove(dataset);
            if (device.COMConnected)
                device.Stop();
        }

        /// <summary>
        /// Sets up real-time logging of the selected devices and starts it, now or at the start
        /// time chosen, on those still connected.
        /// </summary>
        private void StartRealtime_Click(object sender, RoutedEventArgs e)
        {
            var devices = new ObservableCollection<Device>(lstDevices.SelectedItems.Cast<Device>());
            if (devices.Count == 0)
                return;
            var dialog = new RealtimeDialog(DialogType.RealtimeStart, devices) { Owner = this };
            if (dialog.ShowDialog() != true)
                return;

            List<Device> connected = devices.Where(d => d is MiWiDevice || d.COMConnected).ToList();
            Device.ReadingRateInfo rate = dialog.SelectedInterval;
            DateTime endTime = dialog.EndDate;
            if (dialog.StartDate == DateTimeExtensions.MinValueUTC)
            {
                ProcessRealTimeDevices(connected, rate, endTime);
                return;
            }
            var startTimer = new DispatcherTimer { Interval = dialog.StartDate - DateTime.Now };
            startTimer.Tick += (s, a) =>
            {
                startTimer.Stop();
                ProcessRealTimeDevices(connected, rate, endTime);
            };
            startTimer.Start();
        }

        private void StopRealtime_Click(object sender, RoutedEventArgs e)
        {
            foreach (Device device in lstDevices.SelectedItems.Cast<Device>().ToList())
                StopRealtime(device);
        }

        private void AlarmRules_Click(object sender, RoutedEventArgs e)
        {
            new RealtimeDialog(DialogType.AlarmRules, new ObservableCollection<Device>(DeviceRegistry.devices)) { Owner = this }.ShowDialog();
        }

        private void AlarmLog_Click(object sender, RoutedEventArgs e)
        {
            ShowAlarmLog();
        }

        private void AlarmCommentTemplates_Click(object sender, RoutedEventArgs e)
        {
            new AlarmCommentTemplatesWindow { Owner = this }.ShowDialog();
        }
    }
}
