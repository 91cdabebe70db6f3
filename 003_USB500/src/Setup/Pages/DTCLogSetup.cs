/*
 * The logging page of the USB-603: LogSetup's settings plus, for each of its two thermocouple
 * channels, whether it logs, its name, its thermocouple type and whether it takes an offset
 * calibration. At least one channel must log. The device leaves the alarm page of a channel that
 * does not log out of the walk, and adds the offset page when a channel takes an offset.
 */
using System.Windows.Forms;
using USB500.Devices.Usb600;
using USB500.Devices.Usb600.Channels;
using USB500.Utils;

namespace USB500.Setup.Pages
{
    /// <summary>
    /// Setup page for the logging settings of a dual thermocouple logger.
    /// </summary>
    public class DTCLogSetup : LogSetup
    {
        /// <summary>
        /// Kept so that Save can reach the same channels the constructor read.
        /// </summary>
        private Usb603 device;
        /// <summary>
        /// Index i of each array is channel i+1's row.
        /// </summary>
        private readonly CheckBox[] enabledCheckBoxes;
        /// <summary>
        /// Same indexing as enabledCheckBoxes, so index i of all four arrays refers to one channel.
        /// </summary>
        private readonly TextBox[] nameTextBoxes;
        private readonly ComboBox[] tcTypeComboBoxes;
        private readonly CheckBox[] offsetCheckBoxes;

        private System.Windows.Forms.Label channelNameLabel;
        private System.Windows.Forms.Label tcTypeLabel;
        private System.Windows.Forms.CheckBox ch1EnabledCheckBox;
        private System.Windows.Forms.TextBox ch1NameTextBox;
        private System.Windows.Forms.ComboBox ch1TCTypeComboBox;
        private System.Windows.Forms.CheckBox ch1OffsetCheckBox;
        private System.Windows.Forms.CheckBox ch2EnabledCheckBox;
        private System.Windows.Forms.TextBox ch2NameTextBox;
        private System.Windows.Forms.ComboBox ch2TCTypeComboBox;
        private System.Windows.Forms.CheckBox ch2OffsetCheckBox;

        /// <summary>
        /// LogSetup's constructor runs first with the same device, and InitializeComponent then
        /// adds the channel rows to the controls it created.
        /// </summary>
        public DTCLogSetup(Usb603 device)
            : base(device)
        {
            InitializeComponent();

            this.device = device;
            // Built only after InitializeComponent, because the row controls are null until it
            // runs.
            enabledCheckBoxes = new[] { ch1EnabledCheckBox, ch2EnabledCheckBox };
            nameTextBoxes = new[] { ch1NameTextBox, ch2NameTextBox };
            tcTypeComboBoxes = new[] { ch1TCTypeComboBox, ch2TCTypeComboBox };
            offsetCheckBoxes = new[] { ch1OffsetCheckBox, ch2OffsetCheckBox };

            for (int i = 0; i < enabledCheckBoxes.Length; i++)
            {
                // Row i shows device.Channels[i]. The cast throws if that channel is not a
                // Usb600TCChannel.
                Usb600TCChannel channel = (Usb600TCChannel)device.Channels[i];
                enabledCheckBoxes[i].Checked = channel.Enabled;
                nameTextBoxes[i].Text = channel.Name;
                // The items must be present before SelectedItem is set. If the channel's type is
                // not one of these four, nothing gets selected, and Save then refuses until the
                // user picks one.
                tcTypeComboBoxes[i].Items.AddRange(new object[] { TCType.J, TCType.K, TCType.T, TCType.Internal });
                tcTypeComboBoxes[i].SelectedItem = channel.TCType;
                offsetCheckBoxes[i].Checked = channel.OffsetCalEnabled;
            }
        }

