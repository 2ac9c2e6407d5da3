// Stand-in for TaldaVo.Drawing (the maker's framework): embedded bitmaps and a plain chart control
// that draws the items it is given and shows the mouse position in axis values.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TaldaVo.Drawing
{
	public static class ResourceHelper
	{
		/// <summary>The bitmap embedded under name in type's assembly.</summary>
		public static Bitmap LoadBitamp(Type type, string name)
		{
			using (System.IO.Stream stream = type.Assembly.GetManifestResourceStream(name))
			{
				if (stream == null) throw new ArgumentException("No embedded bitmap " + name, "name");
				return new Bitmap(new Bitmap(stream));
			}
		}
	}

	/// <summary>An item of a graphic, drawn in graphic units.</summary>
	public abstract class meldavelGraphicItem
	{
		public string Name { get; set; }
		public abstract void Draw(Graphics g);
	}

	/// <summary>A text at Position, turned by Angle degrees.</summary>
	public class meldavelText : meldavelGraphicItem
	{
		private StringFormat _stringFormat = new StringFormat();
		private Brush _brush = Brushes.Black;

		public PointF Position { get; set; }
		public Brush Brush { get { return _brush; } set { _brush = value; } }
		public string Text { get; set; }
		public float Angle { get; set; }
		public StringFormat StringFormat { get { return _stringFormat; } set { _stringFormat = value; } }

		public override void Draw(Graphics g)
		{
			var state = g.Save();
			g.TranslateTransform(Position.X, Position.Y);
			g.RotateTransform(Angle);
			using (Font font = new Font("Arial", 20f, GraphicsUnit.Pixel))
				g.DrawString(Text ?? string.Empty, font, _brush, PointF.Empty, _stringFormat);
			g.Restore(state);
		}
	}

	public class meldavelGraphicItems : List<meldavelGraphicItem>
	{
		/// <summary>Removes the items of that name.</summary>
		public void Delete(string name)
		{
			RemoveAll(delegate(meldavelGraphicItem item) { return item.Name == name; });
		}
	}

	/// <summary>An axis pair: FrameRect in graphic units shows the values XMin..XMax and YMin..YMax.</summary>
	public class meldavelCoordSystem : meldavelGraphicItem
	{
		public meldavelCoordSystem()
		{
			FrameRect = new RectangleF(100, 50, 800, 800);
			XMax = 100;
			YMax = 100;
		}

		public RectangleF FrameRect { get; set; }
		public double XMin { get; set; }
		public double XMax { get; set; }
		public double YMin { get; set; }
		public double YMax { get; set; }

		/// <summary>The values at a point in graphic units.</summary>
		public PointF ValueAt(PointF point)
		{
			double x = XMin + (point.X - FrameRect.Left) / FrameRect.Width * (XMax - XMin);
			double y = YMin + (FrameRect.Bottom - point.Y) / FrameRect.Height * (YMax - YMin);
			return new PointF((float)x, (float)y);
		}

		public override void Draw(Graphics g)
		{
			g.DrawRectangle(Pens.Black, FrameRect.X, FrameRect.Y, FrameRect.Width, FrameRect.Height);
		}
	}

	/// <summary>The drawing: coordinate systems and items, 1000 x 1000 graphic units.</summary>
	public class meldavelGraphic
	{
		private readonly meldavelGraphicItems _items = new meldavelGraphicItems();

		public meldavelGraphic()
		{
			LeftCoordSystem = new meldavelCoordSystem();
			Size = new SizeF(1000, 1000);
		}

		public SizeF Size { get; set; }
		public meldavelGraphicItems Items { get { return _items; } }
		public meldavelCoordSystem LeftCoordSystem { get; set; }
		public meldavelCoordSystem RightCoordSystem { get; set; }

		public void Clear() { _items.Clear(); }

		/// <summary>Draws the graphic scaled into width x height.</summary>
		public void Draw(Graphics g, float width, float height)
		{
			var state = g.Save();
			g.ScaleTransform(width / Size.Width, height / Size.Height);
			if (LeftCoordSystem != null) LeftCoordSystem.Draw(g);
			if (RightCoordSystem != null) RightCoordSystem.Draw(g);
			foreach (meldavelGraphicItem item in _items) item.Draw(g);
			g.Restore(state);
		}

		/// <summary>A new bitmap of width x height with the graphic drawn into graphicWidth x graphicHeight.</summary>
		public Bitmap CreateBitmap(int width, int height, int graphicWidth, int graphicHeight)
		{
			Bitmap bitmap = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				Draw(g, graphicWidth, graphicHeight);
			}
			return bitmap;
		}
	}

	/// <summary>A scrolling control that paints its Graphic; with ViewCoordPos its tool tip shows the mouse position in axis values.</summary>
	public class meldavelGraphicControl : UserControl
	{
		private readonly meldavelGraphic _graphic = new meldavelGraphic();
		protected ToolTip _toolTip;

		public meldavelGraphicControl()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
			_toolTip = new ToolTip();
		}

		public meldavelGraphic Graphic { get { return _graphic; } }
		public bool ViewCoordPos { get; set; }
		public bool ViewCoordPosRightAxis { get; set; }

		private SizeF DrawSize
		{
			get { return new SizeF(Math.Max(AutoScrollMinSize.Width, ClientSize.Width), Math.Max(AutoScrollMinSize.Height, ClientSize.Height)); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
			_graphic.Draw(e.Graphics, DrawSize.Width, DrawSize.Height);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			meldavelCoordSystem system = ViewCoordPosRightAxis ? _graphic.RightCoordSystem : _graphic.LeftCoordSystem;
			if (!ViewCoordPos || system == null)
			{
				_toolTip.SetToolTip(this, null);
				return;
			}
			PointF point = new PointF((e.X - AutoScrollPosition.X) * _graphic.Size.Width / DrawSize.Width,
				(e.Y - AutoScrollPosition.Y) * _graphic.Size.Height / DrawSize.Height);
			if (!system.FrameRect.Contains(point))
			{
				_toolTip.SetToolTip(this, null);
				return;
			}
			PointF value = system.ValueAt(point);
			_toolTip.SetToolTip(this, string.Format("x: {0:0.###}  y: {1:0.###}", value.X, value.Y));
		}
	}
}
