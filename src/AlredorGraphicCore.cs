/*
 * A graphic control built on meldavelGraphicControl that adds a context menu for two jobs: showing
 * mouse coordinates on the left or right axis, and exporting the graphic to the clipboard. Create
 * must be called after construction; it sets the export defaults and loads the coordinate check
 * states from AlredorApp.PropManager. The coordinate items write their state back to PropManager
 * and uncheck each other, and ViewCoordPos is on when either stored flag is true. Export adds
 * temporary text items, raises OnGraphicExport, renders a bitmap, raises OnGraphicExported,
 * removes the items again and copies the bitmap to the clipboard.
 */
#region using

using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using Alredor.Common;
using TaldaVo.Drawing;
using Alredor.Common.ClientControl;
using TaldaVo.Data;
using System.Collections.Generic; 
#endregion

namespace Alredor.Common
{
	public class AlredorGraphicCore : TaldaVo.Drawing.meldavelGraphicControl
	{
        private IContainer components;
        protected ContextMenuStrip _contextMenuStrip;
        protected ToolStripMenuItem _menItemExportGrf;
        protected ToolStripMenuItem _menItemShowCoordLeft;
        protected ToolStripMenuItem _menItemShowCoordRight;
        /// <summary>
        /// Only Width and Height are read: they are the first two size arguments to
        /// Graphic.CreateBitmap. Create sets them to 1280 by 1024.
        /// </summary>
        protected Rectangle _exportResRect;
        /// <summary>
        /// Only Width and Height are read, as the last two size arguments to CreateBitmap. Create
        /// resets this to 1280 by 1024, so ExportResGrf must be set after Create.
        /// </summary>
        protected Rectangle _exportResGrfRect;
        private bool _exportCopyright;
        protected bool _exportWksInfo;

