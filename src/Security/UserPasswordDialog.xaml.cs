/*
 * Takes a new password twice and closes with DialogResult true only once every check in OK_Click
 * passes, in a fixed order that reports only the first failure. IsSetPassword must be set before
 * the window loads, because loading hides or shows the current-password field from it. The caller
 * reads Password after the dialog closes.
 */
using System;
using System.Linq;
using System.Windows;
using LORRIRIA.Properties;
using MTControls;
using MTCommon.Extensions;

namespace LORRIRIA.Security
{
    /// <summary>
    /// Asks for a new password under the password rules of the security settings; changing the
    /// current user's password asks for the current one first.
    /// </summary>
    public partial class UserPasswordDialog : IconlessWindow
    {
        public UserPasswordDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Whether a password is set without the current one being asked for.
        /// </summary>
        public bool IsSetPassword { get; set; }

        /// <summary>
        /// A further check of the new password; false keeps the dialog open.
        /// </summary>
        public Func<string, bool> PerformAdditionalValidation { get; set; }

        public string Password
        {
            get { return txtPassword.Password; }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Visibility is set once at load, so changing IsSetPassword later changes what OK
            // checks but not which fields show.
            lblCurrentPassword.Visibility = txtCurrentPassword.Visibility = IsSetPassword ? Visibility.Collapsed : Visibility.Visible;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // The current password is checked first, so a wrong one is reported before anything
            // about the new one.
            if (!IsSetPassword && !Secure.AuthenticateCurrentUser(txtCurrentPassword.Password))
            {
                MessageBox.Show(Properties.Resources.IncorrectPassword);
                return;
            }

            if (string.IsNullOrWhiteSpace(Password))
            {
                MessageBox.Show(Properties.Resources.PasswordCannotBeEmpty, Properties.Resources.EmptyPassword);
                return;
            }

            // The comparison is ordinal, so a confirmation that differs only in letter case is a
            // mismatch.
            if (!Password.Equals(txtPasswordConfirm.Password))
            {
                MessageBox.Show(Properties.Resources.PasswordConfirmationDoesNotMatch, Properties.Resources.PasswordMismatch);
                return;
            }

            // Any character that IsWhiteSpaceExtended reports, anywhere in the password, rejects
            // it.
            if (Password.Any(a => a.IsWhiteSpaceExtended()))
            {
                MessageBox.Show(Properties.Resources.PasswordCannotHaveSpaces, SecurityRes.InvalidPasswordCharacters);
                return;
            }

            SecuritySettings settings = Secure.Settings;
            if (!Secure.MeetsPasswordRequirements(Password, settings))
            {
                // With a minimum of 8 and capital and number rules on, the message is the
                // formatted length line, then a "   - " line for the capital and one for the
                // number.
                string requirements = string.Format(SecurityRes.CharMinRequirementFormat, settings.MinimumPasswordLength);
                if (settings.PasswordMustIncludeCapitalLetter)
                    requirements += "\n   - " + SecurityRes.MustIncludeCapitalLetter;
                if (settings.PasswordMustIncludeNumber)
                    requirements += "\n   - " + SecurityRes.MustIncludeNumber;
                if (settings.PasswordMustIncludeSpecialChar)
                    requirements += "\n   - " + SecurityRes.MustIncludeSpecialChar;
                MessageBox.Show(SecurityRes.PasswordMustMeetRequirementsColon + "\n" + requirements, SecurityRes.PasswordRequirementsNotMet);
                return;
            }

            // The caller's own check runs last and shows its own message; a null check is skipped.
            if (PerformAdditionalValidation != null && !PerformAdditionalValidation(Password))
                return;

            DialogResult = true;
        }
    }
}
