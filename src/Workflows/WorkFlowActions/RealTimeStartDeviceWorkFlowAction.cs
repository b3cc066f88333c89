using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Threading;
using VelleNix;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Security;
using LORRIRIA.UsageStatistics;
using LORRIRIA.Properties;

namespace LORRIRIA.Workflows.WorkFlowActions
{
    /// <summary>
    /// Starts devices using real time start.
    /// </summary>
    [Serializable]
    public partial class RealTimeStartDeviceWorkFlowAction : MultipleDeviceWorkFlowAction
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RealTimeStartDeviceWorkFlowAction"/> class with the specified serialization information
        /// and context.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The serialization context.</param>
        private RealTimeStartDeviceWorkFlowAction(SerializationInfo info, StreamingContext context) : this()
        {
            // Only the DatabaseFolder entry is restored here. Other entries are ignored, and a
            // missing entry leaves the folder at its default.
            var enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var element = enumerator.Current;
                switch (element.Name)
                {
                    case DatabaseFolderPropertyString:
                        DatabaseFolder = info.GetString(element.Name);
                        break;
                }
            }
        }

        #endregion Constructors

        #region Fields

        private const string DatabaseFolderPropertyString = "DatabaseFolder";

        private string _databaseFolder;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets the name of the action.
        /// </summary>
        public override string Name => WorkflowsRes.RealTimeActionName;

        /// <summary>
        /// Gets or sets the candidate database folder for real time devices.
        /// </summary>
        public string DatabaseFolder
        {
            get => _databaseFolder;
            set
            {
                // Leaving early when the value is unchanged means no change notification is
                // raised.
                if (Equals(_databaseFolder, value))
                {
                    return;
                }
                _databaseFolder = value;
                OnPropertyChanged(DatabaseFolderPropertyString);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Executes this <see cref="WorkFlowAction"/>.
        /// </summary>
        /// <param name="result"></param>
        public override void Execute(WorkFlowExecutionResult result)
        {
            // DistinctDevices is lazy and is enumerated again by each loop below and by the base
            // Execute.
            IEnumerable<VelleNix.Device> devices = result.DistinctDevices;
            var databaseFolder = DatabaseFolder;
            // Any earlier save locations for these devices are removed first, so each device ends
            // up with exactly one pair for the current folder. The array is materialised before
            // removal so the list is not changed while it is still being enumerated.
            var removeLocations = RealtimeAlarming.InitialSaveLocations.Where(a => devices.Any(d => d.Equals(a.Device))).ToArray();
            foreach (var location in removeLocations)
            {
                RealtimeAlarming.InitialSaveLocations.Remove(location);
            }

            foreach (var device in devices)
            {
                var pair = new RealTimeDeviceSaveFolderPair(device, databaseFolder);
                RealtimeAlarming.InitialSaveLocations.Add(pair);
            }

            // Blocks until the UI thread has processed the real-time devices, so the save
            // locations and UI state are ready before the devices are started by the base Execute.
            UITaskFactoryHelper.UIFactory.StartNew(() =>
            {
                var mw = (Application.Current as App).PrimaryWindow;
                mw.ProcessRealTimeDevices(devices, null, MTCommon.Extensions.DateTimeExtensions.MinValueUTC);
            }).Wait();
            base.Execute(result);
        }

        /// <summary>
        /// Starts the device.
        /// </summary>
        /// <param name="device"></param>
        /// <param name="workflow"></param>
        protected override void Execute(VelleNix.Device device, WorkFlow workflow)
        {
            device.WaitUntilNotBusy();
            // ReadingRate.Seconds is the whole rate in seconds, taken in whole seconds with a floor
            // of 1. A rate of 0.5 s becomes 1, and a rate of 2 min 5 s becomes 125.
            var seconds = (int)Math.Max(device.ReadingRate.Seconds, 1);
            device.StartRealtime(seconds);
            var now = DateTime.Now;
            // The audit entry also records the local time at which the start was issued.
            Secure.WriteToAuditTrail(string.Format(string.Format(AuditTrailRes.WorkflowPerformedActionFormat, workflow.Name, AuditTrailRes.StartedDeviceInRealTimeFormat), device.SerialNumber, device.ID, now.ToString()));
            StatisticsManager.UsageStats.AppendStartStatistics(device, LORRIRIA.UsageStatistics.UsageStatistics.StartType.RealTimeStart);
        }

        /// <summary>
        /// DatabaseFolder is the only state this action carries, so it is the only value copied.
        /// </summary>
        public override WorkFlowAction Clone()
        {
            RealTimeStartDeviceWorkFlowAction action = new RealTimeStartDeviceWorkFlowAction();
            action.DatabaseFolder = DatabaseFolder;
            return action;
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The key written here must match the one read in the serialization constructor.
            base.GetObjectData(info, context);
            info.AddValue(DatabaseFolderPropertyString, DatabaseFolder);
        }

        #endregion Methods
    }
}
