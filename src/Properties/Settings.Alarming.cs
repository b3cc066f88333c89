using System.Configuration;

namespace LORRIRIA.Properties
{
    public sealed partial class Settings
    {
        /// <summary>
        /// Whether dismissing an alarm of missing readings ignores its logger's missing readings
        /// until it sends a reading again.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool IgnoreNoReadingsAlarms
        {
            get { return (bool)this["IgnoreNoReadingsAlarms"]; }
            set { this["IgnoreNoReadingsAlarms"] = value; }
        }
    }
}
