/*
 * Collects usage counters and machine details for one installation of the program, keeps them
 * between runs through the database, and submits them as XML. An instance comes from Load(), or
 * from the constructor when Load() returns null; device, dataset and statistic events then feed it
 * through the Append methods, which group per-device counters by model number. Save() writes the
 * serialized instance back through MTDB. Post() stamps the end time, turns the collected serial
 * hashes into a count, refreshes the machine details and sends the XML. Load, Save and Post do
 * nothing unless the CollectUsageStatistics setting is on.
 */
using VelleNix;
using MTDB = LORRIRIA.Database.MTDB;
using LORRIRIA.ErrorReporting;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Reports.Statistics.StatTypes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using System.Xml.Serialization;
using Microsoft.VisualBasic.Devices;
using Microsoft.Win32;
using System.Security.Cryptography;
using VelleNix.Channels;
using VelleNix.Communications;

namespace LORRIRIA.UsageStatistics
{
    public class UsageStatistics
    {
        #region Private Members
        /// <summary>
        /// Starts at -1 in the constructor, and no method in this class assigns another value.
        /// </summary>
        private int runTimeSeconds;
        private double screenSizeX;
        private double screenSizeY;
        private double ramCount;

        /// <summary>
        /// Filled from Helpers.IsNetworkInternal on each UpdateSystemInfo call and serialized under
        /// the attribute name Internal.
        /// </summary>
        private bool internalnet;
        private string osPlatform;
        private string osVersion;
        private string osServicePack;
        private int osArchitecture;
        private string lorririaVersion;
        private string driverVersion;
        private string dddVersion;
        private int reportVersion;
        private int runs;
        private double totalBootTime;
        private DateTime startOfCollection;
        private DateTime endOfCollection;
        /// <summary>
        /// Grows through UpdateRunTime, so across Load and Save it holds whole seconds summed over
        /// all sessions added so far.
        /// </summary>
        private int totalRunTimeSeconds;

        private int processorCount;
        private ulong totalSysRAM;
        private double totalRAMCount;
        private string currentClrVersion;
        private string currentCulture;
        private string currentUICulture;
        private string installedUICulture;

        private string usbVersion;
        private string usbAPIVersion;
        private string hidVersion;
        private string hidAPIVersion;

        private int screenCount;
        private double primaryScreenSizeX;
        private double primaryScreenSizeY;
        private double totalScreenSizeX;
        private double totalScreenSizeY;
        /// <summary>
        /// One entry per monitor, in the order System.Windows.Forms.Screen.AllScreens returns them.
        /// </summary>
        private ScreenBounds[] screenSizes;

        /// <summary>
        /// Decimal strings of serial number hash codes, with no duplicates, used only to count
        /// distinct serials.
        /// </summary>
        private List<string> serialHashes;

        /// <summary>
        /// One entry per device model number; AddOrUpdateDeviceUsageInfo finds or adds entries
        /// here.
        /// </summary>
        private List<LoggerInfoUsageStatistic> loggerInfos;

        private int totalStarted;
        private int totalDatasets;
        private int datasetFolderCount;
        private int reportFolderCount;
        private int totalReports;
        private int UniqueSerialCount;
        private int deviceSearchCount;
        private int datasetSearchCount;
        private int reportSearchCount;

        /// <summary>
        /// Counts statistic uses keyed by the runtime type name of each statistic.
        /// </summary>
        private ItemVoter statisticUsages;
        private int newGraphs;
        private int newDataTables;
        private int newStatistics;
        private int linkedGraphs;
        private int linkedDataTables;
        private int linkedStatistics;

        private string osName;
        /// <summary>
        /// Base64 SHA-1 hashes of network adapter physical addresses, filled by UpdateSystemInfo.
        /// </summary>
        private string[] ids;
        private int dotnetRegVersion;
        private string osVersionReg;
        private string osCurVerReg;
        private string osInstallType;
        private string osReleaseId;
        private string osEdition;
        private string uiCulture;
        private string osDisplayVersion;
        private string osBuild;
        private string osBuildNumber;
        private string osUbr;
        #endregion

