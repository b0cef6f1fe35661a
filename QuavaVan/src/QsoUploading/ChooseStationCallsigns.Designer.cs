using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuavaVan.QsoUploading
{
  public class ChooseStationCallsigns : Form
  {
    private string[] consolidatedStationCallsigns;
    private List<string> stationCallsigns;

    public List<string> StationCallsigns { get => stationCallsigns; set => stationCallsigns = value; }

    private ChooseStationCallsigns()
    {
      InitializeComponent();
    }

    public ChooseStationCallsigns(string[] consolidatedStationCallsigns)
    : this()
    {
      this.consolidatedStationCallsigns = consolidatedStationCallsigns;
    }

    private void ChooseStationCallsigns_Load(object sender, EventArgs e)
    {
      try
      {
        helpProvider.SetHelpKeyword(this, "loggingchoosestationcallsignsdialog.htm");
        helpProvider.HelpNamespace = Utilities.HelpPath;

        foreach (string stationCallsign in consolidatedStationCallsigns)
        {
          clbStationCallsigns.Items.Add(stationCallsign, stationCallsigns.Contains(stationCallsign));
        }
      }
      catch (Exception ex)
      {
        Logger.Log2Box(ex);
      }
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      try
      {
        stationCallsigns.Clear();
        foreach (string callsign in clbStationCallsigns.CheckedItems)
        {
          stationCallsigns.Add(callsign);
        }

        DialogResult = DialogResult.OK;
        Close();
      }
      catch (Exception ex)
      {
        Logger.Log2Box(ex);
      }
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      try
      {
        DialogResult = DialogResult.Cancel;
        Close();
      }
      catch (Exception ex)
      {
        Logger.Log2Box(ex);
      }
    }

    private void clbStationCallsigns_ItemCheck(object sender, ItemCheckEventArgs e)
    {
      try
      {
        CheckedListBox clb = (CheckedListBox)sender;
        int checkedCount = clb.CheckedIndices.Count;
        if (e.CurrentValue != e.NewValue)
        {
          checkedCount += (e.NewValue == CheckState.Unchecked) ? -1 : 1;
        }

        btnOK.Enabled = checkedCount > 0;
      }
      catch (Exception ex)
      {
        Logger.Log2Box(ex);
      }
    }

    private void ChooseStationCallsigns_FormClosing(object sender, FormClosingEventArgs e)
    {
    }

    private void btnHelp_Click(object sender, EventArgs e)
    {
      try
      {
        Help.ShowHelp(this, helpProvider.HelpNamespace, helpProvider.GetHelpNavigator(this), helpProvider.GetHelpKeyword(this));
      }
      catch (Exception ex)
      {
        Logger.Log2Box(ex);
      }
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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseStationCallsigns));
      this.clbStationCallsigns = new System.Windows.Forms.CheckedListBox();
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnHelp = new System.Windows.Forms.Button();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.helpProvider = new System.Windows.Forms.HelpProvider();
      this.SuspendLayout();
      // 
      // clbStationCallsigns
      // 
      this.clbStationCallsigns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.clbStationCallsigns.FormattingEnabled = true;
      this.clbStationCallsigns.Location = new System.Drawing.Point(0, 0);
      this.clbStationCallsigns.Name = "clbStationCallsigns";
      this.clbStationCallsigns.Size = new System.Drawing.Size(270, 214);
      this.clbStationCallsigns.TabIndex = 0;
      this.clbStationCallsigns.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbStationCallsigns_ItemCheck);
      // 
      // btnOK
      // 
      this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.btnOK.Enabled = false;
      this.btnOK.Location = new System.Drawing.Point(76, 229);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(55, 23);
      this.btnOK.TabIndex = 1;
      this.btnOK.Text = "OK";
      this.toolTip.SetToolTip(this.btnOK, "Close this window.");
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.btnCancel.Location = new System.Drawing.Point(137, 229);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(55, 23);
      this.btnCancel.TabIndex = 2;
      this.btnCancel.Text = "Cancel";
      this.toolTip.SetToolTip(this.btnCancel, "Discard any changes made and close this window.");
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // btnHelp
      // 
      this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnHelp.Location = new System.Drawing.Point(204, 229);
      this.btnHelp.Name = "btnHelp";
      this.btnHelp.Size = new System.Drawing.Size(55, 23);
      this.btnHelp.TabIndex = 3;
      this.btnHelp.Text = "Help";
      this.toolTip.SetToolTip(this.btnHelp, "Show the Help window.");
      this.btnHelp.UseVisualStyleBackColor = true;
      this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
      // 
      // ChooseStationCallsigns
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(269, 266);
      this.Controls.Add(this.btnHelp);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.clbStationCallsigns);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximumSize = new System.Drawing.Size(277, 300);
      this.MinimumSize = new System.Drawing.Size(277, 300);
      this.Name = "ChooseStationCallsigns";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Choose Station Callsigns";
      this.Load += new System.EventHandler(this.ChooseStationCallsigns_Load);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ChooseStationCallsigns_FormClosing);
      this.ResumeLayout(false);
    }

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.CheckedListBox clbStationCallsigns;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnHelp;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.HelpProvider helpProvider;

    #endregion
  }
}
