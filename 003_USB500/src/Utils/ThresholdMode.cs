/*
 * How a channel's threshold starts a USB-600 logger, each a shared instance looked up by the key
 * stored in the channel's configuration block. The keys are this project's choice; the sample
 * loggers in stubs/ use the same ones.
 */
namespace USB500.Utils
{
    using System;
    using System.Collections.Generic;

    public class ThresholdMode
    {
        /// <summary>
        /// Declared above the instances, which add themselves to it as they are created.
        /// </summary>
        private static Dictionary<byte, ThresholdMode> lookup = new Dictionary<byte, ThresholdMode>();
        private byte key;
        private string displayValue;

        public static ThresholdMode None = new ThresholdMode(0, "None");
        public static ThresholdMode Above = new ThresholdMode(1, "Above");
        public static ThresholdMode Below = new ThresholdMode(2, "Below");

        private ThresholdMode(byte key, string displayValue)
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
        public static ThresholdMode Get(int key)
        {
            ThresholdMode mode;
            lookup.TryGetValue((byte)key, out mode);
            return mode;
        }

        public byte Key
        {
            get { return key; }
        }
    }
}
