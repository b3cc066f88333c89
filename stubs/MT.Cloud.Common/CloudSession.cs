// Stand-in for the maker's cloud service client (MT.Cloud.Common, not available): the account the
// program is logged in to on a cloud server. No cloud service can be had, so a session is
// connected when a server answers at the address given; it learns no role and no instruments.
using System;
using System.ComponentModel;
using System.Net.Sockets;

namespace VelleNix.Cloud
{
    public class CloudSession : INotifyPropertyChanged
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(5);

        public event PropertyChangedEventHandler PropertyChanged;

        public bool Connected { get; private set; }

        public string Username { get; private set; }

        /// <summary>The account's highest role on the server.</summary>
        public string HighestClaim { get; } = string.Empty;

        /// <summary>How many more instruments the account may add.</summary>
        public int AvailableInstruments { get; }

        /// <summary>
        /// Logs in to the server at "host:port"; false when no server answers there.
        /// </summary>
        public bool Connect(string serverAndPort, string username, string key)
        {
            Username = username;
            Connected = false;
            int colon = serverAndPort.LastIndexOf(':');
            int port;
            if (colon > 0 && int.TryParse(serverAndPort.Substring(colon + 1), out port))
            {
                using (var client = new TcpClient())
                {
                    try
                    {
                        Connected = client.ConnectAsync(serverAndPort.Substring(0, colon), port).Wait(Timeout) && client.Connected;
                    }
                    catch (AggregateException)
                    {
                    }
                }
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
            return Connected;
        }
    }
}
