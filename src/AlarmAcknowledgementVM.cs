using System.Collections.ObjectModel;
using LORRIRIA.Helper_Classes;

namespace LORRIRIA
{
    /// <summary>
    /// Alarm Ack VM
    /// </summary>
    public class AlarmAcknowledgementVM : ViewModelViewServiceBase
    {
        private AlarmAcknowledgement _acknowledgement;
        private AlarmAcknowledgementCommentTemplate _selectedCommentTemplate;

        /// <summary>
        /// Intialize with a service
        /// </summary>
        /// <param name="service"></param>
        public AlarmAcknowledgementVM(ViewService service)
            : base(service)
        {
            // The acknowledgement exists from construction, so Action and Comments never
            // dereference null.
            _acknowledgement = new AlarmAcknowledgement();
        }


        /// <summary>
        /// Name for action or abbreviated comment
        /// </summary>
        public string Action
        {
            get { return _acknowledgement.ActionName; }
            // Raises its own notification because the view binds to this VM, not to the wrapped
            // acknowledgement.
            set { _acknowledgement.ActionName = value; OnPropertyChanged("Action"); }
        }


        /// <summary>
        /// Comments for alarm acknowledgement
        /// </summary>
        public string Comments
        {
            get { return _acknowledgement.Comments; }
            set { _acknowledgement.Comments = value; OnPropertyChanged("Comments"); }
        }


        /// <summary>
        /// User can select from these templates and then change the comments after it fills
        /// </summary>
        public ObservableCollection<AlarmAcknowledgementCommentTemplate> CommentTemplates => Preferences.AlarmCommentTemplates;


        /// <summary>
        /// The template that is selected that will fill in the comments
        /// </summary>
        public AlarmAcknowledgementCommentTemplate SelectedTemplate
        {
            get { return _selectedCommentTemplate; }
            set
            {
                if (Equals(_selectedCommentTemplate, value))
                    return;
                _selectedCommentTemplate = value;
                // Choosing a template overwrites any comments already typed; the user can edit
                // them afterwards. Clearing the selection leaves them.
                if (_selectedCommentTemplate != null)
                    this.Comments = _selectedCommentTemplate.Comments;
                OnPropertyChanged("SelectedTemplate");
            }
        }
    }
}
