/*
 * Abstract math channel that derives a psychrometric value from three inputs: dry-bulb
 * temperature, wet-bulb temperature and pressure. Each input occupies a fixed slot (0, 1, 2) in
 * two parallel lists, _Datasets and channelIndices, which AssignDataset fills while moving the
 * DataPointsAdded subscription to the new dataset. Pressure comes either from its slot's channel
 * or from the fixed PressureValue in PressureUnit, as PressureSource selects. DoCalculation clamps
 * the temperatures, brings pressure to absolute pascals, asks PsychroLib for the humidity ratio
 * and passes it to the subclass's ConvertFromHumidityRatio. The property setters notify,
 * recalculate when the value is in use and set Modified, while deserialization assigns fields
 * directly and recalculates once at the end.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using VelleNix;
using VelleNix.Units;
using MTCommon.Extensions;
using PsychroLib;

namespace LORRIRIA.Reports.DSViewStates
{
    [Serializable]
    public abstract class HumidityRatioMathChannel : DSViewStateMultiMathChannel
    {
        private const string PressureValueSerializationName = "Pressurevalue";
        private const string PressureUnitSerializationName  = "PressureUnit";
        private const string TemperatureSourceSerializationName = "TemperatureSource";
        private const string PressureSourceSerializationName    = "PressureSource";
        private const int    DefaultChannelIndex            = -1;
        private const double MinDryBulbTemperatureCelsius   = -100;
        private const double MaxDryBulbTemperatureCelsius   = 200;

        public const int DryBulbIndex  = 0;
        public const int WetBulbIndex  = 1;
        public const int PressureIndex = 2;

        /// <summary>
        /// PsychroLib in SI units expects temperatures in °C and pressure in pascals, which is why
        /// DoCalculation converts pressure before calling it.
        /// </summary>
        protected Psychrometrics _calc = new Psychrometrics(UnitSystem.SI);

        ReadOnlyCollection<int> _readOnlyChannelIndices;

        double _pressureValue;
        Unit   _pressureUnit;

        TemperatureSource _temperatureSource;
        PressureSource    _pressureSource;

        public HumidityRatioMathChannel()
        {
            // Three null slots and three -1 channel indices make indices 0 to 2 valid before any
            // dataset is assigned; HasDataset and AssignDataset rely on both lists staying the
            // same length.
            _Datasets.AddMany(Enumerable.Repeat<Dataset>(null, 3));
            channelIndices.AddRange(Enumerable.Repeat(DefaultChannelIndex, 3));
            TemperatureSource = TemperatureSource.Channels;
            PressureSource    = PressureSource.Value;
            PressureUnit      = PascalsA.Instance;
            // PressureUnit is set first so the default of one atmosphere is stored in pascals
            // (101325).
            PressureValue     = AtmospheresA.Instance.Convert(1, PressureUnit);
        }

        protected HumidityRatioMathChannel(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Entries are matched by name, so any entry that is absent keeps its field default;
            // PressureUnit is not written when null.
            var siEnumerator = info.GetEnumerator();

            while (siEnumerator.MoveNext())
            {
                var name = siEnumerator.Current.Name;

                switch (name)
                {
                    case TemperatureSourceSerializationName:
                        _temperatureSource = (TemperatureSource)info.GetValue(name, typeof(TemperatureSource));
                        break;
                    case PressureSourceSerializationName:
                        _pressureSource = (PressureSource)info.GetValue(name, typeof(PressureSource));
                        break;
                    case PressureValueSerializationName:
                        _pressureValue = info.GetDouble(name);
                        break;
                    case PressureUnitSerializationName:
                        _pressureUnit = Unit.GetUnitFromBase((UnitBase)info.GetValue(name, typeof(UnitBase)));
                        break;
                }
            }

            // Ensure derived attributes are understood.
            Recalculate();
            Modified = false;
        }

        public double PressureValue
        {
            get => _pressureValue;
            set
            {
                if (_pressureValue == value)
                    return;

                _pressureValue = value;
                OnPropertyChanged(nameof(PressureValue));
                // A fixed pressure only affects output while PressureSource is Value, so other
                // sources skip the recalculation.
                if (PressureSource == PressureSource.Value)
                    Recalculate();
                Modified = true;
            }
        }

        public Unit PressureUnit
        {
            get => _pressureUnit;
            set
            {
                if (_pressureUnit == value)
                    return;

                _pressureUnit = value;
                OnPropertyChanged(PressureUnitSerializationName);
                if (PressureSource == PressureSource.Value)
                    Recalculate();
                Modified = true;
            }
        }

        public TemperatureSource TemperatureSource
        {
            get => _temperatureSource;
            set
            {
                if (_temperatureSource == value)
                    return;

                _temperatureSource = value;
                OnPropertyChanged(TemperatureSourceSerializationName);
                Recalculate();
                Modified = true;
            }
        }

        public PressureSource PressureSource
        {
            get => _pressureSource;
            set
            {
                if (_pressureSource == value)
                    return;

                _pressureSource = value;
                OnPropertyChanged(PressureSourceSerializationName);
                Recalculate();
                Modified = true;
            }
        }

        /// <summary>
        /// Created on first use and wrapping the live list, so later AssignDataset changes show
        /// through without rebuilding it.
        /// </summary>
        internal ReadOnlyCollection<int> ChannelIndices => _readOnlyChannelIndices ?? (_readOnlyChannelIndices = new ReadOnlyCollection<int>(channelIndices));

        /// <summary>
        /// True only when the slot holds this exact dataset and this channel; an index past the
        /// slots gives false.
        /// </summary>
        public bool HasDataset(Dataset dataset, int channelIndex, int dataIndex)
        {
            if (dataIndex >= _Datasets.Count)
                return false;

            if (_Datasets[dataIndex] == dataset)
                return channelIndices[dataIndex] == channelIndex;

            return false;
        }

        public void AssignDataset(Dataset dataset, int channelIndex, int dataIndex)
        {
            if (dataIndex >= _Datasets.Count)
                return;

            // The previous pair is read so an identical reassignment can return early without
            // touching subscriptions or recalculating.
            var prevDataset = _Datasets[dataIndex];
            var prevChannel = channelIndices[dataIndex];
            
            if (prevDataset == dataset && prevChannel == channelIndex)
                return;

            // Unsubscribing from the old dataset keeps only the current one in each slot raising
            // set_DataPointAdded.
            if (prevDataset != null)
                prevDataset.DataPointsAdded -= set_DataPointAdded;

            if (dataset != null)
                dataset.DataPointsAdded += set_DataPointAdded;

            _Datasets[dataIndex]        = dataset;
            channelIndices[dataIndex] = channelIndex;

            // A pressure-slot change only matters when pressure is channel-sourced; temperature
            // slots always recalculate.
            if (dataIndex != PressureIndex || PressureSource == PressureSource.Channel)
                Recalculate();
        }

        /// <summary>
        /// Unsubscribes the slot's dataset and resets its channel to -1.
        /// </summary>
        public void ClearDataset(int dataIndex) => AssignDataset(null, DefaultChannelIndex, dataIndex);
        
        protected override Unit GetUnit(int index)
        {
            switch (index)
            {
                case DryBulbIndex:
                case WetBulbIndex:
                    return TemperatureC.Instance;
                case PressureIndex:
                    // A channel-sourced pressure uses that channel's display unit, falling back to
                    // pascals while the slot is empty.
                    return PressureSource switch
                    {
                        PressureSource.Channel => Datasets[PressureIndex]?.Device.Channels[channelIndices[PressureIndex]].DisplayUnit ?? PascalsA.Instance,
                        _ => PascalsA.Instance
                    };
                default:
                    return Unit;
            }
        }

        protected override int GetSetLength()
        {
            // Returning 0 yields no output until both temperature inputs exist, and the pressure
            // input too when PressureSource is Channel.
            if (Datasets[DryBulbIndex] is null || Datasets[WetBulbIndex] is null)
                return 0;

            if (PressureSource == PressureSource.Channel && Datasets[PressureIndex] is null)
                return 0;

            return base.GetSetLength();
        }

        protected override bool CanAddChannel(Dataset d, int channel) => true;

        /// <summary>
        /// Subclass hook that receives the humidity ratio together with the clamped temperatures
        /// and the pressure in pascals.
        /// </summary>
        protected abstract  double ConvertFromHumidityRatio(double humidityRatio, double dryBulbTemperatureCelsius, double wetBulbTemperatureCelsius, double pressurePascals);

        protected override double DoCalculation(IList<double> values)
        {
            var drybulbTemp = values[DryBulbIndex];
            var wetbulbTemp = values[WetBulbIndex];
            var pressure    = values[PressureIndex];

            // Either temperature missing makes the sample NaN rather than a guessed value.
            if (double.IsNaN(drybulbTemp) || double.IsNaN(wetbulbTemp))
                return double.NaN;

            // Dry bulb is kept within -100 to 200 °C and wet bulb is capped at dry bulb; for
            // example, dry 250 and wet 210 become 200 and 200.
            drybulbTemp = Math.Min(drybulbTemp, MaxDryBulbTemperatureCelsius);
            drybulbTemp = Math.Max(drybulbTemp, MinDryBulbTemperatureCelsius);
            wetbulbTemp = Math.Min(wetbulbTemp, drybulbTemp);

            if (double.IsNaN(pressure))
            {
                // With no pressure sample, the fixed value is used; the default 1 atm gives 101325
                // Pa.
                pressure = PressureUnit.Convert(PressureValue, PascalsA.Instance);
            }
            else
            {
                if (PressureSource == PressureSource.Channel)
                {
                    var pressureUnit = GetUnit(PressureIndex);
                    // Channel readings, gauge or absolute, are converted to absolute pascals, which
                    // the library receives.
                    pressure = pressureUnit.Convert(pressure, PascalsA.Instance);
                }
            }

            // Humidity ratio from dry bulb, wet bulb and absolute pressure, in SI units as _calc
            // was created.
            var humidityRatio = _calc.GetHumRatioFromTWetBulb(drybulbTemp, wetbulbTemp, pressure);
            return ConvertFromHumidityRatio(humidityRatio, drybulbTemp, wetbulbTemp, pressure);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(TemperatureSourceSerializationName, TemperatureSource);
            info.AddValue(PressureSourceSerializationName,    PressureSource);
            info.AddValue(PressureValueSerializationName,     PressureValue);
            // The unit is stored through its Base, which the deserialization constructor turns
            // back into a Unit with GetUnitFromBase.
            if (PressureUnit != null)
                info.AddValue(PressureUnitSerializationName,  PressureUnit.Base);
        }
    }
}
