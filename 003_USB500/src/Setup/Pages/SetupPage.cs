/*
 * The base of every page the setup wizard shows. A page loads its values from the device or
 * channel its constructor is given, and Save writes them back into that object's in-memory image
 * when the wizard leaves the page. A page whose values are not acceptable says so and returns false
 * from Save, and the wizard then keeps it on screen.
 */
using System;
using System.Windows.Forms;

namespace USB500.Setup.Pages
{
    /// <summary>
    /// A page of the setup wizard; the device classes build and order them.
    /// </summary>
    public class SetupPage : UserControl
    {
        /// <summary>
        /// Writes the page's values to the device. Returns false, after telling the user why, when
        /// the values cannot be used.
        /// </summary>
        public virtual bool Save()
        {
            return true;
        }

        /// <summary>
        /// Shows why the page cannot be left and returns false for Save to pass on.
        /// </summary>
        protected bool Refuse(string message)
        {
            MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        /// <summary>
        /// Fits a number box to a channel's range and resolution; the value format ("N1") gives the
        /// decimal places.
        /// </summary>
        protected static void SetRange(NumericUpDown box, double min, double max, double step, string valueFormat)
        {
            box.DecimalPlaces = int.Parse(valueFormat.Substring(1));
            box.Minimum = (decimal)min;
            box.Maximum = (decimal)max;
            box.Increment = (decimal)step;
        }

        /// <summary>
        /// Shows a stored value, brought into the box's range when it lies outside; a value that is
        /// not a number (a level rescaled through calibration points never set) shows the minimum.
        /// </summary>
        protected static void SetValue(NumericUpDown box, double value)
        {
            box.Value = double.IsNaN(value) ? box.Minimum : Math.Max(box.Minimum, Math.Min(box.Maximum, (decimal)value));
        }
    }
}
