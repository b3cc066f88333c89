/*
 * Checks three export paths: an Excel workbook built through OpenXmlExporter's private steps, a
 * PocketPC XML file written from raw logger bytes and read back as a dataset, and the device
 * information entries. Each test instance has its own temporary path, which Dispose deletes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using LORRIRIA.Exporters;
using LORRIRIA.Reports.Grid;
using OfficeOpenXml;
using OfficeOpenXml.Drawing.Chart;
using VelleNix;
using Xunit;

namespace LORRIRIA.Tests
{
    public class ExportTests : IDisposable
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            File.Delete(_path);
        }

        /// <summary>
        /// The grid's rows carry a WPF visibility, which doesn't load under Mono, so the workbook
        /// is filled here through the exporter's steps as DataExporter calls them.
        /// </summary>
        [Fact]
        public void Workbook_ChartsTheVisibleChannelsOnASheetBeforeTheDataAndKeepsTheComments()
        {
            var grid = new MTGrid();
            grid.AddDataset(ReportTests.Readings(20, 21.5, 22));
            grid.Children[0].Visible = false;
            var exporter = new OpenXmlExporter();
            var package = new ExcelPackage();
            // The workbook is placed in the exporter's private pkg field, and step invokes the
            // private method of that name with the given arguments.
            typeof(OpenXmlExporter).GetField("pkg", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(exporter, package);
            Action<string, object[]> step = (name, args) => typeof(OpenXmlExporter).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(exporter, args);

            // Two sheets: index "1" is named Data and the other Devices.
            step("CreateWorkbook", new object[] { 2, (Func<string, string>)(index => index == "1" ? "Data" : "Devices") });
            step("SelectWorksheet", new object[] { 1 });
            step("PopulateCell", new object[] { 1, 1, grid.Title });
            // Row 7 holds the %RH heading of column 3; rows 8 to 10 hold three times in column 2
            // and humidity values 50 to 52 in column 3.
            step("PopulateCell", new object[] { 7, 3, "%RH" });
            for (int i = 0; i < 3; i++)
            {
                step("PopulateCell", new object[] { 8 + i, 2, ReportTests.Start.AddMinutes(i) });
                step("PopulateCell", new object[] { 8 + i, 3, 50.0 + i });
            }
            step("AnnotateCell", new object[] { 9, 3, "Door open" });
            step("CreateChart", new object[] { "Chart" });
            // With the first channel hidden, only the humidity channel is expected to give a chart
            // series.
            step("AssignSelectedCellsToStandardChartSource", new object[] { grid, 1, 3, 2 });
            package.SaveAs(new FileInfo(_path));

            using (var saved = new ExcelPackage(new FileInfo(_path)))
            {
                // The chart sheet is expected ahead of both data sheets, and the comment on row 9
                // survives the save.
                Assert.Equal(new[] { "Chart", "Data", "Devices" }, saved.Workbook.Worksheets.Select(s => s.Name));
                Assert.Equal("Door open", saved.Workbook.Worksheets["Data"].Cells[9, 3].Comment.Text);
                ExcelChart chart = ((ExcelChartsheet)saved.Workbook.Worksheets["Chart"]).Chart;
                ExcelChartSerie series = chart.Series.Cast<ExcelChartSerie>().Single();
                Assert.Equal(grid.Children[1].ChannelHeaderText + " - %RH", series.Header);
                // The series covers C8:C10, the three humidity values written above.
                Assert.Contains("Data'!$C$8:$C$10", chart.ChartXml.OuterXml);
            }
        }

        [Fact]
        public void PocketPCFile_RoundTripsThroughAVirtualDevice()
        {
            Device logger = Device.CreateVirtualDevice(Device.DeviceModel.DorreDexDataLogger);
            logger.SerialNumber = "1234";
            var start = new DateTime(2026, 5, 4, 8, 0, 0, DateTimeKind.Utc);
            var stream = new MemoryStream();
            using (var writer = new BinaryWriter(stream))
            {
                // 8 bytes of start ticks, then four 4-byte floats, 24 bytes in all, read back as
                // two readings of temperature and humidity.
                writer.Write(start.Ticks);
                foreach (float value in new[] { 20f, 40f, 21f, 45f })
                    writer.Write(value);
            }

            PocketPCXML.SerializeToXML(logger.ModelInfo, logger.Configuration, stream.ToArray(), _path);
            PocketPCXML file = PocketPCXML.Deserialize(_path);
            Dataset dataset = PocketPCXML.DeserializeToDataset(_path);

            // The model check is the low byte of the sum of the model info bytes.
            Assert.Equal(logger.ModelInfo.Sum(b => b) & 0xff, file.ModelCheck);
            // The packet's data is expected to hold 24 commas, as many as the bytes written.
            Assert.Equal(24, file.Packets.Single().PackData.Split(',').Length - 1);
            Assert.Equal("1234", dataset.Device.SerialNumber);
            // The second reading comes 60 s after the start, both times are in local time, and the
            // humidities 40 and 45 come from the second and fourth floats.
            Assert.Equal(new[] { start.ToLocalTime(), start.AddSeconds(60).ToLocalTime() }, dataset.Time);
            Assert.Equal(new[] { 40.0, 45.0 }, dataset.Readings.Select(r => r.ChannelValues[1].Value));
        }

        [Fact]
        public void DeviceInformation_SaysPasswordReadingsAndChannelHeadings()
        {
            Device logger = Device.CreateVirtualDevice(Device.DeviceModel.DorreDexDataLogger);

            // A virtual logger with no password set reads Not set, and its readings entry shows 0.
            Assert.Equal("Not set", new PasswordGridEntry().GenerateEntry(logger).Value);
            var readings = new TriggerGridEntry().GenerateEntry(logger);
            Assert.Equal(new[] { "Readings:", "0" }, new[] { readings.Name, readings.Value });
            Assert.Equal("Channel 2: Relative humidity(Humidity)", logger.Channels[1].ToHeadingFormat(2));
        }
    }
}