        /// <summary>
        /// Raised after the temporary text items are added and before the bitmap is rendered, so
        /// handlers can still change Graphic.
        /// </summary>
        public event EventHandler OnGraphicExport;
        public event EventHandler OnGraphicExported;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.components = new Container();
            this._contextMenuStrip = new ContextMenuStrip(this.components);
            this._menItemShowCoordLeft = new ToolStripMenuItem();
            this._menItemShowCoordRight = new ToolStripMenuItem();
            this._menItemExportGrf = new ToolStripMenuItem();
            this._contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            this._contextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this._menItemShowCoordLeft,
            this._menItemShowCoordRight,
            this._menItemExportGrf});
            this._contextMenuStrip.Name = "_contextMenuStrip";
            this._contextMenuStrip.ShowCheckMargin = true;
            this._contextMenuStrip.ShowImageMargin = false;
            this._contextMenuStrip.Size = new Size(351, 92);
            this._contextMenuStrip.Opening += new CancelEventHandler(this._contextMenuStrip_Opening);
            this._menItemShowCoordLeft.CheckOnClick = true;
            this._menItemShowCoordLeft.Name = "_menItemShowCoordLeft";
            this._menItemShowCoordLeft.Size = new Size(342, 22);
            this._menItemShowCoordLeft.Text = "men_mauskoordinaten_der_linken_achse_anzeigen";
            this._menItemShowCoordLeft.CheckedChanged += new EventHandler(this._menItemShowCoordLeft_CheckedChanged);
            this._menItemShowCoordRight.CheckOnClick = true;
            this._menItemShowCoordRight.Name = "_menItemShowCoordRight";
            this._menItemShowCoordRight.Size = new Size(350, 22);
            this._menItemShowCoordRight.Text = "men_mauskoordinaten_der_rechten_achse_anzeigen";
            this._menItemShowCoordRight.CheckedChanged += new EventHandler(this._menItemShowCoordRight_CheckedChanged);
            this._menItemExportGrf.Name = "_menItemExportGrf";
            this._menItemExportGrf.Size = new Size(350, 22);
            this._menItemExportGrf.Text = "men_grafik_exportieren";
            this._menItemExportGrf.Click += new EventHandler(this._menItemExportGrf_Click);
            this.AutoScaleDimensions = new SizeF(6, 13);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new Size(400, 426);
            this.BackColor = Color.MintCream;
            this.ContextMenuStrip = this._contextMenuStrip;
            this.Name = "AlredorGraphicCore";
            this.Size = new Size(400, 426);
            this._contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

		public AlredorGraphicCore()
		{
			InitializeComponent();
		}

		public Rectangle ExportResGrf
		{
			set
			{
				_exportResGrfRect = value;
			}
		}

		public virtual void Create()
		{
			_exportWksInfo = true;
			_exportCopyright = true;
			if (AlredorApp.AlredorVersion == AlredorVersion.MELDAVEL)
				_exportCopyright = (bool)AlredorApp.PropManager[PropertyName.ViewCopyright];
			_exportResRect = new Rectangle(0, 0, 1280, 1024);
			_exportResGrfRect = new Rectangle(0, 0, 1280, 1024);

			if (AlredorApp.ProgramInfo.IsTrailVersion)
			{
				_menItemExportGrf.Text += " (" + AlredorApp.GetString("in_testversion_nicht_verfügbar") + ")";
				_menItemExportGrf.Enabled = false;
			}

			// The stored flags are read only if at least one coordinate item is still in the
			// strip. Setting Checked fires the CheckedChanged handlers, so if both stored flags
			// are true, checking right unchecks left, and the final state is right checked and
			// left false.
			if (_contextMenuStrip.Items.IndexOf(_menItemShowCoordLeft) >= 0
				|| _contextMenuStrip.Items.IndexOf(_menItemShowCoordRight) >= 0)
			{
				_menItemShowCoordLeft.Checked = AlredorApp.PropManager.GetBool(PropertyName.ViewCoordLeftPos);
				_menItemShowCoordRight.Checked = AlredorApp.PropManager.GetBool(PropertyName.ViewCoordRightPos);
			}
			if (_menItemShowCoordLeft.Checked == true || _menItemShowCoordRight.Checked == true)
				this.ViewCoordPos = true;
			else
				this.ViewCoordPos = false;
		}

		/// <summary>
		/// The base version only clears the graphic's items.
		/// </summary>
		public virtual void BuildGraphic()
		{
			this.Graphic.Clear();
		}

		private void InsertCopyright()
		{
			meldavelText copyr = new meldavelText();
			copyr.Name = "copyright";
			copyr.Position = new PointF(this.Graphic.LeftCoordSystem.FrameRect.Right + 200, 1000);
			copyr.Brush = new SolidBrush(System.Drawing.Color.FromArgb(180, 180, 180));
			copyr.Text = AlredorApp.GetString("copyright_grafik");
			copyr.Angle = 90;
			this.Graphic.Items.Add(copyr);
		}

        #region Control-Events
        /// <summary>
        /// Order matters: the temporary items must be in Graphic before rendering and removed after
        /// it, so the on-screen graphic gets back its earlier items.
        /// </summary>
        private void _menItemExportGrf_Click(object sender, EventArgs e)
        {
            if (_exportCopyright == true)
                this.InsertCopyright();
            if (_exportWksInfo == true)
            {
                // Assumes the parent form implements IAlredorFormDatapool2; any other host form makes
                // this cast throw.
                DataRow wksRow = ((AlredorForm.IAlredorFormDatapool2)this.ParentForm).NavigationControl.DatapoolSourceRow;
                meldavelText wksInfo = new meldavelText();
                wksInfo.Name = "wksinfo";
                // x is the midpoint of the left frame; for example, Left 100 and Right 900 give
                // 500. y is 0, and the text is centred on that point.
                wksInfo.Position = new PointF(
                    (this.Graphic.LeftCoordSystem.FrameRect.Left + this.Graphic.LeftCoordSystem.FrameRect.Right) / 2,
                    0);
                wksInfo.StringFormat.Alignment = StringAlignment.Center;
                wksInfo.Text = AlredorApp.GetString("werkstoff") + ": " + WerkstoffHelper.GetWksName(wksRow);
                this.Graphic.Items.Add(wksInfo);
            }
            if (OnGraphicExport != null)
                OnGraphicExport(sender, e);
            // Rendering happens after OnGraphicExport, so changes made by its handlers appear in
            // the bitmap.
            Bitmap bitmap = this.Graphic.CreateBitmap(_exportResRect.Width, _exportResRect.Height,
                _exportResGrfRect.Width, _exportResGrfRect.Height);
            if (OnGraphicExported != null)
                OnGraphicExported(sender, e);
            if (_exportWksInfo == true)
                this.Graphic.Items.Delete("wksinfo");
            if (_exportCopyright == true)
                this.Graphic.Items.Delete("copyright");
            // The message and the clipboard copy happen only when a bitmap was produced; the
            // bitmap is disposed after it is placed on the clipboard.
            if (bitmap != null)
            {
                Clipboard.SetImage(bitmap);
                MessageBox.Show(AlredorApp.GetString("das_diagramm_wurde_erfolgreich_in_die_zwischenablage_kopiert"), AlredorApp.GetString("grafik_exportieren"));
                bitmap.Dispose();
            }
        }


        private void _contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            if (_toolTip != null)
                _toolTip.Hide(this);
            // The right-axis item is enabled only when the graphic has a right coordinate system.
            _menItemShowCoordRight.Enabled = false;
            if (this.Graphic.RightCoordSystem != null)
                _menItemShowCoordRight.Enabled = true;
        }


        private void _menItemShowCoordLeft_CheckedChanged(object sender, EventArgs e)
        {
            AlredorApp.PropManager[PropertyName.ViewCoordLeftPos] = _menItemShowCoordLeft.Checked;
            // Checking left unchecks right, which runs the right handler and stores false for it;
            // left mode also sets ViewCoordPosRightAxis to false.
            if (_menItemShowCoordLeft.Checked == true)
            {
                _menItemShowCoordRight.Checked = false;
                this.ViewCoordPosRightAxis = false;
            }
            // The decision reads both flags back from PropManager rather than from the menu items.
            if (AlredorApp.PropManager.GetBool(PropertyName.ViewCoordLeftPos) == true
                || AlredorApp.PropManager.GetBool(PropertyName.ViewCoordRightPos) == true)
                this.ViewCoordPos = true;
            else
                this.ViewCoordPos = false;
        }


        private void _menItemShowCoordRight_CheckedChanged(object sender, EventArgs e)
        {
            AlredorApp.PropManager[PropertyName.ViewCoordRightPos] = _menItemShowCoordRight.Checked;
            if (_menItemShowCoordRight.Checked == true)
            {
                _menItemShowCoordLeft.Checked = false;
                // The right item mirrors the left one, but it sets ViewCoordPosRightAxis to true.
                this.ViewCoordPosRightAxis = true;
            }
            if (AlredorApp.PropManager.GetBool(PropertyName.ViewCoordLeftPos) == true
                || AlredorApp.PropManager.GetBool(PropertyName.ViewCoordRightPos) == true)
                this.ViewCoordPos = true;
            else
                this.ViewCoordPos = false;
        }
        #endregion
	}
}
