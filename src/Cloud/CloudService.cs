using LORRIRIA.Properties;
using VelleNix.Cloud;

namespace LORRIRIA.Cloud
{
    /// <summary>
    /// The program's session on the cloud server of its cloud configuration.
    /// </summary>
    public static class CloudService
    {
        public static CloudSession Session { get; } = new CloudSession();

        /// <summary>The account's own server, or else the one of the settings.</summary>
        public static string ServerAndPort(CloudConfiguration configuration)
        {
            return configuration.UseCustomServer ? configuration.CustomServerAndPort : Settings.Default.CloudServerAndPort;
        }

        /// <summary>Logs in to the account when a key enables it; false when that fails.</summary>
        public static bool LogIn(CloudConfiguration configuration)
        {
            return configuration.IsEnabled && Session.Connect(ServerAndPort(configuration), configuration.Username, configuration.Key);
        }
    }
}
