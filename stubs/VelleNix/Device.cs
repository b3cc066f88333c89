// Stand-in for VelleNix.Device (the VelleNix device SDK, not available): a data logger, its model,
// channels, configuration and logging state. A device made from stored bytes is virtual: it keeps
// the configuration but talks to no logger. A connected device answers from its own state; the
// one connected logger of this stand-in is SimulatedLogger (see there).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using VelleNix.Channels;
using VelleNix.Configuration;
using VelleNix.ModelInformation;
using VelleNix.Units;

namespace VelleNix
{
    public class Device : INotifyPropertyChanged
    {
        public enum DeviceModel
        {
            VelleNixDataLogger = 1,
            DorreDexDataLogger = 2,
            RFC1000_24 = 256
        }

        /// <summary>What a model is, where it differs from the others of its family.</summary>
        public enum SpecialDeviceType
        {
            None,
            VelleNix4RTDExtCh2
        }

        /// <summary>A reading: its time and a value of each channel.</summary>
        [Serializable]
        public sealed class ReadingValue
        {
            public ReadingValue(DateTime time, IList<ReadingData> channelValues)
            {
                Time = time;
                ChannelValues = channelValues;
            }

            public DateTime Time { get; }

            public IList<ReadingData> ChannelValues { get; }
        }

        /// <summary>A reading rate.</summary>
        [Serializable]
        public sealed class ReadingRateInfo
        {
            public ReadingRateInfo(double seconds)
            {
                Seconds = seconds;
            }

            /// <summary>The time between readings, in seconds.</summary>
            public double Seconds { get; }

            public override string ToString()
            {
                TimeSpan rate = TimeSpan.FromSeconds(Seconds);
                return rate.TotalHours >= 1 ? rate.TotalHours + " h" : rate.TotalMinutes >= 1 ? rate.TotalMinutes + " min" : Seconds + " s";
            }
        }

        /// <summary>The readings a logger's memory holds.</summary>
        internal const int MemoryCapacity = 16000;

        private const byte ConfigurationVersion = 1;

        // Command bytes of the packets a logger is sent.
        internal const byte CommandStart = 0x10, CommandStop = 0x11, CommandStartRealtime = 0x12,
            CommandReadDisplay = 0x20, CommandUserInterface = 0x21, CommandWriteCalibration = 0x30, CommandDownload = 0x40;

        private readonly DeviceModelInformation _modelInformation;
        private readonly DeviceFeatures _features;
        private readonly List<Channel> _channels;
        private readonly object _busy = new object();
        private readonly SynchronizationContext _context = SynchronizationContext.Current;
        private string _name;
        private string _id = string.Empty;
        private int _readingRateSeconds = 60;
        private bool _isWrapEnabled;
        private bool _isCloudEnabled;
        private ThermocoupleTypes _thermocoupleType;
        private DateTime _calibrationDate = Extensions.MTEPOCH;
        private DateTime? _loggingStart;
        private DateTime? _loggingStop;
        private int _packetNumber;
        private Timer _realtimeTimer;

