/*
 * Sends a templated email when a workflow runs. The static constructor builds one shared
 * Replacements table that maps placeholder names to functions over devices, triggers or the
 * current time. Execute substitutes those placeholders into the XAML body, escaping each value as
 * XML. It then parses the body into a flow document, converts that to HTML and sends it to the
 * recipient under the substituted subject. The body, recipient and subject survive through the
 * serialization constructor, GetObjectData and Clone. IsValid requires all three to be filled.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Runtime.Serialization;
using System.Windows.Controls;
using System.Windows.Markup;
using VelleNix;
using MTCommon;
using MTControls;
using LORRIRIA.Helper_Classes;
using LORRIRIA.Email;
using LORRIRIA.Workflows.WorkFlowTriggers;
using LORRIRIA.Properties;

namespace LORRIRIA.Workflows.WorkFlowActions
{
    /// <summary>
    /// Sends an email.
    /// </summary>
    [Serializable]
    public class SendEmailWorkFlowAction : WorkFlowAction
    {
        #region Static Constructors

        /// <summary>
        /// This runs once for the type, before first use, so every instance shares one table. Each
        /// entry's name is the literal token searched for in the text. Device and trigger entries
        /// join a prefix constant with a field constant.
        /// </summary>
        static SendEmailWorkFlowAction()
        {
            // PerformSubstitutions applies the entries in this list order, so text inserted by an
            // earlier entry is searched again by every later entry.
            Replacements = new List<EmailSub>
            {
                new DevicesEmailSub($"{DEVICE_STRING}{SERIAL_STRING}", WorkflowsRes.EmailActionSubSerialDesc, d=>d.SerialNumber),
                new DevicesEmailSub($"{DEVICE_STRING}{ID_STRING}", WorkflowsRes.EmailActionSubIDDesc, d=>d.ID),
                new DevicesEmailSub($"{DEVICE_STRING}{DEVICENAME_STRING}", WorkflowsRes.EmailActionSubNameDesc, d=>d.Name),
                new DevicesEmailSub($"{DEVICE_STRING}{READINGS_STRING}", WorkflowsRes.EmailActionSubReadingsDesc, d=>d.Readings.ToString()),
                new DevicesEmailSub($"{DEVICE_STRING}{INTERVAL_STRING}", WorkflowsRes.EmailActionSubIntervalDesc, d=>d.ReadingRate.ToString()),
                new TriggersEmailSub($"{TRIGGER_STRING}{TNAME_STRING}", WorkflowsRes.EmailActionSubTriggerNameDesc, a=>a.Name),
                new TriggersEmailSub($"{TRIGGER_STRING}{TINFO_STRING}", WorkflowsRes.EmailActionSubTriggerDescDesc, a=>a.Description),
                new WildEmailSub(TIME_STRING, WorkflowsRes.EmailActionSubTimeDesc, ()=> DateTime.Now.ToString(Helpers.GetShortTimeFormat())),
                new WildEmailSub(DATE_STRING, WorkflowsRes.EmailActionSubDateDesc, ()=> DateTime.Now.ToString(Helpers.GetShortDateFormat()))
            };
        }

        #endregion Static Constructors

        #region Constructors

        /// <summary>
        /// Constructor for <see cref="SendEmailWorkFlowAction"/> objects.
        /// </summary>
        public SendEmailWorkFlowAction()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SendEmailWorkFlowAction"/> class with the specified serialization information
        /// and context.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The serialization context.</param>
        private SendEmailWorkFlowAction(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Walking the stored entries, instead of asking for each name (GetString fails on an
            // absent name), lets a missing entry be skipped. The field then keeps its default, so
            // EmailText keeps the built-in body.
            var enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var element = enumerator.Current;
                switch (element.Name)
                {
                    case EmailTextPropertyString:
                        // Assigning through the setter also raises the change notification.
                        EmailText = info.GetString(element.Name);
                        break;

                    case RecipientPropertyString:
                        // The recipient was stored as an object, so it is read back by type and
                        // cast to Contact.
                        Recipient = (Contact)info.GetValue(element.Name, typeof(Contact));
                        break;

                    case SubjectPropertyString:
                        Subject = info.GetString(element.Name);
                        break;
                }
            }
        }

        #endregion Constructors

        #region Fields

        private const string EmailTextPropertyString = "EmailText";
        private const string RecipientPropertyString = "Recipient";
        private const string SubjectPropertyString = "Subject";

        /// <summary>
        /// The default body is three resource texts with a blank line between each pair.
        /// </summary>
        private string _EmailText = string.Format("{0}\n\n{1}\n\n{2}", WorkflowsRes.EmailActionText1, WorkflowsRes.EmailActionText2, WorkflowsRes.EmailActionText3);
        private Contact _Recipient;
        private string _Subject;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Shared by all instances; only the static constructor assigns it.
        /// </summary>
        public static List<EmailSub> Replacements { get; private set; }

        /// <summary>
        /// Gets the name of the action.
        /// </summary>
        public override string Name => WorkflowsRes.EmailActionName;

        /// <summary>
        /// Gets or sets the email text.
        /// </summary>
        public string EmailText
        {
            get => _EmailText;
            set
            {
                // An equal value returns early, so no change notification is raised; string ==
                // compares contents.
                if (value == _EmailText)
                {
                    return;
                }
                _EmailText = value;
                OnPropertyChanged(EmailTextPropertyString);
            }
        }

        /// <summary>
        /// Gets or sets the recipient.
        /// </summary>
        public Contact Recipient
        {
            get => _Recipient;
            set
            {
                if (value == _Recipient)
                {
                    return;
                }
                _Recipient = value;
                OnPropertyChanged(RecipientPropertyString);
            }
        }

        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        public string Subject
        {
            get => _Subject;
            set
            {
                if (value == _Subject)
                {
                    return;
                }
                _Subject = value;
                OnPropertyChanged(SubjectPropertyString);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Executes this <see cref="WorkFlowAction"/>.
        /// </summary>
        /// <param name="result"></param>
        public override void Execute(WorkFlowExecutionResult result)
        {
            var fd = new FlowDocument();
            // Substitutions run on the XAML text before it is parsed, so each substituted value is
            // escaped as XML text. The text must parse to a Section, because anything else gives a
            // null block here.
            Block block = XamlReader.Parse(PerformSubstitutions(EmailText, result.Triggers, true)) as Block;
            fd.Blocks.Add(block as Section);
            string html = MTControls.Helpers.XAMLtoHTML.HtmlFromXamlConverter.ConvertXamlToHtml(XamlWriter.Save(fd));
            // The subject is not parsed as XAML, so it is substituted without escaping. Recipient
            // is dereferenced here, so it must be set, as IsValid requires.
            EmailHelper.Send(Recipient.Email, PerformSubstitutions(Subject, result.Triggers), html, true);
        }

        public override bool IsValid()
        {
            // Whitespace-only subject or body text counts as missing, as does a null recipient.
            if (Recipient != null && !string.IsNullOrWhiteSpace(Subject) && !string.IsNullOrWhiteSpace(EmailText))
            {
                return true;
            }
            return false;
        }

        public override WorkFlowAction Clone()
        {
            // Each setting is assigned through its setter on the new instance.
            SendEmailWorkFlowAction action = new SendEmailWorkFlowAction();
            action.EmailText = EmailText;
            action.Recipient = Recipient;
            action.Subject = Subject;
            return action;
        }

        /// <summary>
        /// Each entry replaces every occurrence of its name with the value it computes from the
        /// triggers. With escapeXml true, a device name "A&amp;B" is inserted as "A&amp;amp;B", so
        /// the XAML body still parses afterwards.
        /// </summary>
        public string PerformSubstitutions(string s, IList<TriggerExecutionResult> triggers, bool escapeXml = false)
        {
            foreach (var sub in Replacements)
            {
                string value = sub.GetSub(triggers);
                // The value is computed once per entry, even when the name does not occur in s.
                s = s.Replace(sub.Name, escapeXml ? System.Security.SecurityElement.Escape(value) : value);
            }

            return s;
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is written first, matching the serialization constructor, which passes
            // info to the base. The three names added here are the same ones that constructor
            // reads back.
            base.GetObjectData(info, context);
            info.AddValue(EmailTextPropertyString, EmailText);
            info.AddValue(RecipientPropertyString, Recipient);
            info.AddValue(SubjectPropertyString, Subject);
        }

        #endregion Methods
    }
}
