// Stand-in for DevExpress.XtraTreeList (DevExpress WinForms suite): a tree list on WinForms'
// TreeView that shows the records of an IList bound by KeyFieldName and ParentFieldName.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
	public enum HitInfoType { None, Cell, Empty }

	public class TreeListHitInfo
	{
		public HitInfoType HitInfoType { get; internal set; }
		public TreeListNode Node { get; internal set; }
		public TreeListColumn Column { get; internal set; }
	}

	public class NodeEventArgs : EventArgs
	{
		public NodeEventArgs(TreeListNode node) { Node = node; }
		public TreeListNode Node { get; private set; }
	}

	public delegate void NodeEventHandler(object sender, NodeEventArgs e);

	public class BeforeFocusNodeEventArgs : EventArgs
	{
		public BeforeFocusNodeEventArgs(TreeListNode node) { Node = node; CanFocus = true; }
		public TreeListNode Node { get; private set; }
		public bool CanFocus { get; set; }
	}

	public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);

	public class TreeListOptionsBehavior
	{
		public bool Editable { get; set; }
		public bool ResizeNodes { get; set; }
	}

	public class TreeListOptionsSelection
	{
		public bool EnableAppearanceFocusedCell { get; set; }
	}

	public class TreeListOptionsView
	{
		public bool ShowHorzLines { get; set; }
		public bool ShowIndicator { get; set; }
		public bool ShowVertLines { get; set; }
		public bool ShowColumns { get; set; }
	}

	/// <summary>
	/// Shows its DataSource's records as nodes: a record whose ParentFieldName value is no record's
	/// KeyFieldName value is a root. Siblings are ordered by the columns' SortIndex and SortOrder;
	/// a node shows the visible column's value and the record's ImageIndex from SelectImageList.
	/// </summary>
	public class TreeList : TreeView, ISupportInitialize
	{
		private readonly TreeListColumnCollection _columns = new TreeListColumnCollection();
		private readonly TreeListNodes _nodes = new TreeListNodes();
		/// <summary>
		/// In this stub the behaviour, selection and view options are only stored: nodes are never
		/// edited, and grid lines, the indicator and column headers are never drawn, whereas
		/// DevExpress applies these settings.
		/// </summary>
		private readonly TreeListOptionsBehavior _optionsBehavior = new TreeListOptionsBehavior();
		private readonly TreeListOptionsSelection _optionsSelection = new TreeListOptionsSelection();
		private readonly TreeListOptionsView _optionsView = new TreeListOptionsView();
		private object _dataSource;
		private object _selectImageList;
		private BorderStyles _borderStyle;
		private TreeListNode _focused;
		private bool _selecting;

		public event BeforeFocusNodeEventHandler BeforeFocusNode;
		public event NodeEventHandler AfterFocusNode;

		public TreeList()
		{
			HideSelection = false;
			FullRowSelect = true;
			ShowLines = true;
		}

		public TreeListColumnCollection Columns { get { return _columns; } }
		public new TreeListNodes Nodes { get { return _nodes; } }
		public TreeListOptionsBehavior OptionsBehavior { get { return _optionsBehavior; } }
		public TreeListOptionsSelection OptionsSelection { get { return _optionsSelection; } }
		public TreeListOptionsView OptionsView { get { return _optionsView; } }
		public string KeyFieldName { get; set; }
		public string ParentFieldName { get; set; }
		public object ColumnsImageList { get; set; }
		public ToolTipController ToolTipController { get; set; }

		public new BorderStyles BorderStyle
		{
			get { return _borderStyle; }
			// Only NoBorder differs in this stub; every other BorderStyles value gives a
			// single-line border, whereas DevExpress draws each style in its own way.
			set { _borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
		}

		public object SelectImageList
		{
			get { return _selectImageList; }
			set
			{
				_selectImageList = value;
				ImageCollection images = value as ImageCollection;
				ImageList = images == null ? null : images.ToImageList();
				RefreshTexts(_nodes);
			}
		}

		public object DataSource
		{
			get { return _dataSource; }
			set { _dataSource = value; RefreshDataSource(); }
		}

		/// <summary>Focusing a node asks BeforeFocusNode (CanFocus false refuses it), then tells AfterFocusNode.</summary>
		public TreeListNode FocusedNode
		{
			get { return _focused; }
			set
			{
				if (value == _focused) return;
				if (value != null && !AllowsFocus(value)) return;
				SelectSilently(value);
				if (value != null && AfterFocusNode != null) AfterFocusNode(this, new NodeEventArgs(value));
			}
		}

		private bool AllowsFocus(TreeListNode node)
		{
			if (BeforeFocusNode == null) return true;
			BeforeFocusNodeEventArgs args = new BeforeFocusNodeEventArgs(node);
			BeforeFocusNode(this, args);
			return args.CanFocus;
		}

		private void SelectSilently(TreeListNode node)
		{
			_focused = node;
			_selecting = true;
			SelectedNode = node == null ? null : node.TreeNode;
			_selecting = false;
		}

		public void BeginInit() { }
		public void EndInit() { }

		public object GetDataRecordByNode(TreeListNode node)
		{
			return node == null ? null : node.Record;
		}

		private static object GetValue(object record, string field)
		{
			if (record == null || string.IsNullOrEmpty(field)) return null;
			PropertyDescriptor property = TypeDescriptor.GetProperties(record)[field];
			return property == null ? null : property.GetValue(record);
		}

		private TreeListColumn VisibleColumn
		{
			get
			{
				TreeListColumn result = null;
				foreach (TreeListColumn column in _columns)
					if (column.Visible && (result == null || column.VisibleIndex < result.VisibleIndex))
						result = column;
				return result;
			}
		}

		private int Compare(object a, object b)
		{
			List<TreeListColumn> sorted = new List<TreeListColumn>();
			foreach (TreeListColumn column in _columns)
				if (column.SortIndex >= 0 && column.SortOrder != SortOrder.None) sorted.Add(column);
			sorted.Sort(delegate(TreeListColumn x, TreeListColumn y) { return x.SortIndex.CompareTo(y.SortIndex); });
			foreach (TreeListColumn column in sorted)
			{
				int result = Comparer.Default.Compare(GetValue(a, column.FieldName), GetValue(b, column.FieldName));
				if (column.SortOrder == SortOrder.Descending) result = -result;
				if (result != 0) return result;
			}
			return 0;
		}

		/// <summary>Builds the nodes anew from the DataSource's records.</summary>
		public void RefreshDataSource()
		{
			object focusedRecord = _focused == null ? null : _focused.Record;
			ClearNodes();
			IList records = _dataSource as IList;
			if (records == null) return;
			List<object> list = new List<object>();
			Dictionary<object, object> keys = new Dictionary<object, object>();
			foreach (object record in records)
			{
				list.Add(record);
				object key = GetValue(record, KeyFieldName);
				if (key != null) keys[key] = record;
			}
			List<object> roots = new List<object>();
			foreach (object record in list)
			{
				object parent = GetValue(record, ParentFieldName);
				if (parent == null || !keys.ContainsKey(parent) || object.Equals(parent, GetValue(record, KeyFieldName)))
					roots.Add(record);
			}
			BeginUpdate();
			AddNodes(roots, list, _nodes, base.Nodes);
			EndUpdate();
			if (focusedRecord != null)
				SelectSilently(Find(_nodes, delegate(TreeListNode node) { return node.Record == focusedRecord; }));
		}

		private void AddNodes(List<object> records, List<object> all, TreeListNodes nodes, TreeNodeCollection treeNodes)
		{
			records.Sort(Compare);
			foreach (object record in records)
			{
				TreeListNode node = new TreeListNode(this, record, GetValue(record, KeyFieldName));
				nodes.Add(node);
				treeNodes.Add(node.TreeNode);
				List<object> children = new List<object>();
				object key = GetValue(record, KeyFieldName);
				foreach (object child in all)
					if (child != record && key != null && object.Equals(GetValue(child, ParentFieldName), key))
						children.Add(child);
				AddNodes(children, all, node.Nodes, node.TreeNode.Nodes);
			}
		}

		internal void UpdateNode(TreeListNode node)
		{
			// Here a node shows just one value, taken from the visible column with the lowest
			// VisibleIndex; DevExpress shows a cell for each visible column.
			TreeListColumn column = VisibleColumn;
			object text = column == null ? null : GetValue(node.Record, column.FieldName);
			node.TreeNode.Text = text == null ? string.Empty : text.ToString();
			object imageIndex = GetValue(node.Record, "ImageIndex");
			if (imageIndex is int)
			{
				node.TreeNode.ImageIndex = (int)imageIndex;
				node.TreeNode.SelectedImageIndex = (int)imageIndex;
			}
		}

		private void RefreshTexts(TreeListNodes nodes)
		{
			foreach (TreeListNode node in nodes)
			{
				UpdateNode(node);
				RefreshTexts(node.Nodes);
			}
		}

		/// <summary>Shows the records' current texts and images again.</summary>
		public override void Refresh()
		{
			RefreshTexts(_nodes);
			base.Refresh();
		}

		public void ClearNodes()
		{
			SelectSilently(null);
			_nodes.Clear();
			_selecting = true;
			base.Nodes.Clear();
			_selecting = false;
		}

		private TreeListNode Find(TreeListNodes nodes, Predicate<TreeListNode> match)
		{
			foreach (TreeListNode node in nodes)
			{
				if (match(node)) return node;
				TreeListNode found = Find(node.Nodes, match);
				if (found != null) return found;
			}
			return null;
		}

		public TreeListNode FindNodeByFieldValue(string fieldName, object value)
		{
			return Find(_nodes, delegate(TreeListNode node) { return object.Equals(GetValue(node.Record, fieldName), value); });
		}

		/// <summary>The node whose Id (its key) is id.</summary>
		public TreeListNode FindNodeByID(int id)
		{
			// Compares against this stub's key-based Id, so id is a KeyFieldName value here rather
			// than a record index as in DevExpress.
			return Find(_nodes, delegate(TreeListNode node) { return node.Id == id; });
		}

		private void RemoveRecords(TreeListNode node, IList records)
		{
			foreach (TreeListNode child in node.Nodes) RemoveRecords(child, records);
			records.Remove(node.Record);
		}

		/// <summary>Deletes the node, its children and their records.</summary>
		public void DeleteNode(TreeListNode node)
		{
			if (node == null) return;
			IList records = _dataSource as IList;
			if (records != null) RemoveRecords(node, records);
			if (_focused == node) SelectSilently(null);
			_selecting = true;
			node.TreeNode.Remove();
			_selecting = false;
			TreeListNodes owner = node.ParentNode == null ? _nodes : node.ParentNode.Nodes;
			owner.Remove(node);
		}

		/// <summary>Deletes the selected (focused) node with its records.</summary>
		public void DeleteSelectedNodes()
		{
			// In this stub only the focused node is deleted; when several nodes are selected,
			// DevExpress deletes every selected one.
			DeleteNode(FocusedNode);
		}

		public TreeListHitInfo CalcHitInfo(Point point)
		{
			TreeListHitInfo info = new TreeListHitInfo();
			TreeViewHitTestInfo hit = HitTest(point);
			// In this stub any point on a node counts as a Cell of the visible column, and a miss
			// leaves HitInfoType at None; DevExpress tells apart areas such as the expand button,
			// the node image and empty space.
			if (hit.Node != null)
			{
				info.Node = (TreeListNode)hit.Node.Tag;
				info.Column = VisibleColumn;
				info.HitInfoType = HitInfoType.Cell;
			}
			return info;
		}

		/// <summary>A node the user selects is focused the same way.</summary>
		protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
		{
			base.OnBeforeSelect(e);
			if (_selecting || e.Node == null) return;
			e.Cancel = !AllowsFocus((TreeListNode)e.Node.Tag);
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			if (_selecting || e.Node == null) return;
			_focused = (TreeListNode)e.Node.Tag;
			if (AfterFocusNode != null) AfterFocusNode(this, new NodeEventArgs(_focused));
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (ToolTipController != null) ToolTipController.ShowFor(this, e.Location);
		}
	}
}