        #region Constructor
        /// <summary>
        /// Sets the event counters to zero and the four single-value sizes to the -1 sentinel,
        /// creates the empty collections, and ends with UpdateSystemInfo so a new instance already
        /// holds current machine details. XmlSerializer also runs this constructor when Load
        /// deserializes, so these values come first and the stored attributes then replace them,
        /// StartOfCollection included.
        /// </summary>
        public UsageStatistics()
        {
            LinkedStatisticsCreated = LinkedDataTablesCreated = LinkedGraphsCreated = NewGraphsCreated = NewDataTablesCreated = NewStatisticsCreated = ReportSearchCount = DatasetSearchCount = DeviceSearchCount = 0;
            StartOfCollection = DateTime.Now;
            ScreenSizeX = -1;
            ScreenSizeY = -1;
            RunTimeSeconds = -1;
            RAMCount = -1;
            SerialHashes = new List<string>();
            LoggerInfos = new List<LoggerInfoUsageStatistic>();
            StatisticUsages = new ItemVoter();
            UpdateSystemInfo();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Holds the -1 set by the constructor unless a loaded XML value replaces it.
        /// </summary>
        [XmlAttribute("RunTimeSeconds")]
        public int RunTimeSeconds { get { return runTimeSeconds; } set { runTimeSeconds = value; } }
        [XmlAttribute("ScreenSizeX")]
        public double ScreenSizeX { get { return screenSizeX; } set { screenSizeX = value; } }
        [XmlAttribute("ScreenSizeY")]
        public double ScreenSizeY { get { return screenSizeY; } set { screenSizeY = value; } }
        [XmlAttribute("RAMCount")]
        public double RAMCount { get { return ramCount; } set { ramCount = value; } }

        [XmlAttribute("Internal")]
        public bool Internal { get { return internalnet; } set { internalnet = value; } }
        [XmlAttribute("OSPlatform")]
        public string OSPlatform { get { return osPlatform; } set { osPlatform = value; } }
        /// <summary>
        /// Version part only of Environment.OSVersion, such as 10.0.19045.0, without the platform
        /// or service pack text.
        /// </summary>
        [XmlAttribute("OSVersion")]
        public string OSVersionString { get { return osVersion; } set { osVersion = value; } }
        [XmlAttribute("OSServicePack")]
        public string OSServicePack { get { return osServicePack; } set { osServicePack = value; } }
        /// <summary>
        /// Holds 64 or 32, chosen by Environment.Is64BitOperatingSystem.
        /// </summary>
        [XmlAttribute("OSArchitecture")]
        public int OSArchitecture { get { return osArchitecture; } set { osArchitecture = value; } }
        [XmlAttribute("LORRIRIAVersion")]
        public string LORRIRIAVersionString { get { return lorririaVersion; } set { lorririaVersion = value; } }
        [XmlAttribute("DLLVersion")]
        public string DLLVersionString { get { return driverVersion; } set { driverVersion = value; } }
        [XmlAttribute("DDDVersion")]
        public string DDDVersionString { get { return dddVersion; } set { dddVersion = value; } }
        /// <summary>
        /// UpdateSystemInfo sets 7, but a loaded instance shows the stored number until the next
        /// UpdateSystemInfo call, because deserialization runs after the constructor.
        /// </summary>
        [XmlAttribute("ReportVersion")]
        public int ReportVersion { get { return reportVersion; } set { reportVersion = value; } }
        [XmlAttribute("Runs")]
        public int Runs { get { return runs; } set { runs = value; } }
        [XmlAttribute("TotalBootTime")]
        public double TotalBootTime { get { return totalBootTime; } set { totalBootTime = value; } }
        [XmlAttribute("StartOfCollection")]
        public DateTime StartOfCollection { get { return startOfCollection; } set { startOfCollection = value; } }
        [XmlAttribute("EndOfCollection")]
        public DateTime EndOfCollection { get { return endOfCollection; } set { endOfCollection = value; } }
        /// <summary>
        /// The attribute holds the sum built by UpdateRunTime, not the length of the current
        /// session.
        /// </summary>
        [XmlAttribute("TotalRunTimeSeconds")]
        public int TotalRunTimeSeconds { get { return totalRunTimeSeconds; } set { totalRunTimeSeconds = value; } }
        [XmlAttribute("ProcessorCount")]
        public int ProcessorCount { get { return processorCount; } set { processorCount = value; } }
        /// <summary>
        /// Bytes of physical memory as reported by ComputerInfo.TotalPhysicalMemory.
        /// </summary>
        [XmlAttribute("TotalSystemRAM")]
        public ulong TotalSystemRAM { get { return totalSysRAM; } set { totalSysRAM = value; } }
        [XmlAttribute("TotalRAMCount")]
        public double TotalRAMCount { get { return totalRAMCount; } set { totalRAMCount = value; } }
        [XmlAttribute("CLRVersionString")]
        public string CLRVersionString { get { return currentClrVersion; } set { currentClrVersion = value; } }
        [XmlAttribute("CurrentCulture")]
        public string CurrentCulture { get { return currentCulture; } set { currentCulture = value; } }
        [XmlAttribute("CurrentUICulture")]
        public string CurrentUICulture { get { return currentUICulture; } set { currentUICulture = value; } }
        [XmlAttribute("InstalledUICulture")]
        public string InstalledUICulture { get { return installedUICulture; } set { installedUICulture = value; } }

        [XmlAttribute("USBVersion")]
        public string USBVersion { get { return usbVersion; } set { usbVersion = value; } }
        [XmlAttribute("USBAPIVersion")]
        public string USBAPIVersion { get { return usbAPIVersion; } set { usbAPIVersion = value; } }
        [XmlAttribute("USBHIDVersion")]
        public string USBHIDVersion { get { return hidVersion; } set { hidVersion = value; } }
        [XmlAttribute("USBHIDAPIVersion")]
        public string USBHIDAPIVersion { get { return hidAPIVersion; } set { hidAPIVersion = value; } }

        [XmlAttribute("ScreenCount")]
        public int ScreenCount { get { return screenCount; } set { screenCount = value; } }
        [XmlAttribute("PrimaryScreenSizeX")]
        public double PrimaryScreenSizeX { get { return primaryScreenSizeX; } set { primaryScreenSizeX = value; } }
        [XmlAttribute("PrimaryScreenSizeY")]
        public double PrimaryScreenSizeY { get { return primaryScreenSizeY; } set { primaryScreenSizeY = value; } }
        /// <summary>
        /// Taken from the WPF virtual screen size, which spans every monitor rather than only the
        /// primary one.
        /// </summary>
        [XmlAttribute("TotalScreenSizeX")]
        public double TotalScreenSizeX { get { return totalScreenSizeX; } set { totalScreenSizeX = value; } }
        [XmlAttribute("TotalScreenSizeY")]
        public double TotalScreenSizeY { get { return totalScreenSizeY; } set { totalScreenSizeY = value; } }
        /// <summary>
        /// Without an XmlAttribute this array is written as a child element, not as an attribute.
        /// </summary>
        public ScreenBounds[] ScreenSizes { get { return screenSizes; } set { screenSizes = value; } }

        /// <summary>
        /// Ignored by XmlSerializer, so stored XML carries no serial hashes and a loaded instance
        /// starts this list empty.
        /// </summary>
        [XmlIgnore]
        public List<string> SerialHashes { get { return serialHashes; } set { serialHashes = value; } }

        /// <summary>
        /// Serialized as child elements, one per device model seen.
        /// </summary>
        public List<LoggerInfoUsageStatistic> LoggerInfos { get { return loggerInfos; } set { loggerInfos = value; } }

        public ItemVoter StatisticUsages { get { return statisticUsages; } set { statisticUsages = value; } }

        [XmlAttribute("TotalStartedDevices")]
        public int TotalStartedDevices { get { return totalStarted; } set { totalStarted = value; } }
        [XmlAttribute("TotalDatasets")]
        public int TotalDatasets { get { return totalDatasets; } set { totalDatasets = value; } }
        [XmlAttribute("DatasetFolders")]
        public int DatasetFolders { get { return datasetFolderCount; } set { datasetFolderCount = value; } }
        [XmlAttribute("ReportFolders")]
        public int ReportFolders { get { return reportFolderCount; } set { reportFolderCount = value; } }
        [XmlAttribute("TotalReports")]
        public int TotalReports { get { return totalReports; } set { totalReports = value; } }
        /// <summary>
        /// Set only by Post, from the number of distinct hashes gathered since this instance was
        /// created.
        /// </summary>
        [XmlAttribute("UniqueSerials")]
        public int UniqueSerials { get { return UniqueSerialCount; } set { UniqueSerialCount = value; } }
        [XmlAttribute("DeviceSearchCount")]
        public int DeviceSearchCount { get { return deviceSearchCount; } set { deviceSearchCount = value; } }
        [XmlAttribute("DatasetSearchCount")]
        public int DatasetSearchCount { get { return datasetSearchCount; } set { datasetSearchCount = value; } }
        [XmlAttribute("ReportSearchCount")]
        public int ReportSearchCount { get { return reportSearchCount; } set { reportSearchCount = value; } }
        [XmlAttribute("NewGraphsCreated")]
        public int NewGraphsCreated { get { return newGraphs; } set { newGraphs = value; } }
        [XmlAttribute("NewDataTablesCreated")]
        public int NewDataTablesCreated { get { return newDataTables; } set { newDataTables = value; } }
        [XmlAttribute("NewStatisticsCreated")]
        public int NewStatisticsCreated { get { return newStatistics; } set { newStatistics = value; } }
        [XmlAttribute("LinkedGraphsCreated")]
        public int LinkedGraphsCreated { get { return linkedGraphs; } set { linkedGraphs = value; } }
        [XmlAttribute("LinkedDataTablesCreated")]
        public int LinkedDataTablesCreated { get { return linkedDataTables; } set { linkedDataTables = value; } }
        [XmlAttribute("LinkedStatisticsCreated")]
        public int LinkedStatisticsCreated { get { return linkedStatistics; } set { linkedStatistics = value; } }

        [XmlAttribute("OSName")]
        public string OSName { get { return osName; } set { osName = value; } }
        /// <summary>
        /// Serialized as child elements, because it has no XmlAttribute.
        /// </summary>
        public string[] Ids { get { return ids; } set { ids = value; } }
        [XmlAttribute("DotNetVersionReg")]
        public int DotNetVersionReg { get { return dotnetRegVersion; } set { dotnetRegVersion = value; } }
        [XmlAttribute("OSVersionReg")]
        public string OSVersionReg { get { return osVersionReg; } set { osVersionReg = value; } }
        [XmlAttribute("OSCurVerReg")]
        public string OSCurVerReg { get { return osCurVerReg; } set { osCurVerReg = value; } }
        [XmlAttribute("OSInstallType")]
        public string OSInstallType { get { return osInstallType; } set { osInstallType = value; } }
        [XmlAttribute("OSReleaseId")]
        public string OSReleaseId { get { return osReleaseId; } set { osReleaseId = value; } }
        [XmlAttribute("OSEdition")]
        public string OSEdition { get { return osEdition; } set { osEdition = value; } }
        [XmlAttribute("WindowsUICulture")]
        public string WindowsUICulture { get { return uiCulture; } set { uiCulture = value; } }
        [XmlAttribute("OSDisplayVersion")]
        public string OSDisplayVersion { get { return osDisplayVersion; } set { osDisplayVersion = value; } }
        [XmlAttribute("OSBuild")]
        public string OSBuild { get { return osBuild; } set { osBuild = value; } }
        [XmlAttribute("OSBuildNumber")]
        public string OSBuildNumber { get { return osBuildNumber; } set { osBuildNumber = value; } }
        [XmlAttribute("OSUbr")]
        public string OSUbr { get { return osUbr; } set { osUbr = value; } }
        #endregion

        #region Public Functions

        /// <summary>
        /// Adds the elapsed time since startTime, cut to whole seconds by the int cast: a start at
        /// 10:00:00 with now at 10:01:30.7 gives 90.7 seconds and adds 90. Each call adds the full
        /// span from startTime, so calling it twice with the same start counts the overlap twice.
        /// </summary>
        public void UpdateRunTime(DateTime startTime)
        {
            TotalRunTimeSeconds += (int)(DateTime.Now - startTime).TotalSeconds;
        }

        /// <summary>
        /// Counts one use of the statistic under its runtime type name, so two subclasses count
        /// apart even when shown alike. Any exception is swallowed unless IsCriticalException
        /// reports it critical, in which case it is rethrown.
        /// </summary>
        public void AppendStatisticUse(Statistic statistic)
        {
            try
            {
                StatisticUsages.AddOrUpdate(statistic.GetType().Name);
            }
            catch (Exception ex)
            {
                if (ex.IsCriticalException())
                    throw;
            }
        }

        /// <summary>
        /// Adds one connection to the entry for the device's model, then records the device's
        /// serial hash. A null serial number throws inside the try after the connection is already
        /// counted, and the catch handles it.
        /// </summary>
        public void AppendConnectionStatistics(Device device)
        {
            try
            {
                LoggerInfoUsageStatistic deviceusageinfo = AddOrUpdateDeviceUsageInfo(device);
                deviceusageinfo.ConnectionCount = deviceusageinfo.ConnectionCount + 1;
                UpdateSerialHash(device.SerialNumber);
            }
            catch (Exception ex)
            {
                if (ex.IsCriticalException())
                    throw;
            }
        }

        /// <summary>
        /// Stores the hash code as a string rather than the serial itself, and skips a string
        /// already present, so UniqueSerials counts distinct hash strings.
        /// </summary>
        private void UpdateSerialHash(string serialNumber)
        {
            if (!SerialHashes.Contains(serialNumber.GetHashCode().ToString()))
                SerialHashes.Add(serialNumber.GetHashCode().ToString());
        }

        /// <summary>
        /// Adds one stop to the entry for the device's model; devices of the same model share that
        /// counter.
        /// </summary>
        public void AppendStopStatistics(Device device)
        {
            try
            {
                LoggerInfoUsageStatistic deviceusageinfo = AddOrUpdateDeviceUsageInfo(device);
                deviceusageinfo.StopCount = deviceusageinfo.StopCount + 1;
            }
            catch (Exception ex)
            {
                if (ex.IsCriticalException())
                    throw;
            }
        }

        /// <summary>
        /// Adds one reset to the entry for the device's model, with the same exception handling as
        /// the other Append methods.
        /// </summary>
        public void AppendResetStatistics(Device device)
        {
            try
            {
                LoggerInfoUsageStatistic deviceusageinfo = AddOrUpdateDeviceUsageInfo(device);
                deviceusageinfo.ResetCount = deviceusageinfo.ResetCount + 1;
            }
            catch (Exception ex)
            {
                if (ex.IsCriticalException())
                    throw;
            }
        }

        /// <summary>
        /// Counts a download, feeds the dataset's reading count into ReadingCount, then for each
        /// channel index passes every reading's value at that index into ChannelStats at the same
        /// index. The Select is enumerated within the same loop pass, so the lambda's captured i
        /// still holds the current index; deferring the enumeration past the pass would read a
        /// later i.
        /// </summary>
        public void AppendDownloadStatistics(Dataset dSet)
        {
            try
            {
                LoggerInfoUsageStatistic info = AddOrUpdateDeviceUsageInfo(dSet.Device);
                info.DownloadCount = info.DownloadCount + 1;
                // ChannelStats was sized by the channel count of the first device of this model,
                // so a device with more channels throws here once i passes that size and the catch
                // ends the work, keeping updates already made.
                info.ReadingCount.UpdateValues(dSet.Readings.Count);

                for (int i = 0; i < dSet.Device.Channels.Count; i++)
                {
                    foreach (double value in dSet.Readings.Select(a => a.ChannelValues[i].Value))
                        info.ChannelStats[i].UpdateValues(value);
                }
            }
            catch (Exception ex)
            {
                if (ex.IsCriticalException())
                    throw;
            }
        }

        /// <summary>
        /// Adds every reading to TotalRealtimePoints but feeds values only from enabled channels.
        /// With 5 readings and 3 channels where channel 1 is disabled, 5 points are added and 10
        /// values go into ChannelStats[0] and ChannelStats[2].
        /// </summary>
        public void AppendRealTimeReadingStatistics(Device device, IList<Device.ReadingValue> readings)
        {
            try
            {
                LoggerInfoUsageStatistic info = AddOrUpdateDeviceUsageInfo(device);
                info.TotalRealtimePoints += readings.Count;
                for (int i = 0; i < device.Channels.Count; i++)
                {
                    if (device.Channels[i].Enabled)
                    {
                        foreach (double value in readings.Select(a => a.ChannelValues[i].Value))
                            info.ChannelStats[i].UpdateValues(value);
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.IsCriticalException())
                    throw;
            }
        }

        /// <summary>
        /// Counts the start on the global total first, so the total rises even if the per-model
        /// update that follows throws.
        /// </summary>
        public void AppendStartStatistics(Device sender, StartType type)
        {
            try
            {
                TotalStartedDevices = TotalStartedDevices + 1;
                AddOrUpdateDeviceUsageInfoStart(sender, type);
            }
            catch (Exception ex)
            {
                if (ex.IsCriticalException())
                    throw;
            }

        }

        /// <summary>
        /// Finds the entry by model number with a linear search and creates one on first sight,
        /// with one ChannelInfoUsageStatistic per channel of this device, so positions in
        /// ChannelStats line up with channel indexes. Every Append method that takes a device
        /// relies on this, so two devices of one model add to one entry.
        /// </summary>
        private LoggerInfoUsageStatistic AddOrUpdateDeviceUsageInfo(Device device)
        {
            LoggerInfoUsageStatistic info = LoggerInfos.FirstOrDefault(a => a.Model == (int)device.ModelInformation.Model);
            if (info == null)
            {
                info = new LoggerInfoUsageStatistic()
                {
                    Model = (int)device.ModelInformation.Model,
                };
                foreach (Channel c in device.Channels)
                    info.ChannelStats.Add(new ChannelInfoUsageStatistic());
                LoggerInfos.Add(info);
            }
            return info;
        }

        /// <summary>
        /// Passes the device and start type to the model's entry, which does the per-start counting
        /// itself.
        /// </summary>
        private void AddOrUpdateDeviceUsageInfoStart(Device sender, StartType type)
        {
            AddOrUpdateDeviceUsageInfo(sender).UpdateInfoStart(sender, type);
        }
        #endregion

        #region Saving and Loading And POST
        /// <summary>
        /// Returns null when collection is off, when the database holds no stored XML, or when a
        /// non-critical exception occurs during loading or deserializing, so callers must handle
        /// null, for example by building a new instance.
        /// </summary>
        public static UsageStatistics Load()
        {
            try
            {
                if (!Properties.Settings.Default.CollectUsageStatistics)
                    return null;

                string xml = MTDB.LoadUsageStatistics();
                if (xml == null)
                    return null;

                return XMLSerializationHelpers.Deserialize<UsageStatistics>(xml);
            }
            catch (Exception ex)
            {
                if (ex.IsCriticalException())
                    throw;
            }
            return null;
        }

        /// <summary>
        /// Refreshes machine, runtime, driver, display, network and OS details; counters and
        /// per-model entries are left alone. The constructor and Post both call it, so details are
        /// read once at creation and again just before submission.
        /// </summary>
        public void UpdateSystemInfo()
        {
            ReportVersion = 7;
            Internal = Helpers.IsNetworkInternal;
            ComputerInfo ci = new ComputerInfo();

            // GetEntryAssembly returns the assembly that started the process, so this is the host
            // program's version, not this library's.
            LORRIRIAVersionString = Assembly.GetEntryAssembly().GetName().Version.ToString();
            DLLVersionString = Assembly.GetAssembly(typeof(VelleNix.AssemblyReferenceDummy)).GetName().Version.ToString();
            CLRVersionString = Environment.Version.ToString();
            ProcessorCount = Environment.ProcessorCount;
            OSPlatform = Environment.OSVersion.Platform.ToString();
            OSVersionString = Environment.OSVersion.Version.ToString();
            // OSFullName can throw; the empty catch leaves OSName at its earlier value, null on a
            // new instance.
            try
            {
                OSName = ci.OSFullName;
            }
            catch { }
            OSServicePack = Environment.OSVersion.ServicePack;
            OSArchitecture = Environment.Is64BitOperatingSystem ? 64 : 32;
            TotalSystemRAM = ci.TotalPhysicalMemory;
            // The thread is created but never started; its CurrentUICulture is the default a new
            // thread gets, not any culture set on the calling thread.
            Thread cultureThread = new Thread(() => { });
            WindowsUICulture = cultureThread.CurrentUICulture.ToString();
            CurrentCulture = CultureInfo.CurrentCulture.ToString();
            CurrentUICulture = CultureInfo.CurrentUICulture.ToString();
            InstalledUICulture = CultureInfo.InstalledUICulture.ToString();
            USBVersion = CP2102_USB.DriverVersionString;
            USBAPIVersion = CP2102_USB.DLLVersionString;
            USBHIDVersion = CP2110.DriverVersionString;
            USBHIDAPIVersion = CP2110.DLLVersionString;

            // Screen count and per-screen bounds come from Windows Forms, while the primary and
            // virtual sizes come from WPF SystemParameters, which report device-independent units.
            ScreenCount = System.Windows.Forms.Screen.AllScreens.Length;
            PrimaryScreenSizeX = System.Windows.SystemParameters.PrimaryScreenWidth;
            PrimaryScreenSizeY = System.Windows.SystemParameters.PrimaryScreenHeight;
            TotalScreenSizeX = System.Windows.SystemParameters.VirtualScreenWidth;
            TotalScreenSizeY = System.Windows.SystemParameters.VirtualScreenHeight;
            ScreenSizes = System.Windows.Forms.Screen.AllScreens.Select(a => ScreenBounds.FromRectangle(a.Bounds)).ToArray();

            // Only Ethernet and Wi-Fi adapters are kept; each physical address is hashed with
            // SHA-1 and Base64-encoded, so the raw address bytes are not stored. Any failure
            // leaves Ids at its earlier value, because the array is assigned only after ToArray
            // finishes.
            try
            {
                NetworkInterfaceType[] validNetworkTypes = new [] { NetworkInterfaceType.Ethernet, NetworkInterfaceType.Wireless80211};
                var hasher = new SHA1CryptoServiceProvider();
                Ids = NetworkInterface.GetAllNetworkInterfaces().Where(a => validNetworkTypes.Contains(a.NetworkInterfaceType))
                    .Select(a => Convert.ToBase64String(hasher.ComputeHash(a.GetPhysicalAddress().GetAddressBytes())))
                    .ToArray();
            }
            catch { }

            int dotNetVersion;
            if (Helpers.TryGetHKLMValue<int>(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full", "Release", out dotNetVersion))
                DotNetVersionReg = dotNetVersion;
            else DotNetVersionReg = -1;

            // These four are cleared first so a missing registry value gives an empty string;
            // OSEdition, OSDisplayVersion, OSBuild, OSBuildNumber and OSUbr are not cleared and
            // keep their earlier value, null on a new instance, when their value is missing.
            OSVersionReg = string.Empty;
            OSCurVerReg = string.Empty;
            OSInstallType = string.Empty;
            OSReleaseId = string.Empty;
            int majorVersionNumberValue;
            int minorVersionNumberValue;
            string curBuildVal;
            string installTypeVal;
            string releaseIdVal;
            string editionVal;
            string displayVersionVal;
            string buildVal;
            string buildNumberVal;
            int ubrVal;

            string baseKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
            // Both numbers must be read before OSVersionReg is set; major 10 with minor 0 gives
            // "10.0", and if either read fails it stays empty.
            if (Helpers.TryGetHKLMValue<int>(baseKey, "CurrentMajorVersionNumber", out majorVersionNumberValue))
                if (Helpers.TryGetHKLMValue<int>(baseKey, "CurrentMinorVersionNumber", out minorVersionNumberValue))
                    OSVersionReg = string.Format("{0}.{1}", majorVersionNumberValue, minorVersionNumberValue);
            if (Helpers.TryGetHKLMValue<string>(baseKey, "CurrentBuild", out curBuildVal))
                OSCurVerReg = curBuildVal;
            if (Helpers.TryGetHKLMValue<string>(baseKey, "InstallationType", out installTypeVal))
                OSInstallType = installTypeVal;
            if (Helpers.TryGetHKLMValue<string>(baseKey, "ReleaseId", out releaseIdVal))
                OSReleaseId = releaseIdVal;
            if (Helpers.TryGetHKLMValue<string>(baseKey, "EditionID", out editionVal))
                OSEdition = editionVal;
            if (Helpers.TryGetHKLMValue<string>(baseKey, "DisplayVersion", out displayVersionVal))
                OSDisplayVersion = displayVersionVal;
            if (Helpers.TryGetHKLMValue<string>(baseKey, "BuildLabEx", out buildVal))
                OSBuild = buildVal;
            if (Helpers.TryGetHKLMValue<string>(baseKey, "CurrentBuildNumber", out buildNumberVal))
                OSBuildNumber = buildNumberVal;
            // UBR is read as an int and stored as its decimal string, matching the other
            // string-typed OS fields.
            if (Helpers.TryGetHKLMValue<int>(baseKey, "UBR", out ubrVal))
                OSUbr = ubrVal.ToString();
        }

        /// <summary>
        /// Writes the whole instance as XML to the database only when collection is on, so with the
        /// setting off, counts gathered in this session are not kept.
        /// </summary>
        public void Save()
        {
            //set the xml values
            if (Properties.Settings.Default.CollectUsageStatistics)
                MTDB.SaveUsageStatistics(XMLSerializationHelpers.Serialize<UsageStatistics>(this));
        }

        /// <summary>
        /// Runs only when collection is on. Moves the distinct-serial count into UniqueSerials
        /// before clearing the hashes, so the count is kept but later connections start a fresh
        /// set, then refreshes machine details before submitting so the sent XML describes the
        /// current machine rather than loaded values. Counters are not reset and nothing is saved
        /// here.
        /// </summary>
        public void Post()
        {
            if (Properties.Settings.Default.CollectUsageStatistics)
            {
                EndOfCollection = DateTime.Now;
                UniqueSerials = SerialHashes.Count;
                SerialHashes.Clear();
                UpdateSystemInfo();
                HTTPErrorReporter.SubmitUsageStatistics(XMLSerializationHelpers.Serialize<UsageStatistics>(this));
            }
        }
        #endregion

        /// <summary>
        /// FullStart is 0, and the rest follow as 1, 2 and 3 in declaration order.
        /// </summary>
        public enum StartType { FullStart = 0, QuickStart, BatchStart, RealTimeStart }
    }
}
