/*
 * Tests the statistics report and the math channels, mostly over temperatures of 20, 22, 21 and 25
 * °C taken a minute apart. Report builds an MTStatisticsView from one dataset and the given
 * statistics, and Result reads a statistic's value from the first row by its unique name. Results
 * are formatted strings, counts, times or time spans, with "--" or "N/A" where no value can be
 * given.
 */
using System;
using System.Linq;
using LORRIRIA.Reports.DSViewStates;
using LORRIRIA.Reports.Statistics;
using LORRIRIA.Reports.Statistics.StatTypes;
using VelleNix;
using VelleNix.Units;
using Xunit;

namespace LORRIRIA.Tests
{
    public class StatisticsTests
    {
        /// <summary>A statistics report of the temperatures with the statistics.</summary>
        private static MTStatisticsView Report(Dataset dataset, params Statistic[] statistics)
        {
            var report = new MTStatisticsView();
            report.AddDataset(dataset);
            foreach (Statistic statistic in statistics)
                report.Statistics.Add(statistic);
            return report;
        }

        private static object Result(MTStatisticsView report, Statistic statistic)
        {
            // Row 0 holds the temperature channel.
            return report.Rows[0].Stats[statistic.UniqueName].Result;
        }

        [Fact]
        public void ValueStatistics_OverTheWholeChannel()
        {
            var stats = new Statistic[] { new AvgStatistic(), new CountStatistic(), new DeltaStatistic(), new StdDevStatistic(), new CumulativeGainStatistic(), new CumulativeLossStatistic(), new StartTimeStatistic(), new SumStatistic() };
            var report = Report(ReportTests.Readings(20, 22, 21, 25), stats);

            // One row for temperature and one for humidity.
            Assert.Equal(2, report.Rows.Count);
            // Average (20+22+21+25)/4 = 22; count 4; delta 25 − 20 = 5. Deviations −2, 0, −1, 3
            // give √(14/4) = 1.8708. Gains 2 + 4 = 6 and the one loss is −1. The start time is
            // Start, and the sum is expected as "--".
            Assert.Equal(new object[] { "22.00 °C", 4, "5.00 °C", "1.8708 °C", "6.00 °C", "-1.00 °C", ReportTests.Start, "--" }, stats.Select(s => Result(report, s)));
        }

        [Fact]
        public void ClippedRange_LimitsTheReadingsAndAnEmptyRangeGivesNoValue()
        {
            var count = new CountStatistic();
            var average = new AvgStatistic();
            var report = Report(ReportTests.Readings(20, 22, 21, 25), count, average);
            var range = report.Children.DateRangeVM;

            range.Visible = true;
            // A range from 30 s to 2 min keeps only the readings at 1 and 2 minutes, 22 and 21,
            // giving a count of 2 and an average of 21.5.
            range.StartDate = ReportTests.Start.AddSeconds(30);
            range.EndDate = ReportTests.Start.AddMinutes(2);
            Assert.Equal(2, Result(report, count));
            Assert.Equal("21.50 °C", Result(report, average));

            // With no readings, the threshold time is expected as "--" and the average as "N/A".
            var empty = Report(ReportTests.Readings(), new AscendingTimeToThresholdStatistic { Unit = TemperatureC.Instance }, average);
            Assert.Equal("--", Result(empty, empty.Statistics[0]));
            Assert.Equal("N/A", Result(empty, average));
        }

        [Fact]
        public void ChangeOverTime_ByEndPointsOrLeastSquaresPerTimeUnit()
        {
            var endPoints = new ChangeOverTimeStatistic { LineFitMethod = LineFitMethod.Absolute, TimeDuration = Duration.Minute };
            var leastSquares = new ChangeOverTimeStatistic { LineFitMethod = LineFitMethod.LeastSquares, TimeDuration = Duration.Minute };
            var report = Report(ReportTests.Readings(20, 22, 21, 25), endPoints, leastSquares);

            // End points: (25 − 20) / 3 min ≈ 1.6667 per minute. Least squares over x = 0..3 gives
            // Σdx·dy = 7 and Σdx² = 5, a slope of 1.4.
            Assert.Equal("1.6667 °C", Result(report, endPoints));
            Assert.Equal("1.4 °C", Result(report, leastSquares));
            Assert.Equal("Change per Minute", endPoints.Name);
        }

