/*
 * Small helpers shared by the device classes: number text that fits a fixed-width field, BCD
 * bytes, clamping, and the dew point.
 */
namespace USB500.Utils
{
    using System;

    public static class Util
    {
        /// <summary>
        /// Gives the value in at most width characters that still parse back, dropping
        /// significant digits until it fits: 0.123456789 in 7 characters is "0.12346".
        /// </summary>
        public static string FormatDouble(double value, int width)
        {
            string text = value.ToString();
            for (int digits = width; digits > 0 && text.Length > width; digits--)
            {
                text = value.ToString("G" + digits);
            }
            return text;
        }

        /// <summary>
        /// 0x59 gives 59.
        /// </summary>
        public static int fromBCD(byte value)
        {
            return (value >> 4) * 10 + (value & 0x0F);
        }

        /// <summary>
        /// 59 gives 0x59; only two digits fit in the byte.
        /// </summary>
        public static byte toBCD(int value)
        {
            return (byte)((value / 10 % 10) << 4 | value % 10);
        }

        public static double Clamp(this double value, double min, double max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        /// <summary>
        /// Dew point in °C from a temperature in °C and a relative humidity in %rh, by the Magnus
        /// formula: 20 °C at 50 %rh gives about 9.3 °C.
        /// </summary>
        public static double DewPoint(double celsius, double humidity)
        {
            const double a = 17.62;
            const double b = 243.12;
            double gamma = Math.Log(humidity / 100) + a * celsius / (b + celsius);
            return b * gamma / (a - gamma);
        }
    }
}
