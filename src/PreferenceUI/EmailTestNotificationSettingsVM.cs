/*
 * Holds an editable copy of the email test notification settings for a preferences page and writes
 * it back. LoadSettings copies Preferences.EmailTestSettings into the bindable properties and the
 * recipient list. SaveChanges converts the amount and unit back to a TimeSpan, stores the
 * recipients, and starts or stops EmailSettingsTestTimer when the enabled flag changed. Recipients
 * are edited through two commands that use a selection dialog and a selection view model wrapping
 * the same collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using VelleNix;
using MTControls.Helpers;
using MTControls.ViewModels;
using LORRIRIA.Controls;
using LORRIRIA.Email;
using LORRIRIA.Properties;
using LORRIRIA.Helper_Classes;

namespace LORRIRIA.PreferenceUI
{
    public class EmailTestNotificationSettingsVM : ViewModelViewServiceBase
    {
        private bool _isAutoTestEnabled;
        private int _testIntervalAmount;
        private EmailTestIntervalType _testIntervalType;
        /// <summary>
        /// The single list that the selection view model wraps, the add and remove commands edit,
        /// and SaveChanges copies out; it is created once and never replaced.
        /// </summary>
        private readonly ObservableCollection<Contact> _recipients;
        private readonly SelectedItemCollectionVM2<Contact> _selectedRecipientsVM;
        private readonly ICommand _addRecipientsCommand;
        private readonly ICommand _removeRecipientsCommand;

        #region Constructors

        public EmailTestNotificationSettingsVM(ViewService viewService)
            : base(viewService)
        {
            _recipients = new ObservableCollection<Contact>();
            _selectedRecipientsVM = new SelectedItemCollectionVM2<Contact>(Recipients);
            _addRecipientsCommand = new RelayCommand(_ => AddRecipients());
            // Remove is enabled only while at least one recipient is selected.
            _removeRecipientsCommand = new RelayCommand(_ => RemoveRecipients(),
                                                        _ => EmailRecipientsVM.SelectedItems.Any());
        }

        #endregion

        #region Properties

        public bool IsAutoTestEnabled
        {
            get { return _isAutoTestEnabled; }

            set
            {
                // Equal values return early, so bindings see a change event only for a real
                // change; the two setters below follow the same pattern.
                if (_isAutoTestEnabled == value)
                    return;

                _isAutoTestEnabled = value;
                OnPropertyChanged("IsAutoTestEnabled");
            }
        }

        public int TestIntervalAmount
        {
            get { return _testIntervalAmount; }

            set
            {
                if (_testIntervalAmount == value)
                    return;

                _testIntervalAmount = value;
                OnPropertyChanged("TestIntervalAmount");
            }
        }

        public EmailTestIntervalType TestIntervalType
        {
            get { return _testIntervalType; }

            set
            {
                if (_testIntervalType == value)
                    return;

                _testIntervalType = value;
                OnPropertyChanged("TestIntervalType");
            }
        }

        public ObservableCollection<Contact> Recipients { get { return _recipients; } }

        public SelectedItemCollectionVM2<Contact> EmailRecipientsVM { get { return _selectedRecipientsVM; } }

        public ICommand AddRecipientsCommand { get { return _addRecipientsCommand; } }

        public ICommand RemoveRecipientsCommand { get { return _removeRecipientsCommand; } }

        #endregion

        #region Methods

        private void AddRecipients()
        {
            // Offers only contacts not already in Recipients, by Contact equality, so the dialog
            // cannot add a duplicate; a false or null dialog result adds nothing.
            var dialog = new ListSelectionDialog(Preferences.Contacts.Except(Recipients), Resources.AddContacts, false);

            bool? success = ViewService.ShowDialog(dialog);

            if (success.GetValueOrDefault())
            {
                foreach (Contact c in dialog.SelectedItems)
                {
                    Recipients.Add(c);
                }
            }
        }

        private void RemoveRecipients()
        {
            // The selection is copied to an array first, so the loop does not enumerate a
            // selection that the removals may alter.
            foreach (Contact c in EmailRecipientsVM.SelectedItems.ToArray())
            {
                Recipients.Remove(c);
            }
        }

        public void SaveChanges()
        {
            EmailTestNotificationSettings emailTestSettings = Preferences.EmailTestSettings;

            // Compared against the stored value before it is overwritten, so the timer below is
            // touched only on a real on/off change, not on every save.
            bool enabledChanged = (emailTestSettings.IsAutoTestEnabled != IsAutoTestEnabled);
            emailTestSettings.IsAutoTestEnabled = IsAutoTestEnabled;
            emailTestSettings.TestIntervalType = TestIntervalType;
            // The amount is read in the chosen unit, so 3 with Hours becomes a three-hour
            // interval; a unit outside the three cases leaves TestInterval as it was.
            switch (TestIntervalType)
            {
                case EmailTestIntervalType.Minutes:
                    emailTestSettings.TestInterval = TimeSpan.FromMinutes(TestIntervalAmount);
                    break;
                case EmailTestIntervalType.Hours:
                    emailTestSettings.TestInterval = TimeSpan.FromHours(TestIntervalAmount);
                    break;
                case EmailTestIntervalType.Days:
                    emailTestSettings.TestInterval = TimeSpan.FromDays(TestIntervalAmount);
                    break;
            }
            // Recipients are stored as an array copy, then the settings object is assigned back to
            // Preferences.
            emailTestSettings.Recipients = Recipients.ToArray();

            Preferences.EmailTestSettings = emailTestSettings;

            if (enabledChanged)
            {
                if (IsAutoTestEnabled)
                    EmailSettingsTestTimer.Start();
                else
                    EmailSettingsTestTimer.Stop();
            }
        }

        public void LoadSettings()
        {
            EmailTestNotificationSettings emailTestSettings = Preferences.EmailTestSettings;

            IsAutoTestEnabled = emailTestSettings.IsAutoTestEnabled;
            TestIntervalType = emailTestSettings.TestIntervalType;

            // Converting back truncates to whole units: a stored 90-minute interval with type
            // Hours loads as (int)1.5 = 1.
            switch (TestIntervalType)
            {
                case EmailTestIntervalType.Minutes:
                    TestIntervalAmount = (int)emailTestSettings.TestInterval.TotalMinutes;
                    break;
                case EmailTestIntervalType.Hours:
                    TestIntervalAmount = (int)emailTestSettings.TestInterval.TotalHours;
                    break;
                case EmailTestIntervalType.Days:
                    TestIntervalAmount = (int)emailTestSettings.TestInterval.TotalDays;
                    break;
            }
            // Contacts are appended to whatever Recipients already holds; the list is not cleared
            // first.
            foreach (var contact in emailTestSettings.Recipients)
            {
                Recipients.Add(contact);
            }
        }
        #endregion
    }
}
