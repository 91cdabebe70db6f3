/*
 * Provides the modal dialog that edits a ReadFile block's file name, starting line, line count,
 * delimiter and transpose flag. SystemEditor fills it through the public accessors before
 * ShowDialog and reads them back afterward when DialogResult is OK, which the OK button sets. The
 * accessors convert between block values and control state, clamping numbers to each spinner's
 * range and mapping delimiter strings to combo-box items.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace TalroRix.Sys
{
	/// <summary>
	/// Property page for the ReadFile block
	/// </summary>
	[Obfuscation(Exclude=true, ApplyToMembers=true)]
	public class ReadFilePpg : System.Windows.Forms.Form
	{

		#region Windows Code

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtFileName;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.NumericUpDown numLineCount;
		private System.Windows.Forms.NumericUpDown numLinesToRead;
		private System.Windows.Forms.ComboBox cmbDelimiter;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.CheckBox chkTranspose;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run before any accessor is used, since the accessors read and
		/// write the controls it creates.
		/// </summary>
		public ReadFilePpg()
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
				if (components != null) 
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
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.btnOK = new System.Windows.Forms.Button();
			this.numLinesToRead = new System.Windows.Forms.NumericUpDown();
			this.numLineCount = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.cmbDelimiter = new System.Windows.Forms.ComboBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.txtFileName = new System.Windows.Forms.TextBox();
			this.chkTranspose = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.numLinesToRead)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numLineCount)).BeginInit();
			this.SuspendLayout();
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.AddExtension = false;
			this.openFileDialog1.CheckFileExists = false;
			this.openFileDialog1.CheckPathExists = false;
			this.openFileDialog1.Filter = "Text files (*.csv, *.txt)|*.csv;*.txt|All files (*.*)|*.*";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(104, 256);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 9;
			this.btnOK.Text = "OK";
			// 
			// numLinesToRead
			// 
			this.numLinesToRead.Location = new System.Drawing.Point(328, 116);
			this.numLinesToRead.Maximum = new System.Decimal(new int[] {
				65536,
				0,
				0,
				0});
			this.numLinesToRead.Name = "numLinesToRead";
			this.numLinesToRead.Size = new System.Drawing.Size(96, 20);
			this.numLinesToRead.TabIndex = 7;
			// 
			// numLineCount
			// 
			this.numLineCount.Location = new System.Drawing.Point(224, 76);
			this.numLineCount.Maximum = new System.Decimal(new int[] {
				65536,
				0,
				0,
				0});
			this.numLineCount.Name = "numLineCount";
			this.numLineCount.Size = new System.Drawing.Size(84, 20);
			this.numLineCount.TabIndex = 6;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(59, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "File Name:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(204, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "Line number to be read (0 is start of file)";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 120);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(316, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "Number of lines to be read (enter 0 to read until the end of file)";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(12, 160);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(271, 16);
			this.label4.TabIndex = 3;
			this.label4.Text = "Delimiter that separates values within a line of the file";
			// 
			// cmbDelimiter
			// 
			this.cmbDelimiter.DropDownWidth = 140;
			this.cmbDelimiter.Items.AddRange(new object[] {
				"None",
				"Tab",
				"Space",
				"Comma",
				"Semicolon",
				"Colon",
				"Foreslash",
				"Backslash"});
			this.cmbDelimiter.Location = new System.Drawing.Point(284, 156);
			this.cmbDelimiter.Name = "cmbDelimiter";
			this.cmbDelimiter.Size = new System.Drawing.Size(140, 21);
			this.cmbDelimiter.TabIndex = 8;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(264, 256);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 10;
			this.btnCancel.Text = "Cancel";
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(360, 40);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(64, 23);
			this.btnBrowse.TabIndex = 5;
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// txtFileName
			// 
			this.txtFileName.Location = new System.Drawing.Point(12, 40);
			this.txtFileName.Name = "txtFileName";
			this.txtFileName.Size = new System.Drawing.Size(340, 20);
			this.txtFileName.TabIndex = 4;
			this.txtFileName.Text = "";
			// 
			// chkTranspose
			// 
			this.chkTranspose.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkTranspose.Location = new System.Drawing.Point(12, 200);
			this.chkTranspose.Name = "chkTranspose";
			this.chkTranspose.Size = new System.Drawing.Size(172, 24);
			this.chkTranspose.TabIndex = 12;
			this.chkTranspose.Text = "Transpose rows and columns";
			// 
			// ReadFilePpg
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(440, 309);
			this.Controls.Add(this.chkTranspose);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.cmbDelimiter);
			this.Controls.Add(this.numLinesToRead);
			this.Controls.Add(this.numLineCount);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.txtFileName);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "ReadFilePpg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ReadFile Properties";
			((System.ComponentModel.ISupportInitialize)(this.numLinesToRead)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numLineCount)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
		#region Form Event Handlers

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.FileName = txtFileName.Text;

			try
			{
				// GetDirectoryName can throw on malformed path text; the catch keeps the dialog
				// usable and leaves the initial directory unchanged.
				openFileDialog1.InitialDirectory = Path.GetDirectoryName(txtFileName.Text);
			}
			catch (Exception)
			{
				
			}

			// Only an OK from the file dialog replaces the typed name, so cancelling keeps the
			// existing text.
			if ( DialogResult.OK == openFileDialog1.ShowDialog() )
				txtFileName.Text = openFileDialog1.FileName;
		}

		#endregion
		#region Public Accessors

		public string FileName
		{
			get {return txtFileName.Text;}
			set	{txtFileName.Text = value;}
		}

		public int LineCount
		{
			get {return (int)numLineCount.Value;}
			set
			{
				// NumericUpDown throws if Value is set outside Minimum..Maximum, so the input is
				// clamped first; for example -5 becomes 0 and 70000 becomes 65536, with the
				// minimum left at its default of 0.
				int val = Math.Max(value, (int)numLineCount.Minimum);

				val = Math.Min(val, (int)numLineCount.Maximum);

				numLineCount.Value = val;
			}
		}

		public int LinesToRead
		{
			get {return (int)numLinesToRead.Value;}
			set
			{
				int val = Math.Max(value, (int)numLinesToRead.Minimum);

				val = Math.Min(val, (int)numLinesToRead.Maximum);

				numLinesToRead.Value = val;
			}
		}

		public string Delimiter
		{
			get
			{
				// special handling to convert items selected from the combo box to delimiter strings
				switch ( cmbDelimiter.SelectedIndex )
				{
					// Items 0 to 7 map to the same strings DelimiterEditor uses; any other index
					// means text typed into the combo box, which is returned as entered, such as
					// "|".
					case 0:
						return "";
					case 1:
						return "\t";
					case 2:
						return " ";
					case 3:
						return ",";
					case 4:
						return ";";
					case 5:
						return ":";
					case 6:
						return "/";
					case 7:
						return "\\";
					default:
						return cmbDelimiter.Text;
				}
			}
			set
			{
				switch ( value )
				{
					case "":
						cmbDelimiter.SelectedIndex = 0;
						break;
					case "\t":
						cmbDelimiter.SelectedIndex = 1;
						break;
					case " ":
						cmbDelimiter.SelectedIndex = 2;
						break;
					case ",":
						cmbDelimiter.SelectedIndex = 3;
						break;
					case ";":
						cmbDelimiter.SelectedIndex = 4;
						break;
					case ":":
						cmbDelimiter.SelectedIndex = 5;
						break;
					case "/":
						cmbDelimiter.SelectedIndex = 6;
						break;
					case "\\":
						cmbDelimiter.SelectedIndex = 7;
						break;
					default:
						// A delimiter outside the list is shown as free text, so it survives a
						// round trip through the getter.
						cmbDelimiter.Text = value;
						break;
				}
			}
		}

		public bool Transpose
		{
			get {return chkTranspose.Checked;}
			set	{chkTranspose.Checked = value;}
		}

		#endregion
	}
}
