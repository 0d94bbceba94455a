/*
 * Converts an 8- or 10-character hex card value into an eight-digit decimal string made of two
 * four-digit groups, each reduced and padded separately.
 */
using System;

namespace Shared.AccessControl.Devices
{
    public static class Acronym
    {
        public static String convert(String _hexInput)
        {
            {
                String hexString = inputNormalizer(_hexInput);
                // The groups read characters 1 to 4 and 4 to 7 of the normalized string, so
                // character 4 feeds both groups and character 0 feeds neither.
                String foursPart1 = partialConvert(hexString.Substring(1, 4));
                String foursPart2 = partialConvert(hexString.Substring(4, 4));
                return foursPart1 + foursPart2;
            }
        }
        private static String partialConvert(String _foursPart)
        {
            // Clamping the lead digit to 0-3 caps a group at 0x3FFF: "FFFF" becomes "3FFF" =
            // 16383, then 6383 after the modulo.
            int first = Acronym.hexConverter(_foursPart.Substring(0, 1)) % 4;
            String partStr = first + _foursPart.Substring(1);
            // Adding 10000 and dropping the first digit zero-pads to four digits: 274 becomes
            // 10274, then "0274".
            return Convert.ToString(10000 + Acronym.hexConverter(partStr) % 10000).Substring(1);
        }
        public static int hexConverter(String _hexString)
        {
            return Int32.Parse(_hexString, System.Globalization.NumberStyles.HexNumber);
        }
        private static String inputNormalizer(String _hexInput)
        {
            string s = null;
            switch (_hexInput.Length)
            {
                case 8:
                    s = _hexInput;
                    break;
                case 10:
                    s = _hexInput.Substring(2);
                    break;
                default:
                    Console.WriteLine("Wrong input String lenght");
                    throw new ArgumentException("Parameter's length must be 8 or 10");
            }
            return s;
        }
    }
}
