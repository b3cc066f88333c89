/*
 * Holds one alarm condition: a device, a channel index on it, and either a threshold test on a
 * reading in a chosen unit or a "no readings received" check over a time span. Setting
 * ConditionDevice or ConditionIndex goes through UpdateUnits, which rebuilds ChannelUnits from the
 * selected channel and keeps the current Unit only if that channel can convert to it. The index
 * equal to the device's channel count is the no-readings slot. Serialization is custom:
 * GetObjectData writes model, serial and unit data, and the private constructor rebuilds a virtual
 * device from them before restoring the unit.
 */
using MTCommon.Extensions;
using LORRIRIA.Properties;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using SD = VelleNix;
using VelleNix.Units;

namespace LORRIRIA.Alarming
{
    [Serializable]
    public class AlarmCondition : MTCommon.NotifyPropertyChangedBase, IAlarmPart, ISerializable
    {
        /// <summary>
        /// Gets a value indicating whether this instance is no readings check.
        /// </summary>
        /// <value><c>true</c> if this instance is no readings check; otherwise, <c>false</c>.</value>
        public bool IsNoReadingsCheck
        {
            get
            {
                // Valid channel indexes run from 0 to Count - 1, so an index of exactly Count
                // selects the no-readings check; e.g. on a four-channel device, index 4 is this
                // check and 0 to 3 are channels.
                return this._conditionDevice != null && this._conditionIndex == this._conditionDevice.Device.Channels.Count;
            }
        }

