/*
 * Converts text to and from Base64 by way of UTF-8 bytes, so FromBase64(ToBase64(s)) returns s;
 * both methods reject null with ArgumentNullException.
 */
using System;
using System.Text;

namespace FenriZa.Pdt
{
    public static class Base64Encoding
    {
        public static string ToBase64(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            byte[] data = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(data);
        }
      
        public static string FromBase64(string base64)
        {
            if (base64 == null)
            {
                throw new ArgumentNullException("base64");
            }
            string decoded = string.Empty;
            // Empty input skips decoding and returns the empty string; malformed Base64 makes
            // Convert.FromBase64String throw FormatException.
            if (!string.IsNullOrEmpty(base64))
            {
                byte[] data = Convert.FromBase64String(base64);
                decoded = Encoding.UTF8.GetString(data, 0, data.Length);

            }
            return decoded;
            
        }
    }
}
