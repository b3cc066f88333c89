/*
 * Sends one e-mail, as plain text or HTML, through an SMTP sender built from the settings' host,
 * port, SSL switch and account name. The one-recipient overload wraps its address in a one-item
 * array and goes the same way.
 */
using System.Collections.Generic;
using LORRIRIA.Properties;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// Sends e-mail through the mail server the settings name.
    /// </summary>
    public static class EmailHelper
    {
        public static void Send(string recipient, string subject, string body, bool isHtml)
        {
            Send(new[] { recipient }, subject, body, isHtml);
        }

        public static void Send(IEnumerable<string> recipients, string subject, string body, bool isHtml)
        {
            Settings settings = Settings.Default;
            var email = new OutgoingMail(recipients, subject, body, isHtml);
            string password = settings.MailPassword.Decrypt();
            // A new sender is made for each call and disposed after its one message.
            using (var sender = new SmtpMailSender(settings.SmtpHost, settings.SmtpPort, settings.SmtpEnableSsl, settings.MailUserName, password))
                sender.Send(email);
        }
    }
}
