// Stand-in for ControlLibrary.FileSelectorBox (outside control library, not available): a file
// name text box with a browse button that opens an OpenFileDialog set up from its properties.
using System;
using System.IO;
using System.Windows.Forms;

namespace ControlLibrary
{
    public class FileSelectorBox : UserControl
    {
        private readonly TextBox textBox = new TextBox();
        private readonly Button browseButton = new Button();
        private readonly ToolTip toolTip = new ToolTip();

        public event EventHandler FileNameChanged;

        public FileSelectorBox()
        {
            browseButton.Text = "...";
            browseButton.Width = 30;
            browseButton.Dock = DockStyle.Right;
            textBox.Dock = DockStyle.Fill;
            Controls.Add(textBox);
            Controls.Add(browseButton);
            Height = textBox.PreferredHeight;
            textBox.TextChanged += (s, e) => FileNameChanged?.Invoke(this, EventArgs.Empty);
            browseButton.Click += BrowseButton_Click;
        }

        public string Title { get; set; } = "";
        public string Filter { get; set; } = "";
        public int FilterIndex { get; set; } = 1;
        public string InitialDirectory { get; set; } = "";
        public string DefaultExt { get; set; } = "";
        public bool CheckFileExists { get; set; }
        public bool CheckPathExists { get; set; }

        public string FileName
        {
            get { return textBox.Text; }
            set { textBox.Text = value ?? ""; }
        }

        public string ToolTipText
        {
            get { return toolTip.GetToolTip(textBox); }
            set { toolTip.SetToolTip(textBox, value); toolTip.SetToolTip(browseButton, value); }
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = Title;
                dialog.Filter = Filter;
                dialog.FilterIndex = FilterIndex;
                dialog.DefaultExt = DefaultExt;
                dialog.CheckFileExists = CheckFileExists;
                dialog.CheckPathExists = CheckPathExists;
                dialog.InitialDirectory = FileName.Length > 0 && Directory.Exists(Path.GetDirectoryName(FileName)) ? Path.GetDirectoryName(FileName) : InitialDirectory;
                dialog.FileName = Path.GetFileName(FileName);
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    FilterIndex = dialog.FilterIndex;
                    FileName = dialog.FileName;
                }
            }
        }
    }
}
