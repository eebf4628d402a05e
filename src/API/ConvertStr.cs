using System;
using System.Globalization;

namespace ProComm.API.Common
{
    /// <summary>
    /// Text to byte conversions for IDs, codes and the values of the XML catalogue.
    /// </summary>
    public class ConvertStr
    {
        /// <summary>
        /// Reads pairs of hex digits, so "01A20BFF" gives 01 A2 0B FF. Returns null for text that
        /// is not an even number of hex digits.
        /// </summary>
        public static byte[] ToByteArray(string hex)
        {
            if (hex == null || hex.Length % 2 != 0)
                return null;

            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                if (!byte.TryParse(hex.Substring(i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out bytes[i]))
                    return null;
            }
            return bytes;
        }

        /// <summary>
        /// "0xA5" is read as hex, anything else as a decimal number.
        /// </summary>
        public static byte ToByte(string text)
        {
            text = text.Trim();
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return Convert.ToByte(text.Substring(2), 16);
            return Convert.ToByte(text, CultureInfo.InvariantCulture);
        }

        public static string ToLowerCase(string text)
        {
            return text == null ? "" : text.ToLowerInvariant();
        }
    }
}
