using System.Collections.ObjectModel;
using System.Linq;
using LORRIRIA.Email;

namespace LORRIRIA.PreferenceUI
{
    /// <summary>
    /// The e-mail contacts for editing: copies of the saved ones, which replace them on
    /// SaveChanges.
    /// </summary>
    public class ContactsVM : PrefsVM
    {
        public ObservableCollection<Contact> Contacts { get; } = new ObservableCollection<Contact>();

        public override void SaveChanges()
        {
            Preferences.Contacts = Contacts.ToList();
        }

        public override void LoadSettings()
        {
            foreach (Contact contact in Preferences.Contacts)
                Contacts.Add((Contact)contact.Clone());
        }
    }
}
