// Stand-in for DevExpress.Utils (DevExpress WinForms suite): image collections, appearances and
// tool tips, with the members Alredor.Common calls, built on System.Drawing and WinForms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	public enum DefaultBoolean { True, False, Default }

	public enum ToolTipType { Standard, SuperTip }

	public class AppearanceOptions
	{
		public bool UseFont { get; set; }
		public bool UseImage { get; set; }
		public bool UseBackColor { get; set; }
		public bool UseBorderColor { get; set; }
	}

	/// <summary>Look of a part: what the designer sets is kept and read by the control that paints it.</summary>
	public class AppearanceObject
	{
		private readonly AppearanceOptions _options = new AppearanceOptions();
		public event EventHandler Changed;
		private Image _image;
		private Color _foreColor;
		public Font Font { get; set; }
		public Color BackColor { get; set; }
		public Color BackColor2 { get; set; }
		public Color BorderColor { get; set; }
		public Color ForeColor { get { return _foreColor; } set { _foreColor = value; OnChanged(); } }
		public Image Image { get { return _image; } set { _image = value; OnChanged(); } }
		public AppearanceOptions Options { get { return _options; } }
		private void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
	}

	public class SerializableAppearanceObject : AppearanceObject { }

	public class KeyShortcut
	{
		public KeyShortcut(Keys key) { Key = key; }
		public Keys Key { get; private set; }
	}

	/// <summary>The pictures of an ImageStream, read from a bitmap strip.</summary>
	public class ImageCollectionStreamer
	{
		public ImageCollectionStreamer(Stream stream) { Strip = new Bitmap(stream); }
		public Bitmap Strip { get; private set; }
	}

	/// <summary>A list of equally sized pictures.</summary>
	public class ImageCollection : Component, ISupportInitialize
	{
		private readonly List<Image> _images = new List<Image>();
		private Size _imageSize = new Size(16, 16);

		public ImageCollection() { }
		public ImageCollection(IContainer container) { if (container != null) container.Add(this); }

		public Size ImageSize { get { return _imageSize; } set { _imageSize = value; } }
		public Color TransparentColor { get; set; }
		public IList<Image> Images { get { return _images; } }

		public ImageCollectionStreamer ImageStream
		{
			set { _images.Clear(); if (value != null) AddImageStrip(value.Strip); }
		}

		public void AddImage(Image image) { _images.Add(image); }

		/// <summary>Cuts the strip from left to right into pictures of ImageSize.</summary>
		public void AddImageStrip(Image strip)
		{
			if (strip == null) return;
			for (int x = 0; x + _imageSize.Width <= strip.Width; x += _imageSize.Width)
			{
				Bitmap part = new Bitmap(_imageSize.Width, _imageSize.Height);
				using (Graphics g = Graphics.FromImage(part))
					g.DrawImage(strip, new Rectangle(Point.Empty, _imageSize), new Rectangle(x, 0, _imageSize.Width, _imageSize.Height), GraphicsUnit.Pixel);
				if (!TransparentColor.IsEmpty)
					part.MakeTransparent(TransparentColor);
				_images.Add(part);
			}
		}

		/// <summary>A WinForms image list with the same pictures, for controls that show them.</summary>
		public ImageList ToImageList()
		{
			ImageList list = new ImageList();
			list.ImageSize = _imageSize;
			list.ColorDepth = ColorDepth.Depth32Bit;
			foreach (Image image in _images)
				list.Images.Add(image);
			return list;
		}

		public void BeginInit() { }
		public void EndInit() { }
	}

	public class ToolTipControlInfo
	{
		public ToolTipControlInfo(object obj, string text, string title) { Object = obj; Text = text; Title = title; }
		public object Object { get; private set; }
		public string Text { get; private set; }
		public string Title { get; private set; }
	}

	public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
	{
		public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point position)
		{
			SelectedControl = control;
			ControlMousePosition = position;
		}
		public Control SelectedControl { get; private set; }
		public Point ControlMousePosition { get; private set; }
		public ToolTipControlInfo Info { get; set; }
	}

	public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

	/// <summary>Asks its handlers what to show under the mouse of a control and shows it in a WinForms tool tip.</summary>
	public class ToolTipController : Component
	{
		private readonly ToolTip _toolTip = new ToolTip();
		private object _shownObject;

		public ToolTipController(IContainer container) { if (container != null) container.Add(this); }

		public bool Rounded { get; set; }
		public bool ShowBeak { get; set; }
		public ToolTipType ToolTipType { get; set; }
		public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

		/// <summary>Called by a control on a mouse move; gives the info its handlers set, if any.</summary>
		public ToolTipControlInfo ShowFor(Control control, Point position)
		{
			ToolTipControllerGetActiveObjectInfoEventArgs e = new ToolTipControllerGetActiveObjectInfoEventArgs(control, position);
			if (GetActiveObjectInfo != null)
				GetActiveObjectInfo(this, e);
			if (e.Info == null)
			{
				_shownObject = null;
				_toolTip.Hide(control);
			}
			else if (!object.Equals(e.Info.Object, _shownObject))
			{
				_shownObject = e.Info.Object;
				_toolTip.ToolTipTitle = e.Info.Title;
				_toolTip.Show(e.Info.Text, control, position.X + 16, position.Y + 16);
			}
			return e.Info;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) _toolTip.Dispose();
			base.Dispose(disposing);
		}
	}
}

namespace DevExpress.Utils.Frames
{
	/// <summary>A panel that shows its Text.</summary>
	public class NotePanel8_1 : Panel
	{
		public NotePanel8_1()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.WordBreak);
		}
	}
}
