/*
 * A thermocouple channel that adds a probe-type field, an offset calibration and fixed scale
 * constants to the multi-channel temperature channel. The alarm range is chosen from the probe
 * type, and changing temperature units also rescales the offset value.
 */
using USB500.Utils;

namespace USB500.Devices.Usb600.Channels
{
    public class Usb600TCChannel : Usb600TempChannel
    {
        private readonly FlagItem enableOffsetItem;
        private readonly BitFieldItem tcTypeItem;
        private readonly FloatItem channelOffsetValueItem;
        private readonly StringItem channelOffsetValueTextItem;

        public Usb600TCChannel(byte[] configData, int channelNum)
            : base(configData, channelNum)
        {
            // These items are placed through chOffset, which the base constructor has already set,
            // so they land in this channel's block.
            enableOffsetItem = new FlagItem(0x11 + chOffset, 7);
            tcTypeItem = new BitFieldItem(0x11 + chOffset, 4, 6);
            channelOffsetValueItem = new FloatItem(0x1c + chOffset);
            channelOffsetValueTextItem = new StringItem(0xe4 + chOffset, 8, true);
        }

        public override TempUnits TempUnits
        {
            get
            {
                bool usesFahrenheit = tempScaleFlag.Get(configData);
                return TempUnits.Get(usesFahrenheit);
            }
            set
            {
                TempUnits oldTempUnits = TempUnits.Get(tempScaleFlag.Get(configData));
                if (oldTempUnits == value)
                    return;
                this.HighAlarmLevel = oldTempUnits.convertTo(value, this.HighAlarmLevel);
                this.LowAlarmLevel = oldTempUnits.convertTo(value, this.LowAlarmLevel);
                this.ThresholdLevel = oldTempUnits.convertTo(value, this.ThresholdLevel);
                // The offset is a temperature difference, so only the 9/5 ratio applies, without
                // the 32-degree shift; an offset of 2 °C becomes 3.6 °F.
                if (oldTempUnits == TempUnits.Celsius)
                    this.OffsetCalValue = OffsetCalValue * 9 / 5;
                else
                    this.OffsetCalValue = OffsetCalValue * 5 / 9;

                tempScaleFlag.Set(value.Key, configData);
            }
        }

        /// <summary>
        /// Fixed constants replace the stored floats, so raw 0 reads −328 and each count adds 0.1.
        /// </summary>
        protected override float ScaleMValue
        {
            get { return 0.1F; }
        }

        protected override float ScaleCValue
        {
            get { return -328f; }
        }

        /// <summary>
        /// The upper bound depends on the probe type; a type other than J, K, T or Internal throws
        /// InvalidOperationException.
        /// </summary>
        public override double MaxAlarm
        {
            get
            {
                TCType tcType = TCType;
                if (tcType == TCType.J)
                    return this.TempUnits.fromCelsius(1190);
                if (tcType == TCType.K)
                    return this.TempUnits.fromCelsius(1350);
                if (tcType == TCType.T)
                    return this.TempUnits.fromCelsius(390);
                if (tcType == TCType.Internal)
                    return this.TempUnits.fromCelsius(40);

                throw new System.InvalidOperationException("Unknown probe type");
            }
        }

        /// <summary>
        /// The Internal type is limited to −10 °C and every other probe type to −200 °C, converted
        /// into the current unit.
        /// </summary>
        public override double MinAlarm
        {
            get
            {
                TCType tcType = TCType;
                return tcType == TCType.Internal ? 
                    this.TempUnits.fromCelsius(-10) : 
                    this.TempUnits.fromCelsius(-200);
            }
        }

        public TCType TCType
        {
            get
            {
                ushort tcProbeIndex = tcTypeItem.Get(configData);
                return TCType.Get(tcProbeIndex);
            }
            set
            {
                // The Key is narrowed to a byte before it is written to the bit field.
                tcTypeItem.Set((byte)value.Key, this.configData);
            }
        }

        public bool OffsetCalEnabled
        {
            get
            {
                return enableOffsetItem.Get(configData);
            }
            set
            {
                enableOffsetItem.Set(value, configData);
            }
        }

        /// <summary>
        /// The getter reads the float copy, and the setter keeps the float and its text copy in
        /// step.
        /// </summary>
        public double OffsetCalValue
        {
            get
            {
                return channelOffsetValueItem.Get(configData);
            }
            set
            {
                channelOffsetValueItem.Set((float)value, configData);
                channelOffsetValueTextItem.Set(value, configData);
            }
        }
    }
}
