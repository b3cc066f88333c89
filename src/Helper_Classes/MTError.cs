using System;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// An error shown in the main window's log: what failed and the message.
    /// </summary>
    public class MTError
    {
        public MTError(string header, Exception exception, string details, string message)
        {
            Header = header;
            Message = message;
            Time = DateTime.Now;
        }

        public string Header { get; }

        public string Message { get; }

        public DateTime Time { get; }
    }
}
