using System;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// An error shown in the main window's log: what failed, the exception, details and the message.
    /// </summary>
    public class MTError
    {
        public MTError(string header, Exception exception, string details, string message)
        {
            Header = header;
            Exception = exception;
            Details = details;
            Message = message;
            Time = DateTime.Now;
        }

        public string Header { get; }

        public Exception Exception { get; }

        public string Details { get; }

        public string Message { get; }

        public DateTime Time { get; }
    }
}
