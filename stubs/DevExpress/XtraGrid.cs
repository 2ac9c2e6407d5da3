// Stand-in for DevExpress.XtraGrid (DevExpress WinForms suite): a grid on WinForms' DataGridView
// whose view gives rows by handle (a row's visible position), with the members Alredor.Common calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
	/// <summary>Shows the rows of its DataSource in its default GridView.</summary>
	public class GridControl : DataGridView
	{
		private readonly List<BaseView> _views = new List<BaseView>();
		private readonly GridView _defaultView;

		public GridControl()
		{
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			MultiSelect = false;
			RowHeadersVisible = false;
			_defaultView = new GridView(this);
			RegisterView(_defaultView);
		}

		public ICollection<BaseView> Views { get { return _views; } }
		public BaseView DefaultView { get { return _defaultView; } }
		/// <summary>
		/// Always the default view in this stub; in DevExpress the focused view can also be a
		/// detail view that has focus.
		/// </summary>
		public BaseView FocusedView { get { return _defaultView; } }

		protected virtual void RegisterView(BaseView view)
		{
			if (!_views.Contains(view)) _views.Add(view);
		}

		/// <summary>The keys the grid handles; true where one was handled.</summary>
		protected virtual bool ProcessGridKeys(KeyEventArgs e, bool onlyEvent)
		{
			return false;
		}

		/// <summary>A value typed into a cell lands in the bound row at once.</summary>
		protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
		{
			base.OnCellEndEdit(e);
			DataRowView row = Rows[e.RowIndex].DataBoundItem as DataRowView;
			if (row != null)
				row.EndEdit();
		}

		protected override bool ProcessDataGridViewKey(KeyEventArgs e)
		{
			if (ProcessGridKeys(e, false)) return true;
			return base.ProcessDataGridViewKey(e);
		}
	}
}

namespace DevExpress.XtraGrid.Columns
{
	public class GridColumn
	{
		private string _caption;
		internal event EventHandler CaptionChanged;
		public GridColumn(string fieldName) { FieldName = fieldName; _caption = fieldName; }
		public string FieldName { get; set; }
		public object Tag { get; set; }
		public string Caption
		{
			get { return _caption; }
			set { _caption = value; if (CaptionChanged != null) CaptionChanged(this, EventArgs.Empty); }
		}
	}

	public class GridColumnCollection : Collection<GridColumn>
	{
		public GridColumn this[string fieldName]
		{
			get
			{
				foreach (GridColumn column in this)
					if (column.FieldName == fieldName) return column;
				return null;
			}
		}
	}
}

namespace DevExpress.XtraGrid.Views.Base
{
	public class BaseView
	{
		public event EventHandler RowCountChanged;
		public object Tag { get; set; }
		public virtual int RowCount { get { return 0; } }
		protected void OnRowCountChanged() { if (RowCountChanged != null) RowCountChanged(this, EventArgs.Empty); }
	}

	public class FocusedRowChangedEventArgs : EventArgs
	{
	}

	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

	public class RowCellCustomDrawEventArgs : EventArgs
	{
		private readonly AppearanceObject _appearance = new AppearanceObject();
		public RowCellCustomDrawEventArgs(int rowHandle, GridColumn column, object cellValue, string displayText)
		{
			RowHandle = rowHandle;
			Column = column;
			CellValue = cellValue;
			DisplayText = displayText;
		}
		public int RowHandle { get; private set; }
		public GridColumn Column { get; private set; }
		public object CellValue { get; private set; }
		public string DisplayText { get; set; }
		public AppearanceObject Appearance { get { return _appearance; } }
	}

	public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

	/// <summary>A view of rows bound to a DataTable; a row handle is the row's visible position.</summary>
	public class ColumnView : BaseView
	{
		private readonly GridColumnCollection _columns = new GridColumnCollection();
		protected readonly GridControl Grid;
		private int _lastFocused = -1;

		public event FocusedRowChangedEventHandler FocusedRowChanged;

		public ColumnView(GridControl grid)
		{
			Grid = grid;
			grid.DataBindingComplete += delegate { SyncColumns(); OnRowCountChanged(); };
			grid.RowsRemoved += delegate { OnRowCountChanged(); };
			grid.CurrentCellChanged += delegate { RaiseFocusedRowChanged(); };
		}

		public GridColumnCollection Columns { get { return _columns; } }

		public override int RowCount { get { return Grid.Rows.Count; } }

		private void RaiseFocusedRowChanged()
		{
			int focused = FocusedRowHandle;
			if (focused == _lastFocused) return;
			_lastFocused = focused;
			if (FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs());
		}

		/// <summary>One column for each bound grid column; captions shown as the headers.</summary>
		private void SyncColumns()
		{
			foreach (DataGridViewColumn gridColumn in Grid.Columns)
			{
				string field = string.IsNullOrEmpty(gridColumn.DataPropertyName) ? gridColumn.Name : gridColumn.DataPropertyName;
				GridColumn column = _columns[field];
				if (column == null)
				{
					column = new GridColumn(field);
					_columns.Add(column);
				}
				gridColumn.HeaderText = column.Caption;
				DataGridViewColumn current = gridColumn;
				GridColumn currentColumn = column;
				column.CaptionChanged += delegate { current.HeaderText = currentColumn.Caption; Grid.Invalidate(); };
			}
			RaiseFocusedRowChanged();
		}

		public int FocusedRowHandle
		{
			// When no row is focused, this stub gives -1, while DevExpress reports
			// GridControl.InvalidRowHandle; a test for a handle below zero catches both.
			get { return Grid.CurrentCell == null ? -1 : Grid.CurrentCell.RowIndex; }
			set
			{
				if (value < 0 || value >= Grid.Rows.Count) return;
				DataGridViewCell cell = null;
				foreach (DataGridViewCell c in Grid.Rows[value].Cells)
					if (c.Visible) { cell = c; break; }
				if (cell != null) Grid.CurrentCell = cell;
				RaiseFocusedRowChanged();
			}
		}

