/*
 * Stores the action name and comments for one alarm acknowledgement, and raises a property-changed
 * notification only when a setter receives a different value.
 */
using System.Windows;
using System.Windows.Controls;
using MTCommon;
using MTControls.Helpers;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Reports;

namespace LORRIRIA
{
    public class AlarmAcknowledgement : NotifyPropertyChangedBase
    {
        private string _actionName;
        private string _comments;

        public string ActionName
        {
            get => _actionName;
            set
            {
                // Equals on strings compares text, not references, and treats two nulls as equal,
                // so assigning the same text again raises no notification.
                if (Equals(_actionName, value))
                {
                    return;
                }

                _actionName = value;
                OnPropertyChanged("ActionName");
            }
        }

        public string Comments
        {
            get => _comments;
            set
            {
                if (Equals(_comments, value))
                {
                    return;
                }

                _comments = value;
                OnPropertyChanged("Comments");
            }
        }
    }
}
