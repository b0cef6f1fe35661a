// Stands in for WinFormsControls.TransparentLabel (outside control library, not available): a Label
// whose background is not painted, so the control under it (a crossword letter box) shows through.
using System.Windows.Forms;

namespace WinFormsControls
{
    public class TransparentLabel : Label
    {
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x20; // WS_EX_TRANSPARENT
                return cp;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
    }
}
