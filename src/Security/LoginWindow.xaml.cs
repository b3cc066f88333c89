namespace LORRIRIA.Security
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using LORRIRIA.Properties;

    /// <summary>
    /// Interaction logic for LoginWindow.xaml
    /// </summary>
    public partial class LoginWindow : Window
    {
        #region Data Members

        // Stores the username of the most recently attempted user. Allows the dictionary of login attempts to stay accurate if multiple users attempt to log in
        private string lastUsername = String.Empty;

        // Stores a counter of how many incorrect login attempts for each user
        private System.Collections.Generic.Dictionary<string, int> dictLoginAttempts = new System.Collections.Generic.Dictionary<string, int>();

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LoginWindow"/> class.
        /// </summary>
        public LoginWindow()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Events

        /// <summary>
        /// Login successful event handler.
        /// </summary>
        internal event EventHandler LoginSuccessful;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the value indicating this window just want to validate password
        /// </summary>
        public bool IsPasswordCheck { get; set; }

        /// <summary>
        /// Gets or sets the value indicating this window just is a admin login check
        /// </summary>
        public bool IsAdminLogin { get; set; }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Event that validates user when clicked
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnLogIn_Click(object sender, RoutedEventArgs e)
        {
            var username = this.txtUsername.Text;
            var pass = this.txtPassword.Password;

            // A password-only check verifies the currently logged-in user and never calls
            // LogInUser. It skips attempt counting, lockout and expiry, and any text in the
            // username box is ignored.
            if (this.IsPasswordCheck)
            {
                if (string.IsNullOrWhiteSpace(pass) || !Secure.AuthenticateCurrentUser(pass))
                {
                    MessageBox.Show(LORRIRIA.Properties.Resources.IncorrectPassword);
                }
                else
                {
                    // This assumes a handler is attached. If LoginSuccessful has no subscribers,
                    // this call throws NullReferenceException.
                    this.LoginSuccessful(this, EventArgs.Empty);
                    this.Close();
                }

                return;
            }

            if (string.IsNullOrWhiteSpace(username) || string.IsNullOrWhiteSpace(pass))
            {
                MessageBox.Show(SecurityRes.BothUsernameAndPasswordRequired);
                return;
            }

            var loginResult = Secure.LogInUser(username, pass);

            switch (loginResult)
            {
                case LoginValidationResult.Valid:
                    // Even a correct password is refused while the account is still inside its
                    // lockout window.
                    if (!this.CheckUserCanLogIn())
                    {
                        break;
                    }

                    // The window is hidden rather than closed so it can be shown again if the user
                    // cancels the forced password change.
                    this.Hide();

                    // Determine if the user's password has expired
                    int daysLeft = Secure.GetPasswordExpirationDaysLeft();
                    // Zero counts as expired, so the password must be changed on the day it
                    // expires.
                    if (daysLeft <= 0)
                    {
                        MessageBox.Show(SecurityRes.PasswordExpiredMessage);

                        // Show password reset
                        UserPasswordDialog prompt = new UserPasswordDialog();
                        prompt.IsSetPassword = true;
                        // A new password that would authenticate as the current one is rejected,
                        // which forbids reusing the same password.
                        prompt.PerformAdditionalValidation = (s) =>
                        {
                            if (Secure.AuthenticateCurrentUser(s))
                            {
                                MessageBox.Show(SecurityRes.TheSamePasswordCannotBeUsedTwice);
                                return false;
                            }

                            return true;
                        };

                        if (prompt.ShowDialog().GetValueOrDefault(false))
                        {
                            Secure.UpdateCurrentUserPassword(prompt.Password);
                        }
                        else
                        {
                            // Both fields are cleared and the login is abandoned. No success event
                            // is raised and no audit entry is written.
                            this.txtUsername.Text = this.txtPassword.Password = string.Empty;
                            this.Show();
                            break;
                        }
                    }
                    else if (daysLeft <= Math.Ceiling(Secure.Settings.PasswordWarning.TotalDays))
                    {
                        MessageBox.Show(string.Format(SecurityRes.PasswordExpirationWarningMultiDayFormat, daysLeft));
                    }

                    // Reset the failed login count for the user logging in
                    Secure.ResetLoginAttempts(username);

                    Secure.WriteToAuditTrail(AuditTrailRes.LoggedIn);
                    this.LoginSuccessful(this, EventArgs.Empty);
                    this.Close();
                    break;
                case LoginValidationResult.InvalidUsername:
                    MessageBox.Show(SecurityRes.UserDoesNotExist);
                    break;
                case LoginValidationResult.InvalidPassword:
                    // Attempts made while the account is locked are not counted, so the lockout
                    // period is not extended.
                    if (!this.CheckUserCanLogIn())
                    {
                        break;
                    }
                    
                    int loginAttempts = Secure.IncrementLoginAttempts(username);                    

                    // Show message and lock user if this is too many failed attempts
                    if (loginAttempts >= Secure.Settings.LoginAttempts)
                    {
                        Secure.LockUser(username);
                        // Minutes are rounded up for display. For example, 14.2 minutes is shown
                        // as 15.
                        double lockoutMinutes = Math.Ceiling(Secure.Settings.LockoutTime.TotalMinutes);
                        MessageBox.Show(string.Format(SecurityRes.LockedOutMessageMultiMinuteFormat, username, lockoutMinutes));
                    }
                    else
                    {
                        MessageBox.Show(string.Format(SecurityRes.IncorrectPasswordAttemptsFormat, loginAttempts, Secure.Settings.LoginAttempts));
                    }

                    break;
                case LoginValidationResult.Deactivated:
                    MessageBox.Show(string.Format(SecurityRes.AccountDeactivatedFormat, username));
                    break;
                default:
                    break;
            }
        }

        private bool CheckUserCanLogIn()
        {
            bool valid = true;
            try
            {
                // This looks up whatever is in the username box. An unknown user throws
                // ArgumentException, which is treated as a refusal.
                TimeSpan lockedTime = Secure.GetLockoutTimeRemainingForUser(this.txtUsername.Text);
                if (lockedTime > TimeSpan.Zero)
                {
                    double minutesRemaining = Math.Ceiling(lockedTime.TotalMinutes);
                    MessageBox.Show(string.Format(SecurityRes.UserStillLockedMultiMinuteFormat, this.txtUsername.Text, minutesRemaining));
                    valid = false;
                }
            }
            catch (ArgumentException)
            {
                // The user cannot be found, so the login is denied
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// Closes window when user clicks the cancel button
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Event that highlights text when focused
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void txtPassword_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as PasswordBox).SelectAll();
        }

        /// <summary>
        /// Fills in the admin username for an admin login, or the current username for a password check
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.IsAdminLogin)
            {
                // Admin login fixes the username, so the admin only needs to type the password.
                this.txtUsername.Text = Secure.AdminUsername;
                this.txtUsername.IsReadOnly = true;
                this.txtPassword.Focus();
            }
            else if (this.IsPasswordCheck)
            {
                // Secure.CurrentUser must already be set when this window opens as a password
                // check.
                this.txtUsername.Text = Secure.CurrentUser.Username;
            }
        }

        /// <summary>
        /// Resets the password.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            string username = this.txtUsername.Text;
            if (string.IsNullOrWhiteSpace(username))
            {
                MessageBox.Show(SecurityRes.UsernameCannotBeEmpty, SecurityRes.InvalidUsername);
                return;
            }

            // The existence check comes first so that unknown names get a message instead of
            // reaching ResetPassword.
            if (!Secure.UserExists(username))
            {
                MessageBox.Show(SecurityRes.UserDoesNotExist, SecurityRes.InvalidUsername);
                return;
            }

            Secure.ResetPassword(username);
        }

        #endregion
    }
}
