/*
 * Serializable named block of comment text that can fill in acknowledgement comments when
 * selected; each setter ignores an unchanged value and otherwise raises a notification.
 */
using System;
using MTCommon;

namespace LORRIRIA
{
    [Serializable]
    public class AlarmAcknowledgementCommentTemplate : NotifyPropertyChangedBase
    {
        private String _name;
        private String _comments;

        public String Name
        {
            get { return _name; }
            set
            {
                // Static Equals compares the strings by value and handles null, so assigning
                // identical text fires no notification.
                if (Equals(_name, value))
                    return;
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public String Comments
        {
            get { return _comments; }
            set
            {
                if (Equals(_comments, value))
                    return;
                _comments = value;
                OnPropertyChanged("Comments");
            }
        }
    }
}
