// Stand-in for DevExpress.XtraBars (DevExpress WinForms suite): ribbon, bar items and dock panels,
// holding the captions, tags and items Alredor.Common reads and translates.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
	public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }

	public class BarItem
	{
		private string _caption = string.Empty;
		public string Caption { get { return _caption; } set { _caption = value; } }
		public object Tag { get; set; }
	}
}

namespace DevExpress.XtraBars.Ribbon
{
	public class RibbonPageGroup
	{
		private string _text = string.Empty;
		public string Text { get { return _text; } set { _text = value; } }
		public object Tag { get; set; }
	}

	public class RibbonPage
	{
		private readonly List<RibbonPageGroup> _groups = new List<RibbonPageGroup>();
		private string _text = string.Empty;
		public string Text { get { return _text; } set { _text = value; } }
		public object Tag { get; set; }
		public List<RibbonPageGroup> Groups { get { return _groups; } }
	}

	/// <summary>
	/// Unlike the DevExpress RibbonControl, which paints its pages, groups and items, this one only
	/// keeps them in lists and draws nothing.
	/// </summary>
	public class RibbonControl : Control
	{
		private readonly List<RibbonPage> _pages = new List<RibbonPage>();
		private readonly List<DevExpress.XtraBars.BarItem> _items = new List<DevExpress.XtraBars.BarItem>();
		private readonly List<RepositoryItem> _repositoryItems = new List<RepositoryItem>();
		public List<RibbonPage> Pages { get { return _pages; } }
		public List<DevExpress.XtraBars.BarItem> Items { get { return _items; } }
		public List<RepositoryItem> RepositoryItems { get { return _repositoryItems; } }
	}
}

namespace DevExpress.XtraBars.Docking
{
	public class DockPanel : Panel { }

	public class DockManager
	{
		private readonly List<DockPanel> _panels = new List<DockPanel>();
		public List<DockPanel> Panels { get { return _panels; } }
	}
}