        public override bool Save()
        {
            // Refuses the save when both rows are unticked, so at least one channel stays logging.
            if (!ch1EnabledCheckBox.Checked && !ch2EnabledCheckBox.Checked)
            {
                return Refuse("At least one channel must be enabled.");
            }
            // A type is needed for both channels, including one that is not enabled.
            if (ch1TCTypeComboBox.SelectedItem == null || ch2TCTypeComboBox.SelectedItem == null)
            {
                return Refuse("Please choose the thermocouple type of each channel.");
            }
            // Runs only after both checks pass, so a refused save leaves every channel as it was.
            for (int i = 0; i < enabledCheckBoxes.Length; i++)
            {
                Usb600TCChannel channel = (Usb600TCChannel)device.Channels[i];
                channel.Enabled = enabledCheckBoxes[i].Checked;
                channel.Name = nameTextBoxes[i].Text;
                channel.TCType = (TCType)tcTypeComboBoxes[i].SelectedItem;
                channel.OffsetCalEnabled = offsetCheckBoxes[i].Checked;
            }
            // The channel settings are written before LogSetup saves its own settings, and its
            // result becomes this page's result.
            return base.Save();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.channelNameLabel = new System.Windows.Forms.Label();
            this.tcTypeLabel = new System.Windows.Forms.Label();
            this.ch1EnabledCheckBox = new System.Windows.Forms.CheckBox();
            this.ch1NameTextBox = new System.Windows.Forms.TextBox();
            this.ch1TCTypeComboBox = new System.Windows.Forms.ComboBox();
            this.ch1OffsetCheckBox = new System.Windows.Forms.CheckBox();
            this.ch2EnabledCheckBox = new System.Windows.Forms.CheckBox();
            this.ch2NameTextBox = new System.Windows.Forms.TextBox();
            this.ch2TCTypeComboBox = new System.Windows.Forms.ComboBox();
            this.ch2OffsetCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // channelNameLabel
            // 
            this.channelNameLabel.Location = new System.Drawing.Point(110, 130);
            this.channelNameLabel.Name = "channelNameLabel";
            this.channelNameLabel.Size = new System.Drawing.Size(120, 20);
            this.channelNameLabel.TabIndex = 9;
            this.channelNameLabel.Text = "Channel name";
            // 
            // tcTypeLabel
            // 
            this.tcTypeLabel.Location = new System.Drawing.Point(240, 130);
            this.tcTypeLabel.Name = "tcTypeLabel";
            this.tcTypeLabel.Size = new System.Drawing.Size(90, 20);
            this.tcTypeLabel.TabIndex = 10;
            this.tcTypeLabel.Text = "Thermocouple";
            // 
            // ch1EnabledCheckBox
            // 
            this.ch1EnabledCheckBox.Location = new System.Drawing.Point(20, 153);
            this.ch1EnabledCheckBox.Name = "ch1EnabledCheckBox";
            this.ch1EnabledCheckBox.Size = new System.Drawing.Size(85, 20);
            this.ch1EnabledCheckBox.TabIndex = 11;
            this.ch1EnabledCheckBox.Text = "Channel 1";
            // 
            // ch1NameTextBox
            // 
            this.ch1NameTextBox.Location = new System.Drawing.Point(110, 153);
            this.ch1NameTextBox.MaxLength = 15;
            this.ch1NameTextBox.Name = "ch1NameTextBox";
            this.ch1NameTextBox.Size = new System.Drawing.Size(120, 20);
            this.ch1NameTextBox.TabIndex = 12;
            // 
            // ch1TCTypeComboBox
            // 
            this.ch1TCTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ch1TCTypeComboBox.Location = new System.Drawing.Point(240, 153);
            this.ch1TCTypeComboBox.Name = "ch1TCTypeComboBox";
            this.ch1TCTypeComboBox.Size = new System.Drawing.Size(80, 21);
            this.ch1TCTypeComboBox.TabIndex = 13;
            // 
            // ch1OffsetCheckBox
            // 
            this.ch1OffsetCheckBox.Location = new System.Drawing.Point(330, 153);
            this.ch1OffsetCheckBox.Name = "ch1OffsetCheckBox";
            this.ch1OffsetCheckBox.Size = new System.Drawing.Size(105, 20);
            this.ch1OffsetCheckBox.TabIndex = 14;
            this.ch1OffsetCheckBox.Text = "Offset calibration";
            // 
            // ch2EnabledCheckBox
            // 
            this.ch2EnabledCheckBox.Location = new System.Drawing.Point(20, 180);
            this.ch2EnabledCheckBox.Name = "ch2EnabledCheckBox";
            this.ch2EnabledCheckBox.Size = new System.Drawing.Size(85, 20);
            this.ch2EnabledCheckBox.TabIndex = 15;
            this.ch2EnabledCheckBox.Text = "Channel 2";
            // 
            // ch2NameTextBox
            // 
            this.ch2NameTextBox.Location = new System.Drawing.Point(110, 180);
            this.ch2NameTextBox.MaxLength = 15;
            this.ch2NameTextBox.Name = "ch2NameTextBox";
            this.ch2NameTextBox.Size = new System.Drawing.Size(120, 20);
            this.ch2NameTextBox.TabIndex = 16;
            // 
            // ch2TCTypeComboBox
            // 
            this.ch2TCTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ch2TCTypeComboBox.Location = new System.Drawing.Point(240, 180);
            this.ch2TCTypeComboBox.Name = "ch2TCTypeComboBox";
            this.ch2TCTypeComboBox.Size = new System.Drawing.Size(80, 21);
            this.ch2TCTypeComboBox.TabIndex = 17;
            // 
            // ch2OffsetCheckBox
            // 
            this.ch2OffsetCheckBox.Location = new System.Drawing.Point(330, 180);
            this.ch2OffsetCheckBox.Name = "ch2OffsetCheckBox";
            this.ch2OffsetCheckBox.Size = new System.Drawing.Size(105, 20);
            this.ch2OffsetCheckBox.TabIndex = 18;
            this.ch2OffsetCheckBox.Text = "Offset calibration";
            // 
            // DTCLogSetup
            // 
            this.Controls.Add(this.ch2OffsetCheckBox);
            this.Controls.Add(this.ch2TCTypeComboBox);
            this.Controls.Add(this.ch2NameTextBox);
            this.Controls.Add(this.ch2EnabledCheckBox);
            this.Controls.Add(this.ch1OffsetCheckBox);
            this.Controls.Add(this.ch1TCTypeComboBox);
            this.Controls.Add(this.ch1NameTextBox);
            this.Controls.Add(this.ch1EnabledCheckBox);
            this.Controls.Add(this.tcTypeLabel);
            this.Controls.Add(this.channelNameLabel);
            this.Name = "DTCLogSetup";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
