// Stand-in for the string and character extensions of MTCommon.Extensions (the maker's shared
// library, not available).
using System.Globalization;
using System.Net.Mail;

namespace MTCommon.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Whether the text is one e-mail address, such as "ann@example.com".
        /// </summary>
        public static bool IsValidEmail(this string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return false;
            try
            {
                var address = new MailAddress(text);
                return address.Address == text.Trim() && address.Host.Contains(".");
            }
            catch (System.FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Whether the character is white space, the Unicode space separators and the zero-width
        /// and byte order mark characters included.
        /// </summary>
        public static bool IsWhiteSpaceExtended(this char c)
        {
            return char.IsWhiteSpace(c) || CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.SpaceSeparator
                || c == '\u200B' || c == '\u200C' || c == '\u200D' || c == '\u2060' || c == '\uFEFF';
        }
    }
}
