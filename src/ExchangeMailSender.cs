using System;
using Microsoft.Exchange.WebServices.Data;

/// <summary>
/// Sends e-mail through an Exchange server's web services.
/// </summary>
internal sealed class ExchangeMailSender : MailSenderBase
{
    readonly ExchangeService m_service;

    public ExchangeMailSender(string url, string username, string password)
    {
        m_service = new ExchangeService { Url = new Uri(url), Credentials = new WebCredentials(username, password) };
    }

    public void Send(OutgoingMail email)
    {
        var message = new EmailMessage(m_service)
        {
            Subject = email.Subject,
            Body = new MessageBody(email.IsHtml ? BodyType.HTML : BodyType.Text, email.Body)
        };
        foreach (string recipient in email.Recipients)
            message.ToRecipients.Add(recipient);
        message.Send();
    }
}
