// Stand-in for TaldaVo.Drawing.Printing (the maker's framework): a report laid out page by page on
// WinForms' printing, and a print manager whose printer is a stand-in (no printer here): it renders
// the pages into PNG files in the folder NAVIMAT_PRINT_DIR names (default: the temp folder).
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
	/// <summary>
	/// A report; positions are millimetres within the printable area PageBounds. For each page the
	/// header, the body (going on on a new page where it reaches the footer) and the footer are laid out.
	/// </summary>
	public class meldavelBaseReport
	{
		private const float LineHeight = 5f;
		private readonly List<List<Action<Graphics>>> _pages = new List<List<Action<Graphics>>>();
		private readonly Font _font = new Font("Arial", 10f);
		private readonly Font _boldFont = new Font("Arial", 10f, FontStyle.Bold);
		private readonly Graphics _measure = Graphics.FromImage(new Bitmap(1, 1));
		private List<Action<Graphics>> _page;
		private bool _inBody;
		private RectangleF _pageBounds;
		private int _printedPage;

		public meldavelBaseReport()
		{
			_measure.PageUnit = GraphicsUnit.Millimeter;
			Margins = new Margins(20, 10, 10, 10);
		}

		/// <summary>Page margins in millimetres (Left, Right, Top, Bottom).</summary>
		public Margins Margins { get; set; }
		public float Row { get; set; }
		public int PageNo { get; private set; }
		public float FooterHeight { get; set; }
		public RectangleF PageBounds { get { return _pageBounds; } }
		public int PageCount { get { return _pages.Count; } }
		internal PageSettings PageSettings { get; private set; }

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
			Font font = bold ? _boldFont : _font;
			_page.Add(delegate(Graphics g) { g.DrawString(text, font, Brushes.Black, x, y); });
		}

		/// <summary>With Far the text ends at x, with Center it is centred on x.</summary>
		public void DrawString(string text, float x, float y, StringAlignment alignment)
		{
			StringFormat format = new StringFormat();
			format.Alignment = alignment;
			_page.Add(delegate(Graphics g) { g.DrawString(text, _font, Brushes.Black, x, y, format); });
		}

		public void DrawLine(float x1, float y1, float x2, float y2)
		{
			_page.Add(delegate(Graphics g) { using (Pen pen = new Pen(Color.Black, 0.2f)) g.DrawLine(pen, x1, y1, x2, y2); });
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
			_page = new List<Action<Graphics>>();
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
			PageSettings = settings;
			OnQueryPageSettings(new QueryPageSettingsEventArgs(settings));
			SizeF page = PageSizeMm(settings);
			_pageBounds = new RectangleF(0, 0, page.Width - Margins.Left - Margins.Right, page.Height - Margins.Top - Margins.Bottom);
			_pages.Clear();
			PageNo = 0;
			_inBody = false;
			StartPage();
			_inBody = true;
			OnPrintPageBody();
			_inBody = false;
			EndPage();
		}

		private static SizeF PageSizeMm(PageSettings settings)
		{
			float width = 210f, height = 297f;
			try
			{
				width = settings.PaperSize.Width * 0.254f;
				height = settings.PaperSize.Height * 0.254f;
			}
			catch (Exception) { }
			return settings.Landscape ? new SizeF(height, width) : new SizeF(width, height);
		}

		/// <summary>Draws page index (from 0) with g in hundredths of an inch at the page's corner.</summary>
		internal void DrawPage(Graphics g, int index)
		{
			GraphicsState state = g.Save();
			g.PageUnit = GraphicsUnit.Millimeter;
			g.TranslateTransform(Margins.Left, Margins.Top);
			foreach (Action<Graphics> draw in _pages[index]) draw(g);
			g.Restore(state);
		}

		/// <summary>A print document of the laid-out pages.</summary>
		public PrintDocument CreateDocument(string documentName)
		{
			PrintDocument document = new PrintDocument();
			document.DocumentName = documentName;
			document.BeginPrint += delegate
			{
				_printedPage = 0;
				Layout(document.DefaultPageSettings);
			};
			document.QueryPageSettings += delegate(object sender, QueryPageSettingsEventArgs e) { OnQueryPageSettings(e); };
			document.PrintPage += delegate(object sender, PrintPageEventArgs e)
			{
				DrawPage(e.Graphics, _printedPage);
				_printedPage++;
				e.HasMorePages = _printedPage < _pages.Count;
			};
			return document;
		}

		internal SizeF PageSize { get { return PageSizeMm(PageSettings); } }
	}

	/// <summary>Previews and prints reports; margins come from the property manager's LeftMargin, RightMargin, TopMargin and BottomMargin.</summary>
	public class meldavelPrintManager
	{
		private readonly meldavelPropertyManager2 _propertyManager;

		public meldavelPrintManager(meldavelPropertyManager2 propertyManager)
		{
			_propertyManager = propertyManager;
		}

		private void ApplyMargins(meldavelBaseReport report)
		{
			if (_propertyManager == null) return;
			report.Margins = new Margins(_propertyManager.GetInt("LeftMargin"), _propertyManager.GetInt("RightMargin"),
				_propertyManager.GetInt("TopMargin"), _propertyManager.GetInt("BottomMargin"));
		}

		/// <summary>Shows WinForms' print preview of the report.</summary>
		public void PreviewReport(meldavelBaseReport report, string documentName)
		{
			ApplyMargins(report);
			using (PrintPreviewDialog dialog = new PrintPreviewDialog())
			{
				dialog.Document = report.CreateDocument(documentName);
				dialog.ShowDialog();
			}
		}

		/// <summary>The printer stand-in: each page becomes documentName_&lt;n&gt;.png in NAVIMAT_PRINT_DIR.</summary>
		public void PrintReport(meldavelBaseReport report, string documentName)
		{
			ApplyMargins(report);
			PageSettings settings;
			try { settings = new PageSettings(); }
			catch (Exception) { settings = null; }
			report.Layout(settings ?? new PageSettings());
			string folder = Environment.GetEnvironmentVariable("NAVIMAT_PRINT_DIR");
			if (string.IsNullOrEmpty(folder)) folder = Path.GetTempPath();
			Directory.CreateDirectory(folder);
			const float dpi = 100f;
			SizeF size = report.PageSize;
			for (int i = 0; i < report.PageCount; i++)
			{
				using (Bitmap page = new Bitmap((int)(size.Width / 25.4f * dpi), (int)(size.Height / 25.4f * dpi)))
				{
					page.SetResolution(dpi, dpi);
					using (Graphics g = Graphics.FromImage(page))
					{
						g.Clear(Color.White);
						g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
						report.DrawPage(g, i);
					}
					page.Save(Path.Combine(folder, documentName + "_" + (i + 1) + ".png"), ImageFormat.Png);
				}
			}
		}

		/// <summary>No printer to choose here: answers OK.</summary>
		public DialogResult ShowPrinterSetup()
		{
			return DialogResult.OK;
		}
	}
}
