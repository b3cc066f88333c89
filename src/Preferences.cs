using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using LORRIRIA.Reports;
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

        /// <summary>
        /// The cooling flags new reports start with.
        /// </summary>
        public static CoolingFlagCollection CoolingFlags { get; set; } = new CoolingFlagCollection(TemperatureC.Instance);

        private static ObservableCollection<ColumnInfo> datasetGridColumnInfo = new ObservableCollection<ColumnInfo>();

        /// <summary>
        /// The columns of the dataset grid as the user left them; empty until the user changes
        /// one, never null.
        /// </summary>
        public static ObservableCollection<ColumnInfo> DatasetGridColumnInfo
        {
            get { return datasetGridColumnInfo; }
            set { datasetGridColumnInfo = value ?? new ObservableCollection<ColumnInfo>(); }
        }
    }
}
