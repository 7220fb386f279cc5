using System;
using System.Security.Cryptography;
using System.Text;

namespace Mars.Common.Tools
{
    /// <summary>
    /// Encodes a string for storage with the current user's data protection key.
    /// </summary>
    public static class StringExtensions
    {
        public static string Encrypt(this string text)
        {
            if (String.IsNullOrEmpty(text))
                return "";

            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// "" for empty text and for text that is not a valid encoding.
        /// </summary>
        public static string Decrypt(this string text)
        {
            if (String.IsNullOrEmpty(text))
                return "";

            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(text), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException)
            {
                return "";
            }
            catch (CryptographicException)
            {
                return "";
            }
        }
    }
}
