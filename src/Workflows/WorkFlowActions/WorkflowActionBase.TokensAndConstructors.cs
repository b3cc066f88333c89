/*
 * Holds the token parts and the base constructors for workflow actions. A token is a prefix
 * (DEVICE_STRING or TRIGGER_STRING) followed by a field part. The serialization constructor reads
 * nothing, so subclasses restore their own fields.
 */
using System.Runtime.Serialization;

namespace LORRIRIA.Workflows.WorkFlowActions
{
    public abstract partial class WorkFlowAction
    {
        // The parts of the tokens an e-mail's text may hold, e.g. [Device.Serial] or [Trigger.Name].
        public const string DEVICE_STRING = "[Device.";
        public const string SERIAL_STRING = "Serial]";
        public const string ID_STRING = "ID]";
        public const string DEVICENAME_STRING = "Name]";
        public const string READINGS_STRING = "Readings]";
        public const string INTERVAL_STRING = "Interval]";
        public const string TRIGGER_STRING = "[Trigger.";
        /// <summary>
        /// Same text as DEVICENAME_STRING; only the prefix tells a trigger name from a device name.
        /// </summary>
        public const string TNAME_STRING = "Name]";
        public const string TINFO_STRING = "Description]";
        public const string TIME_STRING = "[Time]";
        public const string DATE_STRING = "[Date]";

        protected WorkFlowAction()
        {
        }

        protected WorkFlowAction(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
