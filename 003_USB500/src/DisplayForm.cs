/*
 * Loads a delimited logger file, works out which of two header layouts it uses, reshapes its rows
 * into the column-by-row table the TalroRix StripChart plots, and styles each series from its
 * column header. DisplayFile does the main work: it runs from the DisplayFileName setter or the
 * Open menu, reads lines through a ReadFile block using the culture-derived listSeparator, and on
 * each rejection shows a message box and returns early. m_fileOpened is cleared at the start of
 * every attempt and set only after the chart has been fed and run. Chart markers drive the
 * cursor-time label, the point-count box sets the visible window, and printing draws the chart
 * image onto one landscape page.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using TalroRix;
using TalroRix.Sys;
// TalroRix.Sys has blocks named MessageBox and DateTime; here the names mean the System types.
using MessageBox = System.Windows.Forms.MessageBox;
using DateTime = System.DateTime;
using TalroRix.VI;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Diagnostics;

namespace USB500
{
    [System.Reflection.Obfuscation(Exclude=false, ApplyToMembers=true)]
	public class DisplayForm : System.Windows.Forms.Form
	{
        #region Member Variables
        private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.NumericUpDown numPointsUpDown;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MenuItem FileOpenMenuItem;
        private System.Windows.Forms.MenuItem exportToExcelMenuItem;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.Label markerTimeLabel;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.PrintDialog printDialog;
        private System.Windows.Forms.MenuItem FileCloseMenuItem;
        private System.Windows.Forms.MenuItem FilePrintMenuItem;
        /// <summary>
        /// Plot surface. DisplayFile fills its Value, BufferSize and Caption, and printing reads
        /// its Image.
        /// </summary>
        private StripChart stripChart;
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Held only while the chart image is read and drawn for printing.
        /// </summary>
        private System.Threading.Mutex refreshMutex = new System.Threading.Mutex();
        /// <summary>
        /// Path of the file being shown. It must be set before DisplayFile runs, because
        /// DisplayFile reads it and the spreadsheet launch passes it on.
        /// </summary>
        private string m_displayFile;
        /// <summary>
        /// Field delimiter handed to ReadFile and compared against single characters when cleaning
        /// the log name. It is fixed once in the constructor.
        /// </summary>
        private readonly string listSeparator;
        /// <summary>
        /// False from the start of every DisplayFile call until the chart has run without throwing.
        /// </summary>
        private bool m_fileOpened;
        #endregion

        #region Constructor and Destructor
        public DisplayForm()
		{
			InitializeComponent();
            CultureInfo currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            string cultureListSeparator = currentCulture.TextInfo.ListSeparator;

            // According to the Culture, if the list separator == default decimal separator
            // choose a new separator from the given cultures.
            // As long as neither list separator == default decimal separator,
            // there will be no need to worry about number formatting exceptions.
            string decimalSeparator = currentCulture.NumberFormat.NumberDecimalSeparator;
            // For a culture whose list separator and decimal separator are both a comma, the last
            // branch picks a semicolon. If both were a semicolon, the middle branch would pick a
            // comma.
            if (cultureListSeparator != decimalSeparator)
                listSeparator = cultureListSeparator;
            else if (cultureListSeparator == ";")
                listSeparator = ",";
            else
                listSeparator = ";";

            // Clears the designer placeholder text until a marker reports a time.
            this.markerTimeLabel.Text = string.Empty;
            // The print menu handler prints this document, so it and its PrintPage handler must
            // exist before the first print.
            this.printDialog.Document = new System.Drawing.Printing.PrintDocument();
            this.printDialog.Document.DefaultPageSettings.Landscape = true;
            this.printDialog.Document.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.OnDisplayPrint);
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, not from the finalizer
			// path.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion

        #region Properties
        /// <summary>
        /// The File Name that the Display Form will process
        /// </summary>
        public string DisplayFileName
        {
            get
            {
                return m_displayFile;
            }
            set
            {
                // Setting the name loads and plots the file at once, so the field is assigned
                // first for DisplayFile to read.
                m_displayFile = value;
                DisplayFile();
            }
        }

        public bool FileOpened
        {
            // Reflects only the most recent load attempt.
            get { return m_fileOpened; }
        }
        #endregion
        #region Other Methods

        /// <summary>
        /// Launches the spreadsheet program through the shell with the current path wrapped in
        /// double quotes, so a path containing spaces arrives as one argument. A failed start is
        /// reported in a message box and nothing else changes.
        /// </summary>
        private void DisplayInExcel()
        {
            Process excelProcess = new Process();
            excelProcess.StartInfo.FileName = "Excel";
            char c = '"';
            string excelArgs = String.Format("/ {0}{1}{2}", c, m_displayFile, c);
            excelProcess.StartInfo.Arguments = excelArgs;
            try
            {
                excelProcess.Start();
            }
            catch (Exception ex)
            {
                string msg = "Could not start Excel. The following error was encountered:";
                msg += System.Environment.NewLine;
                msg += ex.Message;
                MessageBox.Show(msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

		/// <summary>
		/// Reads the first line alone to pick the layout, then rereads the header and data sections
		/// at layout-specific offsets. It transposes the data into daRows indexed [column, row],
		/// checks the timestamp column against the current culture, styles the series and finally
		/// runs the chart. Every early return before the chart step leaves m_fileOpened false and
		/// the chart as it was.
		/// </summary>
		public void DisplayFile()
        {
            m_fileOpened = false;  

            Array columnHeaders;
            object[,] daRows;
            string logName;

            ReadFile readFile = new ReadFile();
            readFile.FileName = m_displayFile;
            readFile.Delimiter = listSeparator;
            // The first line alone is read. Its value decides which layout branch runs.
            readFile.LineCount = 0;
            readFile.LinesToRead = 1;
            readFile.Operate();

            // check to see if this is an GALSAREN file or a Lascar file
            object firstLine = readFile.Value;
            if (IsGalsarenLogFile(firstLine))
            {
                // This layout has a four-line preamble, a header line at index 4 and data from
                // index 5. The data read passes 0 lines and its result is handled as a
                // two-dimensional table of rows by columns.
                readFile.LineCount = 0;
                readFile.LinesToRead = 4;
                readFile.Operate();
                Array line1 = TryCastArray(readFile.Value);
                if (line1 == null)
                    return;

                readFile.LineCount = 4;
                readFile.LinesToRead = 1;
                readFile.Operate();
                columnHeaders = TryCastArray(readFile.Value);
                if (columnHeaders == null)
                    return;

                readFile.LineCount = 5;
                readFile.LinesToRead = 0;
                readFile.Operate();
                Array data = TryCastArray(readFile.Value);
                if (data == null)
                    return;

                // A preamble whose third field contains 505 is refused unless the third column
                // header contains Counts per. The user may then open the file in the spreadsheet
                // instead.
                if (line1.Rank == 1 && line1.GetValue(2).ToString().Contains("505")
                    && !columnHeaders.GetValue(2).ToString().Contains("Counts per"))
                {
                    m_fileOpened = false;
                    string warningMsg = "The USB-500/600 Data Logger Display cannot plot this data.";
                    warningMsg += System.Environment.NewLine;
                    warningMsg += "Do you want to open the file in Excel?";
                    DialogResult answer = MessageBox.Show(warningMsg, Application.ProductName, 
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (answer == DialogResult.Yes)
                        DisplayInExcel();
                    return;
                }

                // if there's less than 2 data lines, we can't plot this data
                if (data.Rank != 2 || data.GetLength(0) < 2)
                {
                    m_fileOpened = false;
                    string errMsg = "The file " + m_displayFile + " does not have enough data to be plotted. The file must have at least 2 data points.";
                    errMsg += System.Environment.NewLine;
                    errMsg += "Do you want to open the file in Excel?";
                    DialogResult answer = MessageBox.Show(errMsg, Application.ProductName,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (answer == DialogResult.Yes)
                        DisplayInExcel();
                    return;
                }

                // data is indexed [row, column], so dataRows here is its column count and dataCols
                // its row count. For 100 rows of 5 fields, dataRows is 5, dataCols is 500 / 5 =
                // 100, and daRows becomes [5, 100].
                int dataRows = data.GetLength(1);
                int dataCols = data.Length / dataRows;
                daRows = new object[dataRows, dataCols];
                for (int i = 0; i < dataRows; i++)
                    for (int j = 0; j < dataCols; j++)
                        daRows[i,j] = data.GetValue(j, i);

                // The log name comes from the second preamble line with its first six characters
                // dropped. The preamble may come back one- or two-dimensional, hence the two index
                // forms.
                if (line1.Rank == 2)
                    logName = line1.GetValue(1,0).ToString().Remove(0,6);
                else
                    logName = line1.GetValue(1).ToString().Remove(0, 6);

                // Removes every character equal to the list separator, so only a single-character
                // separator can match. Indexes are removed from last to first so earlier ones stay
                // valid: with ';', "Log;1;" has hits at 3 and 5, and removing 5 then 3 gives
                // "Log1".
                ArrayList delimIndex = new ArrayList();
                for (int i = 0; i < logName.Length; i++)
                {            
                    char onChar = logName[i];
                    if (onChar.ToString() == listSeparator)
                        delimIndex.Add(i);
                }
                if (delimIndex.Count > 0)
                {
                    delimIndex.Reverse();
                    for (int i = 0; i < delimIndex.Count; i++)
                        logName = logName.Remove((int)delimIndex[i], 1);
                }         
            }
            else if (IsLascarLogFile(firstLine))
            {
                // Here the first line already holds the headers. Its last field is left out of
                // columnHeaders, and the data copy below leaves out the last column to match.
                // A one-row table is read along its row, as IsLascarLogFile does.
                Array line1 = firstLine as Array;
                columnHeaders = new object[line1.Length - 1];
                for (int i = 0; i < columnHeaders.Length; i++)
                    columnHeaders.SetValue(line1.Rank == 2 ? line1.GetValue(0, i) : line1.GetValue(i), i);

                // Data begins on the second line of this layout.
                readFile.LineCount = 1;
                readFile.LinesToRead = 0;
                readFile.Operate();
                Array dataArray = TryCastArray(readFile.Value);
                if (dataArray == null)
                    return;
                // A result that is not a table, or has fewer than two rows, is refused with no
                // spreadsheet offer.
                if (dataArray.Rank != 2 || dataArray.GetLength(0) < 2)
                {
                    string msgStr = string.Format("The file {0} does not have enough data to display.", m_displayFile);
                    msgStr += System.Environment.NewLine;
                    msgStr += "The file needs to have at least 2 data points.";
                    MessageBox.Show(msgStr, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                int dataRows = dataArray.GetLength(1);
                int dataCols = dataArray.Length / dataRows;
                // With 6 fields per row, dataRows is 6 and daRows gets 5 column slots, dropping
                // the final one.
                daRows = new object[dataRows - 1, dataCols];
                for (int i = 0; i < dataRows - 1; i++)
                    for (int j = 0; j < dataCols; j++)
                        daRows[i, j] = dataArray.GetValue(j, i);

                // The first header field is used as the chart caption.
                logName = columnHeaders.GetValue(0).ToString();
                ArrayList delimIndex = new ArrayList();
                for (int i = 0; i < logName.Length; i++)
                {
                    if (logName[i].ToString() == listSeparator)
                        delimIndex.Add(i);
                }
                if (delimIndex.Count > 0)
                {
                    delimIndex.Reverse();
                    for (int i = 0; i < delimIndex.Count; i++)
                        logName = logName.Remove((int)delimIndex[i], 1);
                }
            }
            else
            {
                // A first line that matches neither layout ends the load here.
                string msg = string.Format("The file {0} is not a valid log file.", m_displayFile);
                MessageBox.Show(msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            // daRows is [column, row], so its second dimension is the number of data rows, and
            // column 1 holds each row's timestamp.
            int numRows = daRows.GetLength(1);
            try
            {
                // Only the first timestamp is parsed, as a probe. If it fails under the current
                // culture, the whole load stops with an explanation.
                string test = daRows[1, 0].ToString();
                DateTime date1 = DateTime.Parse(test);
                // In a culture that writes times with dots and dates with slashes, every dot in
                // every timestamp becomes a colon before plotting, so 14.30.00 becomes 14:30:00.
                // This runs only after the probe parse has succeeded.
                if (CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator == "."
                    && CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator == "/")
                {
                    for (int i = 0; i < numRows; i++)
                    {
                        string dtStr = daRows[1, i].ToString();
                        daRows[1, i] = dtStr.Replace('.', ':');
                    }
                }
            }
            catch (Exception e)
            {
                string errStr = "The date-time format in the selected file is not compatible with the current culture settings.";
                errStr += System.Environment.NewLine;
                errStr += string.Format("Current culture settings = {0}.", CultureInfo.CurrentCulture.EnglishName);
                errStr += System.Environment.NewLine;
                errStr += string.Format("Make sure data in the selected file is separated by a '{0}'.", listSeparator);
                MessageBox.Show(errStr, "Date-Time Format Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            // Styling depends only on the headers and is applied before the data is assigned.
            SetPlotLabelsAndColors(columnHeaders);

            // Maximum is raised before Value because Value may not exceed Maximum. Setting Value
            // fires NumPointsUpDown_ValueChanged when it differs, which sets the window to numRows
            // minus one so all rows show at once.
            this.numPointsUpDown.Maximum = numRows;
            this.numPointsUpDown.Value = numRows;
            // The chart buffer is sized to hold every row.
            this.stripChart.BufferSize = numRows;

            // The chart receives the [column, row] table and the log name as its caption.
            this.stripChart.Value = daRows;
            this.stripChart.Caption = logName;

            try
            {
                // Only a successful Operate marks the file as opened. Any exception is reported as
                // a possibly corrupt file.
                this.stripChart.Operate();
                m_fileOpened = true;
            }
            catch
            {
                string errMsg = "The selected file failed to open. The file may be corrupt.";
                errMsg += System.Environment.NewLine;
                errMsg += string.Format("Make sure data in the selected file is separated by a '{0}'.", listSeparator);
                MessageBox.Show(errMsg, "Date-Time Format Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
    }

        /// <summary>
        /// Returns the value as an Array, or null. A non-array value makes the cast throw and is
        /// reported as a separator mismatch, while a null value passes the cast and is reported as
        /// a file that could not be read. Either failure shows its own message box and clears
        /// m_fileOpened, so callers only check for null and return.
        /// </summary>
        private Array TryCastArray(object value)
        {
            Array line1;
            try
            {
                line1 = (Array)value;
            }
            catch (InvalidCastException icE)
            {
                string msgStr = "The format of the selected file is not compatible with the current culture settings.";
                msgStr += System.Environment.NewLine;
                msgStr += string.Format("Make sure the file is separated with a '{0}'", listSeparator);
                MessageBox.Show(msgStr, "File Format Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                m_fileOpened = false;
                return null;
            }

            if (line1 == null)
            {
                m_fileOpened = false;
                string msgStr = string.Format("The file {0} could not be read.", m_displayFile);
                msgStr += System.Environment.NewLine;
                msgStr += "Make sure the file is not in use by another application";
                MessageBox.Show(msgStr, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                m_fileOpened = false;
                return null;
            }
            return line1;
        }

        /// <summary>
        /// Returns True if the file is an GALSAREN log file.
        /// </summary>
        private bool IsGalsarenLogFile(object firstLineObj)
        {
            // get the first line of the log file and determine if it's an GALSAREN log file
            string firstLine;
            // The first line may arrive as a plain string or as an array of fields. A
            // two-dimensional array is rejected.
            if (firstLineObj is string)
                firstLine = firstLineObj as string;
            else
            {
                Array line1 = TryCastArray(firstLineObj);
                if (line1 == null)
                    return false;
                else if (line1.Rank != 1)
                    return false;
                firstLine = line1.GetValue(0).ToString();
            }
            // Case-sensitive substring search on the first field only.
            return firstLine.Contains("USB-500 Log File") || firstLine.Contains("USB-500/600 Log File");
        }

        /// <summary>
        /// Returns True if the file is a Lascar log file.
        /// </summary>
        private bool IsLascarLogFile(object firstLineObj)
        {
            // When the first line arrives as a single string, this cast fails and the format
            // message is shown, so this layout needs a split line.
            Array line1 = TryCastArray(firstLineObj);
            if (line1 == null)
                return false;

            // Recognised when the second field contains Time and the third contains Fahrenheit or
            // Celsius. The fields are read from row 0 of a two-dimensional result, or directly
            // from a one-dimensional one.
            if (line1.Rank == 2)
                return (line1.GetValue(0,1).ToString().IndexOf("Time") >= 0
                    && (line1.GetValue(0,2).ToString().IndexOf("Fahrenheit") >= 0
                    || line1.GetValue(0,2).ToString().IndexOf("Celsius") >= 0));
            else
                return (line1.GetValue(1).ToString().IndexOf("Time") >= 0
                    && (line1.GetValue(2).ToString().IndexOf("Fahrenheit") >= 0 
                    || line1.GetValue(2).ToString().IndexOf("Celsius") >= 0));
        }
        /// <summary>
        /// Sets the series labels and colors based upon the column headers of the log data.
        /// </summary>
        /// <param name="columnHeaders">Column headers of the log data.</param>
        private void SetPlotLabelsAndColors(System.Array columnHeaders)
        {
            // All label slots are cleared first so labels from a previous file do not linger. Plot
            // styles are not reset, so a header that matches none of the cases below keeps the
            // style its slot already had.
            for (int i = 0; i < this.stripChart.SeriesLabels.Length; i++)
                this.stripChart.SeriesLabels[i] = string.Empty;

            // The first two columns are not plotted as series, since column 1 is the timestamp.
            // Column i drives plot slot i - 2.
            for (int i = 2; i < columnHeaders.Length; i++)
            {
                string colHdr = columnHeaders.GetValue(i).ToString();
                this.stripChart.SeriesLabels[i - 2] = colHdr;

                // Tests run in order on the lowercased header and the first match wins, so alarm
                // limits are caught before the plain temp test. For example, "ch2 high alarm" has
                // no "rh", matches the first case and becomes a DarkBlue dash-dot line of width 1.
                colHdr = colHdr.ToLower();
                if (colHdr.Contains("high alarm")
                    && !colHdr.Contains("rh"))
                {
                    stripChart.Plots[i - 2].Style = System.Drawing.Drawing2D.DashStyle.DashDot;
                    stripChart.Plots[i - 2].Width = 1;
                    if (colHdr.Contains("ch2"))
                        stripChart.Plots[i - 2].Color = System.Drawing.Color.DarkBlue;
                    else
                        stripChart.Plots[i - 2].Color = System.Drawing.Color.DarkRed;
                }
                else if (colHdr.Contains("low alarm")
                    && !colHdr.Contains("rh"))
                {
                    stripChart.Plots[i - 2].Style = System.Drawing.Drawing2D.DashStyle.DashDot;
                    stripChart.Plots[i - 2].Width = 1;
                    if (colHdr.Contains("ch2"))
                        stripChart.Plots[i - 2].Color = System.Drawing.Color.DarkBlue;
                    else
                        stripChart.Plots[i - 2].Color = System.Drawing.Color.DarkRed;
                }
                else if (colHdr.Contains("high rh"))
                {
                    // Humidity alarm limits are dark blue dash-dot lines whatever the channel.
                    stripChart.Plots[i - 2].Style = System.Drawing.Drawing2D.DashStyle.DashDot;
                    stripChart.Plots[i - 2].Width = 1;
                    stripChart.Plots[i - 2].Color = System.Drawing.Color.DarkBlue;
                }

                else if (colHdr.Contains("low rh"))
                {
                    stripChart.Plots[i - 2].Style = System.Drawing.Drawing2D.DashStyle.DashDot;
                    stripChart.Plots[i - 2].Width = 1;
                    stripChart.Plots[i - 2].Color = System.Drawing.Color.DarkBlue;
                }
                else if (colHdr.Contains("temp"))
                {
                    stripChart.Plots[i - 2].Style = System.Drawing.Drawing2D.DashStyle.Solid;
                    stripChart.Plots[i - 2].Width = 2;
                    if (colHdr.Contains("ch2"))
                        stripChart.Plots[i - 2].Color = System.Drawing.Color.Blue;
                    else
                        stripChart.Plots[i - 2].Color = System.Drawing.Color.Red;
                }
                else if (colHdr.Contains("fahrenheit"))
                {
                    // Headers naming the unit in full are relabelled to a short form.
                    this.stripChart.SeriesLabels[i - 2] = "Temp(F)";
                    stripChart.Plots[i - 2].Style = System.Drawing.Drawing2D.DashStyle.Solid;
                    stripChart.Plots[i - 2].Width = 2;
                    stripChart.Plots[i - 2].Color = System.Drawing.Color.Red;
                }
                else if (colHdr.Contains("celsius"))
                {
                    this.stripChart.SeriesLabels[i - 2] = "Temp(C)";
                    stripChart.Plots[i - 2].Style = System.Drawing.Drawing2D.DashStyle.Solid;
                    stripChart.Plots[i - 2].Width = 2;
                    stripChart.Plots[i - 2].Color = System.Drawing.Color.Red;
                }
                else if (colHdr.Contains("humidity"))
                {
                    stripChart.Plots[i - 2].Style = System.Drawing.Drawing2D.DashStyle.Solid;
                    stripChart.Plots[i - 2].Width = 2;
                    stripChart.Plots[i - 2].Color = System.Drawing.Color.Blue;
                }
                else if (colHdr.Contains("dew"))
                {
                    // The label is chosen by whether the lowercased header contains a c anywhere.
                    // "dew point(f)" contains none and gets Dew Point(F).
                    if (colHdr.Contains("c"))
                        this.stripChart.SeriesLabels[i - 2] = "Dew Point(C)";
                    else
                        this.stripChart.SeriesLabels[i - 2] = "Dew Point(F)";
                    stripChart.Plots[i - 2].Style = System.Drawing.Drawing2D.DashStyle.Solid;
                    stripChart.Plots[i - 2].Width = 2;
                    stripChart.Plots[i - 2].Color = System.Drawing.Color.SeaGreen;
                }
                else if (colHdr.Contains("event"))
                {
                    stripChart.Plots[i - 2].Style = System.Drawing.Drawing2D.DashStyle.Dot;
                    stripChart.Plots[i - 2].Width = 2;
                    stripChart.Plots[i - 2].Color = System.Drawing.Color.Red;
                }
            }
        }

        private void NumPointsUpDown_ValueChanged(object sender, System.EventArgs e)
        {
            // DisplaySize is set one below the chosen point count, so choosing 100 points sets it
            // to 99. The designer limits the box to steps of 10 from a minimum of 10, and
            // DisplayFile raises its maximum to the row count.
            stripChart.DisplaySize = (int)numPointsUpDown.Value - 1;
            stripChart.Refresh();
        }

        private void FileCloseMenuItem_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void FileOpenMenuItem_Click(object sender, System.EventArgs e)
        {
            // The path goes straight into the field before DisplayFile runs, with the same effect
            // as setting DisplayFileName. Cancelling the dialog leaves the current chart and file
            // unchanged.
            OpenFileDialog openDlg = new OpenFileDialog();
            openDlg.Filter = "csv files (*.csv)|*.csv|Text files (*.txt)|*.txt";
            openDlg.DefaultExt = "csv";
            if (openDlg.ShowDialog() == DialogResult.OK)
            {
				m_displayFile = openDlg.FileName;
                DisplayFile();
            }
        }

        private void ExportToExcelMenuItem_Click(object sender, System.EventArgs e)
        {
            // Same launch as DisplayInExcel, using whatever path was last set, even if that file
            // failed to plot.
            Process excelProcess = new Process();
            excelProcess.StartInfo.FileName = "Excel";
            char c = '"';
            string excelArgs = String.Format("/ {0}{1}{2}", c, m_displayFile, c);
            excelProcess.StartInfo.Arguments = excelArgs;
            try
            {
                excelProcess.Start();
            }
            catch (Exception ex)
            {
                string msg = "Could not start Excel. The following error was encountered:";
                msg += System.Environment.NewLine;
                msg += ex.Message;
                MessageBox.Show(msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void StripChart_MarkerChanged(object sender, EventArgs e)
        {
            // Shared by both marker-changed events. Each marker's first value is treated as a tick
            // count and shown with DateTime.ToString in the current culture. Two shown markers are
            // joined with a comma, and with neither shown the label is cleared.
            if (stripChart.ShowMarker1 && stripChart.ShowMarker2)
            {
                long ticks1 = (long)stripChart.Marker1Values[0];
                long ticks2 = (long)stripChart.Marker2Values[0];
                DateTime dt1 = new DateTime(ticks1);
                DateTime dt2 = new DateTime(ticks2);
                markerTimeLabel.Text = dt1.ToString() + ", " + dt2.ToString();
            }
            else if (stripChart.ShowMarker1)
            {
                long ticks1 = (long)stripChart.Marker1Values[0];
                DateTime dt1 = new DateTime(ticks1);
                markerTimeLabel.Text = dt1.ToString();
            }
            else if (stripChart.ShowMarker2)
            {
                long ticks2 = (long)stripChart.Marker2Values[0];
                DateTime dt2 = new DateTime(ticks2);
                markerTimeLabel.Text = dt2.ToString();
            }
            else
                markerTimeLabel.Text = string.Empty;
        }

        private void FilePrintMenuItem_Click(object sender, EventArgs e)
        {
            // Printing goes through the landscape document built in the constructor, so
            // OnDisplayPrint renders the page.
            if (printDialog.ShowDialog(this) == DialogResult.OK)
                printDialog.Document.Print(); 
        }

        private void OnDisplayPrint(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Draws the chart's current image scaled to the page's visible area and reports a
            // single page. The mutex is held while the image is read and drawn.
            if (e != null && e.Graphics != null)
            {
                refreshMutex.WaitOne();
                Image img = this.stripChart.Image;
                // Mono leaves VisibleClipBounds empty while printing; the margins' area stands in.
                RectangleF area = e.Graphics.VisibleClipBounds.IsEmpty ? e.MarginBounds : e.Graphics.VisibleClipBounds;
                e.Graphics.DrawImage(img, area);
                e.HasMorePages = false;
                this.refreshMutex.ReleaseMutex();
            }
        }
        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplayForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.FileOpenMenuItem = new System.Windows.Forms.MenuItem();
            this.FileCloseMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.FilePrintMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.exportToExcelMenuItem = new System.Windows.Forms.MenuItem();
            this.stripChart = new TalroRix.VI.StripChart();
            this.numPointsUpDown = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.markerTimeLabel = new System.Windows.Forms.Label();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            ((System.ComponentModel.ISupportInitialize)(this.numPointsUpDown)).BeginInit();
            this.SuspendLayout();

            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                       this.menuItem1, this.menuItem5});

            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.FileOpenMenuItem, this.FileCloseMenuItem, this.menuItem3, this.FilePrintMenuItem});
            this.menuItem1.Text = "File";
            this.FileOpenMenuItem.Index = 0;
            this.FileOpenMenuItem.Text = "Open...";
            this.FileOpenMenuItem.Click += new System.EventHandler(this.FileOpenMenuItem_Click);
            this.FileCloseMenuItem.Index = 1;
            this.FileCloseMenuItem.Text = "Close";
            this.FileCloseMenuItem.Click += new System.EventHandler(this.FileCloseMenuItem_Click);
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "-";
            this.FilePrintMenuItem.Index = 3;
            this.FilePrintMenuItem.Text = "Print...";
            this.FilePrintMenuItem.Click += new System.EventHandler(this.FilePrintMenuItem_Click);
            this.menuItem5.Index = 1;
            this.menuItem5.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.exportToExcelMenuItem});
            this.menuItem5.Text = "Export";
            this.exportToExcelMenuItem.Index = 0;
            this.exportToExcelMenuItem.Text = "Export To Excel";
            this.exportToExcelMenuItem.Click += new System.EventHandler(this.ExportToExcelMenuItem_Click);
            this.stripChart.AllowThrowExceptions = true;
            this.stripChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.stripChart.AutoScale = TalroRix.VI.AutoScale.Y;
            this.stripChart.BackColor = System.Drawing.SystemColors.Control;
            this.stripChart.Border = TalroRix.VI.Border.None;
            this.stripChart.BufferSize = 1000;
            this.stripChart.CancelBlock = false;
            this.stripChart.Caption = "";
            this.stripChart.ControlIn = true;
            this.stripChart.ControlName = "";
            this.stripChart.ControlSurface = TalroRix.VI.ControlSurface.None;
            this.stripChart.DateTimeFormat = TalroRix.VI.DateLabelFormat.DateTime1;
            this.stripChart.DateTimeMode = false;
            this.stripChart.DisplaySize = 100;
            this.stripChart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.stripChart.ForeColor = System.Drawing.SystemColors.ControlText;
            this.stripChart.FormName = "";
            this.stripChart.Legend = new TalroRix.VI.Legend(true, new System.Drawing.Font("Arial", 8F), System.Drawing.Color.Black, System.Drawing.Color.Empty, TalroRix.VI.LegendPlacement.Right);
            this.stripChart.Location = new System.Drawing.Point(0, 0);
            this.stripChart.MajorGrid = new TalroRix.VI.Grid(false, System.Drawing.Color.Gray, System.Drawing.Drawing2D.DashStyle.Solid);
            this.stripChart.MinorGrid = new TalroRix.VI.Grid(false, System.Drawing.Color.Gray, System.Drawing.Drawing2D.DashStyle.Dot);
            this.stripChart.Name = "stripChart";
            this.stripChart.Namespace = null;
            this.stripChart.PlotBackgroundColor = System.Drawing.Color.White;
            this.stripChart.Plots = new TalroRix.VI.Plot[] {
                                                               new TalroRix.VI.Plot(2, System.Drawing.Drawing2D.DashStyle.Solid, System.Drawing.Color.Red, true),
                                                               new TalroRix.VI.Plot(2, System.Drawing.Drawing2D.DashStyle.Solid, System.Drawing.Color.Red, true),
                                                               new TalroRix.VI.Plot(2, System.Drawing.Drawing2D.DashStyle.Solid, System.Drawing.Color.Red, true),
                                                               new TalroRix.VI.Plot(1, System.Drawing.Drawing2D.DashStyle.Solid, System.Drawing.Color.Turquoise, true),
                                                               new TalroRix.VI.Plot(1, System.Drawing.Drawing2D.DashStyle.Solid, System.Drawing.Color.Magenta, true),
                                                               new TalroRix.VI.Plot(1, System.Drawing.Drawing2D.DashStyle.Solid, System.Drawing.Color.Aqua, true),
                                                               new TalroRix.VI.Plot(1, System.Drawing.Drawing2D.DashStyle.Solid, System.Drawing.Color.CadetBlue, true),
                                                               new TalroRix.VI.Plot(1, System.Drawing.Drawing2D.DashStyle.Solid, System.Drawing.Color.LightSlateGray, true)};
            this.stripChart.SeriesLabels = new string[] {
                                                            "",
                                                            "",
                                                            "",
                                                            "",
                                                            "",
                                                            "",
                                                            "",
                                                            ""};
            this.stripChart.ShowBackgroundMenu = false;
            this.stripChart.ShowLegendMenu = false;
            this.stripChart.ShowMarker1 = true;
            this.stripChart.ShowMarker2 = false;
            this.stripChart.ShowPlotMenu = true;
            this.stripChart.ShowTitleMenu = true;
            this.stripChart.ShowXAxisMenu = true;
            this.stripChart.ShowYAxisMenu = true;
            this.stripChart.Size = new System.Drawing.Size(816, 427);
            this.stripChart.TalroRix_Tag = null;
            this.stripChart.StepSize = 1;
            this.stripChart.TabIndex = 3;
            this.stripChart.XAxis = new TalroRix.VI.ScrollableAxis(4, 3, System.Drawing.Color.Red, System.Drawing.Color.Black, System.Drawing.Color.Black, true, new System.Drawing.Font("Arial", 8F), 1, "", TalroRix.VI.AxisPlacement.Bottom);
            this.stripChart.YAxis = new TalroRix.VI.Axis(0d, 10d, 4, 3, System.Drawing.Color.Red, System.Drawing.Color.Black, System.Drawing.Color.Black, true, new System.Drawing.Font("Arial", 8F), 1, "", false, TalroRix.VI.AxisPlacement.Left);
            this.stripChart.Marker1Changed += new System.EventHandler(this.StripChart_MarkerChanged);
            this.stripChart.Marker2Changed += new System.EventHandler(this.StripChart_MarkerChanged);
            this.numPointsUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.numPointsUpDown.Increment = new System.Decimal(new int[] {
                                                                              10,
                                                                              0,
                                                                              0,
                                                                              0});
            this.numPointsUpDown.Location = new System.Drawing.Point(700, 433);
            this.numPointsUpDown.Maximum = new System.Decimal(new int[] {
                                                                            10000,
                                                                            0,
                                                                            0,
                                                                            0});
            this.numPointsUpDown.Minimum = new System.Decimal(new int[] {
                                                                            10,
                                                                            0,
                                                                            0,
                                                                            0});
            this.numPointsUpDown.Name = "numPointsUpDown";
            this.numPointsUpDown.Size = new System.Drawing.Size(104, 20);
            this.numPointsUpDown.TabIndex = 1;
            this.numPointsUpDown.Value = new System.Decimal(new int[] {
                                                                          100,
                                                                          0,
                                                                          0,
                                                                          0});
            this.numPointsUpDown.ValueChanged += new System.EventHandler(this.NumPointsUpDown_ValueChanged);
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(526, 430);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(168, 19);
            this.label1.TabIndex = 2;
            this.label1.Text = "Number of Points Displayed:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.markerTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.markerTimeLabel.Location = new System.Drawing.Point(12, 430);
            this.markerTimeLabel.Name = "markerTimeLabel";
            this.markerTimeLabel.Size = new System.Drawing.Size(508, 19);
            this.markerTimeLabel.TabIndex = 4;
            this.markerTimeLabel.Text = "Cursor Times";
            this.markerTimeLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(816, 465);
            this.Controls.Add(this.markerTimeLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numPointsUpDown);
            this.Controls.Add(this.stripChart);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "DisplayForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "USB-500/600 Series Data Logger Display";
            ((System.ComponentModel.ISupportInitialize)(this.numPointsUpDown)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        
    }
}
