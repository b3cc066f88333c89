/*
 * Backs the editor for a humidity-ratio math channel by offering device-grouped, filtered views of
 * the report channels for the dry-bulb, wet-bulb and pressure inputs, along with the LCS4
 * desiccant devices and the pressure units to pick from. Each selection is written straight into
 * the wrapped math channel by slot index through AssignDataset or ClearDataset. The constructor
 * restores the selections from the channel's stored datasets and indices. When a stored device or
 * pressure channel cannot be found, it falls back to channel or value sources. Choosing an LCS
 * device fills both temperature slots from that device's channels 0 and 1.
 */
using VelleNix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using VelleNix.Units;

namespace LORRIRIA.Reports.DSViewStates
{
    public class HumidityRatioMathChannelVM : MathChannelVM<HumidityRatioMathChannel>
    {
        #region Fields

        /// <summary>
        /// The constructor sets these backing fields directly, so restoring a saved selection
        /// neither calls AssignDataset nor raises change notifications.
        /// </summary>
        private DatasetViewState _selectedDryBulbChannel;
        private DatasetViewState _selectedWetBulbChannel;
        private DatasetViewState _selectedPressureChannel;
        private Device _selectedLCSDevice;

        #endregion

        #region Constructor

        public HumidityRatioMathChannelVM(HumidityRatioMathChannel mathChannel, IEnumerable<DatasetViewState> channels) : base(mathChannel, channels)
        {
            DryBulbChannelsView = new CollectionViewSource { Source = ReportChannels }.View;
            WetBulbChannelsView = new CollectionViewSource { Source = ReportChannels }.View;
            PressureChannelsView = new CollectionViewSource { Source = ReportChannels }.View;

            DryBulbChannelsView.GroupDescriptions.Add(new PropertyGroupDescription("Device"));
            WetBulbChannelsView.GroupDescriptions.Add(new PropertyGroupDescription("Device"));
            PressureChannelsView.GroupDescriptions.Add(new PropertyGroupDescription("Device"));

            // Dry and wet bulb share one filter: a channel qualifies when its view unit can
            // convert to temperature. A pressure channel needs a unit whose own type is Pressure
            // or Atmosphere.
            DryBulbChannelsView.Filter = WetBulbChannelsView.Filter = a => a is DatasetViewState ds && ds.ViewBaseUnit.ConversionTypes.Contains(UnitType.Temperature);
            PressureChannelsView.Filter = a => a is DatasetViewState ds && new[] { UnitType.Pressure, UnitType.Atmosphere }.Contains(ds.ViewBaseUnit.Type);

            // Distinct is applied to the devices, so a device with several datasets or channels is
            // listed once.
            IEnumerable<Device> devices = ReportChannels.Select(a => a.Dataset.Device).Distinct();
            // Only LCS4 desiccant devices are offered as a temperature source.
            LCSDevices = devices.Where(a => a.ModelInformation.Model == ModelNumber.LCS4_Desiccant).ToList();

            PressureUnitsView = CollectionViewSource.GetDefaultView(Unit.AllUnits.Where(a => a.Type == UnitType.Pressure || a.ConversionTypes.Contains(UnitType.Pressure)).ToList());
            PressureUnitsView.GroupDescriptions.Add(new PropertyGroupDescription("Type"));

            // A saved slot is matched on both dataset and channel index. If nothing in the
            // filtered view matches, the selection stays null.
            _selectedDryBulbChannel = DryBulbChannelsView.OfType<DatasetViewState>().FirstOrDefault(ds => ds.Dataset == MathChannel.Datasets[HumidityRatioMathChannel.DryBulbIndex] && ds.ChannelIndex == MathChannel.ChannelIndices[HumidityRatioMathChannel.DryBulbIndex]);
            _selectedWetBulbChannel = DryBulbChannelsView.OfType<DatasetViewState>().FirstOrDefault(ds => ds.Dataset == MathChannel.Datasets[HumidityRatioMathChannel.WetBulbIndex] && ds.ChannelIndex == MathChannel.ChannelIndices[HumidityRatioMathChannel.WetBulbIndex]);

            if (MathChannel.TemperatureSource == TemperatureSource.LCSDevice)
            {
                // The device is taken from the restored dry-bulb channel, or else from the
                // wet-bulb one. With neither, the source drops back to Channels so that LCS mode
                // is not left set without a device.
                _selectedLCSDevice = _selectedDryBulbChannel?.Dataset.Device ?? _selectedWetBulbChannel?.Dataset.Device;
                if (_selectedLCSDevice == null)
                {
                    MathChannel.TemperatureSource = TemperatureSource.Channels;
                }
            }

            if (MathChannel.PressureSource == PressureSource.Channel)
            {
                // Unlike the temperature slots, this lookup searches the unfiltered report
                // channels. If the saved pressure channel is not there, the source reverts to a
                // fixed value.
                _selectedPressureChannel = ReportChannels.FirstOrDefault(ds => ds.Dataset == MathChannel.Datasets[HumidityRatioMathChannel.PressureIndex] && ds.ChannelIndex == MathChannel.ChannelIndices[HumidityRatioMathChannel.PressureIndex]);
                if (_selectedPressureChannel == null)
                {
                    MathChannel.PressureSource = PressureSource.Value;
                }
            }
        }

