// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices.Data, not
// available): a connection to an Exchange server and the e-mail messages sent through it. The
// server is not there: sending fails as it does when no Exchange server answers.
using System;
using System.Collections.Generic;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum BodyType
    {
        HTML,
        Text
    }

    public sealed class WebCredentials
    {
        public WebCredentials(string username, string password)
        {
        }
    }

    public sealed class ExchangeService
    {
        public Uri Url { get; set; }

        public WebCredentials Credentials { get; set; }
    }

    public sealed class MessageBody
    {
        public MessageBody(BodyType bodyType, string text)
        {
        }
    }

    public sealed class EmailMessage
    {
        private readonly ExchangeService _service;

        public EmailMessage(ExchangeService service)
        {
            _service = service;
        }

        public string Subject { get; set; }

        public MessageBody Body { get; set; }

        public List<string> ToRecipients { get; } = new List<string>();

        public void Send()
        {
            throw new InvalidOperationException("The request failed. No Exchange server answers at " + _service.Url + ".");
        }
    }
}
