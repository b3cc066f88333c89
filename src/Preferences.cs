using System.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using LORRIRIA.Email;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Reports;
using LORRIRIA.Reports.Statistics.StatTypes;
using VelleNix.Units;

namespace LORRIRIA
{
    /// <summary>
    /// The user's preferences.
    /// </summary>
    public static class Preferences
    {
        /// <summary>
        /// The folder of the user's preference files.
        /// </summary>
        public static string PrefDir { get; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LORRIRIA");

        /// <summary>
        /// The engineering units the user has defined.
        /// </summary>
        public static List<EngineeringUnit> EngineeringUnits { get; } = new List<EngineeringUnit>();

        private static CoolingFlagCollection coolingFlags;

        /// <summary>
        /// The cooling flags new reports start with; saved when set.
        /// </summary>
        public static CoolingFlagCollection CoolingFlags
        {
            get { return coolingFlags ?? (coolingFlags = Load("CoolingFlags", () => new CoolingFlagCollection(TemperatureC.Instance))); }
            set { Save("CoolingFlags", coolingFlags = value); }
        }

        /// <summary>
        /// The statistics new statistics reports start with; saved when set.
        /// </summary>
        public static List<Statistic> DefaultStatistics
        {
            get { return defaultStatistics ?? (defaultStatistics = Load<List<Statistic>>("DefaultStatistics")); }
            set { Save("DefaultStatistics", defaultStatistics = value); }
        }

        private static List<Statistic> defaultStatistics;

        private static EmailTestNotificationSettings emailTestSettings;
        private static EmailTestInformation emailTestTimes;
        private static List<Contact> contacts;

        /// <summary>
        /// The settings of the periodic e-mail test; saved when set.
        /// </summary>
        public static EmailTestNotificationSettings EmailTestSettings
        {
            get { return emailTestSettings ?? (emailTestSettings = Load<EmailTestNotificationSettings>("EmailTestSettings")); }
            set { Save("EmailTestSettings", emailTestSettings = value); }
        }

        /// <summary>
        /// When the e-mail test was last tried and last succeeded, and its last error; saved when set.
        /// </summary>
        public static EmailTestInformation EmailTestTimes
        {
            get { return emailTestTimes ?? (emailTestTimes = Load<EmailTestInformation>("EmailTestTimes")); }
            set { Save("EmailTestTimes", emailTestTimes = value); }
        }

        /// <summary>
        /// The user's e-mail contacts; saved when set.
        /// </summary>
        public static List<Contact> Contacts
        {
            get { return contacts ?? (contacts = Load<List<Contact>>("Contacts")); }
            set { Save("Contacts", contacts = value); }
        }

        private static Cloud.CloudConfiguration cloudConfiguration;

        /// <summary>
        /// The cloud account and the server it is on; saved when set.
        /// </summary>
        public static Cloud.CloudConfiguration CloudConfiguration
        {
            get { return cloudConfiguration ?? (cloudConfiguration = Load<Cloud.CloudConfiguration>("CloudConfiguration")); }
            set { Save("CloudConfiguration", cloudConfiguration = value); }
        }

        private static List<LORRIRIA.Workflows.WorkFlow> workflows;

        /// <summary>
        /// The user's workflows, started with the program; saved when set.
        /// </summary>
        public static List<LORRIRIA.Workflows.WorkFlow> Workflows
        {
            get { return workflows ?? (workflows = Load<List<LORRIRIA.Workflows.WorkFlow>>("Workflows")); }
            set { Save("Workflows", workflows = value); }
        }

        private static Printing.ReportPrintOptions reportPrintOptions;

        /// <summary>
        /// The print options of each type of report and whether a graph's legend prints; saved when set.
        /// </summary>
        public static Printing.ReportPrintOptions ReportPrintOptions
        {
            get { return reportPrintOptions ?? (reportPrintOptions = Load<Printing.ReportPrintOptions>("ReportPrintOptions")); }
            set { Save("ReportPrintOptions", reportPrintOptions = value); }
        }

        private static T Load<T>(string name) where T : new()
        {
            return Load(name, () => new T());
        }

        private static T Load<T>(string name, Func<T> made)
        {
            string path = Path.Combine(PrefDir, name + ".bin");
            return File.Exists(path) ? (T)SerializerHelper.DeserializePreferencesFile(path, true) : made();
        }

        private static void Save(string name, object value)
        {
            Directory.CreateDirectory(PrefDir);
            SerializerHelper.SerializePreferencesFile(Path.Combine(PrefDir, name + ".bin"), value, true);
        }

        private static ObservableCollection<ColumnInfo> datasetGridColumnInfo;

        /// <summary>
        /// The columns of the dataset grid as the user left them; empty until the user changes
        /// one, never null; saved when set.
        /// </summary>
        public static ObservableCollection<ColumnInfo> DatasetGridColumnInfo
        {
            get { return datasetGridColumnInfo ?? (datasetGridColumnInfo = Load<ObservableCollection<ColumnInfo>>("DatasetGridColumnInfo")); }
            set { Save("DatasetGridColumnInfo", datasetGridColumnInfo = value ?? new ObservableCollection<ColumnInfo>()); }
        }

        private static List<UnitPreference> units;

        /// <summary>The choices for each type of unit; made when first asked for.</summary>
        public static List<UnitPreference> Units
        {
            get { return units ?? (units = Enum.GetValues(typeof(UnitType)).Cast<UnitType>().Distinct().Where(t => t != UnitType.None).Select(t => new UnitPreference(t)).ToList()); }
        }

        private static ObservableCollection<Alarming.AlarmRule> alarmRules;
        private static ObservableCollection<AlarmAcknowledgementCommentTemplate> alarmCommentTemplates;

        /// <summary>
        /// The alarm rules checked on the readings logged in real time, in order; saved when set.
        /// </summary>
        public static ObservableCollection<Alarming.AlarmRule> AlarmRules
        {
            get { return alarmRules ?? (alarmRules = Load<ObservableCollection<Alarming.AlarmRule>>("AlarmRules")); }
            set { Save("AlarmRules", alarmRules = value); }
        }

        /// <summary>
        /// The comments an alarm's acknowledgement can start from; saved when set.
        /// </summary>
        public static ObservableCollection<AlarmAcknowledgementCommentTemplate> AlarmCommentTemplates
        {
            get { return alarmCommentTemplates ?? (alarmCommentTemplates = Load<ObservableCollection<AlarmAcknowledgementCommentTemplate>>("AlarmCommentTemplates")); }
            set { Save("AlarmCommentTemplates", alarmCommentTemplates = value); }
        }
    }
}
