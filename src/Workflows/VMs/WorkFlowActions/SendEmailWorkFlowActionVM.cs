using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using LORRIRIA.Email;
using LORRIRIA.Workflows.WorkFlowActions;
using MTControls.Helpers;

namespace LORRIRIA.Workflows.VMs.WorkFlowActions
{
    /// <summary>
    /// The editor of an e-mail action: its recipient among the contacts, its subject, and its text,
    /// kept in the action as the XAML of a section with a paragraph for each line, into which the
    /// tokens may be put.
    /// </summary>
    public class SendEmailWorkFlowActionVM : WorkflowActionPropertiesVM
    {
        public SendEmailWorkFlowActionVM(SendEmailWorkFlowAction item, Helper_Classes.ViewService service)
            : base(item, service)
        {
            InsertSubstitutionCommand = new RelayCommand(a => Text += ((EmailSub)a).Name);
            try
            {
                XamlReader.Parse(item.EmailText);
            }
            catch (XamlParseException)
            {
                // The built-in text is plain; it is kept as a section from here on.
                Text = item.EmailText;
            }
        }

        private SendEmailWorkFlowAction Action
        {
            get { return (SendEmailWorkFlowAction)Item; }
        }

        public IEnumerable<Contact> Contacts
        {
            get { return Preferences.Contacts; }
        }

        public IEnumerable<EmailSub> Substitutions
        {
            get { return SendEmailWorkFlowAction.Replacements; }
        }

        public ICommand InsertSubstitutionCommand { get; }

        /// <summary>The e-mail's text, a line for each paragraph.</summary>
        public string Text
        {
            get
            {
                var section = (Section)XamlReader.Parse(Action.EmailText);
                return new TextRange(section.ContentStart, section.ContentEnd).Text.TrimEnd('\r', '\n');
            }
            set
            {
                var section = new Section();
                foreach (string line in value.Replace("\r\n", "\n").Split('\n'))
                    section.Blocks.Add(new Paragraph(new Run(line)));
                Action.EmailText = XamlWriter.Save(section);
                OnPropertyChanged("Text");
            }
        }
    }
}