        #endregion

        #region Properties

        public ICollectionView DryBulbChannelsView { get; }

        public ICollectionView WetBulbChannelsView { get; }

        public ICollectionView PressureChannelsView { get; }

        public ICollectionView PressureUnitsView { get; }

        public IEnumerable<Device> LCSDevices { get; }

        public TemperatureSource TemperatureSource
        {
            get => MathChannel.TemperatureSource;
            set
            {
                if (MathChannel.TemperatureSource == value)
                {
                    return;
                }

                // The model is updated before the channels are filled. Switching away from
                // LCSDevice leaves the current dry and wet selections in place.
                MathChannel.TemperatureSource = value;
                if (value == TemperatureSource.LCSDevice)
                {
                    UpdateTemperatureChannelsFromDevice();
                }
                OnPropertyChanged(nameof(TemperatureSource));
            }
        }

        public PressureSource PressureSource
        {
            get => MathChannel.PressureSource;
            set
            {
                if (MathChannel.PressureSource == value)
                {
                    return;
                }

                // The remembered pressure channel survives a switch to Value, so switching back
                // reassigns it. With none remembered, the slot receives a null dataset and index
                // -1.
                if (value == PressureSource.Channel)
                {
                    MathChannel.AssignDataset(_selectedPressureChannel?.Dataset, _selectedPressureChannel?.ChannelIndex ?? -1, HumidityRatioMathChannel.PressureIndex);
                }
                else
                {
                    MathChannel.ClearDataset(HumidityRatioMathChannel.PressureIndex);
                }

                MathChannel.PressureSource = value;
                OnPropertyChanged(nameof(PressureSource));
            }
        }

        public DatasetViewState SelectedDryBulbChannel
        {
            get => _selectedDryBulbChannel;
            set
            {
                if (Equals(_selectedDryBulbChannel, value))
                {
                    return;
                }

                _selectedDryBulbChannel = value;
                OnPropertyChanged(nameof(SelectedDryBulbChannel));

                WetBulbChannelsView.Refresh();

                // Clearing the selection passes a null dataset and index -1 to the model.
                MathChannel.AssignDataset(_selectedDryBulbChannel?.Dataset, _selectedDryBulbChannel?.ChannelIndex ?? -1, HumidityRatioMathChannel.DryBulbIndex);
            }
        }

        public DatasetViewState SelectedWetBulbChannel
        {
            get => _selectedWetBulbChannel;
            set
            {
                if (Equals(_selectedWetBulbChannel, value))
                {
                    return;
                }

                _selectedWetBulbChannel = value;
                OnPropertyChanged(nameof(SelectedWetBulbChannel));

                DryBulbChannelsView.Refresh();

                MathChannel.AssignDataset(_selectedWetBulbChannel?.Dataset, _selectedWetBulbChannel?.ChannelIndex ?? -1, HumidityRatioMathChannel.WetBulbIndex);
            }
        }

        public DatasetViewState SelectedPressureChannel
        {
            get => _selectedPressureChannel;
            set
            {
                // A selection made while the source is not Channel is ignored, leaving both the
                // field and the model unchanged.
                if (Equals(_selectedPressureChannel, value) || MathChannel.PressureSource != PressureSource.Channel)
                {
                    return;
                }

                _selectedPressureChannel = value;
                OnPropertyChanged(nameof(SelectedPressureChannel));
                MathChannel.AssignDataset(_selectedPressureChannel?.Dataset, _selectedPressureChannel?.ChannelIndex ?? -1, HumidityRatioMathChannel.PressureIndex);
            }
        }

        public Device SelectedLCSDevice
        {
            get => _selectedLCSDevice;
            set
            {
                // A device chosen while the temperature source is not LCSDevice is ignored.
                if (Equals(_selectedLCSDevice, value) || MathChannel.TemperatureSource != TemperatureSource.LCSDevice)
                {
                    return;
                }

                _selectedLCSDevice = value;
                OnPropertyChanged(nameof(SelectedLCSDevice));

                UpdateTemperatureChannelsFromDevice();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Takes channel 0 of the chosen device as dry bulb and channel 1 as wet bulb, and a
        /// channel that is not found sets that selection to null. With no device, both selections
        /// are set to null, and each setter passes the change on to the model.
        /// </summary>
        private void UpdateTemperatureChannelsFromDevice()
        {
            if (_selectedLCSDevice != null)
            {
                SelectedDryBulbChannel = ReportChannels.FirstOrDefault(c => c.ChannelIndex == 0 && c.Dataset.Device == _selectedLCSDevice);
                SelectedWetBulbChannel = ReportChannels.FirstOrDefault(c => c.ChannelIndex == 1 && c.Dataset.Device == _selectedLCSDevice);
            }
            else
            {
                SelectedWetBulbChannel = null;
                SelectedDryBulbChannel = null;
            }
        }

        #endregion
    }
}