        #region Object Overrides

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            string description = "";
            // The no-readings text uses only the amount and interval; the threshold, reading and
            // unit play no part in that case.
            if (IsNoReadingsCheck)
            {
                description = Properties.Resources.NoReadingsReceivedFormat;
                return String.Format(description, _amount, _interval);
            }
            else
            {
                description = "{0} {1} {2}{3}";
                // Gives serial, threshold description, reading and unit, with the unit written
                // straight after the reading; a missing device shows the Unknown resource instead
                // of a serial.
                return String.Format(description, _conditionDevice != null ? _conditionDevice.Serial : Properties.Resources.Unknown, _threshold.GetDescription(), _reading, _unit);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the condition device.
        /// </summary>
        /// <value>The condition device.</value>
        public ConditionDevice ConditionDevice
        {
            get { return _conditionDevice; }
            set
            {
                // A null assignment is ignored, so once set the device can only be replaced, never
                // cleared.
                if (value == null)
                    return;

                //set device model
                _conditionDevice = value;
                OnPropertyChanged("ConditionDevice");

                //set new units
                UpdateUnits(this._unit);

                //validate the index
                if (ConditionIndex < 0 || ConditionIndex > _conditionDevice.Device.Channels.Count)
                {
                    ConditionIndex = 0;
                }
                else
                {
                    // The index did not change, but it now refers to a channel on a different
                    // device, so bindings are told to refresh it.
                    OnPropertyChanged("ConditionIndex");
                }
            }
        }

        /// <summary>
        /// Gets or sets the index of the condition.
        /// </summary>
        /// <value>The index of the condition.</value>
        public int ConditionIndex
        {
            get { return _conditionIndex; }
            set
            {
                // The value is not range-checked here; only the ConditionDevice setter clamps it.
                _conditionIndex = value;
                OnPropertyChanged("ConditionIndex");
                // For the no-readings index, or with no device, UpdateUnits does nothing and
                // ChannelUnits and Unit keep their previous values.
                this.UpdateUnits(this._unit);
            }
        }

        /// <summary>
        /// Gets or sets the threshold.
        /// </summary>
        /// <value>The threshold.</value>
        public AlarmRuleThreshold Threshold
        {
            get { return _threshold; }
            set
            {
                _threshold = value;
                OnPropertyChanged("Threshold");
            }
        }

        /// <summary>
        /// Gets or sets the reading.
        /// </summary>
        /// <value>The reading.</value>
        public double Reading
        {
            get { return _reading; }
            set
            {
                _reading = value;
                OnPropertyChanged("Reading");
            }
        }

        /// <summary>
        /// Gets or sets the tolerance.
        /// </summary>
        /// <value>The tolerance.</value>
        public int Amount
        {
            get { return _amount; }
            set
            {
                _amount = value;
                OnPropertyChanged("Amount");
            }
        }

        /// <summary>
        /// Gets or sets the channel units.
        /// </summary>
        /// <value>The channel units.</value>
        public ObservableCollection<VelleNix.Units.Unit> ChannelUnits
        {
            get { return _channelUnits; }
            set
            {
                _channelUnits = value;
                OnPropertyChanged(Constants.CHANNEL_UNITS);
            }
        }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public VelleNix.Units.Unit Unit
        {
            get { return _unit; }
            set
            {
                _unit = value;
                OnPropertyChanged("Unit");
            }
        }

        /// <summary>
        /// Gets or sets the tolerance interval.
        /// </summary>
        /// <value>The tolerance interval.</value>
        public AlarmRuleThresholdInterval Interval
        {
            get { return _interval; }
            set
            {
                _interval = value;
                OnPropertyChanged("Interval");
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The unit argument is the one to keep if possible; callers pass the current _unit or a
        /// unit read from serialized data.
        /// </summary>
        private void UpdateUnits(VelleNix.Units.Unit unit)
        {
            if (this.ConditionDevice != null)
            {
                // Indexes outside the channel list, including the no-readings index, leave the
                // units untouched.
                if (this.ConditionDevice.Device != null && ConditionIndex > -1 && ConditionIndex < this.ConditionDevice.Device.Channels.Count)
                {
                    SD.Channels.Channel channel = this.ConditionDevice.Device.Channels[ConditionIndex];

                    // ChannelUnits is replaced with a new collection each time, so anything
                    // holding the old collection will not see the new units.
                    ChannelUnits = new ObservableCollection<VelleNix.Units.Unit>(channel.SensorUnit.AllConversionsEU());
                    // Equals is used rather than identity, and the instance taken from the list is
                    // the one assigned, so Unit always refers to an entry of ChannelUnits.
                    var unitMatch = ChannelUnits.FirstOrDefault(a => a.Equals(unit));

                    if (unit != null && unitMatch != null)
                        this.Unit = unitMatch;
                    else
                        this.Unit = channel.DisplayUnit;

                }
            }
        }

        #endregion

        //=====================================================================================

        public double GetTimeThresholdInSeconds()
        {
            // Converts Amount and Interval to seconds; e.g. Amount 5 with Minutes returns 5 ×
            // SECONDS_IN_MINUTE, and with Hours also multiplies by MINUTES_IN_HOUR.
            switch (_interval)
            {
                case AlarmRuleThresholdInterval.Seconds:
                    return _amount;

                case AlarmRuleThresholdInterval.Minutes:
                    return _amount * Constants.SECONDS_IN_MINUTE;
                
                case AlarmRuleThresholdInterval.Hours:
                    return _amount * Constants.SECONDS_IN_MINUTE * Constants.MINUTES_IN_HOUR;

                default:
                    // Any other interval value treats Amount as seconds.
                    return _amount;
            }
        }


        //---------------------------------------

        public override bool Equals(object obj)
        {
            AlarmCondition item = obj as AlarmCondition;

            if (item == null)
                return false;

            bool thisDeviceIsNull = this.ConditionDevice == null;
            bool objDeviceIsNull = item.ConditionDevice == null;

            // Both sides must agree on having a ConditionDevice and on whether its Device is null
            // before anything else is compared.
            if ((thisDeviceIsNull != objDeviceIsNull)
               || (!thisDeviceIsNull && this.ConditionDevice.Device == null) != (!objDeviceIsNull && item.ConditionDevice.Device == null))
                return false;

            // ConditionDevice.Equals compares model and serial, so two conditions on different
            // device objects with the same model and serial can still be equal.
            if (!thisDeviceIsNull && !objDeviceIsNull && !this.ConditionDevice.Equals(item.ConditionDevice)
                || item.ConditionIndex != this.ConditionIndex)
                return false;

            // With no device, or on the no-readings index, only Amount and Interval matter.
            if (thisDeviceIsNull || this.ConditionIndex == this.ConditionDevice.Device.Channels.Count)
                return ((this.Amount == item.Amount) && (this.Interval == item.Interval));
            else
            {
                // For a ChangesBy threshold the time span is not compared, only threshold, reading
                // and unit; Unit is compared with ==, not Equals.
                if (this.Threshold == item.Threshold
                    && this.Reading == item.Reading
                    && this.Unit == item.Unit
                    && ((item.Threshold == AlarmRuleThreshold.ChangesBy) || (this.Amount == item.Amount && this.Interval == item.Interval)))
                    return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        //---------------------------------------

        private int _conditionIndex;
        private AlarmRuleThreshold _threshold;
        private double _reading;
        /// <summary>
        /// Starts at 1 so a new condition has a non-zero time span.
        /// </summary>
        private int _amount = 1;
        private VelleNix.Units.Unit _unit;
        private AlarmRuleThresholdInterval _interval;
        /// <summary>
        /// Not written by GetObjectData; after loading it is rebuilt by UpdateUnits from the
        /// recreated device.
        /// </summary>
        [NonSerialized]
        private ObservableCollection<VelleNix.Units.Unit> _channelUnits;
        private ConditionDevice _conditionDevice;

        //=====================================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="AlarmCondition"/> class.
        /// </summary>
        public AlarmCondition()
        {
            // An empty list is set up front so ChannelUnits exists before any device is chosen.
            ChannelUnits = new ObservableCollection<VelleNix.Units.Unit>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AlarmCondition" /> class.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> containing the serialized data.</param>
        /// <param name="context">The <see cref="StreamingContext" /> containing the serialization context.</param>
        private AlarmCondition(SerializationInfo info, StreamingContext context)
            : this()
        {
            // Locals hold values that must all be read before they can be applied; 0 for
            // condUnitBase stands for "no base was stored".
            VelleNix.Device.DeviceModel model = 0;
            string serial = string.Empty;
            bool hasUnit = false;
            VelleNix.Units.Unit condUnit = null;
            VelleNix.Units.UnitBase condUnitBase = 0;

            // Entries are read by name in any order; unknown names are skipped and missing ones
            // keep their defaults.
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "Model":
                        model = (VelleNix.Device.DeviceModel)info.GetValue(entry.Name, typeof(VelleNix.Device.DeviceModel));
                        break;
                    case "Serial":
                        serial = info.GetString(entry.Name);
                        break;
                    case "ConditionIndex":
                        // ConditionDevice is still null here, so this assignment stores the index
                        // without touching units.
                        this.ConditionIndex = info.GetInt32(entry.Name);
                        break;
                    case "HasUnit":
                        hasUnit = info.GetBoolean(entry.Name);
                        break;
                    case "Unit":
                        condUnit = (VelleNix.Units.Unit)info.GetValue(entry.Name, typeof(VelleNix.Units.Unit));
                        break;
                    case "UnitBase":
                        condUnitBase = (VelleNix.Units.UnitBase)info.GetValue(entry.Name, typeof(VelleNix.Units.UnitBase));
                        break;
                    case "TempThreshold":
                        this.Threshold = (AlarmRuleThreshold)info.GetValue(entry.Name, typeof(AlarmRuleThreshold));
                        break;
                    case "Reading":
                        this.Reading = info.GetDouble(entry.Name);
                        break;
                    case "Amount":
                        this.Amount = info.GetInt32(entry.Name);
                        break;
                    case "Interval":
                        this.Interval = (AlarmRuleThresholdInterval)info.GetValue(entry.Name, typeof(AlarmRuleThresholdInterval));
                        break;
                }
            }

            // Setting the device runs UpdateUnits with a null unit, which picks the channel's
            // display unit, and clamps an out-of-range index to 0.
            this.ConditionDevice = new ConditionDevice(model, serial);

            // The stored unit then replaces the display unit if the channel supports it: a full
            // Unit when HasUnit is true, otherwise one rebuilt from its base.
            if (condUnit != null && hasUnit)
                this.UpdateUnits(condUnit);
            else if (condUnitBase != 0)
                this.UpdateUnits(VelleNix.Units.Unit.GetUnitFromBase(condUnitBase));
        }

        //---------------------------------------

        #region IAlarmPart Members

        /// <summary>
        /// Gets the basic clone.
        /// </summary>
        /// <returns></returns>
        public IAlarmPart GetBasicClone()
        {
            AlarmCondition condition = new AlarmCondition();
            // A device with an ID is copied from its Device object; one without an ID gets a fresh
            // virtual device from model and serial. A null device stays null, which the setter
            // ignores.
            ConditionDevice deviceCopy = (ConditionDevice == null) ? null : (!string.IsNullOrWhiteSpace(ConditionDevice.ID) ? new ConditionDevice(ConditionDevice.Device) : new ConditionDevice(ConditionDevice.Device.ModelInformation.Model, ConditionDevice.Serial));

            // The device is set before the index and unit so that the explicit Unit assignment
            // below overrides whatever UpdateUnits picked.
            condition.ConditionDevice = deviceCopy;
            condition.ChannelUnits = new ObservableCollection<VelleNix.Units.Unit>(ChannelUnits);
            condition.ConditionIndex = ConditionIndex;
            condition.Unit = Unit;
            condition.Threshold = Threshold;
            // Reading and Amount are not copied here; AlarmRule.Clone copies them after calling
            // this method.
            condition.Interval = Interval;

            return condition;
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext" />) for this serialization.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");


            // Expects a ConditionDevice with a Device, since the model and serial are read from
            // them.
            info.AddValue("Model", this.ConditionDevice.Device.ModelInformation.Model);
            info.AddValue("Serial", this.ConditionDevice.Serial);
            info.AddValue("ConditionIndex", this.ConditionIndex);
            info.AddValue("TempThreshold", this.Threshold);
            info.AddValue("Reading", this.Reading);
            info.AddValue("Amount", this.Amount);
            info.AddValue("Interval", this.Interval);

            if (Unit != null)
            {
                // Engineering and derived units are stored whole; any other unit is stored only by
                // its Base and rebuilt from it on load. With no unit, neither key is written and
                // loading falls back to the display unit.
                bool isEngUnit = Unit is VelleNix.Units.EngineeringUnit || Unit is VelleNix.Units.DerivedUnit;

                info.AddValue("HasUnit", isEngUnit);
                if (isEngUnit)
                    info.AddValue("Unit", Unit);
                else
                    info.AddValue("UnitBase", Unit.Base);
            }
        }

        #endregion
    }
}
