using System;

namespace rc5_modbus_updater
{
    public static class myconvert
    {
        /// <summary>
        /// Turns a parameter's text into the integer that its register holds: "40" gives 40, and a
        /// value with one decimal, "50.0" or "50,0", gives ten times it, 500. Other text throws
        /// FormatException, as Convert.ToInt32 does.
        /// </summary>
        public static int toInt32(string text)
        {
            string[] parts = text.Split(',', '.');
            if (parts.Length == 1)
            {
                return Convert.ToInt32(text);
            }
            if (parts.Length != 2 || parts[1].Length != 1 || !char.IsDigit(parts[1][0]))
            {
                throw new FormatException();
            }
            int tenths = parts[1][0] - '0';
            // "-0.5" has a whole part of 0, so the sign is taken from the text.
            return Convert.ToInt32(parts[0]) * 10 + (parts[0].TrimStart().StartsWith("-") ? -tenths : tenths);
        }
    }
}
