/*
 * Lets the user choose how the display of a USB-500 logger with an LCD behaves: always on, on
 * briefly, or always off.
 */
using System.Windows.Forms;
using USB500.Devices;

namespace USB500.Setup.Pages
{
    /// <summary>
    /// Setup page for the LCD mode of a USB-500 logger.
    /// </summary>
    public class LCDSetup : SetupPage
    {
        private ILCDDevice device;

        private System.Windows.Forms.Label instructionLabel;
        private System.Windows.Forms.RadioButton alwaysOnRadioButton;
        private System.Windows.Forms.RadioButton brieflyOnRadioButton;
        private System.Windows.Forms.RadioButton alwaysOffRadioButton;

        public LCDSetup(ILCDDevice device)
        {
            InitializeComponent();

            this.device = device;
            alwaysOnRadioButton.Checked = device.LCDMode == LCDMode.AlwaysOn;
            brieflyOnRadioButton.Checked = device.LCDMode == LCDMode.BrieflyOn;
            alwaysOffRadioButton.Checked = device.LCDMode == LCDMode.AlwaysOff;
        }

        public override bool Save()
        {
            if (alwaysOnRadioButton.Checked)
            {
                device.LCDMode = LCDMode.AlwaysOn;
            }
            else if (brieflyOnRadioButton.Checked)
            {
                device.LCDMode = LCDMode.BrieflyOn;
            }
            else
            {
                device.LCDMode = LCDMode.AlwaysOff;
            }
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
            this.alwaysOffRadioButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // instructionLabel
            // 
            this.instructionLabel.Location = new System.Drawing.Point(3, 3);
            this.instructionLabel.Name = "instructionLabel";
            this.instructionLabel.Size = new System.Drawing.Size(434, 32);
            this.instructionLabel.TabIndex = 0;
            this.instructionLabel.Text = "Choose how the data logger's display (LCD) shows readings while logging.";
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
            this.brieflyOnRadioButton.Text = "Display briefly on, at each reading";
            // 
            // alwaysOffRadioButton
            // 
            this.alwaysOffRadioButton.Location = new System.Drawing.Point(20, 97);
            this.alwaysOffRadioButton.Name = "alwaysOffRadioButton";
            this.alwaysOffRadioButton.Size = new System.Drawing.Size(300, 20);
            this.alwaysOffRadioButton.TabIndex = 3;
            this.alwaysOffRadioButton.Text = "Display always off (saves battery)";
            // 
            // LCDSetup
            // 
            this.Controls.Add(this.alwaysOffRadioButton);
            this.Controls.Add(this.brieflyOnRadioButton);
            this.Controls.Add(this.alwaysOnRadioButton);
            this.Controls.Add(this.instructionLabel);
            this.Name = "LCDSetup";
            this.Size = new System.Drawing.Size(440, 250);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