namespace DevExpress.XtraTreeList.Nodes
{
	/// <summary>A node of a tree list: its record and its child nodes.</summary>
	public class TreeListNode
	{
		private readonly TreeListNodes _nodes;

		internal TreeListNode(TreeList treeList, object record, object key)
		{
			Record = record;
			// In this stub Id is the record's key when that key is an int, and -1 otherwise; in
			// DevExpress a bound node's Id is the index of its record in the data source, and keys
			// are looked up with FindNodeByKeyID.
			Id = key is int ? (int)key : -1;
			TreeNode = new TreeNode();
			TreeNode.Tag = this;
			_nodes = new TreeListNodes(this);
			treeList.UpdateNode(this);
		}

		public TreeListNodes Nodes { get { return _nodes; } }
		public int Id { get; private set; }
		public TreeListNode ParentNode { get; internal set; }
		internal object Record { get; private set; }
		internal TreeNode TreeNode { get; private set; }
	}

	public class TreeListNodes : Collection<TreeListNode>
	{
		private readonly TreeListNode _owner;
		public TreeListNodes() { }
		internal TreeListNodes(TreeListNode owner) { _owner = owner; }
		protected override void InsertItem(int index, TreeListNode item)
		{
			item.ParentNode = _owner;
			base.InsertItem(index, item);
		}
	}
}

