/*
 * Collects and validates account details in one of two modes: creating an account, where a
 * password is typed and checked against the rules in Secure.Settings, or editing an existing User,
 * where the password grid is hidden and the name and email fields start filled in. OK_Click runs
 * its checks in order. At the first failure it shows a message box and returns, leaving the dialog
 * open. Only when every check passes does it copy edits into the User and set DialogResult to
 * true. The entered values are exposed through read-only properties.
 */
using LORRIRIA.Properties;
using LORRIRIA.Security;
using MTCommon;
using MTControls;
using System.Windows;
using System.Windows.Controls;
using MTCommon.Extensions;
using System.Linq;

namespace LORRIRIA.Security
{
    /// <summary>
    /// Interaction logic for AccountSetupDialog.xaml
    /// </summary>
    public partial class AccountSetupDialog : IconlessWindow
    {
        /// <summary>
        /// Null in create mode. The second constructor sets it to the user being edited, and
        /// OK_Click writes that user's name and email fields back.
        /// </summary>
        private User editUser = null;

        public AccountSetupDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the fields from the user and collapses gridPass. OK_Click tests that visibility,
        /// so the password rules are skipped when editing.
        /// </summary>
        public AccountSetupDialog(User user)
            : this()
        {
            editUser = user;
            txtUsername.Text = user.Username;
            gridPass.Visibility = Visibility.Collapsed;
            txtFirstName.Text = user.FirstName;
            txtLastName.Text = user.LastName;
            txtEmail.Text = user.Email;
        }

        #region Public Properties
        /// <summary>
        /// Each property reads the live control, so it returns whatever the field holds at the
        /// moment it is read.
        /// </summary>
        public string Password { get { return txtPassword.Password; } }
        public string FirstName { get { return txtFirstName.Text; } }
        public string LastName { get { return txtLastName.Text; } }
        public string Email { get { return txtEmail.Text; } }
        #endregion

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // These checks run only in create mode. Blank and mismatched passwords are rejected
            // before any policy rule is tested.
            if (gridPass.Visibility == Visibility.Visible)
            {
                if (string.IsNullOrWhiteSpace(txtPassword.Password))
                {
                    MessageBox.Show(LORRIRIA.Properties.Resources.PasswordCannotBeEmpty, LORRIRIA.Properties.Resources.EmptyPassword);
                    return;
                }

                if (!txtPassword.Password.Equals(txtPasswordConfirm.Password))
                {
                    MessageBox.Show(LORRIRIA.Properties.Resources.PasswordConfirmationDoesNotMatch, LORRIRIA.Properties.Resources.PasswordMismatch);
                    return;
                }

                if (Password.Any(a => a.IsWhiteSpaceExtended()))
                {
                    MessageBox.Show(LORRIRIA.Properties.Resources.PasswordCannotHaveSpaces, LORRIRIA.Properties.SecurityRes.InvalidPasswordCharacters);
                    return;
                }


                // Fails if any enabled rule is broken, where a special character is anything that
                // is not a letter or digit. For example, with a minimum of 8 and capitals
                // required, "password1" passes the length test but fails because it has no
                // uppercase letter.
                if (Password.Length < Secure.Settings.MinimumPasswordLength ||
                    (Secure.Settings.PasswordMustIncludeCapitalLetter &&
                         !Password.Any(char.IsUpper)) ||
                    (Secure.Settings.PasswordMustIncludeNumber &&
                         !Password.Any(char.IsDigit)) ||
                    (Secure.Settings.PasswordMustIncludeSpecialChar &&
                         !Password.Any(c => !char.IsLetterOrDigit(c))))
                {
                    // The message lists every enabled rule, not only the broken ones, after the
                    // formatted minimum-length line.
                    string requirements = string.Format(SecurityRes.CharMinRequirementFormat, Secure.Settings.MinimumPasswordLength);

                    if (Secure.Settings.PasswordMustIncludeCapitalLetter)
                        requirements += "\n   - " + SecurityRes.MustIncludeCapitalLetter;

                    if (Secure.Settings.PasswordMustIncludeNumber)
                        requirements += "\n   - " + SecurityRes.MustIncludeNumber;

                    if (Secure.Settings.PasswordMustIncludeSpecialChar)
                        requirements += "\n   - " + SecurityRes.MustIncludeSpecialChar;

                    MessageBox.Show(SecurityRes.PasswordMustMeetRequirementsColon + "\n" + requirements, SecurityRes.PasswordRequirementsNotMet);
                    return;
                }
            }

            if (!txtEmail.Text.IsValidEmail())
            {
                MessageBox.Show(LORRIRIA.Properties.Resources.EmailMustBeInAValidFormat, LORRIRIA.Properties.Resources.InvalidEmailFormat);
                return;
            }

            // Reports a conflict if another user has the same email, compared ignoring case. In
            // edit mode the edited user's own record is skipped by matching its username ignoring
            // case, so an unchanged email passes. In create mode every user is compared.
            if (Secure.Users.Any(u => (editUser != null && u.Username.Equals(editUser.Username, System.StringComparison.InvariantCultureIgnoreCase)) == false && u.Email.Equals(txtEmail.Text, System.StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show(SecurityRes.EmailAssignedToAnotherUser, SecurityRes.EmailInUse);
                return;
            }

            if (editUser != null)
            {
                // Each field is assigned only when an ordinal, case-sensitive comparison finds
                // that it changed.
                if (!editUser.FirstName.Equals(txtFirstName.Text))
                    editUser.FirstName = txtFirstName.Text;

                if (!editUser.LastName.Equals(txtLastName.Text))
                    editUser.LastName = txtLastName.Text;

                if (!editUser.Email.Equals(txtEmail.Text))
                    editUser.Email = txtEmail.Text;
            }

            // Setting DialogResult closes a window shown with ShowDialog and reports success to
            // its caller.
            DialogResult = true;
        }
    }
}
