// Stand-in for VelleNix.Communications.RFC1000Stream (the VelleNix device SDK, not available): the
// serial connection to an RFC1000 base station.
using System;
using System.IO;

namespace VelleNix.Communications
{
    public sealed class RFC1000Stream : IDisposable
    {
        private readonly MiWiManager _manager;
        private bool _open;

        internal RFC1000Stream(MiWiManager manager)
        {
            _manager = manager;
        }

        /// <summary>Whether wireless traffic to the loggers is held back.</summary>
        public bool BlockMiWiSending { get; set; }

        public void Open()
        {
            _open = true;
        }

        public void Close()
        {
            _open = false;
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>Hands one record of a firmware image to the base station's bootloader.</summary>
        internal void WriteBootloaderRecord(byte[] record, bool last)
        {
            if (!_open)
                throw new IOException("The connection to the base station is not open.");
            if (!_manager.InBootloader)
                throw new IOException("The base station is not in its bootloader.");
            _manager.WriteFlash(record, last);
        }
    }
}
