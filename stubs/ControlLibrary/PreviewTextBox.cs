// Stand-in for ControlLibrary.PreviewTextBox (outside control library, not available): a text box
// whose Copy (Ctrl+C) of the whole text puts CopyText, the text as it was passed, on the clipboard.
using System.ComponentModel;
using System.Windows.Forms;

namespace ControlLibrary
{
    public class PreviewTextBox : TextBox
    {
        public PreviewTextBox(IContainer container)
        {
            container?.Add(this);
        }

        public string CopyText { get; set; } = "";

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.C) || keyData == (Keys.Control | Keys.Insert))
            {
                bool whole = SelectionLength == TextLength || SelectionLength == 0;
                string text = whole && CopyText.Length > 0 ? CopyText : SelectedText;
                if (text.Length > 0)
                    Clipboard.SetText(text);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
