/*
 * The first page of a USB-505 setup: the log's name and what the logger records.
 */
using System.Windows.Forms;
using USB500.Devices.Usb500;

namespace USB500.Setup.Pages
{
    /// <summary>
    /// Setup page for the name and event mode of a USB-505.
    /// </summary>
    public class EventSetup : SetupPage
    {
        /// <summary>
        /// The logger this page edits. The constructor reads its name and mode into the controls,
        /// and Save writes them back to the same object.
        /// </summary>
        private Usb505 device;

        private System.Windows.Forms.Label instructionLabel;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.RadioButton eventRadioButton;
        private System.Windows.Forms.RadioButton stateChangeRadioButton;
        private System.Windows.Forms.RadioButton periodCountRadioButton;
        private System.Windows.Forms.RadioButton totalizeRadioButton;

        public EventSetup(Usb505 device)
        {
            InitializeComponent();

            this.device = device;
            nameTextBox.Text = device.Name;
            // Each button is checked only when its mode matches, so a mode other than these four
            // leaves all four unchecked.
            eventRadioButton.Checked = device.Mode == EventMode.Event;
            stateChangeRadioButton.Checked = device.Mode == EventMode.StateChange;
            periodCountRadioButton.Checked = device.Mode == EventMode.PeriodCount;
            totalizeRadioButton.Checked = device.Mode == EventMode.Totalize;
        }

        public override bool Save()
        {
            // MaxLength of 15 limits only what the user types. A longer name read from the device
            // is written back unchanged unless the user edits it.
            device.Name = nameTextBox.Text;
            if (stateChangeRadioButton.Checked)
            {
                device.Mode = EventMode.StateChange;
            }
            else if (periodCountRadioButton.Checked)
            {
                device.Mode = EventMode.PeriodCount;
            }
            else if (totalizeRadioButton.Checked)
            {
                device.Mode = EventMode.Totalize;
            }
            else
            {
                // Reached when the Event button is checked or when no button is checked. A page
                // that opened with an unknown mode therefore saves Event.
                device.Mode = EventMode.Event;
            }
            // This page never refuses. Unlike pages that call Refuse, it always returns true.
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
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.eventRadioButton = new System.Windows.Forms.RadioButton();
            this.stateChangeRadioButton = new System.Windows.Forms.RadioButton();
            this.periodCountRadioButton = new System.Windows.Forms.RadioButton();
            this.totalizeRadioButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // instructionLabel
            // 
            this.instructionLabel.Location = new System.Drawing.Point(3, 3);
            this.instructionLabel.Name = "instructionLabel";
            this.instructionLabel.Size = new System.Drawing.Size(434, 32);
            this.instructionLabel.TabIndex = 0;
            this.instructionLabel.Text = "Name the log and choose what the data logger records.";
            // 
            // nameLabel
            // 
            this.nameLabel.Location = new System.Drawing.Point(3, 45);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(130, 20);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "Log name:";
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(140, 45);
            this.nameTextBox.MaxLength = 15;
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(150, 20);
            this.nameTextBox.TabIndex = 2;
            // 
            // eventRadioButton
            // 
            this.eventRadioButton.Location = new System.Drawing.Point(20, 80);
            this.eventRadioButton.Name = "eventRadioButton";
            this.eventRadioButton.Size = new System.Drawing.Size(400, 20);
            this.eventRadioButton.TabIndex = 3;
            this.eventRadioButton.Text = "Events: the time of each event";
            // 
            // stateChangeRadioButton
            // 
            this.stateChangeRadioButton.Location = new System.Drawing.Point(20, 106);
            this.stateChangeRadioButton.Name = "stateChangeRadioButton";
            this.stateChangeRadioButton.Size = new System.Drawing.Size(400, 20);
            this.stateChangeRadioButton.TabIndex = 4;
            this.stateChangeRadioButton.Text = "State changes: the time of each change of the input";
            // 
            // periodCountRadioButton
            // 
            this.periodCountRadioButton.Location = new System.Drawing.Point(20, 132);
            this.periodCountRadioButton.Name = "periodCountRadioButton";
            this.periodCountRadioButton.Size = new System.Drawing.Size(400, 20);
            this.periodCountRadioButton.TabIndex = 5;
            this.periodCountRadioButton.Text = "Period counts: the number of events in each period";
            // 
            // totalizeRadioButton
            // 
            this.totalizeRadioButton.Location = new System.Drawing.Point(20, 158);
            this.totalizeRadioButton.Name = "totalizeRadioButton";
            this.totalizeRadioButton.Size = new System.Drawing.Size(400, 20);
            this.totalizeRadioButton.TabIndex = 6;
            this.totalizeRadioButton.Text = "Total: the number of events since the start";
            // 
            // EventSetup
            // 
            this.Controls.Add(this.totalizeRadioButton);
            this.Controls.Add(this.periodCountRadioButton);
            this.Controls.Add(this.stateChangeRadioButton);
            this.Controls.Add(this.eventRadioButton);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.instructionLabel);
            this.Name = "EventSetup";
            this.Size = new System.Drawing.Size(440, 250);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
