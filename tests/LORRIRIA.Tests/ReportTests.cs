/*
 * Tests the grid report and its parts: the time range set from the data, unit conversion of
 * selected series, cooling flags, time markers and copying of reading statuses. Readings builds
 * the data that the other test classes share: one virtual device with one reading per value, a
 * minute apart from Start, each reading holding the given temperature and a humidity of 50. Every
 * dataset therefore adds two series to a report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORRIRIA.Reports;
using LORRIRIA.Reports.DSViewStates;
using LORRIRIA.Reports.Grid;
using VelleNix;
using VelleNix.Units;
using Xunit;

namespace LORRIRIA.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// Shared first reading time; other test classes compute their expected times from it.
        /// </summary>
        internal static readonly DateTime Start = new DateTime(2026, 5, 4, 10, 0, 0, DateTimeKind.Local);

        /// <summary>A DorreDex logger's readings a minute apart: temperature, then humidity.</summary>
        internal static Dataset Readings(params double[] temperatures)
        {
            Device device = Device.CreateVirtualDevice(Device.DeviceModel.DorreDexDataLogger);
            // Reading i is taken at Start + i minutes, and its second channel is always 50 with
            // Normal status.
            var readings = temperatures.Select((t, i) => new Device.ReadingValue(Start.AddMinutes(i), new List<ReadingData> { new ReadingData(t, ReadingStatus.Normal), new ReadingData(50, ReadingStatus.Normal) })).ToList();
            return new Dataset(device, new Device.ReadingRateInfo(60), readings, false);
        }

        [Fact]
        public void AddedDataset_SetsTheRangeToItsReadingsAndTheRangeClampsAndRounds()
        {
            var report = new MTGrid();

            report.AddDataset(Readings(20, 21, 22));

            // One dataset with two channels yields two child series.
            Assert.Equal(2, report.Children.Count);
            Assert.Equal(Start, report.Children.StartTime);
            Assert.Equal(Start.AddMinutes(2), report.Children.EndTime);

            // 5 minutes lies past the last reading at 2 minutes, so the start is expected to clamp
            // to that end.
            report.Children.StartTime = Start.AddMinutes(5);
            Assert.Equal(Start.AddMinutes(2), report.Children.StartTime);

            // 30.4 s is expected to round to 30 s, and the date-range view follows the change.
            report.Children.StartTime = Start.AddSeconds(30.4);
            Assert.Equal(Start.AddSeconds(30), report.Children.StartTime);
            Assert.Equal(Start.AddSeconds(30), report.Children.DateRangeVM.StartDate);
        }

        [Fact]
        public void ReportUnit_ConvertsTheSelectedSeries()
        {
            var report = new MTGrid();
            report.AddDataset(Readings(0, 100));
            ViewStateBase temperature = report.Children[0];
            // Only selected series take the report unit, so the humidity series keeps its own.
            temperature.IsSelected = true;

            Assert.Contains(TemperatureF.Instance, report.Children.UnitView.PotentialUnits);
            report.Children.UnitView.Unit = TemperatureF.Instance;

            Assert.Same(TemperatureF.Instance, temperature.Unit);
            // 0 °C and 100 °C become 32 °F and 212 °F, and rounding to 9 places removes
            // floating-point error.
            Assert.Equal(new[] { 32.0, 212.0 }, temperature.Values.Select(v => Math.Round(v.Value, 9)));
            Assert.Same(HumidityRH.Instance, report.Children[1].Unit);

            // Series cleared and added again are followed as before.
            var series = report.Children.ToList();
            // The same series objects are added back, so the unit view has to reach series added
            // after a Clear.
            report.Children.Clear();
            series.ForEach(report.Children.Add);
            report.Children.UnitView.Unit = TemperatureC.Instance;
            Assert.Same(TemperatureC.Instance, temperature.Unit);
        }

        [Fact]
        public void CoolingFlags_MarkWhereTheTemperatureFallsToEachFlag()
        {
            var report = new MTGrid();
            report.AddDataset(Readings(30, 20, 10, 4, 2));
            var flags = new CoolingFlagCollection(TemperatureC.Instance);
            flags.Flags.Add(new CoolingFlag("Chilled", 25));
            flags.Flags.Add(new CoolingFlag("Cold", 5));

            report.CoolingFlags = flags;

            var temperature = (DatasetViewState)report.Children[0];
            // With readings 30, 20, 10, 4, 2 °C, the first reading at or below 25 is index 1 (20)
            // and the first at or below 5 is index 3 (4); the humidity series gets no flags.
            Assert.Equal(new[] { 1, 3 }, temperature.CoolingFlags.Values.Select(c => c.Index));
            Assert.Empty(((DatasetViewState)report.Children[1]).CoolingFlags);
        }

        [Fact]
        public void TimeMarkers_AreAddedAMinuteApartAndTheLastOneStays()
        {
            var report = new MTGrid();
            report.AddDataset(Readings(20, 21, 22));
            var collection = new TimeMarkerCollection();
            report.TimeMarkerCollections.Add(collection);

            var markers = new TimeMarkerCollectionVM(collection, report);
            // A single add on an empty collection over this three-minute dataset is expected to
            // leave markers at Start and one minute later.
            markers.AddLineCommand.Execute(null);

            Assert.Equal(new[] { Start, Start.AddMinutes(1) }, collection.Markers.Select(m => m.Time));
            markers.RemoveLineCommand.Execute(null);
            // Once one marker is left, removal is disabled so that marker stays.
            Assert.False(markers.RemoveLineCommand.CanExecute(null));
            Assert.Single(collection.Markers);
        }

        [Fact]
        public void StatusIterator_CopiesItsOwnItemsIntoALongerArray()
        {
            var statuses = new StatusIterator(Readings(1, 2, 3), 0);
            var array = new ReadingStatus[5];

            // Three statuses copied from offset 1 land in slots 1 to 3 of the five-slot array.
            statuses.CopyTo(array, 1);

            Assert.Equal(3, array.Skip(1).Take(3).Count(s => s == ReadingStatus.Normal));
        }
    }
}
