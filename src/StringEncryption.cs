using System;
using System.Security.Cryptography;
using System.Text;

namespace LORRIRIA
{
    /// <summary>
    /// Keeps secrets (passwords, keys) in the settings encrypted for the current Windows user.
    /// </summary>
    public static class StringEncryption
    {
        /// <summary>The text encrypted for the current user, as Base64; empty stays empty.</summary>
        public static string Encrypt(this string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser));
        }

        /// <summary>The text that <see cref="Encrypt"/> gave; empty stays empty.</summary>
        public static string Decrypt(this string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(text), null, DataProtectionScope.CurrentUser));
        }
    }
}
