/*
 * Tests mail sending against a local SmtpListener. UseListener points the shared SMTP settings at
 * the listener with no credentials, and each test takes the mail received, waiting at most Wait.
 * The tests cover a direct send, the timer that sends test mails and records their outcome, and
 * the settings page that saves and reloads the test interval and recipients. Settings and
 * preferences are shared, so a test that changes them puts them back or replaces them.
 */
using System;
using System.Linq;
using System.Text;
using LORRIRIA.Email;
using LORRIRIA.Helper_Classes;
using LORRIRIA.PreferenceUI;
using LORRIRIA.Properties;
using Xunit;

namespace LORRIRIA.Tests
{
    public class EmailTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        internal static SmtpListener UseListener()
        {
            // The caller owns the returned listener and disposes it.
            var listener = new SmtpListener();
            Settings.Default.SmtpHost = "127.0.0.1";
            Settings.Default.SmtpPort = listener.Port;
            Settings.Default.MailFrom = "lorriria@example.com";
            Settings.Default.MailUserName = string.Empty;
            Settings.Default.MailPassword = string.Empty;
            return listener;
        }

        private static Contact NewContact(string email)
        {
            return new Contact { Display = email, Email = email };
        }

        [Fact]
        public void Send_DeliversBySmtp_LoggingInOnlyWhenAUserNameIsSet()
        {
            using (var listener = UseListener())
            {
                EmailHelper.Send(new[] { "ann@example.com" }, "Alarm", "Channel 1 is high.", false);
                Assert.True(listener.Mails.TryTake(out string mail, Wait));
                Assert.Contains("RCPT TO:<ann@example.com>", mail);
                Assert.Contains("Subject: Alarm", mail);
                Assert.Contains("Channel 1 is high.", mail);
                // An empty MailUserName means no login, so the session holds no AUTH command.
                Assert.DoesNotContain("AUTH", mail);

                Settings.Default.MailUserName = "ann";
                // The password is stored encrypted, yet the session carries the Base64 of the
                // plain text, as SMTP AUTH LOGIN sends it.
                Settings.Default.MailPassword = "secret".Encrypt();
                EmailHelper.Send(new[] { "ann@example.com" }, "Alarm", "Channel 1 is high.", false);
                Assert.True(listener.Mails.TryTake(out mail, Wait));
                Assert.Contains("AUTH LOGIN", mail);
                Assert.Contains(Convert.ToBase64String(Encoding.ASCII.GetBytes("secret")), mail);
            }
        }

        [Fact]
        public void TestTimer_SendsAfterItsInterval_AndRecordsTheOutcome()
        {
            var settings = new EmailTestNotificationSettings
            {
                IsAutoTestEnabled = true,
                TestInterval = TimeSpan.FromMilliseconds(300),
                Recipients = new[] { NewContact("ann@example.com") }
            };
            try
            {
                using (var listener = UseListener())
                {
                    Preferences.EmailTestSettings = settings;
                    DateTime started = DateTime.UtcNow;
                    EmailSettingsTestTimer.Start();

                    Assert.True(listener.Mails.TryTake(out string mail, Wait));
                    Assert.Contains("RCPT TO:<ann@example.com>", mail);
                    Assert.Contains("Subject: " + OptionsRes.TestEmail, mail);
                    EmailTestInformation times = EmailSettingsTestTimer.EmailTestTimes;
                    // The success time must fall at least the 300 ms interval after Start, so the
                    // mail went out only once the interval had passed.
                    Assert.True(System.Threading.SpinWait.SpinUntil(() => times.LastSuccessfulTestUtc >= started.AddMilliseconds(300), Wait));
                    Assert.Null(times.ExceptionMessage);
                }

                // No server listens any more: the next attempt records its error and leaves the
                // last success as it was.
                Assert.True(System.Threading.SpinWait.SpinUntil(() => EmailSettingsTestTimer.EmailTestTimes.ExceptionMessage != null, Wait));
                EmailTestInformation failed = EmailSettingsTestTimer.EmailTestTimes;
                // The failed attempt's time must be later than the last success time.
                Assert.True(failed.LastTestAttemptUtc > failed.LastSuccessfulTestUtc);
            }
            finally
            {
                // The auto test is disabled and the timer stopped before the settings are stored
                // back in the shared preferences.
                settings.IsAutoTestEnabled = false;
                EmailSettingsTestTimer.Stop();
                Preferences.EmailTestSettings = settings;
            }
        }

        [Fact]
        public void SettingsPage_SavesAndLoads_AndOffersOnlyContactsNotListed()
        {
            Contact ann = NewContact("ann@example.com"), bob = NewContact("bob@example.com");
            Preferences.Contacts.Clear();
            Preferences.Contacts.AddRange(new[] { ann, bob });
            var page = new EmailTestNotificationSettingsVM(null)
            {
                TestIntervalType = EmailTestIntervalType.Hours,
                TestIntervalAmount = 3
            };
            // A recipient is another instance than the contact, as once the settings are read from the file.
            page.Recipients.Add(NewContact("ann@example.com"));
            // An amount of 3 with type Hours is saved as a TimeSpan of 3 h and read back as 3 and
            // Hours.
            page.SaveChanges();
            Assert.Equal(TimeSpan.FromHours(3), Preferences.EmailTestSettings.TestInterval);

            var loaded = new EmailTestNotificationSettingsVM(null);
            loaded.LoadSettings();

            Assert.Equal(3, loaded.TestIntervalAmount);
            Assert.Equal(EmailTestIntervalType.Hours, loaded.TestIntervalType);
            // Except uses Contact's own equality, so bob is left alone only if a recipient equal
            // in value to ann removes her.
            Assert.Equal(new[] { bob }, Preferences.Contacts.Except(loaded.Recipients));
        }
    }
}
