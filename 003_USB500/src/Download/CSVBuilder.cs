/*
 * Collects rows of values in memory and joins them into delimited text, one line per row, each
 * cell in its default string form followed by the separator.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

namespace USB500.Download {
	public class CSVBuilder {
		private readonly string listSeparator;
		private List<List<object>> data = new List<List<object>>();

		/// <summary>
		/// Picks a separator that cannot clash with the decimal mark: the culture's list separator
		/// when the two differ, otherwise ";", or "," when the list separator is itself ";".
		/// </summary>
		public CSVBuilder() {
			CultureInfo ci = CultureInfo.CurrentCulture;
			string sep = ci.TextInfo.ListSeparator;
			string decimalSep = ci.NumberFormat.NumberDecimalSeparator;
			if (sep != decimalSep) {
				listSeparator = sep;
			} else if(sep == ";") {
				listSeparator = ",";
			} else {
				listSeparator = ";";
			}

		}

		public void AddRow(params object[] values) {
			data.Add(new List<object>(values));
		}

		public void AddRow(List<object> row) {
			data.Add(row);
		}

		public override string ToString() { 
			StringBuilder sb = new StringBuilder(50000000);
			for (int r = 0; r < data.Count; r++) {
				for (int c = 0; c < data[r].Count; c++) {
					sb.Append(data[r][c]);
					sb.Append(listSeparator);
				}
				sb.Append(System.Environment.NewLine);
			}
			return sb.ToString();
		}
	}
}
