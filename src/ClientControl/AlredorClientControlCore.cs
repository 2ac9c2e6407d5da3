/*
 * Builds a user control made of one group box that fills it, with a bold caption and a caption
 * image from the resources. Derived client controls get that framed area.
 */
#region

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Alredor.Common.Properties;
using DevExpress.XtraEditors;

#endregion


namespace Alredor.Common.ClientControl
{
    public class AlredorClientControlCore : XtraUserControl
    {
        #region Designer created variables

        private System.ComponentModel.IContainer components = null;
        public DevExpress.XtraEditors.GroupControl groupControl1;

        #endregion

        #region Constructors

        public AlredorClientControlCore()
        {
            InitializeComponent();
            ((Bitmap)groupControl1.CaptionImage).MakeTransparent(Color.Fuchsia);
        }

        #endregion

        #region Protected Methods

        /// Clean up any resources being used.
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Private Methods

        private void InitializeComponent()
        {
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.AppearanceCaption.Options.UseImage = true;
            this.groupControl1.CaptionImage = global::Alredor.Common.Properties.Resources.Detail32px;
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(494, 561);
            this.groupControl1.TabIndex = 1;
            // 
            // AlredorXtraUserControlCore
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Name = "AlredorXtraUserControlCore";
            this.Size = new System.Drawing.Size(494, 561);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
