/*
 * Prints reports through the application's print manager, with NAVIMAT_PRINT_DIR pointing at a
 * fresh temporary folder. Each printed page appears there as a file named after the job plus a
 * page suffix, such as datenblatt_1.png. With LangManager set to null, the expected texts are the
 * raw text keys. Tests read the laid-out pages, which are PrintItem lists with text, position and
 * alignment, and also cover direct print, printer selection and preview through TestView.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Alredor.Common.ClientControl;
using Alredor.Common.Print;
using TaldaVo.Drawing.Printing;
using Xunit;

namespace Alredor.Common.Tests
{
	public class PrintTests : IDisposable
	{
		/// <summary>
		/// A new Guid per instance keeps the folders apart, since xUnit builds a fresh instance for
		/// each test.
		/// </summary>
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "navimat-print-" + Guid.NewGuid().ToString("N"));

		public PrintTests()
		{
			Db.Reset();
			AlredorApp.LangManager = null;
			AlredorApp.PropManager = new AlredorPropertyManager(typeof(PrintTests));
			AlredorApp.PrintManager = new meldavelPrintManager(AlredorApp.PropManager);
			Environment.SetEnvironmentVariable("NAVIMAT_PRINT_DIR", _folder);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("NAVIMAT_PRINT_DIR", null);
			if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
		}

		private static List<string> Texts(List<PrintItem> page)
		{
			return page.Where(item => item.Text != null).Select(item => item.Text).ToList();
		}

		private static PrintItem Item(List<PrintItem> page, string text)
		{
			// First throws when no item has the text, so a missing text fails the test right at
			// the lookup.
			return page.First(item => item.Text == text);
		}

		private AlredorWerkstoffReport Print(Guid wksId)
		{
			AlredorWerkstoffReport report = null;
			Db.InCulture("de-DE", () =>
			{
				report = new AlredorWerkstoffReport(wksId);
				report.PrintAnalyse = true;
				report.PrintPageNo = true;
				AlredorApp.PrintManager.PrintReport(report, "datenblatt");
			});
			return report;
		}

		[Fact]
		public void DataSheetOfAStandardsMaterial()
		{
			AlredorWerkstoffReport report = Print(Db.WksNorm);
			Assert.Equal(1, report.PageCount);
			Assert.True(File.Exists(Path.Combine(_folder, "datenblatt_1.png")));
			List<PrintItem> page = report.Pages[0];
			// The heading starts at X 0. The date is right-aligned (Far) with its X at the full
			// page width, which puts its right edge there.
			Assert.Equal(0, Item(page, "stahlwissen_navimat").X);
			PrintItem date = Item(page, DateTime.Now.ToShortDateString());
			Assert.Equal(StringAlignment.Far, date.Alignment);
			Assert.Equal(report.PageBounds.Width, date.X);
			// Values print with three decimals. The boron limit uses four because 0.0008 with
			// three decimals would show as 0.001.
			string f3(decimal d) => d.ToString("f3");
			// The expected order is heading and date, the label/value pairs, then the analysis
			// heading. Each element follows with "≤" for a maximum only or "min - max" for a
			// range. After that come the base, the carbon equivalent, the footer and the page
			// number, which sits 10 above the bottom.
			Assert.Equal(new[] {
				"stahlwissen_navimat", DateTime.Now.ToShortDateString(),
				"werkstoff_nr:", "1.4301", "werkstoff:", "X5CrNi18-10", "land:", "Deutschland (D)", "werkstoffgruppe:", "Austenit, Nichtrostend",
				"fachquelle:", "EN 10088-3", "status:", "ungültig", "hinweis:", "Ersetzt DIN 17440", "titel:", "Nichtrostende Stähle",
				"analyse_nach EN 10088-3",
				"C: ", "≤ " + f3(0.07m) + " %", "Cr: ", f3(17.5m) + " - " + f3(19.5m) + " %", "Ni: ", f3(8m) + " - " + f3(10.5m) + " %",
				"B: ", "≤ " + 0.0008m.ToString("f4") + " %",
				"legierungsbasis: ", "Fe", "c_äqui_max: ", f3(0.5m),
				"Copyright © 2026 Muster Muster Materialtechnik GmbH", "seite: 1" }, Texts(page).ToArray());
			Assert.Equal(report.PageBounds.Height - 10, Item(page, "seite: 1").Y);
		}

		[Fact]
		public void TwoColumnsPastEightElements()
		{
			// Seven more elements make eleven. Eight stay in the first column at X 0, Ni among
			// them, and the rest start a second column at X 50 from the top, so W lines up with C,
			// V with Si and B with Mn.
			Db.Exec("UPDATE anly SET anly_si2=1, anly_mn2=2, anly_p2=0.045, anly_s2=0.03, anly_mo1=0.1, anly_w2=0.5, anly_v2=0.2 WHERE anly_id=@p0", Db.Anly);
			List<PrintItem> page = Print(Db.WksNorm).Pages[0];
			Assert.Equal(50, Item(page, "W: ").X);
			Assert.Equal(Item(page, "C: ").Y, Item(page, "W: ").Y);
			Assert.Equal(Item(page, "Si: ").Y, Item(page, "V: ").Y);
			Assert.Equal(Item(page, "Mn: ").Y, Item(page, "B: ").Y);
			Assert.Equal(0, Item(page, "Ni: ").X);
		}

		[Fact]
		public void SuppliersMaterialAndNoStatusLineForValidSources()
		{
			// The supplier's material prints a designation and the supplier instead of source and
			// status lines. Once every standard has status G, the standards material loses its
			// status line too.
			List<PrintItem> page = Print(Db.WksLwerk).Pages[0];
			List<string> texts = Texts(page);
			Assert.Contains("bezeichnung:", texts);
			Assert.Contains("Stahlwerk Nord", texts);
			Assert.Contains("Vereinigte Staaten (USA)", texts);
			Assert.Contains("analyse_nach EN 10088-3", texts);
			Assert.DoesNotContain("status:", texts);
			Assert.DoesNotContain("fachquelle:", texts);
			Db.Exec("UPDATE norm SET norm_status='G'");
			Assert.DoesNotContain("status:", Texts(Print(Db.WksNorm).Pages[0]));
		}

		[Fact]
		public void StandardReportHeaderAndFooter()
		{
			AlredorStandardReport report = new AlredorStandardReport("Navimat");
			AlredorApp.PrintManager.PrintReport(report, "hochformat");
			Assert.Equal(new[] { "Navimat", DateTime.Now.ToShortDateString(), "Copyright © 2026 Muster Muster Materialtechnik GmbH" }, Texts(report.Pages[0]).ToArray());
		}

		private static void CancelPrinterSetup(Form setup)
		{
			((Button)setup.CancelButton).PerformClick();
		}

		private static void ConfirmPrinterSetup(Form setup)
		{
			((Button)setup.AcceptButton).PerformClick();
		}

		[Fact]
		public void PrintModes()
		{
			using (TestView view = new TestView())
			{
				// DirectPrint writes the page file at once, while SelectPrinter writes only when
				// the setup dialog is confirmed. PrintPreview opens a dialog titled with the job
				// name and writes nothing.
				view.Print(new AlredorWerkstoffReport(Db.WksNorm), "direkt", PrintMode.DirectPrint);
				Assert.True(File.Exists(Path.Combine(_folder, "direkt_1.png")));
				Db.WhenShown<Form>(CancelPrinterSetup);
				view.Print(new AlredorWerkstoffReport(Db.WksLwerk), "abgebrochen", PrintMode.SelectPrinter);
				Assert.False(File.Exists(Path.Combine(_folder, "abgebrochen_1.png")));
				Db.WhenShown<Form>(ConfirmPrinterSetup);
				view.Print(new AlredorWerkstoffReport(Db.WksLwerk), "auswahl", PrintMode.SelectPrinter);
				Assert.True(File.Exists(Path.Combine(_folder, "auswahl_1.png")));
				bool shown = false;
				Db.WhenShown<Form>(dialog => { shown = dialog.Text == "vorschau" && dialog.Controls[0].Controls.Count == 1; dialog.Close(); });
				view.Print(new AlredorWerkstoffReport(Db.WksNorm), "vorschau", PrintMode.PrintPreview);
				Assert.True(shown);
				Assert.False(File.Exists(Path.Combine(_folder, "vorschau_1.png")));
			}
		}
	}
}
