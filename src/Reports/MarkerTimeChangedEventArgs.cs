/*
 * Event data carrying a single DateTime, set once in the constructor and exposed read-only through
 * Time.
 */
using System;
using System.Windows.Controls;
using System.Printing;
using System.Windows;
using System.Windows.Xps.Packaging;
using System.Windows.Documents.Serialization;
using System.Windows.Xps.Serialization;

namespace LORRIRIA.Reports
{
    public class MarkerTimeChangedEventArgs : EventArgs
    {
        DateTime _time;

        public MarkerTimeChangedEventArgs(DateTime time)
        {
            _time = time;
        }
        
        public DateTime Time { get { return _time; } }
    }
}
