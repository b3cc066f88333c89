/*
 * Sends mail through one SmtpClient configured at construction with host, port, SSL and optional
 * credentials. Each Send builds a message from an OutgoingMail and sends it synchronously, and
 * Dispose releases the client.
 */
using System;
using System.Net;
using System.Net.Mail;
using LORRIRIA.Properties;
using LORRIRIA.PrivateLabel;

internal sealed class SmtpMailSender : MailSenderBase, IDisposable
{
    SmtpClient m_smtpClient;
    readonly string m_senderName;

    public SmtpMailSender(string host, int port, bool enableSsl, string username, string password)
    {
        m_smtpClient = new SmtpClient(host, port);
        m_smtpClient.EnableSsl = enableSsl;
        // A blank username leaves Credentials unset and the password unused.
        if (!string.IsNullOrWhiteSpace(username))
            m_smtpClient.Credentials = new NetworkCredential(username, password);
        m_senderName = PrivateLabel.LabelingInformation.SoftwareTitle + "@vellenix.com";
    }

    public void Send(OutgoingMail email)
    {
        var mailMsg = new MailMessage();
        // The address comes from settings; only the display name comes from the labelled title.
        mailMsg.From = new MailAddress(Settings.Default.MailFrom, m_senderName);

        foreach (string recipient in email.Recipients)
            mailMsg.To.Add(recipient);

        mailMsg.Subject = email.Subject;
        mailMsg.Body = email.Body;
        mailMsg.IsBodyHtml = email.IsHtml;
        m_smtpClient.Send(mailMsg);
    }

    public void Dispose()
    {
        m_smtpClient.Dispose();
    }
}
