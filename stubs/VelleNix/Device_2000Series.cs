// Stand-in for VelleNix.Device_2000Series (the VelleNix device SDK, not available): a logger with
// an LCD and buttons. Its display is drawn from its state; a button press is sent as a command
// byte: 1 Up, 2 Down, 3 OK, 4 Esc, 5 to 8 F1 to F4. F1 shows the readings, F2 the logging state,
// F3 the logger, F4 the calibration; Up and Down select a channel, OK shows the selected channel
// alone, Esc goes back to all channels.
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using VelleNix.Channels;
using VelleNix.ModelInformation;

namespace VelleNix
{
    public class Device_2000Series : Device
    {
        private const int DisplayWidth = 202, DisplayHeight = 106;

        private int _page;
        private int _selectedChannel;
        private bool _channelDetail;

        internal Device_2000Series(DeviceModelInformation modelInformation)
            : base(modelInformation)
        {
        }

        /// <summary>
        /// Reads the LCD; null when no logger is connected.
        /// </summary>
        public Bitmap GetDisplayImage()
        {
            if (!COMConnected)
                return null;
            string[] lines;
            lock (this)
            {
                SendPacket(CommandReadDisplay, new[] { (byte)_page });
                lines = DisplayLines();
            }

            var bitmap = new Bitmap(DisplayWidth, DisplayHeight);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericMonospace, 8f))
            {
                graphics.Clear(Color.FromArgb(178, 196, 150));
                for (int i = 0; i < lines.Length; i++)
                    graphics.DrawString(lines[i], font, Brushes.Black, 4f, 4f + i * 12f);
            }
            return bitmap;
        }

        /// <summary>
        /// Presses a button of the logger.
        /// </summary>
        public void SendUICommand(byte command)
        {
            if (command < 1 || command > 8)
                throw new ArgumentOutOfRangeException(nameof(command), command, "The logger has no such button.");
            lock (this)
            {
                SendPacket(CommandUserInterface, new[] { command });
                int channels = Math.Max(1, Channels.Count);
                switch (command)
                {
                    case 1: _selectedChannel = (_selectedChannel + channels - 1) % channels; break;
                    case 2: _selectedChannel = (_selectedChannel + 1) % channels; break;
                    case 3: _channelDetail = true; break;
                    case 4: _channelDetail = false; break;
                    default: _page = command - 5; _channelDetail = false; break;
                }
            }
        }

        private string[] DisplayLines()
        {
            switch (_page)
            {
                case 1:
                    return new[] { "STATUS", IsLogging ? "Logging" : "Stopped", "Readings: " + Readings, "Rate: " + ReadingRateSeconds + " s", "Wraps: " + Wraps };
                case 2:
                    return new[] { "LOGGER", Name, "Serial: " + SerialNumber, "ID: " + ID, "Revision: " + ModelInformation.Revision };
                case 3:
                    DateTime calibrated = CalibrationDate.ToUniversalTime();
                    return new[] { "CALIBRATION", calibrated == Extensions.MTEPOCH ? "Never" : calibrated.ToLocalTime().ToString("d", CultureInfo.CurrentCulture) }
                        .Concat(Channels.Select(c => string.Format(CultureInfo.CurrentCulture, "{0}: x{1:0.###} {2:+0.###;-0.###}", c.Name, c.Gain, c.Offset))).ToArray();
                default:
                    double[] values = GetCurrentValues();
                    var readings = Channels.Select((c, i) => (i == _selectedChannel ? ">" : " ") + ChannelText(c, values[i]));
                    if (_channelDetail && Channels.Count > 0)
                        readings = new[] { Channels[_selectedChannel].Description, ChannelText(Channels[_selectedChannel], values[_selectedChannel]) };
                    return new[] { "READINGS" }.Concat(readings).ToArray();
            }
        }

        private static string ChannelText(Channel channel, double value)
        {
            return double.IsNaN(value) ? channel.Name + ": off" : string.Format(CultureInfo.CurrentCulture, "{0}: {1:0.0} {2}", channel.Name, value, channel.DisplayUnit.Label);
        }
    }
}
