using System;
using System.Collections.ObjectModel;
using System.Linq;
using MTCommon;
using MTControls.Helpers;
using LORRIRIA.Reports;

namespace LORRIRIA
{
    /// <summary>
    /// Alarm Ack comment template
    /// </summary>
    public class AlarmAcknowledgementCommentTemplateVM : NotifyPropertyChangedBase, ISelectedItem<AlarmAcknowledgementCommentTemplate>, IAddRemove
    {
        private AlarmAcknowledgementCommentTemplate _selectedTemplate;
        private readonly ObservableCollection<AlarmAcknowledgementCommentTemplate> _items;
        private readonly RelayCommand _addCommand;
        private readonly RelayCommand _deleteCommand;


        public AlarmAcknowledgementCommentTemplateVM()
        {
            // Works on a copy of the saved templates, so adds and removes here do not touch
            // Preferences.AlarmCommentTemplates directly.
            _items = new ObservableCollection<AlarmAcknowledgementCommentTemplate>(Preferences.AlarmCommentTemplates) ;
            // Preselects the first template, or null when none are saved, which disables editing
            // and deleting.
            this.SelectedItem = _items.FirstOrDefault();

            _addCommand = new RelayCommand(AddTemplate);
            _deleteCommand = new RelayCommand(DeleteTemplate,CanDeleteTemplate);
        }


        /// <summary>
        /// Whether a template should be added on load
        /// </summary>
        public bool AddOnLoad { get; set; }


        /// <summary>
        /// Template can only be edited if <see cref="SelectedItem"/> is not null
        /// </summary>
        public bool CanEdit => SelectedItem != null;


        /// <summary>
        /// Add a template
        /// </summary>
        public RelayCommand AddCommand => _addCommand;


        /// <summary>
        /// Remove a template
        /// </summary>
        public RelayCommand RemoveCommand => _deleteCommand;




        private void AddTemplate(object o)
        {
            AlarmAcknowledgementCommentTemplate template;

            template = new AlarmAcknowledgementCommentTemplate();
            template.Name = LORRIRIA.Properties.Resources.NewAlarmTemplate;
            this.Items.Add(template);
            // Selecting the new template right away lets the user edit its name and comments at
            // once.
            this.SelectedItem = template;
        }


        private bool CanDeleteTemplate(object o)
        {
            return SelectedItem != null;
        }


        private void DeleteTemplate(object o)
        {
            AlarmAcknowledgementCommentTemplate deletedTemplate = this.SelectedItem;
            // Index is taken before removal so the item that slides into this position can be
            // selected next.
            int idx = Items.IndexOf(SelectedItem);

            this.Items.Remove(deletedTemplate);

            // When the last item was removed, or the list is now empty, fall back to the new last
            // item (null if empty). Example: removing index 2 of 3 leaves 2 items, so index 1 is
            // selected.
            if (idx > Items.Count - 1 || Items.Count == 0)
            {
                SelectedItem = Items.LastOrDefault();
            }
            else
            {
                SelectedItem = Items[idx];
            }
        }

        

        /// <summary>
        /// Set when an item from the Items property has been selected
        /// </summary>
        public AlarmAcknowledgementCommentTemplate SelectedItem
        {
            get { return _selectedTemplate; }
            set
            {
                if (Equals(_selectedTemplate, value))
                    return;
                _selectedTemplate = value;




                // NotifyPropertyChanged
                OnPropertyChanged("SelectedItem");
                // CanEdit depends on SelectedItem, so it must be re-announced whenever the
                // selection changes.
                OnPropertyChanged("CanEdit");
            }
        }


        /// <summary>
        /// Collection of Alarm Templates to display to user for selection
        /// </summary>
        public ObservableCollection<AlarmAcknowledgementCommentTemplate> Items => _items;
    }
}
