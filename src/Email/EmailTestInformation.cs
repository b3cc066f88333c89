/*
 * Holds the outcome of e-mail tests: when a test was last attempted, when one last succeeded, and
 * the message and stack trace of a failure. Each setter stores a value only when it differs and
 * then raises change notification through the base class, passing the property's
 * serialization-name constant, whose text matches the property name. GetObjectData writes all four
 * values under those names. The private constructor reads them back through the setters, so each
 * restored value also raises a notification.
 */
using System;
using System.Runtime.Serialization;
using MTCommon;

// ReSharper disable CheckNamespace

namespace LORRIRIA.Email
// ReSharper restore CheckNamespace
{
    [Serializable]
    public partial class EmailTestInformation : NotifyPropertyChangedBase, ISerializable
    {
        /// <summary>
        /// These strings serve both as serialization keys and as the names passed to
        /// OnPropertyChanged. Changing their text breaks listeners that match on the property name
        /// and leaves data stored under the old key unread.
        /// </summary>
        private const string LastTestAttemptUtcSerializationName = "LastTestAttemptUtc";
        private const string LastSuccessfulTestUtcSerializationName = "LastSuccessfulTestUtc";
        private const string ExceptionMessageSerializationName = "ExceptionMessage";
        private const string ExceptionStackTraceSerializationName = "ExceptionStackTrace";
        private DateTime _lastTestAttemptUtc;
        private DateTime _lastSuccessfulTestUtc;
        private string _exceptionMessage;
        private string _exceptionStackTrace;

        #region ctor
        private EmailTestInformation(SerializationInfo info, StreamingContext context)
        {
            // Entries are matched by name, not read in a fixed order. An unknown name is skipped,
            // and a missing one leaves the field at its default: DateTime.MinValue for the dates
            // or null for the strings.
            foreach (var information in info)
            {
                switch (information.Name)
                {
                    case LastTestAttemptUtcSerializationName:
                        LastTestAttemptUtc = (DateTime)info.GetValue(information.Name, typeof(DateTime));
                        break;
                    case LastSuccessfulTestUtcSerializationName:
                        LastSuccessfulTestUtc = (DateTime)info.GetValue(information.Name, typeof(DateTime));
                        break;
                    case ExceptionMessageSerializationName:
                        ExceptionMessage = info.GetString(information.Name);
                        break;
                    case ExceptionStackTraceSerializationName:
                        ExceptionStackTrace = info.GetString(information.Name);
                        break;
                }
            }
        }
        #endregion

        #region LastTestAttemptUtc
        public DateTime LastTestAttemptUtc
        {
            get { return _lastTestAttemptUtc; }
            set
            {
                // Assigning the current value returns early, so no notification is raised for a
                // non-change.
                if (_lastTestAttemptUtc == value)
                    return;
                _lastTestAttemptUtc = value;
                OnPropertyChanged(LastTestAttemptUtcSerializationName);
            }
        }
        #endregion

        #region LastSuccessfulTestUtc
        public DateTime LastSuccessfulTestUtc
        {
            get { return _lastSuccessfulTestUtc; }
            set
            {
                if (_lastSuccessfulTestUtc == value)
                    return;
                _lastSuccessfulTestUtc = value;
                OnPropertyChanged(LastSuccessfulTestUtcSerializationName);
            }
        }
        #endregion

        #region ExceptionMessage
        public string ExceptionMessage
        {
            get { return _exceptionMessage; }
            set
            {
                // The static string.Equals accepts null on either side and compares ordinally.
                // Null to null counts as no change, while null to an empty string counts as a
                // change and notifies.
                if (string.Equals(_exceptionMessage, value))
                    return;
                _exceptionMessage = value;
                OnPropertyChanged(ExceptionMessageSerializationName);
            }
        }
        #endregion

        #region ExceptionStackTrace
        public string ExceptionStackTrace
        {
            get { return _exceptionStackTrace; }
            set
            {
                if (string.Equals(_exceptionStackTrace, value))
                    return;
                _exceptionStackTrace = value;
                OnPropertyChanged(ExceptionStackTraceSerializationName);
            }
        }
        #endregion

        #region Serialization
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            info.AddValue(LastTestAttemptUtcSerializationName, LastTestAttemptUtc);
            info.AddValue(LastSuccessfulTestUtcSerializationName, LastSuccessfulTestUtc);
            // A null message or stack trace is stored as null, and GetString in the constructor
            // hands it back as null.
            info.AddValue(ExceptionMessageSerializationName, ExceptionMessage);
            info.AddValue(ExceptionStackTraceSerializationName, ExceptionStackTrace);
        }
        #endregion
    }
}
