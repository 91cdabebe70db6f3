/*
 * An application context that marks Diagram for termination when the main form closes, before the
 * base class ends the message loop.
 */
using System;
using System.Windows.Forms;

namespace TalroRix
{
	public class TalroRixApplicationContext : ApplicationContext
	{
		public TalroRixApplicationContext( Form mainForm )
			: base(mainForm)
		{
		}

		protected override void OnMainFormClosed(object sender, EventArgs e)
		{
			Diagram.ShouldTerminate(true);
			base.OnMainFormClosed(sender, e);
		}

	}
}
