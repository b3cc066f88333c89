/*
 * Collects an electronic signature from the user who is currently signed in: username, password,
 * comments and whether the accept option is checked. The sign handler checks the fields in a fixed
 * order and stops with a message at the first failure. It then authenticates, and only after that
 * stores a Signature and sets a true dialog result. Cancel only sets Signature to null.
 */
using System.Windows;

namespace LORRIRIA.Security
{
    /// <summary>
    /// Interaction logic for ElectronicSignatureDialog.xaml
    /// </summary>
    public partial class ElectronicSignatureDialog
    {
        public ElectronicSignatureDialog()
        {
            InitializeComponent();
        }

        public Signature Signature { get; private set; }

        private void btnSign_Click(object sender, RoutedEventArgs e)
        {
            string username = txtUsername.Text;
            string password = txtPassword.Password;
            string comments = txtComments.Text;

            if (string.IsNullOrWhiteSpace(username))
            {
                MessageBox.Show(Properties.SecurityRes.UsernameCannotBeEmpty);
                return;
            }
            else if (!username.Equals(Secure.CurrentUser.Username, System.StringComparison.InvariantCultureIgnoreCase))
            {
                // Reached when the typed name differs from Secure.CurrentUser.Username under an
                // invariant, case-insensitive comparison, so "ADMIN" still matches "admin".
                MessageBox.Show(Properties.SecurityRes.UsernameRequired);
                return;
            }

            if (string.IsNullOrWhiteSpace(password))
            {
                MessageBox.Show(Properties.Resources.PasswordCannotBeEmpty, Properties.Resources.EmptyPassword);
                return;
            }

            if (string.IsNullOrWhiteSpace(comments))
            {
                MessageBox.Show(Properties.SecurityRes.AdditionalCommentsRequired);
                return;
            }

            // Only these two results stop the handler; any other value returned by
            // AuthenticateUser falls through and the signature is accepted.
            switch (Secure.AuthenticateUser(username, password))
            {
                case LoginValidationResult.InvalidUsername:
                    MessageBox.Show(Properties.SecurityRes.UserDoesNotExist);
                    return;

                case LoginValidationResult.InvalidPassword:
                    MessageBox.Show(Properties.Resources.IncorrectPassword);
                    return;
            }

            // Signature stays null unless every check above has passed.
            this.Signature = new Signature(rbAccept.IsChecked.Value, comments);
            // When the window is shown modally, setting DialogResult closes it and makes
            // ShowDialog return true to the caller.
            DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Signature = null;
        }
    }
}
