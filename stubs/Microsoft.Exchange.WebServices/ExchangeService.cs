// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices.Data, not
// available): LORRIRIA sends e-mail by SMTP and only names this namespace in a using line, so the
// stand-in holds one type of it and no members.
namespace Microsoft.Exchange.WebServices.Data
{
    public sealed class ExchangeService
    {
    }
}
