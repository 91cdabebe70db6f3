/*
 * A fixed-border dialog telling the user the application is running with an unlicensed copy; OK is
 * the accept button and returns DialogResult.OK, so a click or Enter closes it. On load it tries
 * to replace the embedded picture with a Logo.bmp from the install folder named in the
 * local-machine registry, stretching it to fit the box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
 
namespace TalroRix
{	
	public class NagScreen : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnOK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public NagScreen()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NagScreen));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 72);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(432, 160);
			this.pictureBox1.TabIndex = 57;
			this.pictureBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.White;
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(430, 72);
			this.label1.TabIndex = 58;
			this.label1.Text = "This application is running with an unlicensed version of TalroRix. To obtain a l" +
				"icense to use TalroRix, please contact the provider listed below.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.SystemColors.Control;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnOK.Location = new System.Drawing.Point(156, 248);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(120, 32);
			this.btnOK.TabIndex = 59;
			this.btnOK.Text = "OK";
			// 
			// NagScreen
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(430, 293);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "NagScreen";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "TalroRix License Information";
			this.Load += new System.EventHandler(this.NagScreen_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void NagScreen_Load(object sender, System.EventArgs e)
		{
			try
			{
				string path = "";
				Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;
				Microsoft.Win32.RegistryKey rk = localMachine.OpenSubKey(@"SoftWARE\TalroRix Technology\TalroRix for Visual Studio.Net");

				// A missing key leaves rk null and this line throws, landing in the empty catch so
				// the embedded image stays.
				path = rk.GetValue("Path").ToString();

				// The path is joined directly to the file name, so the stored path must end with a
				// separator for the file to be found.
				if (System.IO.File.Exists(path + "Logo.bmp"))
				{
					Bitmap bmpLogo = new Bitmap(path + "Logo.bmp");
					pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
					pictureBox1.Image = bmpLogo;
				}
			}
			catch (Exception)
			{ // can't change the logo, keep the one in the resources
			}
		}
	}
	
}
