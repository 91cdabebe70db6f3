/*
 * An empty Windows Forms window with no controls, handlers or behaviour of its own.
 */
using System.Windows.Forms;

namespace USB500
{
    public class DebugForm : System.Windows.Forms.Form
    {

        public DebugForm()
        {
        }
    }
}