		public DataRow GetDataRow(int rowHandle)
		{
			if (rowHandle < 0 || rowHandle >= Grid.Rows.Count) return null;
			DataRowView view = Grid.Rows[rowHandle].DataBoundItem as DataRowView;
			return view == null ? null : view.Row;
		}

		public DataRow GetFocusedDataRow() { return GetDataRow(FocusedRowHandle); }

		public int[] GetSelectedRows()
		{
			List<int> rows = new List<int>();
			foreach (DataGridViewRow row in Grid.Rows) if (row.Selected) rows.Add(row.Index);
			if (rows.Count == 0 && FocusedRowHandle >= 0) rows.Add(FocusedRowHandle);
			rows.Sort();
			return rows.ToArray();
		}

		public void SelectRow(int rowHandle)
		{
			if (rowHandle >= 0 && rowHandle < Grid.Rows.Count) Grid.Rows[rowHandle].Selected = true;
		}

		public void ClearSelection() { Grid.ClearSelection(); }

		public int GetPrevVisibleRow(int rowHandle) { return rowHandle - 1; }

		/// <summary>Deletes the row's record from the bound table.</summary>
		public void DeleteRow(int rowHandle)
		{
			DataRow row = GetDataRow(rowHandle);
			if (row != null) row.Delete();
		}

		public void RefreshRow(int rowHandle)
		{
			if (rowHandle >= 0 && rowHandle < Grid.Rows.Count) Grid.InvalidateRow(rowHandle);
		}

		public void RefreshData()
		{
			CurrencyManager manager = Grid.DataSource == null ? null : Grid.BindingContext[Grid.DataSource, Grid.DataMember] as CurrencyManager;
			if (manager != null) manager.Refresh();
			Grid.Invalidate();
			OnRowCountChanged();
		}
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	public class GridOptionsSelection
	{
		private readonly GridControl _grid;
		internal GridOptionsSelection(GridControl grid) { _grid = grid; }
		public bool MultiSelect
		{
			get { return _grid.MultiSelect; }
			set { _grid.MultiSelect = value; }
		}
	}

	public class RowClickEventArgs : MouseEventArgs
	{
		/// <summary>
		/// In this stub the arguments carry only the mouse data; the DevExpress arguments also give
		/// the clicked RowHandle and HitInfo.
		/// </summary>
		public RowClickEventArgs(MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { }
	}

	public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

	/// <summary>The grid's rows and columns; CustomDrawCell decides what a cell shows and in which colour.</summary>
	public class GridView : ColumnView
	{
		private readonly GridOptionsSelection _optionsSelection;

		public event RowCellCustomDrawEventHandler CustomDrawCell;
		public event RowClickEventHandler RowClick;

		public GridView(GridControl grid) : base(grid)
		{
			_optionsSelection = new GridOptionsSelection(grid);
			grid.CellFormatting += Grid_CellFormatting;
			grid.CellMouseClick += delegate(object sender, DataGridViewCellMouseEventArgs e) { OnRowClick(e, 1); };
			grid.CellMouseDoubleClick += delegate(object sender, DataGridViewCellMouseEventArgs e) { OnRowClick(e, 2); };
		}

		/// <summary>
		/// Kept but never drawn in this stub; DevExpress shows the caption in the view's caption
		/// panel when that panel is switched on.
		/// </summary>
		private string _viewCaption = string.Empty;
		public string ViewCaption { get { return _viewCaption; } set { _viewCaption = value; } }
		public GridOptionsSelection OptionsSelection { get { return _optionsSelection; } }

		private void OnRowClick(DataGridViewCellMouseEventArgs e, int clicks)
		{
			if (e.RowIndex < 0 || RowClick == null) return;
			RowClick(this, new RowClickEventArgs(new MouseEventArgs(e.Button, clicks, e.X, e.Y, e.Delta)));
		}

		private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (CustomDrawCell == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
			DataGridViewColumn gridColumn = Grid.Columns[e.ColumnIndex];
			GridColumn column = Columns[string.IsNullOrEmpty(gridColumn.DataPropertyName) ? gridColumn.Name : gridColumn.DataPropertyName];
			if (column == null) return;
			object value = Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			RowCellCustomDrawEventArgs args = new RowCellCustomDrawEventArgs(e.RowIndex, column, value, Convert.ToString(e.Value));
			CustomDrawCell(this, args);
			e.Value = args.DisplayText;
			e.FormattingApplied = true;
			// Of the appearance set in a CustomDrawCell handler, only ForeColor is applied here;
			// BackColor, Font and other settings have no effect, whereas DevExpress paints the
			// cell with the whole appearance.
			if (!args.Appearance.ForeColor.IsEmpty)
			{
				e.CellStyle.ForeColor = args.Appearance.ForeColor;
				e.CellStyle.SelectionForeColor = args.Appearance.ForeColor;
			}
		}
	}
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
	public class GridBand
	{
		private string _caption = string.Empty;
		public string Caption { get { return _caption; } set { _caption = value; } }
		public object Tag { get; set; }
	}

	public class AdvBandedGridView : GridView
	{
		/// <summary>
		/// A plain list in this stub: bands are stored, but no band headers are drawn and columns
		/// are not grouped under them, unlike the DevExpress banded view.
		/// </summary>
		private readonly List<GridBand> _bands = new List<GridBand>();
		public AdvBandedGridView(GridControl grid) : base(grid) { }
		public List<GridBand> Bands { get { return _bands; } }
	}
}
