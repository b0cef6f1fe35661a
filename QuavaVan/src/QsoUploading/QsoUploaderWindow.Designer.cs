using System.ComponentModel;
using System.Windows.Forms;

namespace QuavaVan.QsoUploading
{
  public class QsoUploaderWindow : Form
  {
    public QsoUploaderWindow()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Forms Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // QsoUploaderWindow
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(755, 303);
      this.Name = "QsoUploaderWindow";
      this.Text = "QsoUploaderWindow";
      this.ResumeLayout(false);

    }

    private System.ComponentModel.IContainer components = null;

    #endregion

  }
}
