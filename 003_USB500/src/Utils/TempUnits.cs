/*
 * The two temperature units, each a shared instance looked up by the flag stored in the
 * configuration image: Get(false) is Celsius and Get(true) Fahrenheit. Each converts values to and
 * from the other.
 */
namespace USB500.Utils
{
    using System;
    using System.Collections.Generic;

    public class TempUnits
    {
        /// <summary>
        /// Declared above the instances, which add themselves to it as they are created.
        /// </summary>
        private static Dictionary<bool, TempUnits> lookup = new Dictionary<bool, TempUnits>();
        private bool key;
        private string displayValue;

        public static TempUnits Celsius = new TempUnits(false, "°C");
        public static TempUnits Fahrenheit = new TempUnits(true, "°F");

        private TempUnits(bool key, string displayValue)
        {
            this.key = key;
            this.displayValue = displayValue;
            lookup.Add(key, this);
        }

        public override string ToString()
        {
            return displayValue;
        }

        public static TempUnits Get(bool key)
        {
            return lookup[key];
        }

        /// <summary>
        /// The value of the unit flag: true for Fahrenheit.
        /// </summary>
        public bool Key
        {
            get { return key; }
        }

        /// <summary>
        /// A value in this unit given in the other: 30 °C is 86 °F.
        /// </summary>
        public double convertTo(TempUnits units, double value)
        {
            return units.fromCelsius(toCelsius(value));
        }

        public double fromCelsius(double celsius)
        {
            return this == Fahrenheit ? celsius * 9 / 5 + 32 : celsius;
        }

        public double toCelsius(double value)
        {
            return this == Fahrenheit ? (value - 32) * 5 / 9 : value;
        }

        public double fromFahrenheit(double fahrenheit)
        {
            return Fahrenheit.convertTo(this, fahrenheit);
        }

        public double toFahrenheit(double value)
        {
            return convertTo(Fahrenheit, value);
        }
    }
}
