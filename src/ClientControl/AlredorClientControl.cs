/*
 * Base client view whose content area is _panelControl, docked to fill groupControl1, which the
 * designer code creates without a border. It carries a DatapoolParam and a separate caption for
 * history entries next to the visible caption. Print only chooses how a report reaches
 * AlredorApp.PrintManager and leaves the report itself untouched.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Alredor.Common.Navigation;
using Alredor.Common.Print;

namespace Alredor.Common.ClientControl
{
    /// <summary>
    /// Base view that shows a caption and large image in groupControl1 and prints reports through
    /// AlredorApp.PrintManager in one of three modes.
    /// </summary>
    public class AlredorClientControl : AlredorClientControlCore
    {
        private string _caption;
        private string _historyCaption;
        private DatapoolParam _datapoolParam;
        private Image _largeImage;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Public content panel, docked Fill inside groupControl1, so derived views can place their
        /// controls in it.
        /// </summary>
        public DevExpress.XtraEditors.PanelControl _panelControl;

        public AlredorClientControl()
        {
            InitializeComponent();
            // Created here, so DatapoolParam is non-null after construction until a caller assigns
            // null.
            _datapoolParam = new DatapoolParam();
        }

        public string Caption
        {
            get { return _caption; }
            // Setting a caption also switches groupControl1 from the NoBorder style set in
            // InitializeComponent to the default border, even when the new caption is an empty
            // string.
            set
            {
                _caption = value;
                ShowCaption();
                groupControl1.Text = value;
            }
        }

        public string CaptionForHistoryItem
        {
            set { _historyCaption = value; }
            get { return _historyCaption; }
        }

        public DatapoolParam DatapoolParam
        {
            get { return _datapoolParam; }
            set { _datapoolParam = value; }
        }

        public void ShowCaption()
        {
            groupControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
        }

        /// <summary>
        /// The control takes ownership of the assigned image: Dispose, or a new image, disposes it,
        /// so callers must not share one Image between views.
        /// </summary>
        public Image LargeCaptionImage
        {
            get { return _largeImage; }
            set
            {
                // Reassigning the image already held is not disposed, so setting the same image
                // twice keeps it usable.
                if (_largeImage != null && _largeImage != value)
                    _largeImage.Dispose();
                _largeImage = value;
                groupControl1.CaptionImage = _largeImage;
            }
        }

        public void Print(AlredorReportCore report, String documentName, PrintMode printMode)
        {
            // A PrintMode value other than the three handled cases does nothing.
            switch (printMode)
            {
                case PrintMode.PrintPreview:
                    AlredorApp.PrintManager.PreviewReport(report, documentName);
                    break;

                case PrintMode.SelectPrinter:
                    DialogResult result = AlredorApp.PrintManager.ShowPrinterSetup();
                    // Cancelling the printer setup dialog prints nothing.
                    if (result == DialogResult.OK)
                    {
                        AlredorApp.PrintManager.PrintReport(report, documentName);
                    }

                    break;

                case PrintMode.DirectPrint:
                    AlredorApp.PrintManager.PrintReport(report, documentName);
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The image is disposed on both the disposing and the finalizer path, unlike
            // components, which is disposed only when disposing is true.
            if (_largeImage != null)
                _largeImage.Dispose();
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._panelControl = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._panelControl)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.AppearanceCaption.Options.UseImage = true;
            this.groupControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.groupControl1.Controls.Add(this._panelControl);
            this.groupControl1.Size = new System.Drawing.Size(613, 661);
            // 
            // _panelControl
            // 
            this._panelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._panelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelControl.Location = new System.Drawing.Point(0, 0);
            this._panelControl.Name = "_panelControl";
            this._panelControl.Size = new System.Drawing.Size(613, 661);
            this._panelControl.TabIndex = 1;
            // 
            // AlredorXtraUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "AlredorXtraUserControl";
            this.Size = new System.Drawing.Size(613, 661);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._panelControl)).EndInit();
            this.ResumeLayout(false);
        }


    }
}
