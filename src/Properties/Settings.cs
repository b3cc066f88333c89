/*
 * Holds the user's settings for usage statistics, the cloud server, mail, the interop service and
 * graph display. Each property reads and writes the settings store through the indexer, under its
 * own name, and casts the stored object to the property's type. The settings store converts each
 * DefaultSettingValue string into that type.
 */
using System.Configuration;

namespace LORRIRIA.Properties
{
    /// <summary>
    /// The user's settings, kept by .NET's settings store.
    /// </summary>
    public sealed partial class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single shared instance so that access from several threads is
        /// serialized; every caller reaches the settings through Default.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>Whether the program counts how it is used and posts the counts.</summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool CollectUsageStatistics
        {
            // The indexer key must match the property name exactly, or the lookup reaches no
            // setting.
            get { return (bool)this["CollectUsageStatistics"]; }
            set { this["CollectUsageStatistics"] = value; }
        }

        /// <summary>The cloud server and its port, as host:port, when the account names none of its own.</summary>
        [UserScopedSetting, DefaultSettingValue("localhost:8081")]
        public string CloudServerAndPort
        {
            // Host and port are kept as one string and are not split or checked here.
            get { return (string)this["CloudServerAndPort"]; }
            set { this["CloudServerAndPort"] = value; }
        }

        /// <summary>The address usage statistics are posted to.</summary>
        [UserScopedSetting, DefaultSettingValue("http://localhost:8080/UsageStatistics")]
        public string UsageStatisticsUrl
        {
            get { return (string)this["UsageStatisticsUrl"]; }
            set { this["UsageStatisticsUrl"] = value; }
        }

        /// <summary>The address e-mail is sent from.</summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string MailFrom
        {
            // Mail addresses and hosts default to empty strings, meaning that none is set until
            // the user enters one.
            get { return (string)this["MailFrom"]; }
            set { this["MailFrom"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string SmtpHost
        {
            get { return (string)this["SmtpHost"]; }
            set { this["SmtpHost"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("25")]
        public int SmtpPort
        {
            // The default string "25" is converted to an int, the standard SMTP port.
            get { return (int)this["SmtpPort"]; }
            set { this["SmtpPort"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SmtpEnableSsl
        {
            get { return (bool)this["SmtpEnableSsl"]; }
            set { this["SmtpEnableSsl"] = value; }
        }

        /// <summary>The user name of the mail server; blank sends without logging in.</summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string MailUserName
        {
            get { return (string)this["MailUserName"]; }
            set { this["MailUserName"] = value; }
        }

        /// <summary>The password of the mail server, encrypted.</summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string MailPassword
        {
            // This property neither encrypts nor decrypts; it stores the string it is given as it
            // stands.
            get { return (string)this["MailPassword"]; }
            set { this["MailPassword"] = value; }
        }

        /// <summary>Whether the functions meant for service staff are offered.</summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AdvancedMode
        {
            get { return (bool)this["AdvancedMode"]; }
            set { this["AdvancedMode"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("LORRIRIA")]
        public string InteropServiceName
        {
            // The default service name is a plain string that no other setting here derives from.
            get { return (string)this["InteropServiceName"]; }
            set { this["InteropServiceName"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string InteropUserName
        {
            get { return (string)this["InteropUserName"]; }
            set { this["InteropUserName"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("8080")]
        public int InteropHTTPPort
        {
            get { return (int)this["InteropHTTPPort"]; }
            set { this["InteropHTTPPort"] = value; }
        }

        /// <summary>
        /// HTTPS, HTTP, named pipes and master are all switched off by default, so each must be
        /// enabled explicitly.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool InteropUseHTTPS
        {
            get { return (bool)this["InteropUseHTTPS"]; }
            set { this["InteropUseHTTPS"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool InteropEnableHTTP
        {
            get { return (bool)this["InteropEnableHTTP"]; }
            set { this["InteropEnableHTTP"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool InteropEnableNamedPipes
        {
            get { return (bool)this["InteropEnableNamedPipes"]; }
            set { this["InteropEnableNamedPipes"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool InteropEnableMaster
        {
            get { return (bool)this["InteropEnableMaster"]; }
            set { this["InteropEnableMaster"] = value; }
        }

        /// <summary>The key of the interop service's user, encrypted.</summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string InteropPassword
        {
            // Like MailPassword, the value is stored exactly as it is given.
            get { return (string)this["InteropPassword"]; }
            set { this["InteropPassword"] = value; }
        }

        /// <summary>The background colour of the graph's plot.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("White")]
        public System.Drawing.Color GridBG
        {
            // The default "White" is converted to a System.Drawing.Color, not to a WPF colour.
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
