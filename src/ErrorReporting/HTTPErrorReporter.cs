using System;
using System.Net;
using System.Text;
using LORRIRIA.Properties;

namespace LORRIRIA.ErrorReporting
{
    /// <summary>
    /// Sends reports to the address the settings hold.
    /// </summary>
    public static class HTTPErrorReporter
    {
        /// <summary>
        /// Posts the usage statistics; a server that can't be reached leaves them unsent.
        /// </summary>
        public static void SubmitUsageStatistics(string xml)
        {
            try
            {
                using (var client = new WebClient())
                {
                    // The XML names UTF-16 as its encoding, so it goes out as UTF-16.
                    client.Encoding = Encoding.Unicode;
                    client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-16";
                    client.UploadString(Settings.Default.UsageStatisticsUrl, xml);
                }
            }
            catch (WebException)
            {
            }
        }
    }
}
