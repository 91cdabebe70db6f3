/*
 * The page of a USB-505 setup that picks the voltage range of its input. It is shown only for a
 * voltage input.
 */
using System.Windows.Forms;
using USB500.Devices.Usb500;

namespace USB500.Setup.Pages
{
    /// <summary>
    /// Setup page for the voltage range of a USB-505.
    /// </summary>
    public class InputRange : SetupPage
    {
        private Usb505 device;

        private System.Windows.Forms.Label instructionLabel;
        private System.Windows.Forms.ListBox rangeListBox;

        public InputRange(Usb505 device)
        {
            InitializeComponent();

            this.device = device;
            foreach (InputType type in InputType.Values)
            {
                if (type != InputType.None_Relay)
                {
                    rangeListBox.Items.Add(type);
                }
            }
            rangeListBox.SelectedItem = device.InputType;
        }

        public override bool Save()
        {
            if (rangeListBox.SelectedItem == null)
            {
                return Refuse("Please choose the input voltage range.");
            }
            device.InputType = (InputType)rangeListBox.SelectedItem;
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
            this.rangeListBox = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // instructionLabel
            // 
            this.instructionLabel.Location = new System.Drawing.Point(3, 3);
            this.instructionLabel.Name = "instructionLabel";
            this.instructionLabel.Size = new System.Drawing.Size(434, 32);
            this.instructionLabel.TabIndex = 0;
            this.instructionLabel.Text = "Choose the voltage range of the signal connected to the input.";
            // 
            // rangeListBox
            // 
            this.rangeListBox.Location = new System.Drawing.Point(20, 45);
            this.rangeListBox.Name = "rangeListBox";
            this.rangeListBox.Size = new System.Drawing.Size(200, 82);
            this.rangeListBox.TabIndex = 1;
            // 
            // InputRange
            // 
            this.Controls.Add(this.rangeListBox);
            this.Controls.Add(this.instructionLabel);
            this.Name = "InputRange";
            this.Size = new System.Drawing.Size(440, 250);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