        [Fact]
        public void ThresholdTimes_AboveBelowWithinAndToThreshold()
        {
            var above = new TimeAboveThreshold { Threshold = 21, Unit = TemperatureC.Instance };
            var below = new TimeBelowThreshold { Threshold = 69.8, Unit = TemperatureF.Instance };
            var within = new TimeWithinRangeStatistic { Threshold = 21, UpperThreshold = 22, Unit = TemperatureC.Instance };
            var ascending = new AscendingTimeToThresholdStatistic { Threshold = 24, Unit = TemperatureC.Instance };
            var descending = new DescendingTimeToThresholdStatistic { Threshold = 19, Unit = TemperatureC.Instance };
            var noUnit = new TimeAboveThreshold { Threshold = 21 };
            var report = Report(ReportTests.Readings(20, 22, 21, 25), above, below, within, ascending, descending, noUnit);

            // The expected times match one minute for each qualifying reading. At or above 21 °C:
            // 22, 21 and 25 give 3 minutes. Below 69.8 °F (21 °C): only 20 gives 1 minute. Within
            // 21..22: 22 and 21 give 2 minutes.
            Assert.Equal(TimeSpan.FromMinutes(3), Result(report, above));
            Assert.Equal(TimeSpan.FromMinutes(1), Result(report, below));
            Assert.Equal(TimeSpan.FromMinutes(2), Result(report, within));
            // 24 °C is first reached by 25 at minute 3. A descent to 19 never happens, and a
            // statistic with no unit has no value, so both are "--".
            Assert.Equal(TimeSpan.FromMinutes(3), Result(report, ascending));
            Assert.Equal("--", Result(report, descending));
            Assert.Equal("--", Result(report, noUnit));
            Assert.Equal("Irreversible ABOVE 24 °C", ascending.FormattedName);
        }

        [Fact]
        public void TimeToPercent_CountsFromTheRangesFirstReading()
        {
            var toHalf = new TimeToPercentStatistic { Threshold = 50 };
            var report = Report(ReportTests.Readings(20, 22, 21, 25), toHalf);
            // Halfway from 20 to 25 is 22.5, which is first reached by 25 at minute 3.
            Assert.Equal(TimeSpan.FromMinutes(3), Result(report, toHalf));

            report.Children.DateRangeVM.Visible = true;
            report.Children.DateRangeVM.StartDate = ReportTests.Start.AddSeconds(30);

            // With the range starting after the first reading, halfway from 22 to 25 is 23.5; it
            // is reached at minute 3, and counting from minute 1 gives 2 minutes.
            Assert.Equal(TimeSpan.FromMinutes(2), Result(report, toHalf));

            Assert.Equal(TimeSpan.Zero, Result(Report(ReportTests.Readings(25, 20, 24), toHalf), toHalf));
        }

        [Fact]
        public void Sterilization_F0AndA0OverATemperatureChannel()
        {
            var f0 = new F0SterilizationSingleMathChannel();
            // Eleven readings a minute apart span 10 minutes. At the 121.1 °C reference, lethality
            // builds at one unit per minute, so F0 ends near 10.
            f0.AddDataset(ReportTests.Readings(Enumerable.Repeat(121.11, 11).ToArray()), 0);
            Assert.Equal(10, f0.Values.Last().Value, 2);
            Assert.Same(Lethality.Instance, f0.Unit);

            var a0Channel = new A0SterilizationSingleMathChannel();
            var warm = ReportTests.Readings(Enumerable.Repeat(80.0, 11).ToArray());
            a0Channel.AddDataset(warm, 0);
            // At 80 °C, A0 builds at one second per second, so 10 minutes give 600.
            Assert.Equal(600, a0Channel.Values.Last().Value, 6);

            var a0 = new A0Statistic();
            Assert.Equal("600 s", Result(Report(warm, a0), a0));
            // The clone is expected to keep the same Tmin.
            Assert.Equal(a0.Tmin, ((A0Statistic)a0.Clone()).Tmin);
        }

        [Fact]
        public void RelativeHumidity_FromDryAndWetBulb()
        {
            var rh = new RHMathChannel();
            // Dry and wet bulb come from separate datasets, each from channel 0.
            rh.AssignDataset(ReportTests.Readings(25, 30), 0, HumidityRatioMathChannel.DryBulbIndex);
            rh.AssignDataset(ReportTests.Readings(20, 30), 0, HumidityRatioMathChannel.WetBulbIndex);

            // 25 °C dry bulb, 20 °C wet bulb at one atmosphere: 63.47 %RH by the ASHRAE
            // psychrometric equations.
            Assert.InRange(rh.Values[0].Value, 63.37, 63.57);
            // Equal dry- and wet-bulb readings of 30 mean saturated air, 100 %RH.
            Assert.Equal(100, rh.Values[1].Value, 6);
            Assert.Same(HumidityRH.Instance, rh.Unit);
        }
    }
}
