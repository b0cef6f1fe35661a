/*
 * Wraps MessageBox.Show. One overload shows a box owned by the given window, defaulting to an
 * empty caption, an OK button, no icon and the first button as default. The other shows an unowned
 * box with only text and caption.
 */
using System.Windows.Forms;

namespace QuavaVan
{
    /// <summary>
    /// Message box shown over its owner window.
    /// </summary>
    public static class MessageBoxEx
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption = "", MessageBoxButtons buttons = MessageBoxButtons.OK,
            MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(string text, string caption)
        {
            return MessageBox.Show(text, caption);
        }
    }
}
