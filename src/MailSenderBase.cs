using System.Collections.Generic;

/// <summary>
/// The base of the way e-mail leaves the program (SMTP).
/// </summary>
internal abstract class MailSenderBase
{
}

/// <summary>
/// An e-mail to send: its recipients' addresses, subject and body, as plain text or HTML.
/// </summary>
internal sealed class OutgoingMail
{
    public OutgoingMail(IEnumerable<string> recipients, string subject, string body, bool isHtml)
    {
        Recipients = recipients;
        Subject = subject;
        Body = body;
        IsHtml = isHtml;
    }

    public IEnumerable<string> Recipients { get; }

    public string Subject { get; }

    public string Body { get; }

    public bool IsHtml { get; }
}
