/*
 * The last page of a USB-602 or USB-603 setup. It offers the starts of Usb600SingleTempTimeSetup,
 * and for a threshold start the user also chooses the channel, or channels, whose readings are
 * watched. The choices are the device's own combo items, so the device can tell them apart by
 * reference when the page saves them.
 */
using System.Windows.Forms;
using USB500.Devices.Usb600;
using USB500.Devices.Usb600.Channels;
using USB500.Utils;

namespace USB500.Setup.Pages
{
    /// <summary>
    /// Setup page for the start of logging on a USB-600 logger with more than one channel.
    /// </summary>
    public class Usb600MultiChannelTimeSetup : Usb600SingleTempTimeSetup
    {
        /// <summary>
        /// A threshold channel choice: its label and the channels it stands for.
        /// </summary>
        public class ChannelComboItem
        {
            private readonly string label;
            private readonly Usb600Channel[] channels;

            public ChannelComboItem(string label, params Usb600Channel[] channels)
            {
                this.label = label;
                this.channels = channels;
            }

            internal Usb600Channel[] Channels
            {
                get { return channels; }
            }

            public override string ToString()
            {
                return label;
            }
        }

        private Usb600MultiChannelDevice device;

        private System.Windows.Forms.Label channelLabel;
        private System.Windows.Forms.ComboBox channelComboBox;

        public Usb600MultiChannelTimeSetup(Usb600MultiChannelDevice device)
            : base(device, device.SelectedThresholdComboItem.Channels[0])
        {
            InitializeComponent();

            this.device = device;
            channelComboBox.Items.AddRange(device.ThresholdChannelComboItems);
            channelComboBox.SelectedItem = device.SelectedThresholdComboItem;
        }

        /// <summary>
        /// The level's range and units follow the first channel of the choice.
        /// </summary>
        private void channelComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ShowThreshold(((ChannelComboItem)channelComboBox.SelectedItem).Channels[0]);
        }

        protected override void SaveThreshold(ThresholdMode mode, double level)
        {
            device.SetSelectedThresholdChannel((ChannelComboItem)channelComboBox.SelectedItem, mode, level);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.channelLabel = new System.Windows.Forms.Label();
            this.channelComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // channelLabel
            // 
            this.channelLabel.Location = new System.Drawing.Point(36, 176);
            this.channelLabel.Name = "channelLabel";
            this.channelLabel.Size = new System.Drawing.Size(104, 20);
            this.channelLabel.TabIndex = 9;
            this.channelLabel.Text = "Channel:";
            this.channelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // channelComboBox
            // 
            this.channelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.channelComboBox.Location = new System.Drawing.Point(146, 176);
            this.channelComboBox.Name = "channelComboBox";
            this.channelComboBox.Size = new System.Drawing.Size(186, 21);
            this.channelComboBox.TabIndex = 10;
            this.channelComboBox.SelectedIndexChanged += new System.EventHandler(this.channelComboBox_SelectedIndexChanged);
            // 
            // Usb600MultiChannelTimeSetup
            // 
            this.Controls.Add(this.channelComboBox);
            this.Controls.Add(this.channelLabel);
            this.Name = "Usb600MultiChannelTimeSetup";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
