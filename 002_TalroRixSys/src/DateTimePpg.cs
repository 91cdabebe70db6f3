/*
 * Dialog for picking two date/time output formats, each chosen from a fixed list with an optional
 * custom format string. Callers set the four properties, show the dialog and read them back; the
 * OK and Cancel buttons supply the dialog result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TalroRix.Sys
{
	public class DateTimePpg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ComboBox cmbFormat2;
		private System.Windows.Forms.ComboBox cmbFormat1;
		private System.Windows.Forms.TextBox txtCustomFormat1;
		private System.Windows.Forms.TextBox txtCustomFormat2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DateTimePpg()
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtCustomFormat2 = new System.Windows.Forms.TextBox();
			this.cmbFormat1 = new System.Windows.Forms.ComboBox();
			this.cmbFormat2 = new System.Windows.Forms.ComboBox();
			this.txtCustomFormat1 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtCustomFormat2
			// 
			this.txtCustomFormat2.Location = new System.Drawing.Point(16, 192);
			this.txtCustomFormat2.Name = "txtCustomFormat2";
			this.txtCustomFormat2.Size = new System.Drawing.Size(260, 20);
			this.txtCustomFormat2.TabIndex = 7;
			this.txtCustomFormat2.Text = "";
			// 
			// cmbFormat1
			// 
			this.cmbFormat1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFormat1.DropDownWidth = 260;
			this.cmbFormat1.Items.AddRange(new object[] {
															"Numeric date/time output",
															"Standard date/time text output",
															"Long date/time text output",
															"Standard date only text output",
															"Long date only text output",
															"Time only text output",
															"Custom format text output"});
			this.cmbFormat1.Location = new System.Drawing.Point(16, 28);
			this.cmbFormat1.Name = "cmbFormat1";
			this.cmbFormat1.Size = new System.Drawing.Size(260, 21);
			this.cmbFormat1.TabIndex = 1;
			// 
			// cmbFormat2
			// 
			this.cmbFormat2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFormat2.DropDownWidth = 121;
			this.cmbFormat2.Items.AddRange(new object[] {
															"Numeric date/time output",
															"Standard date/time text output",
															"Long date/time text output",
															"Standard date only text output",
															"Long date only text output",
															"Time only text output",
															"Custom format text output"});
			this.cmbFormat2.Location = new System.Drawing.Point(16, 140);
			this.cmbFormat2.Name = "cmbFormat2";
			this.cmbFormat2.Size = new System.Drawing.Size(260, 21);
			this.cmbFormat2.TabIndex = 5;
			// 
			// txtCustomFormat1
			// 
			this.txtCustomFormat1.Location = new System.Drawing.Point(16, 80);
			this.txtCustomFormat1.Name = "txtCustomFormat1";
			this.txtCustomFormat1.Size = new System.Drawing.Size(260, 20);
			this.txtCustomFormat1.TabIndex = 3;
			this.txtCustomFormat1.Text = "";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(86, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Output Format 1";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(16, 120);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(86, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Output Format 2";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(16, 172);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(124, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "Custom Format String 2";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(171, 236);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Cancel";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(16, 60);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(124, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Custom Format String 1";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(47, 236);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 8;
			this.btnOK.Text = "OK";
			// 
			// DateTimePpg
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtCustomFormat2);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.cmbFormat2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtCustomFormat1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cmbFormat1);
			this.Controls.Add(this.label1);
			this.Name = "DateTimePpg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "DateTime Properties";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Converts by plain cast to the list position, so FORMAT_TYPE values must follow the item
		/// order, numeric output at 0 through custom format at 6. With nothing selected the getter
		/// returns (FORMAT_TYPE)(-1).
		/// </summary>
		public FORMAT_TYPE Format1
		{
			set
			{
				cmbFormat1.SelectedIndex=(int)value;
			}
			get
			{
				return (FORMAT_TYPE)cmbFormat1.SelectedIndex;
			}
		}
		public FORMAT_TYPE Format2
		{
			set
			{
				cmbFormat2.SelectedIndex=(int)value;
			}
			get
			{
				return (FORMAT_TYPE)cmbFormat2.SelectedIndex;
			}
		}
		/// <summary>
		/// Reads and writes the first text box directly, whatever format is selected.
		/// </summary>
		public string CustomFormat1
		{
			set
			{
				txtCustomFormat1.Text=value;
			}
			get
			{
				return txtCustomFormat1.Text;
			}
		}
		public string CustomFormat2
		{
			set
			{
				txtCustomFormat2.Text=value;
			}
			get
			{
				return txtCustomFormat2.Text;
			}
		}
	}
}
