// Stand-in for ControlLibrary.DCRadioButton (outside control library, not available): a radio
// button that raises DoubleClick, which a plain RadioButton does not.
using System.Windows.Forms;

namespace ControlLibrary
{
    public class DCRadioButton : RadioButton
    {
        public DCRadioButton()
        {
            SetStyle(ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, true);
        }
    }
}
