/*
 * The first page of the USB-501-PRO's setup: the conditions the logger is used under. The wizard
 * goes on only once the user has accepted them.
 */
using System.Windows.Forms;

namespace USB500.Setup.Pages
{
    /// <summary>
    /// Setup page with the USB-501-PRO's agreement.
    /// </summary>
    public class ProAgreement : SetupPage
    {
        private System.Windows.Forms.Label agreementLabel;
        private System.Windows.Forms.CheckBox acceptCheckBox;

        public ProAgreement()
        {
            InitializeComponent();
        }

        public override bool Save()
        {
            if (!acceptCheckBox.Checked)
            {
                return Refuse("Please read and accept the agreement to set up the USB-501-PRO.");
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
            this.agreementLabel = new System.Windows.Forms.Label();
            this.acceptCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // agreementLabel
            // 
            this.agreementLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.agreementLabel.Location = new System.Drawing.Point(3, 3);
            this.agreementLabel.Name = "agreementLabel";
            this.agreementLabel.Size = new System.Drawing.Size(434, 190);
            this.agreementLabel.TabIndex = 0;
            this.agreementLabel.Text = "USB-501-PRO agreement\r\n\r\nThe USB-501-PRO is a measuring instrument. Its readin" +
                "gs are only as reliable as its calibration, its placement and its batteries. B" +
                "efore relying on the readings, check the logger against a reference and keep i" +
                "ts calibration up to date.\r\n\r\nBy accepting, you confirm that you have read th" +
                "e documentation supplied with the logger and will use it as described there.";
            // 
            // acceptCheckBox
            // 
            this.acceptCheckBox.Location = new System.Drawing.Point(3, 205);
            this.acceptCheckBox.Name = "acceptCheckBox";
            this.acceptCheckBox.Size = new System.Drawing.Size(400, 20);
            this.acceptCheckBox.TabIndex = 1;
            this.acceptCheckBox.Text = "I have read and accept the agreement";
            // 
            // ProAgreement
            // 
            this.Controls.Add(this.acceptCheckBox);
            this.Controls.Add(this.agreementLabel);
            this.Name = "ProAgreement";
            this.Size = new System.Drawing.Size(440, 250);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
