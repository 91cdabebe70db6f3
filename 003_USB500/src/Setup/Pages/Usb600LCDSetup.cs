/*
 * Lets the user choose how the display of a USB-600 logger behaves, always on or briefly on, and
 * whether the logger's buttons give access to its full menu.
 */
using System.Windows.Forms;
using USB500.Devices;
using USB500.Devices.Usb600;

namespace USB500.Setup.Pages
{
    /// <summary>
    /// Setup page for the display and menu of a USB-600 logger.
    /// </summary>
    public class Usb600LCDSetup : SetupPage
    {
        private Usb600Device device;

        private System.Windows.Forms.Label instructionLabel;
        private System.Windows.Forms.RadioButton alwaysOnRadioButton;
        private System.Windows.Forms.RadioButton brieflyOnRadioButton;
        private System.Windows.Forms.CheckBox fullMenuCheckBox;

        public Usb600LCDSetup(Usb600Device device)
        {
            InitializeComponent();

            this.device = device;
            alwaysOnRadioButton.Checked = device.LCDMode == LCDMode.AlwaysOn;
            brieflyOnRadioButton.Checked = device.LCDMode != LCDMode.AlwaysOn;
            fullMenuCheckBox.Checked = device.EnableFullMenuAccess;
        }

        public override bool Save()
        {
            device.LCDMode = alwaysOnRadioButton.Checked ? LCDMode.AlwaysOn : LCDMode.BrieflyOn;
            device.EnableFullMenuAccess = fullMenuCheckBox.Checked;
            return true;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.instructionLabel = new System.Windows.Forms.Label();
            this.alwaysOnRadioButton = new System.Windows.Forms.RadioButton();
            this.brieflyOnRadioButton = new System.Windows.Forms.RadioButton();
            this.fullMenuCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // instructionLabel
            // 
            this.instructionLabel.Location = new System.Drawing.Point(3, 3);
            this.instructionLabel.Name = "instructionLabel";
            this.instructionLabel.Size = new System.Drawing.Size(434, 32);
            this.instructionLabel.TabIndex = 0;
            this.instructionLabel.Text = "Choose how the data logger's display (LCD) and buttons work while logging.";
            // 
            // alwaysOnRadioButton
            // 
            this.alwaysOnRadioButton.Location = new System.Drawing.Point(20, 45);
            this.alwaysOnRadioButton.Name = "alwaysOnRadioButton";
            this.alwaysOnRadioButton.Size = new System.Drawing.Size(300, 20);
            this.alwaysOnRadioButton.TabIndex = 1;
            this.alwaysOnRadioButton.Text = "Display always on";
            // 
            // brieflyOnRadioButton
            // 
            this.brieflyOnRadioButton.Location = new System.Drawing.Point(20, 71);
            this.brieflyOnRadioButton.Name = "brieflyOnRadioButton";
            this.brieflyOnRadioButton.Size = new System.Drawing.Size(300, 20);
            this.brieflyOnRadioButton.TabIndex = 2;
            this.brieflyOnRadioButton.Text = "Display briefly on, when a button is pressed";
            // 
            // fullMenuCheckBox
            // 
            this.fullMenuCheckBox.Location = new System.Drawing.Point(20, 110);
            this.fullMenuCheckBox.Name = "fullMenuCheckBox";
            this.fullMenuCheckBox.Size = new System.Drawing.Size(400, 20);
            this.fullMenuCheckBox.TabIndex = 3;
            this.fullMenuCheckBox.Text = "Enable full menu access from the data logger's buttons";
            // 
            // Usb600LCDSetup
            // 
            this.Controls.Add(this.fullMenuCheckBox);
            this.Controls.Add(this.brieflyOnRadioButton);
            this.Controls.Add(this.alwaysOnRadioButton);
            this.Controls.Add(this.instructionLabel);
            this.Name = "Usb600LCDSetup";
            this.Size = new System.Drawing.Size(440, 250);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