        internal Device(DeviceModelInformation modelInformation)
        {
            _modelInformation = modelInformation;
            switch (modelInformation.Model)
            {
                case DeviceModel.VelleNixDataLogger:
                    _name = "VelleNix";
                    _features = new DeviceFeatures(true, TriggerType.None);
                    _thermocoupleType = ThermocoupleTypes.K;
                    _channels = new List<Channel>
                    {
                        new Channel("Temperature", "Internal temperature", TemperatureC.Instance, TemperatureC.Instance, true),
                        new ThermocoupleChannel(this, "Thermocouple", "Thermocouple input")
                    };
                    break;
                case DeviceModel.DorreDexDataLogger:
                    _name = "DorreDexPC";
                    _features = new DeviceFeatures(true, TriggerType.None);
                    _channels = new List<Channel>
                    {
                        new Channel("Temperature", "Internal temperature", TemperatureC.Instance, TemperatureC.Instance, false),
                        new Channel("Humidity", "Relative humidity", HumidityRH.Instance, HumidityRH.Instance, true)
                    };
                    break;
                default:
                    _name = "RFC1000";
                    _features = new DeviceFeatures(false, TriggerType.None) { IsWireless = true };
                    _channels = new List<Channel>();
                    break;
            }
            Packets = new ObservableCollection<Packet>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Real-time logging started: the dataset the readings are added to as they come in.
        /// </summary>
        public event Action<Device, Dataset> RealtimeStarted;

        #region Creation

        internal static Device Create(DeviceModelInformation modelInformation)
        {
            return modelInformation.Model == DeviceModel.VelleNixDataLogger ? new Device_2000Series(modelInformation) : new Device(modelInformation);
        }

        /// <summary>
        /// A virtual device of the model, with its default configuration.
        /// </summary>
        public static Device CreateVirtualDevice(DeviceModel model)
        {
            return Create(new DeviceModelInformation(model, new ModelRevision(1, 0), string.Empty));
        }

        /// <summary>
        /// A virtual device rebuilt from a logger's model information and configuration bytes.
        /// </summary>
        public static Device CreateVirtualDevice(byte[] modelInformation, byte[] configuration)
        {
            Device device = Create(DeviceModelInformation.FromBytes(modelInformation));
            device.ApplyConfiguration(configuration);
            return device;
        }

        #endregion

        #region Identity

        public DeviceModelInformation ModelInformation
        {
            get { return _modelInformation; }
        }

        /// <summary>The model information bytes.</summary>
        public byte[] ModelInfo
        {
            get { return _modelInformation.Bytes; }
        }

        public string Name
        {
            get { return _name; }
        }

        public void SetName(string name)
        {
            _name = name;
            OnPropertyChanged(nameof(Name));
        }

        /// <summary>
        /// Gives the logger a description; nothing of LORRIRIA reads it back, so the stand-in keeps
        /// none.
        /// </summary>
        public void SetDescription(string description)
        {
        }

        public string SerialNumber
        {
            get { return _modelInformation.SerialNumber; }
            set
            {
                _modelInformation.SerialNumber = value;
                OnPropertyChanged(nameof(SerialNumber));
            }
        }

        /// <summary>The user's name for this logger.</summary>
        public string ID
        {
            get { return _id; }
            protected set
            {
                _id = value ?? string.Empty;
                OnPropertyChanged(nameof(ID));
            }
        }

        /// <summary>The time zone the logger keeps its clock in: the computer's that set it.</summary>
        public string TimeZone
        {
            get { return TimeZoneInfo.Local.Id; }
        }

        public DeviceFeatures Features
        {
            get { return _features; }
        }

        public IList<Channel> Channels
        {
            get { return _channels; }
        }

        public ThermocoupleTypes ThermocoupleType
        {
            get { return _thermocoupleType; }
        }

        /// <summary>
        /// The last calibration, in local time; MTEPOCH when the logger was never calibrated.
        /// </summary>
        public DateTime CalibrationDate
        {
            get { return _calibrationDate.ToLocalTime(); }
        }

        /// <summary>
        /// Whether this program may work with the logger; a wireless logger may belong to another,
        /// but the stand-in reaches none.
        /// </summary>
        public bool IsMine()
        {
            return true;
        }

        public bool IsCloudEnabled()
        {
            return _isCloudEnabled;
        }

        /// <summary>Whether a logger is connected to this device object.</summary>
        public bool COMConnected { get; internal set; }

        /// <summary>The packets sent to the logger, oldest first.</summary>
        public ObservableCollection<Packet> Packets { get; }

        #endregion

        #region Configuration

        /// <summary>
        /// The configuration bytes: ID, reading rate, wrap, cloud, calibration date, thermocouple
        /// type, and for each channel its enabled state and calibration.
        /// </summary>
        public byte[] Configuration
        {
            get
            {
                using (var stream = new MemoryStream())
                using (var writer = new BinaryWriter(stream))
                {
                    writer.Write(ConfigurationVersion);
                    writer.Write(_id);
                    writer.Write(_readingRateSeconds);
                    writer.Write(_isWrapEnabled);
                    writer.Write(_isCloudEnabled);
                    writer.Write(_calibrationDate.Ticks);
                    writer.Write((byte)_thermocoupleType);
                    writer.Write(_channels.Count);
                    foreach (Channel channel in _channels)
                    {
                        writer.Write(channel.Enabled);
                        writer.Write(channel.Gain);
                        writer.Write(channel.Offset);
                        writer.Write(channel.CalibrationUnit == channel.DisplayUnit ? -1 : (int)channel.CalibrationUnit.Base);
                    }
                    writer.Flush();
                    return stream.ToArray();
                }
            }
        }

        private void ApplyConfiguration(byte[] configuration)
        {
            if (configuration == null)
                throw new ArgumentNullException(nameof(configuration));
            using (var reader = new BinaryReader(new MemoryStream(configuration)))
            {
                if (reader.ReadByte() != ConfigurationVersion)
                    throw new InvalidDataException("The configuration is of an unknown version.");
                _id = reader.ReadString();
                _readingRateSeconds = reader.ReadInt32();
                _isWrapEnabled = reader.ReadBoolean();
                _isCloudEnabled = reader.ReadBoolean();
                _calibrationDate = new DateTime(reader.ReadInt64(), DateTimeKind.Utc);
                _thermocoupleType = (ThermocoupleTypes)reader.ReadByte();
                if (reader.ReadInt32() != _channels.Count)
                    throw new InvalidDataException("The configuration is not of this model.");
                foreach (Channel channel in _channels)
                {
                    channel.Enabled = reader.ReadBoolean();
                    double gain = reader.ReadDouble(), offset = reader.ReadDouble();
                    int unitBase = reader.ReadInt32();
                    channel.SetCalibration(gain, offset, unitBase < 0 ? null : Unit.GetUnitFromBase((UnitBase)unitBase));
                }
            }
        }

        /// <summary>
        /// Writes a channel's calibration to the logger: a reading r of the uncalibrated channel,
        /// in the given unit, is gain * t + offset for the true value t.
        /// </summary>
        public void SetCalibration(int channelIndex, double gain, double offset, Unit unit)
        {
            lock (_busy)
            {
                Channel channel = _channels[channelIndex];
                SendPacket(CommandWriteCalibration, new[] { (byte)channelIndex }.Concat(BitConverter.GetBytes(gain)).Concat(BitConverter.GetBytes(offset)).ToArray());
                channel.SetCalibration(gain, offset, unit);
                _calibrationDate = DateTime.UtcNow;
            }
            OnPropertyChanged(nameof(CalibrationDate));
        }

        #endregion

        #region Logging

        internal int ReadingRateSeconds
        {
            get { return _readingRateSeconds; }
        }

        public ReadingRateInfo ReadingRate
        {
            get { return new ReadingRateInfo(_readingRateSeconds); }
        }

        /// <summary>The reading rates a wireless logger's network allows.</summary>
        public IList<ReadingRateInfo> SupportedReadingRates
        {
            get { return new[] { 15, 30, 60, 300, 600, 900, 1800, 3600 }.Select(s => new ReadingRateInfo(s)).ToList(); }
        }

        /// <summary>Whether the channel's readings are shown in an engineering unit.</summary>
        public bool IsEngineeringUnitEnabled(int channelIndex)
        {
            return _channels[channelIndex].EngineeringUnit != null;
        }

        /// <summary>Whether the logger asks for a password; the stand-in's loggers have none.</summary>
        public bool IsPasswordSet
        {
            get { return false; }
        }

        public bool IsWrapEnabled
        {
            get { return _isWrapEnabled; }
        }

        internal bool IsLogging
        {
            get { return _loggingStart.HasValue && !_loggingStop.HasValue; }
        }

        /// <summary>The readings taken since the last start, as many as the memory holds.</summary>
        public int Readings
        {
            get
            {
                return (int)Math.Min(ReadingsTaken, MemoryCapacity);
            }
        }

        /// <summary>How often the memory was overwritten from its start.</summary>
        public int Wraps
        {
            get { return _isWrapEnabled && ReadingsTaken > 0 ? (int)((ReadingsTaken - 1) / MemoryCapacity) : 0; }
        }

        public int TriggerCount
        {
            get { return 0; }
        }

        private long ReadingsTaken
        {
            get
            {
                if (!_loggingStart.HasValue)
                    return 0;
                DateTime end = _loggingStop ?? DateTime.UtcNow;
                long taken = (long)((end - _loggingStart.Value).TotalSeconds / _readingRateSeconds) + 1;
                return _isWrapEnabled ? taken : Math.Min(taken, MemoryCapacity);
            }
        }

        /// <summary>
        /// Reads the readings in the logger's memory, oldest first, each channel in its display
        /// unit.
        /// </summary>
        public Dataset Download()
        {
            var readings = new List<ReadingValue>();
            lock (_busy)
            {
                SendPacket(CommandDownload, new byte[0]);
                if (_loggingStart.HasValue)
                {
                    long taken = ReadingsTaken;
                    for (long i = Math.Max(0, taken - MemoryCapacity); i < taken; i++)
                        readings.Add(TakeReading(_loggingStart.Value.AddSeconds(i * _readingRateSeconds)));
                }
            }
            return new Dataset(this, ReadingRate, readings, false);
        }

        /// <summary>Waits while the logger is busy with a command.</summary>
        public void WaitUntilNotBusy()
        {
            lock (_busy)
            {
            }
        }

        /// <summary>Takes the logger as logging since the time (UTC).</summary>
        internal void LoggingSince(DateTime start)
        {
            _loggingStart = start;
            _loggingStop = null;
        }

        /// <summary>Clears the logger's memory and starts logging at its reading rate.</summary>
        public void Start()
        {
            lock (_busy)
            {
                SendPacket(CommandStart, BitConverter.GetBytes(_readingRateSeconds));
                LoggingSince(DateTime.UtcNow);
            }
        }

        /// <summary>Stops logging; the readings stay in memory.</summary>
        public void Stop()
        {
            lock (_busy)
            {
                SendPacket(CommandStop, new byte[0]);
                _realtimeTimer?.Dispose();
                _realtimeTimer = null;
                if (IsLogging)
                    _loggingStop = DateTime.UtcNow;
            }
        }

        /// <summary>Starts logging in real time, one reading every given number of seconds.</summary>
        public void StartRealtime(int seconds)
        {
            if (seconds <= 0)
                throw new ArgumentOutOfRangeException(nameof(seconds), seconds, "The reading rate must be at least one second.");
            lock (_busy)
            {
                SendPacket(CommandStartRealtime, BitConverter.GetBytes(seconds));
                _readingRateSeconds = seconds;
                LoggingSince(DateTime.UtcNow);
                var dataset = new Dataset(this, ReadingRate, new List<ReadingValue>(), true);
                OnContext(() => RealtimeStarted?.Invoke(this, dataset));
                _realtimeTimer?.Dispose();
                _realtimeTimer = new Timer(_ =>
                {
                    ReadingValue reading = TakeReading(DateTime.UtcNow);
                    OnContext(() => dataset.AddReadings(new[] { reading }));
                }, null, TimeSpan.FromSeconds(seconds), TimeSpan.FromSeconds(seconds));
            }
        }

        /// <summary>
        /// The channels' calibrated values at the time, in their display units; NaN for a
        /// disabled channel.
        /// </summary>
        internal double[] GetCurrentValues()
        {
            return TakeReading(DateTime.UtcNow).ChannelValues.Select(v => v.Value).ToArray();
        }

        /// <summary>
        /// The reading the channels give at the time (UTC); the reading's time is local.
        /// </summary>
        private ReadingValue TakeReading(DateTime time)
        {
            return ToReading(time, _channels.Select((c, i) => ReadSensor(i, time)).ToArray());
        }

        /// <summary>
        /// The reading of the uncalibrated sensor values at the time (UTC), each calibrated by its
        /// channel; the reading's time is local.
        /// </summary>
        private ReadingValue ToReading(DateTime time, double[] sensorValues)
        {
            double coldJunction = _channels.Count > 0 && _channels[0].SensorUnit is Temperature ? _channels[0].SensorUnit.Convert(sensorValues[0], TemperatureC.Instance) : 25.0;
            var values = _channels.Select((c, i) => c.Enabled ? new ReadingData(c.Calibrate(sensorValues[i], coldJunction), ReadingStatus.Normal) : new ReadingData(double.NaN, ReadingStatus.SensorError)).ToList();
            return new ReadingValue(time.ToLocalTime(), values);
        }

        /// <summary>
        /// The readings of a data stream read from a logger's memory: the time of the first
        /// reading (UTC ticks, 8 bytes), then for each reading, one a reading rate after the
        /// other, the uncalibrated value of each channel in its sensor unit (a 4-byte float).
        /// </summary>
        public Dataset TranslateDataToReading(byte[] dataStream, bool isRealtime)
        {
            var readings = new List<ReadingValue>();
            using (var reader = new BinaryReader(new MemoryStream(dataStream)))
            {
                var start = new DateTime(reader.ReadInt64(), DateTimeKind.Utc);
                int readingSize = 4 * _channels.Count;
                for (int i = 0; readingSize > 0 && reader.BaseStream.Length - reader.BaseStream.Position >= readingSize; i++)
                    readings.Add(ToReading(start.AddSeconds(i * _readingRateSeconds), _channels.Select(c => (double)reader.ReadSingle()).ToArray()));
            }
            return new Dataset(this, ReadingRate, readings, isRealtime);
        }

        /// <summary>
        /// The uncalibrated value of the channel's sensor at the time, in its sensor unit.
        /// </summary>
        protected virtual double ReadSensor(int channelIndex, DateTime time)
        {
            throw new InvalidOperationException("No logger is connected to this device.");
        }

        #endregion

        /// <summary>
        /// Sends a command to the logger and records the packet.
        /// </summary>
        internal void SendPacket(byte command, byte[] payload)
        {
            if (!COMConnected)
                throw new InvalidOperationException("No logger is connected to this device.");
            byte[] data = new[] { command }.Concat(payload).ToArray();
            var packet = new Packet { PackNumber = Interlocked.Increment(ref _packetNumber), PackData = data, PackDataCheck = Packet.Checksum(data) };
            OnContext(() => Packets.Add(packet));
        }

        /// <summary>Runs the action on the thread the device was made on.</summary>
        private void OnContext(Action action)
        {
            if (_context == null || SynchronizationContext.Current == _context)
                action();
            else
                _context.Post(_ => action(), null);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(SerialNumber) ? Name : Name + " " + SerialNumber;
        }
    }
}
