// Stand-in for TaldaVo.Windows.Forms.Table (the maker's framework): a plain table renderer that
// paints its rows top down, each row's cells left to right in their styles.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace TaldaVo.Windows.Forms.Table
{
	/// <summary>
	/// Keeps rows of cells and a list of cell styles, and paints them. Setting Table.LayoutRect
	/// gives every row that width and calls each row's AutoLayout: cells with AutoLayout off keep
	/// their Width, and the others share the rest equally by integer division, never below 0. For
	/// example, a 400 wide row with one fixed cell of 100 and two auto cells gives each auto cell
	/// 150. OnPaint draws the rows top down from the scroll offset and each cell at its Width. A
	/// StyleIndex outside Styles gives the default font on white. Afterwards AutoScrollMinSize is
	/// set to the rows' total height.
	/// </summary>
	public enum meldavelTableBorderStyle { None, Inset, Outset }

	/// <summary>The look of a cell: font, colours, border, text margin and alignment.</summary>
	public class meldavelTableStyle
	{
		private readonly SolidBrush _backBrush = new SolidBrush(Color.White);
		private readonly SolidBrush _textBrush = new SolidBrush(Color.Black);
		private readonly Pen _borderPen = new Pen(Color.Gray);

		public meldavelTableStyle(Font font)
		{
			Font = font;
			Alignment = ContentAlignment.MiddleLeft;
			TextMargin = 2;
		}

		public Font Font { get; private set; }
		public SolidBrush BackBrush { get { return _backBrush; } }
		public SolidBrush TextBrush { get { return _textBrush; } }
		public Pen BorderPen { get { return _borderPen; } }
		public meldavelTableBorderStyle BorderStyle { get; set; }
		public int TextMargin { get; set; }
		public ContentAlignment Alignment { get; set; }
	}

	/// <summary>A cell's text in the style of StyleIndex; &lt;strong&gt;x&lt;/strong&gt; is bold and \n breaks the line.</summary>
	public class meldavelTableCell
	{
		public meldavelTableCell(string text, int styleIndex)
		{
			Text = text;
			StyleIndex = styleIndex;
			AutoLayout = true;
		}

		public string Text { get; set; }
		public int StyleIndex { get; set; }
		public bool AutoLayout { get; set; }
		public int Width { get; set; }
	}

	public class meldavelTableCells : List<meldavelTableCell>
	{
		private readonly meldavelTableRow _row;
		internal meldavelTableCells(meldavelTableRow row) { _row = row; }

		public new meldavelTableCell Add(meldavelTableCell cell)
		{
			base.Add(cell);
			return cell;
		}

		public meldavelTableCell Add(string text, int styleIndex)
		{
			return Add(new meldavelTableCell(text, styleIndex));
		}

		/// <summary>Shares the row's width, less the fixed cells, among the cells whose AutoLayout is on.</summary>
		public void AutoLayout()
		{
			int fixedWidth = 0, autoCount = 0;
			foreach (meldavelTableCell cell in this)
			{
				if (cell.AutoLayout) autoCount++;
				else fixedWidth += cell.Width;
			}
			if (autoCount == 0) return;
			int share = Math.Max(0, (_row.Width - fixedWidth) / autoCount);
			foreach (meldavelTableCell cell in this)
				if (cell.AutoLayout) cell.Width = share;
		}
	}

	public class meldavelTableRow
	{
		private readonly meldavelTableCells _cells;

		internal meldavelTableRow(int width)
		{
			_cells = new meldavelTableCells(this);
			Width = width;
			RowHeight = 22;
			AllowEdit = true;
		}

		public meldavelTableCells Cells { get { return _cells; } }
		public int Width { get; internal set; }
		public int RowHeight { get; set; }
		public bool AllowEdit { get; set; }
		public bool PrintHeader { get; set; }

		public meldavelTableCell NewCell(string text, int styleIndex)
		{
			return new meldavelTableCell(text, styleIndex);
		}
	}

	public class Table
	{
		private readonly List<meldavelTableStyle> _styles = new List<meldavelTableStyle>();
		private readonly List<meldavelTableRow> _rows = new List<meldavelTableRow>();
		private readonly Control _owner;
		private Rectangle _layoutRect;

		internal Table(Control owner)
		{
			_owner = owner;
			_layoutRect = new Rectangle(0, 0, 400, 300);
		}

		public List<meldavelTableStyle> Styles { get { return _styles; } }
		public List<meldavelTableRow> Rows { get { return _rows; } }

		/// <summary>Setting it lays the rows and their cells out to its width and redraws the table.</summary>
		public Rectangle LayoutRect
		{
			get { return _layoutRect; }
			set
			{
				_layoutRect = value;
				foreach (meldavelTableRow row in _rows)
				{
					row.Width = value.Width;
					row.Cells.AutoLayout();
				}
				_owner.Invalidate();
			}
		}

		/// <summary>A row as wide as LayoutRect, not yet in Rows.</summary>
		public meldavelTableRow NewRow()
		{
			return new meldavelTableRow(LayoutRect.Width);
		}
	}

	/// <summary>Paints its Table: rows top down, cells left to right.</summary>
	public class meldavelTableControl : UserControl
	{
		private readonly Table _table;

		public meldavelTableControl()
		{
			_table = new Table(this);
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
			BackColor = Color.White;
			AutoScroll = true;
		}

		public Table Table { get { return _table; } }
		public bool AllowEdit { get; set; }

		/// <summary>Empties the table (its styles stay).</summary>
		public void Clear()
		{
			_table.Rows.Clear();
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int y = AutoScrollPosition.Y;
			foreach (meldavelTableRow row in _table.Rows)
			{
				int x = _table.LayoutRect.X;
				foreach (meldavelTableCell cell in row.Cells)
				{
					meldavelTableStyle style = cell.StyleIndex >= 0 && cell.StyleIndex < _table.Styles.Count ? _table.Styles[cell.StyleIndex] : null;
					DrawCell(e.Graphics, cell, style, new Rectangle(x, y, cell.Width, row.RowHeight));
					x += cell.Width;
				}
				y += row.RowHeight;
			}
			AutoScrollMinSize = new Size(0, y - AutoScrollPosition.Y);
		}

		private static void DrawCell(Graphics g, meldavelTableCell cell, meldavelTableStyle style, Rectangle bounds)
		{
			Font font = style != null ? style.Font : SystemFonts.DefaultFont;
			g.FillRectangle(style != null ? style.BackBrush : Brushes.White, bounds);
			if (style != null && style.BorderStyle != meldavelTableBorderStyle.None)
			{
				ControlPaint.DrawBorder3D(g, bounds, style.BorderStyle == meldavelTableBorderStyle.Inset ? Border3DStyle.SunkenOuter : Border3DStyle.RaisedInner);
				g.DrawRectangle(style.BorderPen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
			}
			int margin = style != null ? style.TextMargin : 2;
			Brush brush = style != null ? (Brush)style.TextBrush : Brushes.Black;
			float top = bounds.Y + margin;
			foreach (string line in (cell.Text ?? string.Empty).Split('\n'))
			{
				float left = bounds.X + margin;
				float height = font.GetHeight(g);
				foreach (Match part in Regex.Matches(line, @"<strong>(.*?)</strong>|[^<]+|<"))
				{
					bool bold = part.Groups[1].Success;
					string text = bold ? part.Groups[1].Value : part.Value;
					using (Font partFont = bold ? new Font(font, FontStyle.Bold) : null)
					{
						Font used = partFont ?? font;
						SizeF size = g.MeasureString(text, used, PointF.Empty, StringFormat.GenericTypographic);
						float x = left;
						if (style != null && (style.Alignment == ContentAlignment.MiddleRight || style.Alignment == ContentAlignment.TopRight || style.Alignment == ContentAlignment.BottomRight))
							x = bounds.Right - margin - size.Width;
						g.DrawString(text, used, brush, x, top, StringFormat.GenericTypographic);
						left += size.Width;
					}
				}
				top += height;
			}
		}
	}
}
