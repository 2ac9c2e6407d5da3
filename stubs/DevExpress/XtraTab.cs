// Stand-in for DevExpress.XtraTab (DevExpress WinForms suite): tab control and pages on WinForms'
// TabControl and TabPage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
	public class TabPageChangedEventArgs : EventArgs
	{
	}

	public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

	public class PageAppearance
	{
		private readonly AppearanceObject _headerActive = new AppearanceObject();
		/// <summary>
		/// Never read in this stub, so the active page's header looks like the others; DevExpress
		/// paints the selected header with this appearance.
		/// </summary>
		public AppearanceObject HeaderActive { get { return _headerActive; } }
	}

	/// <summary>A tab page whose Image shows in its header; a disabled page can't be selected.</summary>
	public class XtraTabPage : TabPage
	{
		private bool _pageEnabled = true;
		private Image _image;

		public Image Image
		{
			get { return _image; }
			set { _image = value; if (Parent is XtraTabControl) ((XtraTabControl)Parent).UpdateImages(); }
		}

		public bool PageEnabled
		{
			get { return _pageEnabled; }
			set { _pageEnabled = value; Enabled = value; if (Parent != null) Parent.Invalidate(); }
		}
	}

	public class XtraTabPageCollection : IEnumerable
	{
		private readonly XtraTabControl _owner;
		internal XtraTabPageCollection(XtraTabControl owner) { _owner = owner; }
		public int Count { get { return _owner.BaseTabPages.Count; } }
		public void Add(XtraTabPage page) { _owner.BaseTabPages.Add(page); _owner.UpdateImages(); _owner.OnPageAdded(); }
		public int IndexOf(XtraTabPage page) { return page == null ? -1 : _owner.BaseTabPages.IndexOf(page); }
		public IEnumerator GetEnumerator() { return _owner.BaseTabPages.GetEnumerator(); }
	}

	/// <summary>Tab pages; SelectedPageChanged tells of the selected page, ShowTabHeader False hides the headers.</summary>
	public class XtraTabControl : TabControl, ISupportInitialize
	{
		private readonly XtraTabPageCollection _pages;
		private readonly PageAppearance _appearancePage = new PageAppearance();
		private DefaultBoolean _showTabHeader = DefaultBoolean.Default;
		private XtraTabPage _lastSelected;

		public event TabPageChangedEventHandler SelectedPageChanged;

		public XtraTabControl()
		{
			_pages = new XtraTabPageCollection(this);
		}

		internal TabPageCollection BaseTabPages { get { return base.TabPages; } }
		public new XtraTabPageCollection TabPages { get { return _pages; } }
		public PageAppearance AppearancePage { get { return _appearancePage; } }

		public DefaultBoolean ShowTabHeader
		{
			get { return _showTabHeader; }
			set
			{
				_showTabHeader = value;
				if (value == DefaultBoolean.False)
				{
					Appearance = TabAppearance.FlatButtons;
					ItemSize = new Size(0, 1);
					SizeMode = TabSizeMode.Fixed;
				}
				else
				{
					Appearance = TabAppearance.Normal;
					SizeMode = TabSizeMode.Normal;
					ItemSize = new Size(0, 18);
				}
			}
		}

		/// <summary>
		/// Read-only in this stub; in DevExpress, code can also select a page by setting it.
		/// </summary>
		public XtraTabPage SelectedTabPage
		{
			get { return (XtraTabPage)base.SelectedTab; }
		}

		public int SelectedTabPageIndex
		{
			get { return base.SelectedIndex; }
			set { if (value >= 0 && value < BaseTabPages.Count) base.SelectedIndex = value; }
		}

		internal void UpdateImages()
		{
			ImageList images = new ImageList();
			images.ColorDepth = ColorDepth.Depth32Bit;
			foreach (XtraTabPage page in BaseTabPages)
			{
				if (page.Image == null) { page.ImageIndex = -1; continue; }
				images.ImageSize = page.Image.Size.Width <= 256 && page.Image.Size.Height <= 256 ? page.Image.Size : new Size(16, 16);
				images.Images.Add(page.Image);
				page.ImageIndex = images.Images.Count - 1;
			}
			ImageList = images.Images.Count > 0 ? images : null;
		}

		internal void OnPageAdded() { RaiseSelectedPageChanged(); }

		private void RaiseSelectedPageChanged()
		{
			XtraTabPage page = SelectedTabPage;
			if (page == _lastSelected) return;
			_lastSelected = page;
			if (SelectedPageChanged != null) SelectedPageChanged(this, new TabPageChangedEventArgs());
		}

		protected override void OnSelecting(TabControlCancelEventArgs e)
		{
			XtraTabPage page = e.TabPage as XtraTabPage;
			if (page != null && !page.PageEnabled) e.Cancel = true;
			base.OnSelecting(e);
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			RaiseSelectedPageChanged();
		}

		public void BeginInit() { }
		public void EndInit() { }
	}
}
