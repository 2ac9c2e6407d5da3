// Stand-in for DevExpress.XtraNavBar (DevExpress WinForms suite): a navigation bar on a WinForms
// Panel that stacks its groups, each a caption bar and, for a control container group, its container.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraNavBar
{
	public enum NavBarGroupStyle { Default, LargeIconsText, SmallIconsText, ControlContainer }

	public class NavBarAppearances
	{
		private readonly AppearanceObject _groupHeader = new AppearanceObject();
		private readonly AppearanceObject _groupHeaderActive = new AppearanceObject();
		private readonly AppearanceObject _groupHeaderHotTracked = new AppearanceObject();
		private readonly AppearanceObject _groupHeaderPressed = new AppearanceObject();
		private readonly AppearanceObject _navigationPaneHeader = new AppearanceObject();
		public AppearanceObject GroupHeader { get { return _groupHeader; } }
		public AppearanceObject GroupHeaderActive { get { return _groupHeaderActive; } }
		public AppearanceObject GroupHeaderHotTracked { get { return _groupHeaderHotTracked; } }
		public AppearanceObject GroupHeaderPressed { get { return _groupHeaderPressed; } }
		public AppearanceObject NavigationPaneHeader { get { return _navigationPaneHeader; } }
	}

	public class OptionsNavPane
	{
		public int ExpandedWidth { get; set; }
	}

	public class NavBarItem
	{
		private string _caption = string.Empty;
		public string Caption { get { return _caption; } set { _caption = value; } }
		public string Name { get; set; }
		public object Tag { get; set; }
	}

	public class NavBarGroupControlContainer : Panel { }

	/// <summary>A group: a caption bar, and below it, while Expanded, its control container of GroupClientHeight.</summary>
	public class NavBarGroup
	{
		private string _caption = string.Empty;
		private bool _expanded;
		internal NavBarControl NavBar;
		internal readonly Label CaptionBar;

		public NavBarGroup()
		{
			CaptionBar = new Label();
			CaptionBar.Height = 36;
			CaptionBar.TextAlign = ContentAlignment.MiddleLeft;
			CaptionBar.ImageAlign = ContentAlignment.MiddleLeft;
			CaptionBar.BackColor = SystemColors.ControlDark;
			CaptionBar.ForeColor = Color.White;
			CaptionBar.Cursor = Cursors.Hand;
			CaptionBar.Click += delegate { Expanded = !Expanded; };
		}

		public string Name { get; set; }
		public object Tag { get; set; }
		public int GroupClientHeight { get; set; }
		public NavBarGroupStyle GroupStyle { get; set; }
		public NavBarGroupControlContainer ControlContainer { get; set; }

		public int LargeImageIndex { get; set; }

		public string Caption
		{
			get { return _caption; }
			set { _caption = value; CaptionBar.Text = value; }
		}

		public bool Expanded
		{
			get { return _expanded; }
			set { _expanded = value; if (NavBar != null) NavBar.LayoutGroups(); }
		}
	}

	public class NavBarGroupCollection : Collection<NavBarGroup>
	{
		private readonly NavBarControl _owner;
		internal NavBarGroupCollection(NavBarControl owner) { _owner = owner; }
		public void AddRange(NavBarGroup[] groups) { foreach (NavBarGroup group in groups) Add(group); }
		protected override void InsertItem(int index, NavBarGroup item)
		{
			base.InsertItem(index, item);
			item.NavBar = _owner;
			_owner.LayoutGroups();
		}
	}

	public class NavBarItemCollection : Collection<NavBarItem>
	{
		public void AddRange(NavBarItem[] items) { foreach (NavBarItem item in items) Add(item); }
	}

	/// <summary>Stacks its groups from the top; a group's container shows while the group is expanded.</summary>
	public class NavBarControl : Panel, ISupportInitialize
	{
		private readonly NavBarGroupCollection _groups;
		private readonly NavBarItemCollection _items = new NavBarItemCollection();
		private readonly NavBarAppearances _appearance = new NavBarAppearances();
		private readonly OptionsNavPane _optionsNavPane = new OptionsNavPane();
		private ImageCollection _largeImages;

		public NavBarControl()
		{
			_groups = new NavBarGroupCollection(this);
			AutoScroll = true;
		}

		public NavBarGroupCollection Groups { get { return _groups; } }
		public NavBarItemCollection Items { get { return _items; } }
		public NavBarAppearances Appearance { get { return _appearance; } }
		public OptionsNavPane OptionsNavPane { get { return _optionsNavPane; } }
		public NavBarGroup ActiveGroup { get; set; }
		public string ContentButtonHint { get; set; }
		public object View { get; set; }

		public ImageCollection LargeImages
		{
			get { return _largeImages; }
			set { _largeImages = value; LayoutGroups(); }
		}

		/// <summary>Places each group's caption bar and, when expanded, its container below the one before.</summary>
		internal void LayoutGroups()
		{
			SuspendLayout();
			int y = AutoScrollPosition.Y;
			int width = ClientSize.Width;
			foreach (NavBarGroup group in _groups)
			{
				Label bar = group.CaptionBar;
				if (bar.Parent != this) Controls.Add(bar);
				if (_appearance.GroupHeader.Font != null) bar.Font = _appearance.GroupHeader.Font;
				bar.Image = _largeImages != null && group.LargeImageIndex >= 0 && group.LargeImageIndex < _largeImages.Images.Count ? _largeImages.Images[group.LargeImageIndex] : null;
				bar.Padding = new Padding(bar.Image != null ? bar.Image.Width + 6 : 4, 0, 0, 0);
				bar.SetBounds(0, y, width, bar.Height);
				y += bar.Height;
				NavBarGroupControlContainer container = group.ControlContainer;
				if (container != null && group.GroupStyle == NavBarGroupStyle.ControlContainer)
				{
					if (container.Parent != this) Controls.Add(container);
					container.Visible = group.Expanded;
					if (group.Expanded)
					{
						container.SetBounds(0, y, width, group.GroupClientHeight);
						y += group.GroupClientHeight;
					}
				}
				y += 4;
			}
			ResumeLayout();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutGroups();
		}

		public void BeginInit() { }
		public void EndInit() { LayoutGroups(); }
	}
}

namespace DevExpress.XtraNavBar.ViewInfo
{
	/// <summary>The painting style named by the designer; the stand-in paints one style.</summary>
	public class StandardSkinExplorerBarViewInfoRegistrator
	{
		public StandardSkinExplorerBarViewInfoRegistrator(string skinName) { SkinName = skinName; }
		public string SkinName { get; private set; }
	}
}
