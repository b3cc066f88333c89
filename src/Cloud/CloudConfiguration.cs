using System;

namespace LORRIRIA.Cloud
{
    /// <summary>
    /// Data contract for cloud configuration saving/loading.
    /// </summary>
    [Serializable]
    public sealed class CloudConfiguration
    {
        private bool _useCustomServer;
        /// <summary>
        /// Strings start empty rather than null so a fresh configuration reads as disabled and can
        /// be saved without null checks.
        /// </summary>
        private string _username = string.Empty;
        private string _key = string.Empty;
        private string _customServerAndPort = string.Empty;
        /// <summary>
        /// Unlimited retries is on by default; a fresh configuration keeps retrying uploads.
        /// </summary>
        private bool _unlimitedUploadRetries = true;

        /// <summary>
        /// Empty Constructor.
        /// </summary>
        public CloudConfiguration()
        { }

        /// <summary>
        /// If cloud is enabled.
        /// </summary>
        public bool IsEnabled { get { return !string.IsNullOrWhiteSpace(Key); } }

        /// <summary>
        /// Username.
        /// </summary>
        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        /// <summary>
        /// Key.
        /// </summary>
        public string Key
        {
            get { return _key; }
            // The setter takes null freely; IsEnabled treats null the same as empty.
            set { _key = value; }
        }

        /// <summary>
        /// If the user has selected a custom server.
        /// </summary>
        public bool UseCustomServer
        {
            get { return _useCustomServer; }
            set { _useCustomServer = value; }
        }

        /// <summary>
        /// Server and port for custom server.
        /// </summary>
        public string CustomServerAndPort
        {
            // Read as a single text; no split into server and port is done here.
            get { return _customServerAndPort; }
            set { _customServerAndPort = value; }
        }

        /// <summary>
        /// If the application should try to upload readings indefinitely.
        /// </summary>
        public bool UnlimitedUploadRetries
        {
            get { return _unlimitedUploadRetries; }
            set { _unlimitedUploadRetries = value; }
        }
    }
}
