/*
 * Defines a fixed set of input-range values, each created once as a static instance that registers
 * itself in a key table. Get turns a stored integer back into that shared object, so instances can
 * be compared by reference, and Values exposes every registered instance from a lazily built
 * cache.
 */
namespace USB500.Devices.Usb500
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents a USB-500 input type
    /// </summary>
    public class InputType
    {
        #region Private Members

        /// <summary>
        /// This must be declared above the static instances. Static fields initialise in textual
        /// order, and each instance's constructor adds to this dictionary, which would otherwise
        /// still be null.
        /// </summary>
        private static Dictionary<int, InputType> lookup = new Dictionary<int, InputType>();
        private int key;

        private static InputType[] values = null;

        private string displayValue;
        #endregion

        #region Values

        public static InputType Zero_3V = new InputType(0, "0V - 3V");
        public static InputType Zero_5V = new InputType(1, "0V - 5V");
        public static InputType Zero_12V = new InputType(2, "0V - 12V");
        public static InputType Zero_24V = new InputType(3, "0V - 24V");
        public static InputType None_Relay = new InputType(4, "Open/Close Contact");
        #endregion

        public override string ToString()
        {
            return displayValue;
        }

        /// <summary>
        /// Create a USB-500 input type object
        /// </summary>
        /// <param name="key">The key used to look up this value</param>
        /// <param name="displayValue">The string description of the value</param>
        private InputType(int key, string displayValue)
        {
            this.key = key;
            this.displayValue = displayValue;
            // A repeated key would make Add throw during type initialisation.
            lookup.Add(key, this);
        }

        /// <summary>
        /// Look up an input type from a given key
        /// </summary>
        /// <param name="key"></param>
        /// <returns>The input type for the given key</returns>
        public static InputType Get(int key)
        {
            InputType type;
            // TryGetValue leaves type null for an unknown key, so callers receive null instead of
            // an exception.
            lookup.TryGetValue(key, out type);
            return type;
        }

        #region Properties

        /// <summary>
        /// Input types supported by the USB-500
        /// </summary>
        public static InputType[] Values
        {
            get
            {
                // Built on first use and then cached. Its order follows the dictionary's
                // enumeration, and every caller receives this same array, so changing an element
                // affects every later caller.
                if (values == null)
                {
                    Dictionary<int, InputType>.ValueCollection valueColl = lookup.Values;
                    values = new InputType[valueColl.Count];
                    valueColl.CopyTo(values, 0);
                }
                return values;
            }
        }

        /// <summary>
        /// The unique integer key used to lookup the InputType object using the "Get(...)" method.
        /// </summary>
        public int Key
        {
            get { return key; }
        }
        #endregion
    }
}
