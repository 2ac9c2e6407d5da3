// Stand-in for TaldaVo.Drawing.Printing (the maker's framework): a report laid out page by page with
// WinForms' page settings, and a print manager whose printer is a stand-in (no printer here): it
// renders the pages into PNG files in the folder NAVIMAT_PRINT_DIR names (default: the temp folder),
// its preview shows the same pages in a window, and its printer set-up is a dialog naming that folder.
// A report's Pages are the printed record: what each page holds, as the printer stand-in renders it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace TaldaVo.Drawing.Printing
{
	/// <summary>A text or (without text) a line of a laid-out page, in millimetres.</summary>
	public class PrintItem
	{
		internal Font Font;
		public string Text { get; internal set; }
		public float X { get; internal set; }
		public float Y { get; internal set; }
		public float X2 { get; internal set; }
		public float Y2 { get; internal set; }
		public StringAlignment Alignment { get; internal set; }

		internal void Draw(Graphics g)
		{
			if (Text == null)
			{
				using (Pen pen = new Pen(Color.Black, 0.2f)) g.DrawLine(pen, X, Y, X2, Y2);
				return;
			}
			using (StringFormat format = new StringFormat())
			{
				format.Alignment = Alignment;
				g.DrawString(Text, Font, Brushes.Black, X, Y, format);
			}
		}
	}

	/// <summary>
	/// A report; positions are millimetres within the printable area PageBounds. For each page the
	/// header, the body (going on on a new page where it reaches the footer) and the footer are laid out.
	/// </summary>
	public class meldavelBaseReport
	{
		private const float LineHeight = 5f;
		private readonly List<List<PrintItem>> _pages = new List<List<PrintItem>>();
		private readonly Font _font = new Font("Arial", 3.5f, GraphicsUnit.World);
		private readonly Font _boldFont = new Font("Arial", 3.5f, FontStyle.Bold, GraphicsUnit.World);
		private readonly Graphics _measure = Graphics.FromImage(new Bitmap(1, 1));
		private List<PrintItem> _page;
		private bool _inBody;
		private RectangleF _pageBounds;

		public meldavelBaseReport()
		{
			Margins = new Margins(20, 10, 10, 10);
		}

		/// <summary>Page margins in millimetres (Left, Right, Top, Bottom).</summary>
		public Margins Margins { get; set; }
		public float Row { get; set; }
		public int PageNo { get; private set; }
		public float FooterHeight { get; set; }
		public RectangleF PageBounds { get { return _pageBounds; } }
		public int PageCount { get { return _pages.Count; } }

		/// <summary>The laid-out pages, each its texts and lines.</summary>
		public IList<List<PrintItem>> Pages { get { return _pages; } }

		/// <summary>The laid-out page in millimetres.</summary>
		internal SizeF PageSize { get; private set; }

		public virtual void OnPrintPageHeader() { }
		public virtual void OnPrintPageBody() { }
		public virtual void OnPrintPageFooter() { }
		public virtual void OnQueryPageSettings(QueryPageSettingsEventArgs e) { }

		public void NextRow() { NextRow(1); }

		/// <summary>n lines down; in the body, a line that would reach the footer starts a new page.</summary>
		public void NextRow(int n)
		{
			for (int i = 0; i < n; i++)
			{
				Row += LineHeight;
				if (_inBody && Row + LineHeight > _pageBounds.Height - FooterHeight)
				{
					EndPage();
					StartPage();
				}
			}
		}

		public void DrawString(string text, float x)
		{
			DrawString(text, x, Row, false);
		}

		public void DrawString(string text, float x, float y, bool bold)
		{
			_page.Add(new PrintItem { Text = text ?? string.Empty, X = x, Y = y, Font = bold ? _boldFont : _font });
		}

		/// <summary>With Far the text ends at x, with Center it is centred on x.</summary>
		public void DrawString(string text, float x, float y, StringAlignment alignment)
		{
			_page.Add(new PrintItem { Text = text ?? string.Empty, X = x, Y = y, Alignment = alignment, Font = _font });
		}

		public void DrawLine(float x1, float y1, float x2, float y2)
		{
			_page.Add(new PrintItem { X = x1, Y = y1, X2 = x2, Y2 = y2 });
		}

		public void DrawMultiLine(string text, float x, StringAlignment alignment)
		{
			DrawMultiLine(text, x, alignment, _pageBounds.Width - x);
		}

		/// <summary>Wraps the text within width; Row ends on its last line.</summary>
		public void DrawMultiLine(string text, float x, StringAlignment alignment, float width)
		{
			List<string> lines = Wrap(text ?? string.Empty, width);
			for (int i = 0; i < lines.Count; i++)
			{
				if (i > 0) NextRow();
				float left = alignment == StringAlignment.Far ? x + width : alignment == StringAlignment.Center ? x + width / 2 : x;
				DrawString(lines[i], left, Row, alignment);
			}
		}

		private List<string> Wrap(string text, float width)
		{
			List<string> lines = new List<string>();
			foreach (string paragraph in text.Replace("\r", "").Split('\n'))
			{
				string line = string.Empty;
				foreach (string word in paragraph.Split(' '))
				{
					string candidate = line.Length == 0 ? word : line + " " + word;
					if (line.Length > 0 && _measure.MeasureString(candidate, _font).Width > width)
					{
						lines.Add(line);
						line = word;
					}
					else line = candidate;
				}
				lines.Add(line);
			}
			return lines;
		}

		private void StartPage()
		{
			PageNo++;
			_page = new List<PrintItem>();
			_pages.Add(_page);
			bool inBody = _inBody;
			_inBody = false;
			Row = 0;
			OnPrintPageHeader();
			_inBody = inBody;
		}

		private void EndPage()
		{
			bool inBody = _inBody;
			_inBody = false;
			Row = _pageBounds.Height - FooterHeight;
			OnPrintPageFooter();
			_inBody = inBody;
		}

		/// <summary>Lays the pages out for the page settings.</summary>
		internal void Layout(PageSettings settings)
		{
			OnQueryPageSettings(new QueryPageSettingsEventArgs(settings));
			PageSize = PageSizeMm(settings);
			_pageBounds = new RectangleF(0, 0, PageSize.Width - Margins.Left - Margins.Right, PageSize.Height - Margins.Top - Margins.Bottom);
			_pages.Clear();
			PageNo = 0;
			_inBody = false;
			StartPage();
			_inBody = true;
			OnPrintPageBody();
			_inBody = false;
			EndPage();
		}

		/// <summary>
		/// The page in millimetres: the paper's size, A4 where no printer tells it. Without an
		/// installed printer Mono's PageSettings refuses to give its values, so the orientation that
		/// OnQueryPageSettings set is read from the field that holds it.
		/// </summary>
		private static SizeF PageSizeMm(PageSettings settings)
		{
			float width = 210f, height = 297f;
			bool landscape;
			try
			{
				landscape = settings.Landscape;
				width = settings.PaperSize.Width * 0.254f;
				height = settings.PaperSize.Height * 0.254f;
			}
			catch (InvalidPrinterException)
			{
				System.Reflection.FieldInfo field = typeof(PageSettings).GetField("landscape", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
				landscape = field != null && (bool)field.GetValue(settings);
			}
			return landscape ? new SizeF(height, width) : new SizeF(width, height);
		}

		/// <summary>Draws page index (from 0) with g, millimetres from the page's corner.</summary>
		internal void DrawPage(Graphics g, int index)
		{
			GraphicsState state = g.Save();
			g.PageUnit = GraphicsUnit.Pixel;
			g.ScaleTransform(g.DpiX / 25.4f, g.DpiY / 25.4f);
			g.TranslateTransform(Margins.Left, Margins.Top);
			foreach (PrintItem item in _pages[index]) item.Draw(g);
			g.Restore(state);
		}
	}

	/// <summary>Previews and prints reports; margins come from the property manager's LeftMargin, RightMargin, TopMargin and BottomMargin.</summary>
	public class meldavelPrintManager
	{
		private readonly meldavelPropertyManager2 _propertyManager;

		public meldavelPrintManager(meldavelPropertyManager2 propertyManager)
		{
			_propertyManager = propertyManager;
		}

		/// <summary>Lays the report out with the property manager's margins.</summary>
		private void LayOut(meldavelBaseReport report)
		{
			if (_propertyManager != null)
				report.Margins = new Margins(_propertyManager.GetInt("LeftMargin"), _propertyManager.GetInt("RightMargin"),
					_propertyManager.GetInt("TopMargin"), _propertyManager.GetInt("BottomMargin"));
			report.Layout(new PageSettings());
		}

		/// <summary>
		/// Shows the report's pages in a preview window. WinForms' PrintPreviewDialog needs an
		/// installed printer under Mono, and there is none here, so the window shows the pages as the
		/// printer stand-in renders them.
		/// </summary>
		public void PreviewReport(meldavelBaseReport report, string documentName)
		{
			LayOut(report);
			using (Form preview = new Form())
			{
				preview.Text = documentName;
				preview.Size = new Size(700, 800);
				preview.StartPosition = FormStartPosition.CenterScreen;
				FlowLayoutPanel pages = new FlowLayoutPanel();
				pages.Dock = DockStyle.Fill;
				pages.AutoScroll = true;
				pages.FlowDirection = FlowDirection.TopDown;
				pages.WrapContents = false;
				pages.BackColor = SystemColors.AppWorkspace;
				for (int i = 0; i < report.PageCount; i++)
				{
					PictureBox page = new PictureBox();
					page.Image = Render(report, i, 75f);
					page.Size = page.Image.Size;
					page.Margin = new Padding(10);
					pages.Controls.Add(page);
				}
				preview.Controls.Add(pages);
				preview.ShowDialog();
				foreach (Control page in pages.Controls) ((PictureBox)page).Image.Dispose();
			}
		}

		private static Bitmap Render(meldavelBaseReport report, int index, float dpi)
		{
			SizeF size = report.PageSize;
			Bitmap page = new Bitmap((int)(size.Width / 25.4f * dpi), (int)(size.Height / 25.4f * dpi));
			page.SetResolution(dpi, dpi);
			using (Graphics g = Graphics.FromImage(page))
			{
				g.Clear(Color.White);
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
				report.DrawPage(g, index);
			}
			return page;
		}

		/// <summary>The printer stand-in: each page becomes documentName_&lt;n&gt;.png in NAVIMAT_PRINT_DIR.</summary>
		public void PrintReport(meldavelBaseReport report, string documentName)
		{
			LayOut(report);
			string folder = PrintFolder();
			Directory.CreateDirectory(folder);
			for (int i = 0; i < report.PageCount; i++)
				using (Bitmap page = Render(report, i, 100f))
					page.Save(Path.Combine(folder, documentName + "_" + (i + 1) + ".png"), ImageFormat.Png);
		}

		/// <summary>The folder the printer stand-in writes its pages to.</summary>
		private static string PrintFolder()
		{
			string folder = Environment.GetEnvironmentVariable("NAVIMAT_PRINT_DIR");
			if (string.IsNullOrEmpty(folder))
				folder = Path.GetTempPath();
			return folder;
		}

		/// <summary>The set-up of the one stand-in printer: it names the folder, the user answers OK or Cancel.</summary>
		public DialogResult ShowPrinterSetup()
		{
			using (Form setup = new Form())
			{
				setup.Text = "Drucker";
				setup.FormBorderStyle = FormBorderStyle.FixedDialog;
				setup.StartPosition = FormStartPosition.CenterScreen;
				setup.ClientSize = new Size(360, 90);
				Label printer = new Label();
				printer.Text = "PNG -> " + PrintFolder();
				printer.SetBounds(10, 10, 340, 40);
				Button ok = new Button();
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds(190, 55, 75, 25);
				Button cancel = new Button();
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.SetBounds(275, 55, 75, 25);
				setup.Controls.AddRange(new Control[] { printer, ok, cancel });
				setup.AcceptButton = ok;
				setup.CancelButton = cancel;
				return setup.ShowDialog();
			}
		}
	}
}
