using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Runtime.Serialization;

using LORRIRIA.Reports;

namespace LORRIRIA.Printing
{
    /// <summary>
    /// Saved through ISerializable, so only the values written in GetObjectData survive a round
    /// trip; the unused Graph, Grid and Statistics name constants are never written or read.
    /// </summary>
    [Serializable]
    public class ReportPrintOptions : ISerializable
    {
        #region Private Members

        private const string GraphSettingsSerializationName = "GraphSettings";
        private const string GridSettingsSerializationName = "GridSettings";
        private const string StatisticsSettingsSerializationName = "StatisticsSettings";
        private const string SettingsSerializationName = "Settings";
        private const string ShowLegendSerializationName = "ShowLegend";

        /// <summary>
        /// One PrintOptions per report type; types with no entry fall back to a new portrait
        /// default in GetSettings.
        /// </summary>
        private Dictionary<ReportType, PrintOptions> _settings;
        private ReportSettingsItem[] _deserializedSettings;
        private bool _showLegend;

        #endregion Private Members

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportPrintOptions"/> class.
        /// </summary>
        public ReportPrintOptions()
        {
            // A new instance always holds a landscape entry for graphs, so graphs print landscape
            // until the caller replaces that entry.
            _settings = new Dictionary<ReportType, PrintOptions>();
            PrintOptions graphLandscape = new PrintOptions();
            graphLandscape.PrintTicket.PageOrientation = PageOrientation.Landscape;
            _settings.Add(ReportType.Graph, graphLandscape);

            // The legend is shown by default; a stored ShowLegend value overrides this on load.
            ShowLegend = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportPrintOptions"/> class.
        /// </summary>
        /// <param name="info">The deserialized information.</param>
        /// <param name="context">The context.</param>
        private ReportPrintOptions(SerializationInfo info, StreamingContext context)
            : this()
        {
            // Fields are matched by name and unknown names are skipped, so data holding extra or
            // fewer fields still loads.
            foreach (var value in info)
            {
                switch (value.Name)
                {
                    // The stored array is kept for OnDeserialized instead of being applied here,
                    // because its items may not be fully restored yet while this constructor runs.
                    case SettingsSerializationName:
                        // Deserialize our settings later.
                        _deserializedSettings = (ReportSettingsItem[])info.GetValue(value.Name, typeof(ReportSettingsItem[]));
                        break;
                    case ShowLegendSerializationName:
                        ShowLegend = info.GetBoolean(value.Name);
                        break;
                }
            }
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Gets or sets a value indicating whether [show legend].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show legend]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowLegend
        {
            get { return _showLegend; }
            set { _showLegend = value; }
        }

        /// <summary>
        /// Gets the settings.
        /// </summary>
        /// <param name="type">The type.</param>
        public PrintOptions GetSettings(ReportType type)
        {
            // A type with no stored entry gets a new portrait PrintOptions that is not added to
            // the dictionary, so edits to it are lost unless passed to UpdateSettings.
            PrintOptions settings;
            if (!_settings.TryGetValue(type, out settings))
            {
                settings = new PrintOptions();
                settings.PrintTicket.PageOrientation = PageOrientation.Portrait;
            }

            return settings;
        }

        /// <summary>
        /// Updates the settings.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="settings">The settings.</param>
        public void UpdateSettings(ReportType type, PrintOptions settings)
        {
            // Adds or replaces, so one entry per type; a stored Graph entry replaces the landscape
            // default.
            if (_settings.ContainsKey(type))
            {
                _settings[type] = settings;
            }
            else
            {
                _settings.Add(type, settings);
            }
        }

        #endregion Public Methods

        #region ISerializable Members

        /// <summary>
        /// Called when [deserialized].
        /// </summary>
        /// <param name="context">The context.</param>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Deserialize our settings; data without them keeps the defaults.
            foreach (var settings in _deserializedSettings ?? Enumerable.Empty<ReportSettingsItem>())
            {
                // Runs after the constructor, so stored entries override the defaults that it
                // added.
                UpdateSettings(settings.Type, settings.Settings);
            }
        }

        /// <summary>
        /// Gets the object data.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Every entry is written, including the landscape graph default, so a loaded object
            // keeps the same per-type settings.
            var settingsArray = _settings.Select(kvp =>
                        new ReportSettingsItem()
                        {
                            Type = kvp.Key,
                            Settings = kvp.Value
                        }).ToArray();
            info.AddValue(SettingsSerializationName, settingsArray);
            info.AddValue(ShowLegendSerializationName, ShowLegend);
        }

        /// <summary>
        /// Each pair goes into a serializable item, giving the settings as one array instead of a
        /// dictionary.
        /// </summary>
        [Serializable]
        private sealed class ReportSettingsItem
        {
            /// <summary>
            /// Gets or sets the type.
            /// </summary>
            /// <value>
            /// The type.
            /// </value>
            public ReportType Type { get; set; }

            /// <summary>
            /// Gets or sets the settings.
            /// </summary>
            /// <value>
            /// The settings.
            /// </value>
            public PrintOptions Settings { get; set; }
        }

        #endregion ISerializable Members
    }
}
