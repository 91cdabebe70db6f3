/*
 * The thermocouple probe types, each a shared instance looked up by the key stored in the
 * configuration image. The keys are this project's choice; the sample loggers in stubs/ use the
 * same ones.
 */
namespace USB500.Utils
{
    using System;
    using System.Collections.Generic;

    public class TCType
    {
        /// <summary>
        /// Declared above the instances, which add themselves to it as they are created.
        /// </summary>
        private static Dictionary<int, TCType> lookup = new Dictionary<int, TCType>();
        private int key;
        private string displayValue;

        public static TCType J = new TCType(0, "J");
        public static TCType K = new TCType(1, "K");
        public static TCType T = new TCType(2, "T");
        public static TCType Internal = new TCType(3, "Internal");

        private TCType(int key, string displayValue)
        {
            this.key = key;
            this.displayValue = displayValue;
            lookup.Add(key, this);
        }

        public override string ToString()
        {
            return displayValue;
        }

        /// <summary>
        /// Gives null for an unknown key.
        /// </summary>
        public static TCType Get(int key)
        {
            TCType type;
            lookup.TryGetValue(key, out type);
            return type;
        }

        public int Key
        {
            get { return key; }
        }
    }
}
