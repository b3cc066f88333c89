/*
 * Tests usage statistics. Appended events are counted per logger model and per channel and survive
 * XML serialisation, and posting and saving depend on the CollectUsageStatistics setting.
 * NewStatistics is internal so other test classes can use it; it builds an instance without its
 * constructor and supplies the collections the Append methods use.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Xml.Linq;
using System.Xml.Serialization;
using LORRIRIA.ErrorReporting;
using LORRIRIA.Properties;
using LORRIRIA.Reports.Statistics.StatTypes;
using VelleNix;
using Xunit;
using Stats = LORRIRIA.UsageStatistics.UsageStatistics;

namespace LORRIRIA.Tests
{
    public class UsageStatisticsTests
    {
        /// <summary>
        /// The constructor reads the screens through WPF, which Mono lacks, so the counters are
        /// reached on an instance made without it.
        /// </summary>
        internal static Stats NewStatistics()
        {
            // GetUninitializedObject runs neither the constructor nor the field initialisers, so
            // each collection used here has to be assigned by hand.
            var stats = (Stats)FormatterServices.GetUninitializedObject(typeof(Stats));
            stats.SerialHashes = new List<string>();
            stats.LoggerInfos = new List<LoggerInfoUsageStatistic>();
            stats.StatisticUsages = new ItemVoter();
            return stats;
        }

        [Fact]
        public void Appended_CountPerModelAndChannel_AndGoIntoTheXml()
        {
            Stats stats = NewStatistics();
            Dataset download = ReportTests.Readings(20, 22, 18);
            Device device = download.Device;

            // Two connections from one device count twice but add only one serial hash.
            stats.AppendConnectionStatistics(device);
            stats.AppendConnectionStatistics(device);
            stats.AppendStartStatistics(device, Stats.StartType.QuickStart);
            stats.AppendStopStatistics(device);
            stats.AppendResetStatistics(device);
            stats.AppendDownloadStatistics(download);
            stats.AppendRealTimeReadingStatistics(device, download.Readings);

            Assert.Equal(1, stats.TotalStartedDevices);
            Assert.Single(stats.SerialHashes);
            LoggerInfoUsageStatistic info = Assert.Single(stats.LoggerInfos);
            Assert.Equal((int)Device.DeviceModel.DorreDexDataLogger, info.Model);
            // A QuickStart is expected in the second slot of StartCounts.
            Assert.Equal(new[] { 0, 1, 0, 0 }, info.StartCounts);
            Assert.Equal(2, info.ConnectionCount);
            Assert.Equal(1, info.StopCount);
            Assert.Equal(1, info.ResetCount);
            Assert.Equal(1, info.DownloadCount);
            // The download holds three readings.
            Assert.Equal(3, info.ReadingCount.Sum);
            Assert.Equal(3, info.TotalRealtimePoints);
            Assert.Equal(2, info.ChannelStats.Count);
            // The temperature channel sees 20, 22 and 18 from both the download and the real-time
            // readings: 6 values, min 18, max 22, and a sum of 2 × 60 = 120.
            Assert.Equal(6, info.ChannelStats[0].Count);
            Assert.Equal(18, info.ChannelStats[0].Min);
            Assert.Equal(22, info.ChannelStats[0].Max);

            // TotalStartedDevices is written as an attribute, and each logger info as a child
            // element of LoggerInfos.
            XElement saved = XDocument.Parse(XMLSerializationHelpers.Serialize(stats)).Root;
            Assert.Equal("1", saved.Attribute("TotalStartedDevices").Value);
            var loaded = (LoggerInfoUsageStatistic)new XmlSerializer(typeof(LoggerInfoUsageStatistic))
                .Deserialize(saved.Element("LoggerInfos").Element("LoggerInfoUsageStatistic").CreateReader());
            Assert.Equal(info.StartCounts, loaded.StartCounts);
            Assert.Equal(2, loaded.ConnectionCount);
            Assert.Equal(3, loaded.TotalRealtimePoints);
            Assert.Equal(120, loaded.ChannelStats[0].Sum);
            // The humidity channel only ever held 50.
            Assert.Equal(50, loaded.ChannelStats[1].Max);
        }

        [Fact]
        public void Posted_OnlyWhenCollectionIsAllowed_ToTheAddressOfTheSettings()
        {
            // Binding port 0 and then releasing it finds a free port for HttpListener to take.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var posts = new BlockingCollection<string>();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                // Only one request is handled; its root element name is handed to the test through
                // posts.
                listener.BeginGetContext(r =>
                {
                    HttpListenerContext context = listener.EndGetContext(r);
                    posts.Add(XDocument.Load(context.Request.InputStream).Root.Name.LocalName);
                    context.Response.Close();
                }, null);
                Settings.Default.UsageStatisticsUrl = "http://127.0.0.1:" + port + "/usage";
                Stats stats = NewStatistics();
                try
                {
                    Settings.Default.CollectUsageStatistics = false;
                    // With collection off nothing is saved, so Load is expected to find nothing.
                    stats.Post();
                    stats.Save();
                    Assert.Null(Stats.Load());

                    // With collection on, Post refreshes the system details through WPF first;
                    // what it then sends is this.
                    Settings.Default.CollectUsageStatistics = true;
                    HTTPErrorReporter.SubmitUsageStatistics(XMLSerializationHelpers.Serialize(stats));
                    // Waits up to 10 seconds for the background handler.
                    Assert.True(posts.TryTake(out string posted, TimeSpan.FromSeconds(10)));
                    Assert.Equal("UsageStatistics", posted);
                }
                finally
                {
                    // The setting is restored to true however the test ends.
                    Settings.Default.CollectUsageStatistics = true;
                }
            }

            // No server there: the statistics stay unsent.
            HTTPErrorReporter.SubmitUsageStatistics("<UsageStatistics />");
        }
    }
}
