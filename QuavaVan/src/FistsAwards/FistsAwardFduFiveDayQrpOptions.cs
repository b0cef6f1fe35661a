/*
 * Dialog that maps a stored pair of values, a milliwatt transmit limit and an exact flag, onto
 * three radio choices and back. Load decodes the pair and selects a choice, and enableControls
 * enables the text box only for a specific level. OK encodes the selection and writes it only if
 * it differs from the pair read when the form was constructed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuavaVan.FistsAwards
{
    public class FistsAwardFduFiveDayQrpOptions : Form
    {
        /// <summary>
        /// Normal text box background, captured before enableControls first greys the box, so the
        /// specific choice can restore it.
        /// </summary>
        Color txtBackColor;
        /// <summary>
        /// Read by the caller after closing; stays false on Cancel or when OK leaves both values
        /// unchanged.
        /// </summary>
        public Boolean OptionsChanged = false;
        UInt32 initialTxPowerLimit = Utilities.FduFiveDayQrpQsosTxPowerLimit;
        Boolean initialTxPowerExact = Utilities.FduFiveDayQrpQsosTxPowerExact;

        #region Constructor and Designer stuff...
        public FistsAwardFduFiveDayQrpOptions()
        {
            InitializeComponent();
        }

        private void FistsAwardFduFiveDayQrpOptions_Load(object sender, EventArgs e)
        {
            txtBackColor = txtTxPowerLimit.BackColor;

            // A limit above 999 decodes as the plain choice; otherwise the exact flag decides. For
            // example, 250 with exact true shows "250", and 999 with exact false selects
            // "Milliwatts".
            if (Utilities.FduFiveDayQrpQsosTxPowerLimit > 999)
            {
                txtTxPowerLimit.Text = String.Empty;
                rbMilliwattsNone.Checked = true;
            }
            else
            {
                if (Utilities.FduFiveDayQrpQsosTxPowerExact)
                {
                    txtTxPowerLimit.Text = Utilities.FduFiveDayQrpQsosTxPowerLimit.ToString();
                    rbMilliwattsSpecific.Checked = true;
                }
                else
                {
                    txtTxPowerLimit.Text = String.Empty;
                    rbMilliwattsAny.Checked = true;
                }
            }

            enableControls();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Boolean isValid = true;
            UInt32 newLimit = 0;
            Boolean newExact = false;

            // Encodings are none → 5000/not exact, any → 999/not exact, specific → typed
            // value/exact. Load tells the first two apart only because 5000 exceeds 999.
            if (rbMilliwattsNone.Checked)
            {
                newLimit = 5000;
                newExact = false;
            }
            else if (rbMilliwattsAny.Checked)
            {
                newLimit = 999;
                newExact = false;
            }
            else if (rbMilliwattsSpecific.Checked)
            {
                // Rejects empty, non-numeric, negative, 0 or above-999 text such as "1200"; the
                // form then stays open.
                if (UInt32.TryParse(txtTxPowerLimit.Text, out newLimit)
                    && (newLimit > 0 && newLimit <= 999))
                {
                    newExact = true;
                }
                else
                {
                    isValid = false;
                    MessageBox.Show("Please choose a milliwatt power level between 1 and 999", "Invalid Power Level", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            if (isValid)
            {
                if (newLimit != initialTxPowerLimit
                    || (newExact != initialTxPowerExact))
                {
                    Utilities.FduFiveDayQrpQsosTxPowerLimit = newLimit;
                    Utilities.FduFiveDayQrpQsosTxPowerExact = newExact;
                    OptionsChanged = true;
                }
                Close();
            }
        }

        /// <summary>
        /// Both the unchecked and the newly checked button raise this event, but the result depends
        /// only on which is checked now.
        /// </summary>
        private void rbMilliwatts_CheckedChanged(object sender, EventArgs e)
        {
            enableControls();
        }

        void enableControls()
        {
            if (rbMilliwattsNone.Checked)
            {
                txtTxPowerLimit.Enabled = false;
                txtTxPowerLimit.BackColor = this.BackColor;
            }
            else if (rbMilliwattsAny.Checked)
            {
                txtTxPowerLimit.Enabled = false;
                txtTxPowerLimit.BackColor = this.BackColor;
            }
            else if (rbMilliwattsSpecific.Checked)
            {
                txtTxPowerLimit.Enabled = true;
                txtTxPowerLimit.BackColor = txtBackColor;
                // Refills from the stored limit, using "999" when that limit lies outside 1–999
                // (such as 5000), so earlier typing is replaced.
                txtTxPowerLimit.Text = (Utilities.FduFiveDayQrpQsosTxPowerLimit <= 999 && Utilities.FduFiveDayQrpQsosTxPowerLimit > 0 ? Utilities.FduFiveDayQrpQsosTxPowerLimit.ToString() : "999");
            }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FistsAwardFduFiveDayQrpOptions));
            this.btnOk = new System.Windows.Forms.Button();
            this.txtTxPowerLimit = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.rbMilliwattsNone = new System.Windows.Forms.RadioButton();
            this.rbMilliwattsAny = new System.Windows.Forms.RadioButton();
            this.rbMilliwattsSpecific = new System.Windows.Forms.RadioButton();
            this.lblMilliwattsSpecific = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(139, 279);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // txtTxPowerLimit
            // 
            this.txtTxPowerLimit.Location = new System.Drawing.Point(192, 237);
            this.txtTxPowerLimit.Name = "txtTxPowerLimit";
            this.txtTxPowerLimit.Size = new System.Drawing.Size(43, 20);
            this.txtTxPowerLimit.TabIndex = 1;
            // 
            // lblDescription
            // 
            this.lblDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.Location = new System.Drawing.Point(0, 0);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(444, 189);
            this.lblDescription.TabIndex = 3;
            this.lblDescription.Text = resources.GetString("lblDescription.Text");
            // 
            // rbMilliwattsNone
            // 
            this.rbMilliwattsNone.AutoSize = true;
            this.rbMilliwattsNone.Checked = true;
            this.rbMilliwattsNone.Location = new System.Drawing.Point(82, 192);
            this.rbMilliwattsNone.Name = "rbMilliwattsNone";
            this.rbMilliwattsNone.Size = new System.Drawing.Size(151, 17);
            this.rbMilliwattsNone.TabIndex = 4;
            this.rbMilliwattsNone.TabStop = true;
            this.rbMilliwattsNone.Text = "Certificate just says \"QRP\"";
            this.rbMilliwattsNone.UseVisualStyleBackColor = true;
            this.rbMilliwattsNone.CheckedChanged += new System.EventHandler(this.rbMilliwatts_CheckedChanged);
            // 
            // rbMilliwattsAny
            // 
            this.rbMilliwattsAny.AutoSize = true;
            this.rbMilliwattsAny.Location = new System.Drawing.Point(82, 215);
            this.rbMilliwattsAny.Name = "rbMilliwattsAny";
            this.rbMilliwattsAny.Size = new System.Drawing.Size(156, 17);
            this.rbMilliwattsAny.TabIndex = 5;
            this.rbMilliwattsAny.Text = "Certificate notes \"Milliwatts\"";
            this.rbMilliwattsAny.UseVisualStyleBackColor = true;
            this.rbMilliwattsAny.CheckedChanged += new System.EventHandler(this.rbMilliwatts_CheckedChanged);
            // 
            // rbMilliwattsSpecific
            // 
            this.rbMilliwattsSpecific.AutoSize = true;
            this.rbMilliwattsSpecific.Location = new System.Drawing.Point(82, 238);
            this.rbMilliwattsSpecific.Name = "rbMilliwattsSpecific";
            this.rbMilliwattsSpecific.Size = new System.Drawing.Size(109, 17);
            this.rbMilliwattsSpecific.TabIndex = 6;
            this.rbMilliwattsSpecific.Text = "Certificate notes \"";
            this.rbMilliwattsSpecific.UseVisualStyleBackColor = true;
            this.rbMilliwattsSpecific.CheckedChanged += new System.EventHandler(this.rbMilliwatts_CheckedChanged);
            // 
            // lblMilliwattsSpecific
            // 
            this.lblMilliwattsSpecific.AutoSize = true;
            this.lblMilliwattsSpecific.Location = new System.Drawing.Point(239, 240);
            this.lblMilliwattsSpecific.Name = "lblMilliwattsSpecific";
            this.lblMilliwattsSpecific.Size = new System.Drawing.Size(54, 13);
            this.lblMilliwattsSpecific.TabIndex = 7;
            this.lblMilliwattsSpecific.Text = "Milliwatts\"";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(230, 279);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FistsAwardFduFiveDayQrpOptions
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(444, 314);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblMilliwattsSpecific);
            this.Controls.Add(this.rbMilliwattsSpecific);
            this.Controls.Add(this.rbMilliwattsAny);
            this.Controls.Add(this.rbMilliwattsNone);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtTxPowerLimit);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FistsAwardFduFiveDayQrpOptions";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FISTS Down Under 5 Day QRP QSOs Award Options";
            this.Load += new System.EventHandler(this.FistsAwardFduFiveDayQrpOptions_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.TextBox txtTxPowerLimit;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.RadioButton rbMilliwattsNone;
        private System.Windows.Forms.RadioButton rbMilliwattsAny;
        private System.Windows.Forms.RadioButton rbMilliwattsSpecific;
        private System.Windows.Forms.Label lblMilliwattsSpecific;
        private System.Windows.Forms.Button btnCancel;
        #endregion
    }
}
