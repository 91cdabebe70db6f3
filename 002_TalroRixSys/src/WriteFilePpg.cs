/*
 * Provides the modal dialog that edits a WriteFile block's file name, header, delimiter,
 * precision, lines per file, replace mode, file indexing and overwrite warning. SystemEditor fills
 * it through the public accessors before ShowDialog and reads them back afterward when
 * DialogResult is OK, which the OK button sets. The list items follow the order of the block's
 * values, so REPLACE_OPTIONS and FILE_INDEXING convert to and from the list position by cast.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace TalroRix.Sys
{
	/// <summary>
	/// Property page for the WriteFile block
	/// </summary>
	[Obfuscation(Exclude=true, ApplyToMembers=true)]
	public class WriteFilePpg : System.Windows.Forms.Form
	{

		#region Windows Code

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtFileName;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.TextBox txtHeader;
		private System.Windows.Forms.ComboBox cmbDelimiter;
		private System.Windows.Forms.NumericUpDown numPrecision;
		private System.Windows.Forms.NumericUpDown numMaxLinesPerFile;
		private System.Windows.Forms.ComboBox cmbReplaceExisting;
		private System.Windows.Forms.ComboBox cmbFileIndexing;
		private System.Windows.Forms.CheckBox chkWarnOnOverwrite;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The delimiter strings in the order of cmbDelimiter's items, as DelimiterEditor maps them.
		/// </summary>
		private static readonly string[] m_delimiters = {"", "\t", " ", ",", ";", ":", "/", "\\"};

		public WriteFilePpg()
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
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.txtFileName = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.txtHeader = new System.Windows.Forms.TextBox();
			this.cmbDelimiter = new System.Windows.Forms.ComboBox();
			this.numPrecision = new System.Windows.Forms.NumericUpDown();
			this.numMaxLinesPerFile = new System.Windows.Forms.NumericUpDown();
			this.cmbReplaceExisting = new System.Windows.Forms.ComboBox();
			this.cmbFileIndexing = new System.Windows.Forms.ComboBox();
			this.chkWarnOnOverwrite = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numPrecision)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numMaxLinesPerFile)).BeginInit();
			this.SuspendLayout();
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.OverwritePrompt = false;
			this.saveFileDialog1.Filter = "Text files (*.csv, *.txt)|*.csv;*.txt|All files (*.*)|*.*";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 20);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "File Name:";
			// 
			// txtFileName
			// 
			this.txtFileName.Location = new System.Drawing.Point(12, 40);
			this.txtFileName.Name = "txtFileName";
			this.txtFileName.Size = new System.Drawing.Size(340, 20);
			this.txtFileName.TabIndex = 1;
			this.txtFileName.Text = "";
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(360, 40);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(64, 23);
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 76);
			this.label2.Name = "label2";
			this.label2.TabIndex = 3;
			this.label2.Text = "Header written at the start of a new file:";
			// 
			// txtHeader
			// 
			this.txtHeader.Location = new System.Drawing.Point(12, 96);
			this.txtHeader.Name = "txtHeader";
			this.txtHeader.Size = new System.Drawing.Size(412, 20);
			this.txtHeader.TabIndex = 4;
			this.txtHeader.Text = "";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 136);
			this.label3.Name = "label3";
			this.label3.TabIndex = 5;
			this.label3.Text = "Delimiter that separates values within a line of the file";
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
			this.cmbDelimiter.Location = new System.Drawing.Point(284, 132);
			this.cmbDelimiter.Name = "cmbDelimiter";
			this.cmbDelimiter.Size = new System.Drawing.Size(140, 21);
			this.cmbDelimiter.TabIndex = 6;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(12, 168);
			this.label4.Name = "label4";
			this.label4.TabIndex = 7;
			this.label4.Text = "Decimal places written for numeric values";
			// 
			// numPrecision
			// 
			this.numPrecision.Location = new System.Drawing.Point(328, 164);
			this.numPrecision.Maximum = new System.Decimal(new int[] {
				15,
				0,
				0,
				0});
			this.numPrecision.Name = "numPrecision";
			this.numPrecision.Size = new System.Drawing.Size(96, 20);
			this.numPrecision.TabIndex = 8;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(12, 200);
			this.label5.Name = "label5";
			this.label5.TabIndex = 9;
			this.label5.Text = "Maximum lines per file (enter 0 for no limit)";
			// 
			// numMaxLinesPerFile
			// 
			this.numMaxLinesPerFile.Location = new System.Drawing.Point(328, 196);
			this.numMaxLinesPerFile.Maximum = new System.Decimal(new int[] {
				1000000,
				0,
				0,
				0});
			this.numMaxLinesPerFile.Name = "numMaxLinesPerFile";
			this.numMaxLinesPerFile.Size = new System.Drawing.Size(96, 20);
			this.numMaxLinesPerFile.TabIndex = 10;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(12, 232);
			this.label6.Name = "label6";
			this.label6.TabIndex = 11;
			this.label6.Text = "Existing file";
			// 
			// cmbReplaceExisting
			// 
			this.cmbReplaceExisting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbReplaceExisting.Items.AddRange(new object[] {
				"Append",
				"Replace on start",
				"Replace on every write"});
			this.cmbReplaceExisting.Location = new System.Drawing.Point(284, 228);
			this.cmbReplaceExisting.Name = "cmbReplaceExisting";
			this.cmbReplaceExisting.Size = new System.Drawing.Size(140, 21);
			this.cmbReplaceExisting.TabIndex = 12;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(12, 264);
			this.label7.Name = "label7";
			this.label7.TabIndex = 13;
			this.label7.Text = "Layout of text arrays";
			// 
			// cmbFileIndexing
			// 
			this.cmbFileIndexing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFileIndexing.Items.AddRange(new object[] {
				"Column major",
				"Row major (transposed)"});
			this.cmbFileIndexing.Location = new System.Drawing.Point(284, 260);
			this.cmbFileIndexing.Name = "cmbFileIndexing";
			this.cmbFileIndexing.Size = new System.Drawing.Size(140, 21);
			this.cmbFileIndexing.TabIndex = 14;
			// 
			// chkWarnOnOverwrite
			// 
			this.chkWarnOnOverwrite.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkWarnOnOverwrite.Location = new System.Drawing.Point(12, 292);
			this.chkWarnOnOverwrite.Name = "chkWarnOnOverwrite";
			this.chkWarnOnOverwrite.Size = new System.Drawing.Size(200, 24);
			this.chkWarnOnOverwrite.TabIndex = 15;
			this.chkWarnOnOverwrite.Text = "Warn before overwriting a file";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(104, 336);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 16;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(264, 336);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 17;
			this.btnCancel.Text = "Cancel";
			// 
			// WriteFilePpg
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(440, 377);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.chkWarnOnOverwrite);
			this.Controls.Add(this.cmbFileIndexing);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.cmbReplaceExisting);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.numMaxLinesPerFile);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.numPrecision);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.cmbDelimiter);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtHeader);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.txtFileName);
			this.Controls.Add(this.label1);
			this.Name = "WriteFilePpg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WriteFile Properties";
			((System.ComponentModel.ISupportInitialize)(this.numPrecision)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numMaxLinesPerFile)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
		#region Form Event Handlers

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			saveFileDialog1.FileName = txtFileName.Text;

			if ( DialogResult.OK == saveFileDialog1.ShowDialog() )
				txtFileName.Text = saveFileDialog1.FileName;
		}

		#endregion
		#region Public Accessors

		public string FileName
		{
			get {return txtFileName.Text;}
			set	{txtFileName.Text = value;}
		}

		public string Header
		{
			get {return txtHeader.Text;}
			set	{txtHeader.Text = value;}
		}

		/// <summary>
		/// A list item gives its delimiter string; text typed into the combo box, such as "|", is
		/// returned as entered, and a delimiter outside the list is shown as that text.
		/// </summary>
		public string Delimiter
		{
			get
			{
				if ( cmbDelimiter.SelectedIndex >= 0 )
					return m_delimiters[cmbDelimiter.SelectedIndex];
				return cmbDelimiter.Text;
			}
			set
			{
				cmbDelimiter.SelectedIndex = Array.IndexOf(m_delimiters, value);
				if ( cmbDelimiter.SelectedIndex < 0 )
					cmbDelimiter.Text = value;
			}
		}

		/// <summary>
		/// The numbers are clamped to each spinner's range, since NumericUpDown throws outside it.
		/// </summary>
		public int Precision
		{
			get {return (int)numPrecision.Value;}
			set	{numPrecision.Value = Math.Min(Math.Max(value, (int)numPrecision.Minimum), (int)numPrecision.Maximum);}
		}

		public int MaxLinesPerFile
		{
			get {return (int)numMaxLinesPerFile.Value;}
			set	{numMaxLinesPerFile.Value = Math.Min(Math.Max(value, (int)numMaxLinesPerFile.Minimum), (int)numMaxLinesPerFile.Maximum);}
		}

		public REPLACE_OPTIONS ReplaceExisting
		{
			get {return (REPLACE_OPTIONS)cmbReplaceExisting.SelectedIndex;}
			set	{cmbReplaceExisting.SelectedIndex = (int)value;}
		}

		/// <summary>
		/// Holds a FILE_INDEXING value: colMajor (0) or rowMajor (1).
		/// </summary>
		public int FileIndexing
		{
			get {return cmbFileIndexing.SelectedIndex;}
			set	{cmbFileIndexing.SelectedIndex = value;}
		}

		public bool WarnOnOverwrite
		{
			get {return chkWarnOnOverwrite.Checked;}
			set	{chkWarnOnOverwrite.Checked = value;}
		}

		#endregion
	}
}
