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
		/// <summary>
		/// This stub's layout ignores it and always fills the panel's width; in DevExpress it sets
		/// the navigation pane's width when expanded.
		/// </summary>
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

	/// <summary>A group's caption bar: its large image at the left, the caption beside it.</summary>
	public class NavBarCaptionBar : Label
	{
		public Image LargeImage { get; set; }

		protected override void OnPaint(PaintEventArgs e)
		{
			int left = 4;
			if (LargeImage != null)
			{
				e.Graphics.DrawImage(LargeImage, left, (Height - LargeImage.Height) / 2, LargeImage.Width, LargeImage.Height);
				left += LargeImage.Width + 6;
			}
			TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(left, 0, Width - left, Height), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
		}
	}

	/// <summary>A group: a caption bar, and below it, while Expanded, its control container of GroupClientHeight.</summary>
	public class NavBarGroup
	{
		private string _caption = string.Empty;
		private bool _expanded;
		internal NavBarControl NavBar;
		private readonly NavBarCaptionBar _captionBar;

		public NavBarGroup()
		{
			_captionBar = new NavBarCaptionBar();
			_captionBar.Height = 36;
			_captionBar.BackColor = SystemColors.ControlDark;
			_captionBar.ForeColor = Color.White;
			_captionBar.Cursor = Cursors.Hand;
			_captionBar.Click += delegate { Expanded = !Expanded; };
		}

		/// <summary>The bar showing the caption; a click on it expands or collapses the group.</summary>
		internal NavBarCaptionBar CaptionBar() { return _captionBar; }

		public string Name { get; set; }
		public object Tag { get; set; }
		private int _groupClientHeight;
		private NavBarGroupStyle _groupStyle;
		private NavBarGroupControlContainer _controlContainer;
		private int _largeImageIndex = -1;

		public int GroupClientHeight { get { return _groupClientHeight; } set { _groupClientHeight = value; Relayout(); } }
		public NavBarGroupStyle GroupStyle { get { return _groupStyle; } set { _groupStyle = value; Relayout(); } }
		public NavBarGroupControlContainer ControlContainer { get { return _controlContainer; } set { _controlContainer = value; Relayout(); } }
		public int LargeImageIndex { get { return _largeImageIndex; } set { _largeImageIndex = value; Relayout(); } }

		private void Relayout() { if (NavBar != null) NavBar.LayoutGroups(); }

		public string Caption
		{
			get { return _caption; }
			set { _caption = value; _captionBar.Text = value; }
		}

		public bool Expanded
		{
			get { return _expanded; }
			set { _expanded = value; Relayout(); }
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
		/// <summary>
		/// Only stored in this stub, so setting it neither expands nor selects a group; in a
		/// DevExpress navigation pane it picks the group that is shown.
		/// </summary>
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
				NavBarCaptionBar bar = group.CaptionBar();
				if (bar.Parent != this) Controls.Add(bar);
				// Only the GroupHeader font is used here; its colours and the Active, HotTracked,
				// Pressed and NavigationPaneHeader appearances have no effect, while DevExpress
				// paints headers with them.
				if (_appearance.GroupHeader.Font != null) bar.Font = _appearance.GroupHeader.Font;
				bar.LargeImage = _largeImages != null && group.LargeImageIndex >= 0 && group.LargeImageIndex < _largeImages.Images.Count ? _largeImages.Images[group.LargeImageIndex] : null;
				bar.Invalidate();
				bar.SetBounds(0, y, width, bar.Height);
				y += bar.Height;
				NavBarGroupControlContainer container = group.ControlContainer;
				// In this stub only a ControlContainer group shows content; groups of the other
				// styles show just their caption bar and Items is never drawn, whereas DevExpress
				// lists item links under a group's header.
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
