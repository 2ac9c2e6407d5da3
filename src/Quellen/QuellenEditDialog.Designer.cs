namespace Alredor.Common.Quellen
{
    partial class QuellenEditDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Vom Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._pbOk = new System.Windows.Forms.Button();
            this._pbCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._tbNameDe = new System.Windows.Forms.TextBox();
            this._tbNameEn = new System.Windows.Forms.TextBox();
            this._tbNummer = new System.Windows.Forms.TextBox();
            this.meldavelSeperator1 = new TaldaVo.Windows.Forms.meldavelSeperator();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this._cbValid = new Alredor.Common.ValidComboBox();
            this.SuspendLayout();
            // 
            // _pbOk
            // 
            this._pbOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._pbOk.Location = new System.Drawing.Point(294, 101);
            this._pbOk.Name = "_pbOk";
            this._pbOk.Size = new System.Drawing.Size(75, 23);
            this._pbOk.TabIndex = 9;
            this._pbOk.Text = "&Ok";
            this._pbOk.UseVisualStyleBackColor = true;
            this._pbOk.Click += new System.EventHandler(this._pbOk_Click);
            // 
            // _pbCancel
            // 
            this._pbCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._pbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._pbCancel.Location = new System.Drawing.Point(375, 101);
            this._pbCancel.Name = "_pbCancel";
            this._pbCancel.Size = new System.Drawing.Size(75, 23);
            this._pbCancel.TabIndex = 10;
            this._pbCancel.Text = "&Abbruch";
            this._pbCancel.UseVisualStyleBackColor = true;
            this._pbCancel.Click += new System.EventHandler(this._pbCancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name (deutsch):";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Nummer:";
            // 
            // _tbNameDe
            // 
            this._tbNameDe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._tbNameDe.Location = new System.Drawing.Point(103, 9);
            this._tbNameDe.Name = "_tbNameDe";
            this._tbNameDe.Size = new System.Drawing.Size(347, 20);
            this._tbNameDe.TabIndex = 1;
            // 
            // _tbNameEn
            // 
            this._tbNameEn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._tbNameEn.Location = new System.Drawing.Point(104, 35);
            this._tbNameEn.Name = "_tbNameEn";
            this._tbNameEn.Size = new System.Drawing.Size(346, 20);
            this._tbNameEn.TabIndex = 3;
            // 
            // _tbNummer
            // 
            this._tbNummer.Location = new System.Drawing.Point(104, 61);
            this._tbNummer.Name = "_tbNummer";
            this._tbNummer.Size = new System.Drawing.Size(83, 20);
            this._tbNummer.TabIndex = 5;
            // 
            // meldavelSeperator1
            // 
            this.meldavelSeperator1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.meldavelSeperator1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.meldavelSeperator1.Location = new System.Drawing.Point(12, 92);
            this.meldavelSeperator1.Name = "meldavelSeperator1";
            this.meldavelSeperator1.Size = new System.Drawing.Size(438, 5);
            this.meldavelSeperator1.TabIndex = 8;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(283, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Status:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 38);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(86, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Name (englisch):";
            // 
            // _cbValid
            // 
            this._cbValid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._cbValid.FormattingEnabled = true;
            this._cbValid.Location = new System.Drawing.Point(329, 61);
            this._cbValid.Name = "_cbValid";
            this._cbValid.Size = new System.Drawing.Size(121, 21);
            this._cbValid.TabIndex = 7;
            // 
            // QuellenEditDialog
            // 
            this.AcceptButton = this._pbOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._pbCancel;
            this.ClientSize = new System.Drawing.Size(462, 136);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.meldavelSeperator1);
            this.Controls.Add(this._tbNummer);
            this.Controls.Add(this._tbNameEn);
            this.Controls.Add(this._tbNameDe);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._pbCancel);
            this.Controls.Add(this._pbOk);
            this.Controls.Add(this._cbValid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QuellenEditDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button _pbOk;
        private System.Windows.Forms.Button _pbCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox _tbNameDe;
        private System.Windows.Forms.TextBox _tbNameEn;
        private System.Windows.Forms.TextBox _tbNummer;
        private TaldaVo.Windows.Forms.meldavelSeperator meldavelSeperator1;
        private Alredor.Common.ValidComboBox _cbValid;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;

    }
}
