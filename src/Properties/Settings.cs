using System.Configuration;

namespace LORRIRIA.Properties
{
    /// <summary>The program's settings and their defaults.</summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>The background colour of the graph's plot.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("White")]
        public System.Drawing.Color GridBG
        {
            get { return (System.Drawing.Color)this["GridBG"]; }
            set { this["GridBG"] = value; }
        }

        /// <summary>Whether times show their time zone.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ShowTimeZone
        {
            get { return (bool)this["ShowTimeZone"]; }
            set { this["ShowTimeZone"] = value; }
        }
    }
}
