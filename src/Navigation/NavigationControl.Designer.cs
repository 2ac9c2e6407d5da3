namespace Alredor.Common.Navigation
{
    partial class NavigationControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._tcDatapool = new DevExpress.XtraTab.XtraTabControl();
            this._gcSearchResult = new SearchResultControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._gcDatapool = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this._tcDatapool)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcSearchResult)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gcDatapool)).BeginInit();
            this._gcDatapool.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tcDatapool
            // 
            this._tcDatapool.AppearancePage.HeaderActive.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tcDatapool.AppearancePage.HeaderActive.Options.UseFont = true;
            this._tcDatapool.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tcDatapool.Location = new System.Drawing.Point(2, 22);
            this._tcDatapool.Margin = new System.Windows.Forms.Padding(0);
            this._tcDatapool.Name = "_tcDatapool";
            this._tcDatapool.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
            this._tcDatapool.Size = new System.Drawing.Size(203, 443);
            this._tcDatapool.TabIndex = 2;
            this._tcDatapool.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this._tcDatapool_SelectedPageChanged);
            // 
            // _gcSearchResult
            // 
            this._gcSearchResult.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._gcSearchResult.AppearanceCaption.Options.UseFont = true;
            this._gcSearchResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gcSearchResult.ItemHeight = 25;
            this._gcSearchResult.Location = new System.Drawing.Point(0, 0);
            this._gcSearchResult.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this._gcSearchResult.Name = "_gcSearchResult";
            this._gcSearchResult.Size = new System.Drawing.Size(207, 33);
            this._gcSearchResult.TabIndex = 5;
            this._gcSearchResult.Text = "suchergebnis";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._gcSearchResult, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._gcDatapool, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(207, 502);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // _gcDatapool
            // 
            this._gcDatapool.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._gcDatapool.AppearanceCaption.Options.UseFont = true;
            this._gcDatapool.Controls.Add(this._tcDatapool);
            this._gcDatapool.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gcDatapool.Location = new System.Drawing.Point(0, 35);
            this._gcDatapool.Margin = new System.Windows.Forms.Padding(0);
            this._gcDatapool.Name = "_gcDatapool";
            this._gcDatapool.Size = new System.Drawing.Size(207, 467);
            this._gcDatapool.TabIndex = 6;
            this._gcDatapool.Text = "datenpool";
            // 
            // NavigationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "NavigationControl";
            this.Size = new System.Drawing.Size(207, 502);
            ((System.ComponentModel.ISupportInitialize)(this._tcDatapool)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcSearchResult)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._gcDatapool)).EndInit();
            this._gcDatapool.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl _tcDatapool;
        private SearchResultControl _gcSearchResult;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.GroupControl _gcDatapool;
    }
}
