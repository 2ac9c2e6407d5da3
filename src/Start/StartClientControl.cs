/*
 * A start page for the datapool client area. Search controls added through AddSearchControl each
 * become a collapsible group in a skinned nav bar. Below the nav bar sits a footer with a logo,
 * links and a collapse button. Its collapsed state starts from the ShowStartFooter property and is
 * kept in _collapsed. Double-clicking the footer or pressing the button switches it. Most
 * IDatapoolClientControl members are empty or return neutral values.
 */
namespace Alredor.Common.Start
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using TaldaVo.Data;
	using TaldaVo.Windows.Forms;
	using DevExpress.XtraEditors;
	using Alredor.Common.ClientControl;
	
	public class StartClientControl : DevExpress.XtraEditors.XtraUserControl, IDatapoolClientControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private DevExpress.XtraEditors.PanelControl _pcFooter;
		private System.Windows.Forms.PictureBox pictureBoxLogo;
		protected System.Windows.Forms.LinkLabel _linkKontakt;
		protected System.Windows.Forms.LinkLabel _linkHomepage;
		protected System.Windows.Forms.Label label2;
		private System.Windows.Forms.PictureBox pictureBoxSoDat;
		private DevExpress.XtraNavBar.NavBarControl navBarControl2;
		private DevExpress.Utils.ImageCollection imageCollection1;
		private DevExpress.XtraNavBar.NavBarItem navBarItem1;
		protected System.Windows.Forms.LinkLabel llStahlWissen;
		private DevExpress.XtraEditors.SimpleButton _pbCollapse;
		private DevExpress.Utils.ImageCollection imageCollection2;
		/// <summary>
		/// Current footer state; ColapseFooter only changes the layout, so the callers set this
		/// flag themselves.
		/// </summary>
		private bool _collapsed = false;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Supports methods required to initialize Designer.
		/// Do not change this method's content
		/// with the source code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartClientControl));
			this._pcFooter = new DevExpress.XtraEditors.PanelControl();
			this._pbCollapse = new DevExpress.XtraEditors.SimpleButton();
			this.imageCollection2 = new DevExpress.Utils.ImageCollection(this.components);
			this.llStahlWissen = new System.Windows.Forms.LinkLabel();
			this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
			this._linkKontakt = new System.Windows.Forms.LinkLabel();
			this._linkHomepage = new System.Windows.Forms.LinkLabel();
			this.label2 = new System.Windows.Forms.Label();
			this.pictureBoxSoDat = new System.Windows.Forms.PictureBox();
			this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
			this.navBarControl2 = new DevExpress.XtraNavBar.NavBarControl();
			this.navBarItem1 = new DevExpress.XtraNavBar.NavBarItem();
			((System.ComponentModel.ISupportInitialize)(this._pcFooter)).BeginInit();
			this._pcFooter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxSoDat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.navBarControl2)).BeginInit();
			this.SuspendLayout();
			// 
			// _pcFooter
			// 
			this._pcFooter.Appearance.BackColor = System.Drawing.Color.White;
			this._pcFooter.Appearance.Options.UseBackColor = true;
			this._pcFooter.Controls.Add(this._pbCollapse);
			this._pcFooter.Controls.Add(this.llStahlWissen);
			this._pcFooter.Controls.Add(this.pictureBoxLogo);
			this._pcFooter.Controls.Add(this._linkKontakt);
			this._pcFooter.Controls.Add(this._linkHomepage);
			this._pcFooter.Controls.Add(this.label2);
			this._pcFooter.Controls.Add(this.pictureBoxSoDat);
			this._pcFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._pcFooter.Location = new System.Drawing.Point(0, 564);
			this._pcFooter.LookAndFeel.UseDefaultLookAndFeel = false;
			this._pcFooter.Name = "_pcFooter";
			this._pcFooter.Size = new System.Drawing.Size(762, 109);
			this._pcFooter.TabIndex = 1;
			this._pcFooter.DoubleClick += new System.EventHandler(this._pcFooter_DoubleClick);
			// 
			// _pbCollapse
			// 
			this._pbCollapse.AllowFocus = false;
			this._pbCollapse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._pbCollapse.Appearance.BackColor = System.Drawing.Color.Transparent;
			this._pbCollapse.Appearance.BackColor2 = System.Drawing.Color.Transparent;
			this._pbCollapse.Appearance.BorderColor = System.Drawing.Color.Transparent;
			this._pbCollapse.Appearance.Options.UseBackColor = true;
			this._pbCollapse.Appearance.Options.UseBorderColor = true;
			this._pbCollapse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this._pbCollapse.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
			this._pbCollapse.ImageIndex = 1;
			this._pbCollapse.ImageList = this.imageCollection2;
			this._pbCollapse.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this._pbCollapse.Location = new System.Drawing.Point(741, 5);
			this._pbCollapse.LookAndFeel.UseDefaultLookAndFeel = false;
			this._pbCollapse.Name = "_pbCollapse";
			this._pbCollapse.Size = new System.Drawing.Size(16, 16);
			this._pbCollapse.TabIndex = 42;
			this._pbCollapse.Click += new System.EventHandler(this._pbCollapse_Click);
			// 
			// imageCollection2
			// 
			this.imageCollection2.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection2.ImageStream")));
			this.imageCollection2.TransparentColor = System.Drawing.Color.Fuchsia;
			// 
			// llStahlWissen
			// 
			this.llStahlWissen.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
			this.llStahlWissen.BackColor = System.Drawing.Color.Transparent;
			this.llStahlWissen.Cursor = System.Windows.Forms.Cursors.Hand;
			this.llStahlWissen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.llStahlWissen.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(52)), ((System.Byte)(154)));
			this.llStahlWissen.LinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(52)), ((System.Byte)(154)));
			this.llStahlWissen.Location = new System.Drawing.Point(300, 86);
			this.llStahlWissen.Name = "llStahlWissen";
			this.llStahlWissen.Size = new System.Drawing.Size(159, 20);
			this.llStahlWissen.TabIndex = 41;
			this.llStahlWissen.TabStop = true;
			this.llStahlWissen.Text = "##www.alloyinfo.example";
			this.llStahlWissen.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.llStahlWissen.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llStahlWissen_LinkClicked);
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Location = new System.Drawing.Point(20, 8);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(243, 76);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxLogo.TabIndex = 40;
            this.pictureBoxLogo.TabStop = false;
            // 
            // _linkKontakt
            // 
            this._linkKontakt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._linkKontakt.BackColor = System.Drawing.Color.Transparent;
			this._linkKontakt.Cursor = System.Windows.Forms.Cursors.Hand;
			this._linkKontakt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._linkKontakt.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(52)), ((System.Byte)(154)));
			this._linkKontakt.LinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(52)), ((System.Byte)(154)));
			this._linkKontakt.Location = new System.Drawing.Point(553, 86);
            this._linkKontakt.Name = "_linkKontakt";
            this._linkKontakt.Size = new System.Drawing.Size(184, 20);
            this._linkKontakt.TabIndex = 0;
            this._linkKontakt.TabStop = true;
            this._linkKontakt.Text = "##info@materials.example";
            this._linkKontakt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._linkKontakt.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._linkKontakt_LinkClicked);
            // 
            // _linkHomepage
            // 
            this._linkHomepage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._linkHomepage.BackColor = System.Drawing.Color.Transparent;
			this._linkHomepage.Cursor = System.Windows.Forms.Cursors.Hand;
			this._linkHomepage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._linkHomepage.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(52)), ((System.Byte)(154)));
			this._linkHomepage.LinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(52)), ((System.Byte)(154)));
			this._linkHomepage.Location = new System.Drawing.Point(17, 86);
            this._linkHomepage.Name = "_linkHomepage";
            this._linkHomepage.Size = new System.Drawing.Size(179, 20);
            this._linkHomepage.TabIndex = 2;
            this._linkHomepage.TabStop = true;
            this._linkHomepage.Text = "##www.materials.example";
            this._linkHomepage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._linkHomepage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._linkHomepage_LinkClicked);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(52)), ((System.Byte)(154)));
			this.label2.Location = new System.Drawing.Point(611, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 20);
            this.label2.TabIndex = 1;
            this.label2.Text = "##SoDat";
            this.label2.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // pictureBoxSoDat
            // 
            this.pictureBoxSoDat.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.pictureBoxSoDat.Image = Alredor.Common.Properties.Resources.SoDatImage;
            this.pictureBoxSoDat.Location = new System.Drawing.Point(693, 27);
            this.pictureBoxSoDat.Name = "pictureBoxSoDat";
            this.pictureBoxSoDat.Size = new System.Drawing.Size(44, 45);
            this.pictureBoxSoDat.TabIndex = 36;
            this.pictureBoxSoDat.TabStop = false;
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageSize = new System.Drawing.Size(32, 32);
			this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
			this.imageCollection1.TransparentColor = System.Drawing.Color.Fuchsia;
			// 
			// navBarControl2
			// 
			this.navBarControl2.ActiveGroup = null;
			this.navBarControl2.Appearance.GroupHeader.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.navBarControl2.Appearance.GroupHeader.Options.UseFont = true;
			this.navBarControl2.Appearance.GroupHeaderActive.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.navBarControl2.Appearance.GroupHeaderActive.Options.UseFont = true;
			this.navBarControl2.Appearance.GroupHeaderHotTracked.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.navBarControl2.Appearance.GroupHeaderHotTracked.Options.UseFont = true;
			this.navBarControl2.Appearance.GroupHeaderPressed.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.navBarControl2.Appearance.GroupHeaderPressed.Options.UseFont = true;
			this.navBarControl2.Appearance.NavigationPaneHeader.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.navBarControl2.Appearance.NavigationPaneHeader.Options.UseFont = true;
			this.navBarControl2.ContentButtonHint = null;
			this.navBarControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.navBarControl2.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
																						  this.navBarItem1});
			this.navBarControl2.LargeImages = this.imageCollection1;
			this.navBarControl2.Location = new System.Drawing.Point(0, 0);
			this.navBarControl2.Name = "navBarControl2";
			this.navBarControl2.OptionsNavPane.ExpandedWidth = 629;
			this.navBarControl2.Size = new System.Drawing.Size(762, 673);
			this.navBarControl2.TabIndex = 0;
			this.navBarControl2.Text = "navBarControl2";
			this.navBarControl2.View = new DevExpress.XtraNavBar.ViewInfo.StandardSkinExplorerBarViewInfoRegistrator("Black");
			// 
			// navBarItem1
			// 
			this.navBarItem1.Caption = "navBarItem1";
			this.navBarItem1.Name = "navBarItem1";
			// 
			// StartClientControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._pcFooter);
			this.Controls.Add(this.navBarControl2);
			this.Name = "StartClientControl";
			this.Size = new System.Drawing.Size(762, 673);
			((System.ComponentModel.ISupportInitialize)(this._pcFooter)).EndInit();
			this._pcFooter.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.imageCollection2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxSoDat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.navBarControl2)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Konstruktor
		public StartClientControl()
		{
			InitializeComponent();
			pictureBoxLogo.Image = ResourceLoaderHelper.GetResource(ResourceNameCommon.meldavelLogoWhite);
			// The footer is collapsed where the stored property does not show it, applied at once so
			// the footer's first layout matches the flag.
			this._collapsed = !AlredorApp.PropManager.GetBool(PropertyName.ShowStartFooter);
			this.ColapseFooter(this._collapsed);
		}
		#endregion

		#region Methoden
		/// <summary>
		/// The search control must also be an XtraUserControl, or the cast throws. The control is
		/// kept in the group's Tag so that Translate can reach it later.
		/// </summary>
		public void AddSearchControl(IStartControl searchControl, bool expanded)
		{
			DevExpress.XtraEditors.XtraUserControl xtraUserControl = (DevExpress.XtraEditors.XtraUserControl)searchControl;
			DevExpress.XtraNavBar.NavBarGroup navBarGroup = new DevExpress.XtraNavBar.NavBarGroup();
			DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.navBarControl2.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {navBarGroup});
			navBarGroup.ControlContainer = navBarGroupControlContainer;			
			navBarGroup.Tag = xtraUserControl;
			navBarGroup.Caption = searchControl.GetCaptionText();
			navBarGroup.Expanded = expanded;
			// The group's client height is taken from the control's designed height before the
			// control is docked to fill.
			navBarGroup.GroupClientHeight = xtraUserControl.Size.Height;
			navBarGroup.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
			// Index into imageCollection1, which the nav bar uses as its large images.
			navBarGroup.LargeImageIndex = 2;
            navBarGroup.Name = "_navBar" + xtraUserControl.Name;
            navBarGroupControlContainer.Controls.Add(xtraUserControl);
          	navBarGroupControlContainer.Name = "_navBarGroupControlContainer" + xtraUserControl.Name;
			navBarGroupControlContainer.Size = xtraUserControl.Size;
			xtraUserControl.Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Collapsed, the footer is 30 pixels high with the logo, image and label hidden. Expanded,
		/// it is 110 pixels high. The width always follows the control's current width. Image 0 or
		/// 1 on the button shows the state.
		/// </summary>
		public void ColapseFooter(bool colapse)
		{
			if (colapse)
			{
				this.pictureBoxLogo.Visible = false;
				this.pictureBoxSoDat.Visible = false;
				this.label2.Visible = false;
				this._pcFooter.Size = new Size(this.Size.Width, 30);
				this._pbCollapse.ImageIndex = 0;
			}
			else
			{
				this.pictureBoxLogo.Visible = true;
				this.pictureBoxSoDat.Visible = true;
				this.label2.Visible = true;
				this._pcFooter.Size = new Size(this.Size.Width, 110);
				this._pbCollapse.ImageIndex = 1;
			}
		}

		private void _linkHomepage_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.materials.example");
		}

		private void _linkKontakt_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("mailto:info@materials.example");
		}

		/// <summary>
		/// No data to load for the start page; the interface call does nothing.
		/// </summary>
		public void LoadData(object obj)
		{
		}

		/// <summary>
		/// Each group's caption is refreshed from its search control, and then the control
		/// translates itself.
		/// </summary>
		public virtual void Translate()
		{
			AlredorApp.LangManager.Translate(this._pcFooter);
			
			foreach (DevExpress.XtraNavBar.NavBarGroup nbg in this.navBarControl2.Groups)
			{
				// The Tag was set by AddSearchControl to the added search control.
				IStartControl isc = nbg.Tag as IStartControl;
				
				nbg.Caption = isc.GetCaptionText();
				isc.Translate();
			}
		}
		#endregion

		#region IClientControl Member
		/// <summary>
		/// The start page has no detail or calculation dock control.
		/// </summary>
		public virtual IDockControl DetailDockControl
		{
			get { return null; }
		}

		public IDockControl CalculateDockControl
		{
			get { return null; }
		}

		public void ClientAdded()
		{
		}

		public void ClientActivated()
		{
		}

		public void ClientLeave()
		{
		}

		public bool AllowNew
		{
			get{return false;}
		}

		public void OnNew()
		{
		}

		public string GetHistoryCaption()
		{
			return string.Empty;
		}

		public string CaptionForHistoryItem
		{
			get{return string.Empty;}
			set{}
		}
		#endregion

		#region IDatapoolClientControl Member

		/// <summary>
		/// -1 is returned as the id, and assigned values are ignored.
		/// </summary>
		public int DatapoolId
		{
			get
			{
				return -1;
			}
			set
			{
			}
		}

		public Alredor.Common.Navigation.DatapoolParam DatapoolParam
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public System.Drawing.Image LargeCaptionImage
		{
			get
			{
				return null;
			}
			set
			{
			}
		}
		#endregion

		/// <summary>
		/// Switches the footer state and keeps _collapsed in step with the layout.
		/// </summary>
		private void _pcFooter_DoubleClick(object sender, System.EventArgs e)
		{
			if (this._collapsed)
			{
				this.ColapseFooter(false);
				this._collapsed = false;
			}
			else
			{
				this.ColapseFooter(true);
				this._collapsed = true;
			}
		}

		private void llStahlWissen_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.alloyinfo.example");
		}

		/// <summary>
		/// Reuses the double-click toggle, so the button and the footer behave the same.
		/// </summary>
		private void _pbCollapse_Click(object sender, System.EventArgs e)
		{
			this._pcFooter_DoubleClick(null, EventArgs.Empty);
		}
	}
}