namespace DevExpress.XtraTreeList.Columns
{
	public class TreeListOptionsColumn
	{
		public bool AllowEdit { get; set; }
		public bool AllowMove { get; set; }
		public bool AllowMoveToCustomizationForm { get; set; }
		public bool AllowSize { get; set; }
		public bool AllowSort { get; set; }
	}

	/// <summary>
	/// In this stub the caption, header appearance and column options are stored but no headers are
	/// drawn; only FieldName, Visible, VisibleIndex, SortIndex and SortOrder affect the nodes.
	/// </summary>
	public class TreeListColumn : Component
	{
		private readonly AppearanceObject _appearanceHeader = new AppearanceObject();
		private readonly TreeListOptionsColumn _optionsColumn = new TreeListOptionsColumn();

		public TreeListColumn() { SortIndex = -1; VisibleIndex = -1; }

		public AppearanceObject AppearanceHeader { get { return _appearanceHeader; } }
		public TreeListOptionsColumn OptionsColumn { get { return _optionsColumn; } }
		public string Caption { get; set; }
		public string FieldName { get; set; }
		public string Name { get; set; }
		public bool Visible { get; set; }
		public int VisibleIndex { get; set; }
		public int ImageIndex { get; set; }
		public SortOrder SortOrder { get; set; }
		public int SortIndex { get; set; }
	}

	public class TreeListColumnCollection : Collection<TreeListColumn>
	{
		public void AddRange(TreeListColumn[] columns) { foreach (TreeListColumn column in columns) Add(column); }
	}
}

namespace DevExpress.XtraTreeList.ViewInfo
{
	/// <summary>The cell a tool tip is shown for; equal for the same node and column.</summary>
	public class TreeListCellToolTipInfo
	{
		public TreeListCellToolTipInfo(TreeListNode node, TreeListColumn column, object obj) { Node = node; Column = column; }
		public TreeListNode Node { get; private set; }
		public TreeListColumn Column { get; private set; }
		public override bool Equals(object obj)
		{
			TreeListCellToolTipInfo other = obj as TreeListCellToolTipInfo;
			return other != null && other.Node == Node && other.Column == Column;
		}
		public override int GetHashCode() { return Node == null ? 0 : Node.GetHashCode(); }
	}
}
