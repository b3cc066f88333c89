/*
 * Round-trips datasets, view-state collections, reports and report-collection files through
 * SerializerHelper and checks what comes back. MemoryDestination takes the place of the database's
 * object store. The serializer hands nested view states to StoreObject, which keeps their bytes in
 * a list, and deserializing reads them back through FetchDSVS by the id StoreObject returned.
 * Three tests work on a fresh download from the shared connected logger; the last one uses a
 * temporary file that it deletes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORRIRIA.Database;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Reports;
using LORRIRIA.Reports.DSViewStates;
using MTCommon.Extensions;
using Xunit;

namespace LORRIRIA.Tests
{
    public class DatabaseTests
    {
        /// <summary>Keeps the view states a serializer hands it in binary, as the database would.</summary>
        private sealed class MemoryDestination : ISerializerDestination
        {
            public readonly List<byte[]> Stored = new List<byte[]>();

            public long StoreObject(ViewStateBase viewState)
            {
                // Serializes with itself as the destination, so view states nested inside are
                // stored here too. The id is the count after adding, so ids start at 1.
                Stored.Add(SerializerHelper.SerializeToDB(viewState, this));
                return Stored.Count;
            }

            public ViewStateBase FetchDSVS(long id)
            {
                // Subtracts one to turn the 1-based id back into a list index.
                return (ViewStateBase)SerializerHelper.DeserializeFromDB(Stored[(int)id - 1], this);
            }
        }

        [Fact]
        public void DownloadedDataset_ComesBackFromItsDatabaseDataOnAVirtualDevice()
        {
            VelleNix.Dataset download = ConnectedLogger.Instance.Download();

            var back = (VelleNix.Dataset)SerializerHelper.DeserializeFromDB(SerializerHelper.SerializeToDB(download));

            // The dataset comes back on a new Device instance that keeps the serial, the
            // configuration and the channel 0 values.
            Assert.NotSame(download.Device, back.Device);
            Assert.Equal(download.Device.SerialNumber, back.Device.SerialNumber);
            Assert.Equal(download.Device.Configuration, back.Device.Configuration);
            Assert.Equal(download.Readings.Select(r => r.ChannelValues[0].Value), back.Readings.Select(r => r.ChannelValues[0].Value));
        }

        [Fact]
        public void ChildrenCollection_KeepsItsViewStatesApartAndItsTimeRange()
        {
            VelleNix.Dataset download = ConnectedLogger.Instance.Download();
            var children = new DataViewChildrenCollection();
            children.AddMany(new ViewStateBase[] { new Reports.DatasetViewState(download, 0), new Reports.DatasetViewState(download, 1) });
            children.StartTime = download.StartTime;
            children.EndTime = download.EndTime;
            var destination = new MemoryDestination();

            var back = (DataViewChildrenCollection)SerializerHelper.DeserializeFromDB(SerializerHelper.SerializeToDB(children, destination), destination);

            // Each of the two view states went through the destination as its own entry, and they
            // come back in channel order.
            Assert.Equal(2, destination.Stored.Count);
            Assert.Equal(new[] { 0, 1 }, back.Cast<Reports.DatasetViewState>().Select(v => v.ChannelIndex));
            Assert.Equal(download.Time, back[1].Time);
            Assert.Equal(children.EndTime, back.EndTime);
            // The time-range form keeps only the range: no children come back, but EndTime does.
            DataViewChildrenCollection range = SerializerHelper.DeserializeTimeRangeFromDB(SerializerHelper.SerializeTimeRangeToDB(children));
            Assert.Empty(range);
            Assert.Equal(children.EndTime, range.EndTime);
        }

        [Fact]
        public void ReportFile_ComesBackWithItsChannelsAndMathChannelAndIsWrittenAgainWithItsRangeMoved()
        {
            VelleNix.Dataset download = ConnectedLogger.Instance.Download();
            var report = new Reports.Grid.MTGrid();
            report.AddDataset(download);
            var lethality = new F0SterilizationSingleMathChannel();
            lethality.AddDataset(download, 0);
            report.Children.Add(lethality);
            // The channel values are copied before the round trip so they can be compared with the
            // report read back.
            double[] temperatures = report.Children[0].Values.Select(v => v.Value).ToArray();

            var back = (MTReport)SerializerHelper.SerializeToFile(report).DeserializeFromFile();

            Assert.Equal(report.Children.Count, back.Children.Count);
            Assert.Equal(temperatures, back.Children[0].Values.Select(v => v.Value));
            var backLethality = back.Children.OfType<F0SterilizationSingleMathChannel>().Single();
            Assert.Equal(lethality.Values.Select(v => v.Value), backLethality.Values.Select(v => v.Value));
            // Moving the range's start date must move the children's StartTime, and a second file
            // round trip keeps the moved date.
            DateTime moved = back.Children.StartTime.AddMinutes(-10);
            back.Children.DateRangeVM.StartDate = moved;
            Assert.Equal(moved, back.Children.StartTime);
            var again = (MTReport)SerializerHelper.SerializeToFile(back).DeserializeFromFile();
            Assert.Equal(moved, again.Children.DateRangeVM.StartDate);
            Assert.NotNull(again.Children.DateRangeVM.ZoomSliceToExtents);
        }

        [Fact]
        public void ReportCollectionFile_KeepsItsRetitledHeader()
        {
            string path = System.IO.Path.GetTempFileName();
            try
            {
                // Create is expected to give the new file one preview, the header, which is then
                // retitled and saved.
                MTReportCollection collection = MTReportCollection.Create(path, "Freezers");
                var header = (LORRIRIA.DirectoryClasses.PhantomReport)collection.GetReport(collection.Previews[0]);
                header.Title = "Freezers North";
                header.Save();

                // Loading the file afresh shows the new title both in the preview list and in the
                // report the preview opens.
                MTReportCollection again = MTReportCollection.Load(path);

                Assert.Equal("Freezers North", again.Previews.Single().Title);
                Assert.Equal("Freezers North", again.GetReport(again.Previews[0]).Title);
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }
    }
}
