/*
 * Carries the automatic e-mail test settings: whether testing is enabled, the interval and its
 * interval type, and the contacts to notify. The properties are plain field wrappers with no
 * validation or change notification. GetObjectData stores the four values under fixed key names,
 * and the private constructor reads back whichever of those keys are present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

// ReSharper disable CheckNamespace

namespace LORRIRIA.Email
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Simple data structure object to view / modify auto e-mail test settings.
    /// It does not inherit from NotifyPropertyChangedBase since that may not be serializable and is thus a data bag.
    /// </summary>
    [Serializable]
    public sealed partial class EmailTestNotificationSettings : ISerializable
    {
        #region Constants
        /// <summary>
        /// Data is stored under the text of these keys, not the property names; the enabled flag
        /// uses "IsAutoTestEnabled". Changing any text leaves previously stored values unread, so
        /// they fall back to defaults.
        /// </summary>
        private const string AutoTestEnabledSerializationName = "IsAutoTestEnabled";
        private const string TestIntervalSerializationName = "TestInterval";
        private const string RecipientsSerializationName = "Recipients";
        private const string TestIntervalTypeSerializationName = "TestIntervalType";
        #endregion

        private bool _isAutoTestEnabled;
        private TimeSpan _testInterval;
        private EmailTestIntervalType _testIntervalType;
        private IEnumerable<Contact> _recipients;

        #region ctor
        private EmailTestNotificationSettings(SerializationInfo info, StreamingContext context)
        {
            // Unknown names are ignored. A missing entry keeps its default: false, TimeSpan.Zero,
            // the enum's zero value, or null recipients.
            foreach (var information in info)
            {
                switch (information.Name)
                {
                    case AutoTestEnabledSerializationName:
                        IsAutoTestEnabled = info.GetBoolean(information.Name);
                        break;
                    case TestIntervalSerializationName:
                        TestInterval = (TimeSpan)info.GetValue(information.Name, typeof(TimeSpan));
                        break;
                    case TestIntervalTypeSerializationName:
                        TestIntervalType = (EmailTestIntervalType)info.GetValue(information.Name, typeof(EmailTestIntervalType));
                        break;
                    case RecipientsSerializationName:
                        // The stored recipients object is whatever collection was assigned to
                        // Recipients, cast back to IEnumerable<Contact>.
                        Recipients = (IEnumerable<Contact>)info.GetValue(information.Name, typeof(IEnumerable<Contact>));
                        break;
                }
            }
        }
        #endregion

        #region IsAutoTestEnabled

        public bool IsAutoTestEnabled
        {
            get { return _isAutoTestEnabled; }
            set { _isAutoTestEnabled = value; }
        }
        #endregion

        #region TestInterval
        public TimeSpan TestInterval
        {
            get { return _testInterval; }
            // There is no validation, so a zero or negative TimeSpan is stored as given.
            set { _testInterval = value; }
        }
        #endregion

        #region TestIntervalType
        public EmailTestIntervalType TestIntervalType
        {
            get { return _testIntervalType; }
            set { _testIntervalType = value; }
        }
        #endregion

        #region Recipients
        public IEnumerable<Contact> Recipients
        {
            get { return _recipients; }
            // The setter keeps the reference it is given, so later changes to that collection show
            // through this property and are serialized with it.
            set { _recipients = value; }
        }
        #endregion

        #region Serialization
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            info.AddValue(AutoTestEnabledSerializationName, IsAutoTestEnabled);
            info.AddValue(TestIntervalSerializationName, TestInterval);
            info.AddValue(TestIntervalTypeSerializationName, TestIntervalType);
            // A null Recipients is written as null and restored as null.
            info.AddValue(RecipientsSerializationName, Recipients);
        }
        #endregion
    }
}
