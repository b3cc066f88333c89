/*
 * Edits the interop service preferences and shows the endpoint addresses they produce. Each
 * property raises a change only when given a new value. ServiceName, HTTPPort and UseHTTPS also
 * rebuild the derived HTTPAddress and NamedPipeAddress, which are displayed but not saved.
 * LoadSettings and SaveChanges map the properties to and from Properties.Settings.Default,
 * encrypting the key on save and decrypting it on load.
 */
using System;
using System.Net.Sockets;
using VelleNix;

namespace LORRIRIA.PreferenceUI
{
    public class InteropVM : PrefsVM
    {
        private string _ServiceName;
        public string ServiceName
        {
            get { return _ServiceName; }
            set
            {
                if (value == _ServiceName)
                    return;

                _ServiceName = value;
                OnPropertyChanged("ServiceName");
                // Both addresses end in the service name, so a change here rebuilds both.
                UpdateNamedPipeAddress();
                UpdateHTTPAddress();
            }
        }

        private string _UserName;
        public string UserName
        {
            get { return _UserName; }
            set
            {
                if (value == _UserName)
                    return;

                _UserName = value;
                OnPropertyChanged("UserName");
            }
        }

        private int _HTTPPort;
        public int HTTPPort
        {
            get { return _HTTPPort; }
            set
            {
                if (value == _HTTPPort)
                    return;

                _HTTPPort = value;
                OnPropertyChanged("HTTPPort");
                // A port change affects only the HTTP address.
                UpdateHTTPAddress();
            }
        }

        private bool _UseHTTPS;
        public bool UseHTTPS
        {
            get { return _UseHTTPS; }
            set
            {
                if (value == _UseHTTPS)
                    return;

                _UseHTTPS = value;
                OnPropertyChanged("UseHTTPS");
                UpdateHTTPAddress();
            }
        }

        private bool _EnableHTTP;
        public bool EnableHTTP
        {
            get { return _EnableHTTP; }
            set
            {
                if (value == _EnableHTTP)
                    return;

                _EnableHTTP = value;
                OnPropertyChanged("EnableHTTP");
            }
        }

        private bool _EnableNamedPipes;
        public bool EnableNamedPipes
        {
            get { return _EnableNamedPipes; }
            set
            {
                if (value == _EnableNamedPipes)
                    return;

                _EnableNamedPipes = value;
                OnPropertyChanged("EnableNamedPipes");
            }
        }

        private bool _EnableMaster;
        public bool EnableMaster
        {
            get { return _EnableMaster; }
            set
            {
                if (value == _EnableMaster)
                    return;

                _EnableMaster = value;
                OnPropertyChanged("EnableMaster");
            }
        }

        private string _Key;
        public string Key
        {
            get { return _Key; }
            set
            {
                if (value == _Key)
                    return;

                _Key = value;
                OnPropertyChanged("Key");
            }
        }

        /// <summary>
        /// UseHTTPS true, port 8080 and service name svc give the https scheme with host localhost,
        /// port 8080 and path svc; with UseHTTPS false the scheme is plain http.
        /// </summary>
        private void UpdateHTTPAddress()
        {
            string format = "http{0}://localhost:{1}/{2}";
            string https = (UseHTTPS) ? "s" : string.Empty;
            HTTPAddress = string.Format(format, https, HTTPPort, ServiceName);
        }

        private void UpdateNamedPipeAddress()
        {
            // The named pipe address depends only on the service name; the port and the HTTPS flag
            // do not affect it.
            string format = "net.pipe://localhost/{0}";
            NamedPipeAddress = string.Format(format, ServiceName);
        }

        private string _HTTPAddress;
        public string HTTPAddress
        {
            get { return _HTTPAddress; }
            set
            {
                if (value == _HTTPAddress)
                    return;

                _HTTPAddress = value;
                OnPropertyChanged("HTTPAddress");
            }
        }

        private string _NamedPipeAddress;
        public string NamedPipeAddress
        {
            get { return _NamedPipeAddress; }
            set
            {
                if (value == _NamedPipeAddress)
                    return;

                _NamedPipeAddress = value;
                OnPropertyChanged("NamedPipeAddress");
            }
        }

        public override void SaveChanges()
        {
            Properties.Settings s = Properties.Settings.Default;

            s.InteropServiceName = ServiceName;
            s.InteropUserName = UserName;
            s.InteropHTTPPort = HTTPPort;
            s.InteropUseHTTPS = UseHTTPS;
            s.InteropEnableHTTP = EnableHTTP;
            s.InteropEnableNamedPipes = EnableNamedPipes;
            s.InteropEnableMaster = EnableMaster;
            // Only the key is stored encrypted; every other value is written as it is.
            s.InteropPassword = Key.Encrypt();
        }

        public override void LoadSettings()
        {
            Properties.Settings s = Properties.Settings.Default;

            // ServiceName, HTTPPort and UseHTTPS each rebuild the HTTP address, so after the last
            // of them both derived addresses reflect the loaded values.
            ServiceName = s.InteropServiceName;
            UserName = s.InteropUserName;
            HTTPPort = s.InteropHTTPPort;
            UseHTTPS = s.InteropUseHTTPS;
            EnableHTTP = s.InteropEnableHTTP;
            EnableNamedPipes = s.InteropEnableNamedPipes;
            EnableMaster = s.InteropEnableMaster;

            // A key that fails to decrypt becomes an empty string instead of stopping the load,
            // unless Utils.IsCriticalException flags the exception, which is then rethrown.
            try
            {
                Key = s.InteropPassword.Decrypt();
            }
            catch (Exception ex)
            {
                if (VelleNix.Utils.IsCriticalException(ex))
                    throw;

                Key = string.Empty;
            }
        }
    }
}
