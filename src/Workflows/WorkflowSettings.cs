/*
 * Holds a workflow's retry and failure-email options and controls their serialized form through
 * ISerializable. GetObjectData writes the four settings under fixed entry names. The private
 * constructor reads them back by those same names through the property setters, so renaming a
 * constant stops previously stored values from being read.
 */
using LORRIRIA.Email;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LORRIRIA.Workflows
{
    [Serializable]
    public sealed class WorkflowSettings : ISerializable
    {
        private const string ActionRetryEnabledSerializationName = "IsActionRetryEnabled";
        private const string ActionRetryCountSerializationName = "ActionRetryCount";
        private const string FailureEmailEnabledSerializationName = "IsFailureEmailEnabled";
        private const string EmailListSerializationName = "EmailRecipients";

        private bool _IsActionRetryEnabled;
        private int _ActionRetryCount;
        private bool _IsFailureEmailEnabled;
        /// <summary>
        /// Starts as an empty list, so a fresh instance has no recipients instead of null; the
        /// setter accepts any sequence, including null.
        /// </summary>
        private IEnumerable<Contact> _EmailRecipients = new List<Contact>();

        public WorkflowSettings()
        {
        }

        /// <summary>
        /// Invoked by the serialization runtime; because the class is sealed, this constructor can
        /// stay private.
        /// </summary>
        private WorkflowSettings(SerializationInfo info, StreamingContext context)
        {
            // Entries are matched by name, so a stream missing one leaves that setting at its
            // default (false, 0 or no recipients), and unknown names are ignored.
            foreach(SerializationEntry item in info)
            {
                switch(item.Name)
                {
                    case ActionRetryEnabledSerializationName:
                        IsActionRetryEnabled = info.GetBoolean(item.Name);
                        break;
                    case ActionRetryCountSerializationName:
                        ActionRetryCount = info.GetInt32(item.Name);
                        break;
                    case FailureEmailEnabledSerializationName:
                        IsFailureEmailEnabled = info.GetBoolean(item.Name);
                        break;
                    case EmailListSerializationName:
                        // The value is read as an object and then cast, so the stored value must
                        // be an IEnumerable<Contact> or the cast throws.
                        EmailRecipients = (IEnumerable<Contact>)info.GetValue(item.Name, typeof(IEnumerable<Contact>));
                        break;
                }
            }
        }

        public bool IsActionRetryEnabled { get { return _IsActionRetryEnabled; } set { _IsActionRetryEnabled = value; } }

        /// <summary>
        /// No range is enforced, so any int, including zero or a negative value, is kept and
        /// serialized unchanged.
        /// </summary>
        public int ActionRetryCount { get { return _ActionRetryCount; } set { _ActionRetryCount = value; } }

        public bool IsFailureEmailEnabled { get { return _IsFailureEmailEnabled; } set { _IsFailureEmailEnabled = value; } }

        public IEnumerable<Contact> EmailRecipients { get { return _EmailRecipients; } set { _EmailRecipients = value; } }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if(info == null)
            {
                throw new ArgumentNullException("info");
            }

            info.AddValue(ActionRetryEnabledSerializationName, IsActionRetryEnabled);
            info.AddValue(ActionRetryCountSerializationName, ActionRetryCount);
            info.AddValue(FailureEmailEnabledSerializationName, IsFailureEmailEnabled);
            // The recipients sequence is added as a single object, so its concrete type, not only
            // the interface, must be serializable.
            info.AddValue(EmailListSerializationName, EmailRecipients);
        }
    }
}
