/*
 * The logging page of a USB-500 thermocouple logger: LogSetup's settings plus the thermocouple
 * type, which sets the alarm range of the next pages, and whether the status LED stays dark.
 */
using System.Windows.Forms;
using USB500.Devices;
using USB500.Devices.Usb500;
using USB500.Utils;

namespace USB500.Setup.Pages
{
    /// <summary>
    /// Setup page for the logging settings of a thermocouple logger.
    /// </summary>
    public class TCLogSetup : LogSetup
    {
        private Usb500TCDevice device;

        private System.Windows.Forms.Label tcTypeLabel;
        private System.Windows.Forms.ComboBox tcTypeComboBox;
        private System.Windows.Forms.CheckBox disableLEDCheckBox;

        public TCLogSetup(Usb500TCDevice device)
            : base(device)
        {
            InitializeComponent();

            this.device = device;
            tcTypeComboBox.Items.AddRange(new object[] { TCType.J, TCType.K, TCType.T });
            tcTypeComboBox.SelectedItem = device.TCType;
            disableLEDCheckBox.Checked = ((ILEDDevice)device).DisableLED;
        }

        public override bool Save()
        {
            if (tcTypeComboBox.SelectedItem == null)
            {
                return Refuse("Please choose the thermocouple type.");
            }
            device.TCType = (TCType)tcTypeComboBox.SelectedItem;
            ((ILEDDevice)device).DisableLED = disableLEDCheckBox.Checked;
            return base.Save();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tcTypeLabel = new System.Windows.Forms.Label();
            this.tcTypeComboBox = new System.Windows.Forms.ComboBox();
            this.disableLEDCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // tcTypeLabel
            // 
            this.tcTypeLabel.Location = new System.Drawing.Point(3, 153);
            this.tcTypeLabel.Name = "tcTypeLabel";
            this.tcTypeLabel.Size = new System.Drawing.Size(130, 20);
            this.tcTypeLabel.TabIndex = 9;
            this.tcTypeLabel.Text = "Thermocouple type:";
            this.tcTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tcTypeComboBox
            // 
            this.tcTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tcTypeComboBox.Location = new System.Drawing.Point(140, 153);
            this.tcTypeComboBox.Name = "tcTypeComboBox";
            this.tcTypeComboBox.Size = new System.Drawing.Size(80, 21);
            this.tcTypeComboBox.TabIndex = 10;
            // 
            // disableLEDCheckBox
            // 
            this.disableLEDCheckBox.Location = new System.Drawing.Point(140, 180);
            this.disableLEDCheckBox.Name = "disableLEDCheckBox";
            this.disableLEDCheckBox.Size = new System.Drawing.Size(290, 20);
            this.disableLEDCheckBox.TabIndex = 11;
            this.disableLEDCheckBox.Text = "Disable the status LED";
            // 
            // TCLogSetup
            // 
            this.Controls.Add(this.disableLEDCheckBox);
            this.Controls.Add(this.tcTypeComboBox);
            this.Controls.Add(this.tcTypeLabel);
            this.Name = "TCLogSetup";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
